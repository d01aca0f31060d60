/*
 * Upgrades an existing Access or SQL Server database schema and data in place, one step per public
 * method. Each step picks provider-specific SQL from configBD.tipoConexao and runs it through
 * ConexaoDao.getInstance().Provedor.Comando and the inherited ExecuteNonQuery. OleDb errors go to
 * TratarOleExcepTion; other errors get the resource message errACONTECEU_ERRO_INESPERADO attached
 * under the "mensagem" key and are passed to the "Politica Da" Enterprise Library policy, which
 * decides whether to rethrow. The data-migration steps first call ComitarTransacao so that pending
 * upgrade work is committed before rows are read. They then update each REP or employee record
 * through the entity DAOs' "ComTransacao" methods.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Framework.Core;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
         /// <summary>
         /// Adds two nullable 50-character text columns, FormatoCartaoPadraoLivre and then
         /// FormatoCartaoPadraoAbatrack, to ConfiguracaoGeral. Each ALTER runs in its own try
         /// block. If the first fails and the policy does not rethrow, the second is still
         /// attempted.
         /// </summary>
         public void CriarConfiguracaoGeral_FormatoCartoesLivreAbatrack()
        {
            string cmd = "";
            string mensagem = string.Empty;
            //Formato Padrão livre


            switch (CommandType.Text)
            {
                // The switch is on the constant CommandType.Text, so only this branch runs and the
                // StoredProcedure case is never reached.
                case CommandType.Text:

                    // Only Access and SqlServer set cmd. For any other tipoConexao value, cmd
                    // stays the empty string it was initialised with, and that empty text is what
                    // gets sent to ExecuteNonQuery below.
                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            // Access SQL uses ADD COLUMN and NVARCHAR, while T-SQL's ALTER TABLE
                            // takes ADD with no COLUMN keyword. That difference is why the
                            // statement is built per provider.
                            cmd = @" ALTER TABLE ConfiguracaoGeral " +
                                     " ADD COLUMN FormatoCartaoPadraoLivre NVARCHAR(50) NULL ";
                            break;
                        case TipoConexao.SqlServer:
                            cmd = @" ALTER TABLE ConfiguracaoGeral" +
                                   " ADD FormatoCartaoPadraoLivre VARCHAR (50) NULL";
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }
            try
            {

                // The using block disposes the command after execution, whether or not
                // ExecuteNonQuery throws.
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                // OleDbException is matched before the general Exception clause, so OleDb errors
                // take this handler and never reach the policy call below.
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                // HandleException returns true when the "Politica Da" policy asks for a rethrow.
                // The bare throw keeps the original stack trace. When it returns false, the error
                // is swallowed and the method carries on.
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

            //Formato Padrão Abatrack
            switch (CommandType.Text)
            {
                // Same constant-switch pattern as above, now reusing cmd for the second column.
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            cmd = @" ALTER TABLE ConfiguracaoGeral " +
                                     " ADD COLUMN FormatoCartaoPadraoAbatrack NVARCHAR(50) NULL";
                            break;

                        case TipoConexao.SqlServer:
                            cmd = @" ALTER TABLE ConfiguracaoGeral" +
                                   " ADD FormatoCartaoPadraoAbatrack VARCHAR (50) NULL";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }
            try
            {

                // This runs whether or not the first ALTER succeeded, so each column is added
                // independently of the other.
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
        }
        
        /// <summary>
        /// For every REP whose FormatoCartaoId is 0, this loads card format 0 and hands its
        /// formatoCartao to the free-format update, keyed by the REP's ConfiguracaoId. REPs with
        /// any other FormatoCartaoId are left untouched.
        /// </summary>
        public void MigrarTabelaConfiguracaoGeral_FormatoCartoesLivre()
        {
             // Commits the work pending on the upgrade transaction before the lookups and updates
             // below, and the IniciarTransacao call at the end opens a new one so later upgrade
             // steps again run inside a transaction.
             ComitarTransacao();

             RepBase tabelaRep = new RepBase();
             // The REP list is read after the commit above, so it reflects columns and rows
             // committed by earlier upgrade steps.
             List<Bi.Entidade.RepBase> lsRep = tabelaRep.PesquisarRepsComTransacaoAtualizacao();
              foreach (Bi.Entidade.RepBase item in lsRep)
            {

                // Only REPs still on format id 0 are migrated. With an empty list, or with no REP
                // at 0, nothing is updated, but the transaction is still reopened at the end.
                if (item.FormatoCartaoId==0)
                {
                    FormatoCartao tabelaFormatoCartao = new FormatoCartao();
                    // The lookup of format 0 sits inside the loop, so it is repeated once per
                    // matching REP. If that lookup returns null, the next line throws when it
                    // reads formatoCartao.
                    Bi.Entidade.FormatoCartao formatoCartaoPadraoBitsFormatoZero = tabelaFormatoCartao.PesquisarFormatosCartaoByIdComTransacao(0);
                    // The arguments are format 0's text, item.FormatoCartaoId (always 0 here
                    // because of the if), the literal 0 and the REP's ConfiguracaoId.
                    tabelaFormatoCartao.AtualizarFormatoPadraoLivreRepPlusComTransacao(formatoCartaoPadraoBitsFormatoZero.formatoCartao, item.FormatoCartaoId, 0, item.ConfiguracaoId);
                    
                }
            }

             IniciarTransacao();
        }
         /// <summary>
         /// Rewrites every employee record: it normalises the PIS and copies Cartao into the
         /// bar-code, proximity and keypad card fields. Each employee is then saved back one at a
         /// time.
         /// </summary>
         public void AtualizarCartoesRepPlus()
         {
             // Commits pending upgrade work before the employee list is read and updated.
             ComitarTransacao();
             Empregado tabEmpregado = new Empregado();
             SortableBindingList<Bi.Entidade.Empregado> lisEmp = tabEmpregado.PesquisarEmpregadosComTransacao();
             foreach (Bi.Entidade.Empregado e in lisEmp)
             {
                 // Dots and hyphens are stripped first, so that the Substring below counts digits
                 // only.
                 e.Pis = e.Pis.Replace(".", "").Replace("-", "");
                 // Keeps 11 characters starting at index 1, which drops the first character. For
                 // example, "012.34567.89-01" becomes "012345678901" after the strip and then
                 // "12345678901". A stripped PIS shorter than 12 characters makes Substring throw
                 // ArgumentOutOfRangeException, and a null Pis throws at the Replace above.
                 // Nothing here catches either error.
                 e.Pis  = e.Pis.Substring(1, 11);
                 // The same Cartao value is copied into all three card fields, so afterwards the
                 // three card fields are equal.
                 e.CartaoBarras = e.Cartao;
                 e.CartaoProx = e.Cartao;
                 e.Teclado = e.Cartao;


                 // Each employee is written individually, so an exception partway through leaves
                 // the earlier employees already updated.
                 tabEmpregado.AtualizarEmpregadoComTransacao(e);
             }

             tabEmpregado = null;
         }

         /// <summary>
         /// Adds the integer columns FormatoCartaoId and then FormatoCartaoIdProx to
         /// ConfiguracaoGeral, each with DEFAULT 0 and each in its own try block, so the second
         /// column is attempted even if the first fails and the error is swallowed.
         /// </summary>
         public void CriarConfiguracaoGeral_FormatoCartoesIdBarrasProx()
         {
             string cmd = "";
             string mensagem = string.Empty;


             switch (CommandType.Text)
             {
                 case CommandType.Text:

                     switch ((TipoConexao)(configBD.tipoConexao))
                     {
                         case TipoConexao.Access:
                             // On SQL Server, adding a nullable column with a DEFAULT but without
                             // WITH VALUES leaves existing rows NULL; the 0 applies only to rows
                             // inserted later.
                             cmd = @" ALTER TABLE ConfiguracaoGeral " +
                                      " ADD COLUMN FormatoCartaoId INTEGER NULL DEFAULT 0";
                             break;
                         case TipoConexao.SqlServer:
                             cmd = @" ALTER TABLE ConfiguracaoGeral" +
                                    " ADD FormatoCartaoId INT NULL DEFAULT 0";
                             break;
                     }
                     break;
                 case CommandType.StoredProcedure:

                     break;
             }
             try
             {

                 using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                 {
                     ExecuteNonQuery(comando);
                 }
             }
             catch (OleDbException deex)
             {
                 TratarOleExcepTion(deex);
             }
             catch (Exception ex)
             {
                 mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                 ex.Data.Add("mensagem", mensagem);
                 if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                     throw;
             }

             // The second ALTER reuses cmd. It follows the same provider split as the first.
             switch (CommandType.Text)
             {
                 case CommandType.Text:

                     switch ((TipoConexao)(configBD.tipoConexao))
                     {
                         case TipoConexao.Access:
                             cmd = @" ALTER TABLE ConfiguracaoGeral " +
                                      " ADD COLUMN FormatoCartaoIdProx INTEGER NULL DEFAULT 0";
                             break;

                         case TipoConexao.SqlServer:
                             cmd = @" ALTER TABLE ConfiguracaoGeral" +
                                    " ADD FormatoCartaoIdProx INT NULL DEFAULT 0";
                             break;
                     }

                     break;
                 case CommandType.StoredProcedure:

                     break;
             }
             try
             {

                 using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                 {
                     ExecuteNonQuery(comando);
                 }
             }
             catch (OleDbException deex)
             {
               
                 TratarOleExcepTion(deex);
             }
             catch (Exception ex)
             {
                 mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                 ex.Data.Add("mensagem", mensagem);
                 if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                     throw;
             }
         }
        /// <summary>
        /// For every REP, this sets its ConfiguracaoGeral row's FormatoCartaoPadraoLivre to format
        /// 0's text, sets NumDigitosFixos to 0, and copies the REP's FormatoCartaoId. Each REP is
        /// one UPDATE, matched on ConfiguracaoID.
        /// </summary>
        public void AtualizarTabelaConfiguracaoGeral_FormatoCartoesLivreAbatrack()
        {

            string cmd = "";
            string mensagem = string.Empty;
            //Atualizar Configurações Gerais

            ComitarTransacao();
            FormatoCartao tabela = new FormatoCartao();

            // Format 0 is fetched once, before the loop, and its formatoCartao text is reused for
            // every REP. If the lookup returns null, the first iteration throws inside the try,
            // and that error is handled by the Exception catch.
            Bi.Entidade.FormatoCartao formatoCartaoPadraoBitsFormatoZero = tabela.PesquisarFormatosCartaoByIdComTransacao(0);

            RepBase tabelaRep = new RepBase();
            List<Bi.Entidade.RepBase> lsRep = tabelaRep.PesquisarRepsComTransacaoAtualizacao();
            // Placeholder order here is FormatoCartaoPadraoLivre, formatoCartaoId, ConfiguracaoID.
            // OleDb binds parameters by position, not by name, so the array below must keep this
            // same order.
            cmd = @" UPDATE ConfiguracaoGeral " +
                     " SET " +
                    
                      " FormatoCartaoPadraoLivre = @FormatoCartaoPadraoLivre,NumDigitosFixos = 0," +
                      "FormatoCartaoId = @formatoCartaoId " +
                     " WHERE ConfiguracaoID = @ConfiguracaoID";
           // With an empty REP list, no UPDATE is issued at all.
           foreach (Bi.Entidade.RepBase item in lsRep)
            {
              
                    // The try is inside the loop, so a failing REP is handled on its own. Unless
                    // the policy rethrows, the remaining REPs are still updated.
                    try
                    {
                        // A fresh parameter array is built on every iteration because a
                        // DbParameter can belong to only one command's parameter collection at a
                        // time. Reusing one across commands would make AddRange throw.
                        DbParameter[] parametrosBD = new System.Data.OleDb.OleDbParameter[3];
                        // Each provider needs its own parameter type; if tipoConexao is neither
                        // value, the OleDb array parametrosBD is declared with above stays filled with nulls.
                        switch ((TipoConexao)(configBD.tipoConexao))
                        {
                            case TipoConexao.Access:
                                parametrosBD = new System.Data.OleDb.OleDbParameter[3];
                                parametrosBD[0] = new System.Data.OleDb.OleDbParameter("@FormatoCartaoPadraoLivre", System.Data.OleDb.OleDbType.VarChar);
                                parametrosBD[1] = new System.Data.OleDb.OleDbParameter("@formatoCartaoId", System.Data.OleDb.OleDbType.Integer);
                                parametrosBD[2] = new System.Data.OleDb.OleDbParameter("@ConfiguracaoID", System.Data.OleDb.OleDbType.Integer);

                                break;
                            case TipoConexao.SqlServer:
                                // SqlClient commands need SqlParameter objects. Index positions
                                // match the OleDb branch, so the value assignments below work for
                                // either provider.
                                parametrosBD = new System.Data.SqlClient.SqlParameter[3];
                                parametrosBD[0] = new System.Data.SqlClient.SqlParameter("@FormatoCartaoPadraoLivre", System.Data.SqlDbType.VarChar);
                                parametrosBD[1] = new System.Data.SqlClient.SqlParameter("@formatoCartaoId", System.Data.SqlDbType.Int);
                                parametrosBD[2] = new System.Data.SqlClient.SqlParameter("@ConfiguracaoID", System.Data.SqlDbType.Int);

                                break;
                        }

                        // Values are set after the switch, through the shared DbParameter type, so
                        // one set of assignments serves both providers.
                        parametrosBD[0].Value = formatoCartaoPadraoBitsFormatoZero.formatoCartao;
                        parametrosBD[1].Value = item.FormatoCartaoId;
                        parametrosBD[2].Value = item.ConfiguracaoId;
                        using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                        {
                            // AddRange attaches all three parameters to the new command before it
                            // runs.
                            comando.Parameters.AddRange(parametrosBD);
                            ExecuteNonQuery(comando);
                        }
                    }
                    catch (OleDbException deex)
                    {
                        // Unlike the other steps, this one sends OleDb errors to the policy with
                        // the errACONTECEU_ERRO_DB message rather than to TratarOleExcepTion.
                        mensagem = Resources.errACONTECEU_ERRO_DB;
                        deex.Data.Add("mensagem", mensagem);
                        if (ExceptionPolicy.HandleException(deex, "Politica Da"))
                            throw;
                    }
                    catch (Exception ex)
                    {
                        mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                        ex.Data.Add("mensagem", mensagem);
                        if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                            throw;
                    }
                
            }
        }
        /// <summary>
        /// Inserts one card-format metadata row with FormatoCartaoID 8. The SQL text is identical
        /// for both providers and is run once.
        /// </summary>
        public void AtualizarREPMetaDatosDMP2De5()
        {
            string cmd = "";
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            // The ID 8, the format string and the description are all fixed
                            // literals, so each run of this step inserts the same row again.
                            cmd = @" INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) " +
                                   " VALUES (8,'00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15','Formato Padrão DMP 2 de 5 Intercalado')";
                            break;

                        case TipoConexao.SqlServer:
                            cmd = @" INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) " +
                                  " VALUES (8,'00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15','Formato Padrão DMP 2 de 5 Intercalado')";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }
            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
        }


        /// <summary>
        /// Adds a 20-character CPFResponsavel column to ConfiguracaoBio. Here the provider is the
        /// outer switch and the constant CommandType is the inner one; the order is reversed from
        /// the other steps, but only the Text branch can run.
        /// </summary>
        public void AtualizarConfigBioCPFResponsavel2_0_2_0()
        {
            string cmd = "";
            string mensagem = string.Empty;
         

            switch ((TipoConexao)(configBD.tipoConexao))
            {
                case TipoConexao.Access:

                    switch (CommandType.Text)
                    {
                        case CommandType.Text:
                            // Access gets varchar with ADD COLUMN, while SQL Server below gets
                            // nvarchar with plain ADD.
                            cmd = "ALTER TABLE ConfiguracaoBio ADD COLUMN CPFResponsavel varchar(20)";
                            break;
                        case CommandType.StoredProcedure:

                            break;
                    }
                    break;

                case TipoConexao.SqlServer:


                    switch (CommandType.Text)
                    {
                        case CommandType.Text:
                            cmd = "ALTER TABLE ConfiguracaoBio ADD CPFResponsavel nvarchar(20)";
                            break;
                        case CommandType.StoredProcedure:

                            break;
                    }
                    break;
            }

                // An unknown provider leaves cmd empty, and that empty command still reaches
                // ExecuteNonQuery here.
                try
                {

                    using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                    {
                        ExecuteNonQuery(comando);
                    }
                }
                catch (OleDbException deex)
                {
                    TratarOleExcepTion(deex);
                }
                catch (Exception ex)
                {
                    mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", mensagem);
                    if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                        throw;
                }

        }
        /// <summary>
        /// Adds a DataHoraEnvio DATETIME column to ConfiguracaoBio. The type name is the same on
        /// both providers; only the ADD COLUMN and ADD syntax differs.
        /// </summary>
        public void AtualizarConfigBioDataHoraEnvio2_0_2_0()
        {
            string cmd = "";
            string mensagem = string.Empty;
         

            switch ((TipoConexao)(configBD.tipoConexao))
            {
                case TipoConexao.Access:

                    switch (CommandType.Text)
                    {
                        case CommandType.Text:
                            cmd = "ALTER TABLE ConfiguracaoBio ADD COLUMN DataHoraEnvio DATETIME";
                            break;
                        case CommandType.StoredProcedure:

                            break;
                    }
                    break;

                case TipoConexao.SqlServer:


                    switch (CommandType.Text)
                    {
                        case CommandType.Text:
                            cmd = "ALTER TABLE ConfiguracaoBio ADD DataHoraEnvio DATETIME";
                            break;
                        case CommandType.StoredProcedure:

                            break;
                    }
                    break;
            }

            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

        }

        /// <summary>
        /// Replaces the contents of AjusteBiometrico with two fixed rows. It first deletes all
        /// rows, then inserts the values 1,1,7,4 and 1,1,8,5 into captura, filtro, ident and verif.
        /// The statement text is the same for both providers.
        /// </summary>
        public void AtualizarAjusteBio2_0_2_0()
        {
            string cmd = "";
            string cmd1 = "";
            string cmd2 = "";       
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            // The DELETE runs first so that, when all three statements succeed,
                            // the table holds only the two rows inserted next.
                            cmd = "DELETE FROM AjusteBiometrico";
                            cmd1 = @" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao) " +
                                  " VALUES (1,1,7,4,'Nível Médio')";
                            cmd2 = @" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao) " +
                         " VALUES (1,1,8,5,'Nível Alto (Recomendado)')";
                            break;
                        case TipoConexao.SqlServer:
                            cmd = "DELETE FROM AjusteBiometrico";
                            cmd1 = @" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao) " +
                                     " VALUES (1,1,7,4,'Nível Médio')";
                            cmd2 = @" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao) " +
                         " VALUES (1,1,8,5,'Nível Alto (Recomendado)')";
                            break;
                    }

                    break;

            }
            // Each of the three statements has its own try block. If the policy swallows a DELETE
            // failure, the two INSERTs still run against whatever rows were already there.
            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                  
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            // The two INSERTs run in order: cmd1 first, then cmd2.
            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd1))
                {

                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
         
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd2))
                {

                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
          
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }



        }

        #region Referente a Versão 3.0.0.0


        /// <summary>
        /// Creates the TemplatesCama table with an auto-numbered key column, biometric id,
        /// password, employer, template type, two template text columns and two security-level
        /// columns. Running it again when the table already exists fails in the database and goes
        /// through the usual handlers.
        /// </summary>
        public void CriarTabelaTemplatesCAMA3_0_0_0()
        {
            string cmd = "";
            string mensagem = string.Empty;

            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            // Access uses AUTOINCREMENT for the key, TEXT(50) for senha and MEMO
                            // for the template columns. In Access, IdBiometrico has a DEFAULT but
                            // no NOT NULL.
                            cmd = @"CREATE TABLE [TemplatesCama] " +
                                "([templatesId] AUTOINCREMENT, " +
                                " [IdBiometrico] DECIMAL DEFAULT 0, " +
                                " [senha] TEXT(50), " +
                                " [EmpregadorId] INTEGER DEFAULT 0, " +
                                " [TipoTemplate] INTEGER DEFAULT 0, " +
                                " [template1] MEMO, " +
                                " [template2] MEMO, " +
                                " [InfoNivelSeguranca] INTEGER, " +
                                " [NivelSeguranca] INTEGER " +
                                ") ";
                            break;
                        case TipoConexao.SqlServer:
                            // SQL Server uses IDENTITY(1,1) for the key, declares IdBiometrico NOT
                            // NULL DEFAULT 0, caps each template at nvarchar(900), and places the
                            // table on the PRIMARY filegroup.
                            cmd = @"CREATE TABLE [dbo].[TemplatesCama]( " +
                                "[templatesId] [int] IDENTITY(1,1) NOT NULL, " +
                                "[IdBiometrico] [numeric](18, 0) NOT NULL DEFAULT 0, " +
                                "[senha] [nvarchar](50) NULL, " +
                                "[EmpregadorId] [int] NULL DEFAULT 0, " +
                                "[TipoTemplate] [int] NULL DEFAULT 0, " +
                                "[template1] [nvarchar](900) NULL, " +
                                "[template2] [nvarchar](900) NULL, " +
                                "[InfoNivelSeguranca] [int] NULL, " +
                                "[NivelSeguranca] [int] NULL, " +
                                ") ON [PRIMARY]";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }
            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
        }

        /// <summary>
        /// Adds a TimeOut integer column with DEFAULT 0 to AjusteBiometrico.
        /// </summary>
        public void AtualizarAjusteBioTimeOut3_0_0_0()
        {
            string cmd = "";
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            cmd = "ALTER TABLE AjusteBiometrico ADD COLUMN TimeOut INTEGER DEFAULT 0";
                            break;
                        case TipoConexao.SqlServer:
                            // No NOT NULL is given, so on SQL Server existing rows get NULL rather
                            // than 0. The default applies only to rows inserted later.
                            cmd = "ALTER TABLE AjusteBiometrico ADD TimeOut INT DEFAULT 0";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

        }

        /// <summary>
        /// Adds an IdentCama integer column with DEFAULT 3 to AjusteBiometrico. It uses the same
        /// provider split and error handling as the TimeOut step.
        /// </summary>
        public void AtualizarAjusteBioIdentCama3_0_0_0()
        {
            string cmd = "";
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            cmd = "ALTER TABLE AjusteBiometrico ADD COLUMN IdentCama INTEGER DEFAULT 3";
                            break;
                        case TipoConexao.SqlServer:
                            // Existing SQL Server rows keep NULL here; new rows inserted without a
                            // value get 3.
                            cmd = "ALTER TABLE AjusteBiometrico ADD IdentCama INT DEFAULT 3";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

        }

        /// <summary>
        /// Adds a TimeoutCama integer column with DEFAULT 5 to AjusteBiometrico. Only new rows
        /// inserted without a value receive the 5.
        /// </summary>
        public void AtualizarAjusteBioTimeoutCama3_0_0_0()
        {
            string cmd = "";
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            cmd = "ALTER TABLE AjusteBiometrico ADD COLUMN TimeoutCama INTEGER DEFAULT 5";
                            break;
                        case TipoConexao.SqlServer:
                            cmd = "ALTER TABLE AjusteBiometrico ADD TimeoutCama INT DEFAULT 5";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

        }

        /// <summary>
        /// Adds an LFD integer column with DEFAULT 0 to AjusteBiometrico. This follows the same
        /// single-ALTER pattern as the other AjusteBiometrico column steps above.
        /// </summary>
        public void AtualizarAjusteBioLFD3_0_0_0()
        {
            string cmd = "";
            string mensagem = string.Empty;


            switch (CommandType.Text)
            {
                case CommandType.Text:

                    switch ((TipoConexao)(configBD.tipoConexao))
                    {
                        case TipoConexao.Access:
                            cmd = "ALTER TABLE AjusteBiometrico ADD COLUMN LFD INTEGER DEFAULT 0";
                            break;
                        case TipoConexao.SqlServer:
                            cmd = "ALTER TABLE AjusteBiometrico ADD LFD INT DEFAULT 0";
                            break;
                    }

                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(cmd))
                {
                    ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException deex)
            {
                TratarOleExcepTion(deex);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }

        }





        #endregion


    }
}

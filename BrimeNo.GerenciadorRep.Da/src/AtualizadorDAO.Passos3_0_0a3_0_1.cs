/*
 * Applies schema and data upgrade steps for the AjusteBiometrico, REP, Empregado,
 * FormatoCartaoMetaDado and template tables on an Access or SQL Server database, picking the SQL
 * dialect from configBD.tipoConexao. Each method builds its statement text, gets a command from
 * ConexaoDao.getInstance().Provedor.Comando and runs it with ExecuteNonQuery inherited from
 * AcessoBanco, then handles errors the same way in every method. Nothing here reads the current
 * schema first, so the caller chooses which steps run and in what order. Some steps depend on
 * earlier ones: AtualizarAjusteBio3_0_0_0 needs the DedoDuplicado column,
 * CriarColunaEmpregadoIdTemplatesNitgen3_0_1_0 needs the TemplatesNitgen table, and
 * ExcluirHostDNSTabelaRep3_0_1_0 needs the HostDNS column.
 */
using System;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;


namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {

        #region Atualização da versao 5.0

        /// <summary>
        /// Definir o padrão para todos os reps para 0 - Logon, Fim de Dia, Arruelas.
        /// </summary>
        public void AtualizarAjusteBioLFDDefault3_0_0_0()
        {
            // sql starts empty and the Text case appends the whole statement; sqlStr is declared
            // but never read by this method.
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    // There is no WHERE clause, so every row of AjusteBiometrico gets LFD = 0, and
                    // the text is the same for both providers, which is why this method has no
                    // switch on the connection type.
                    sql += "UPDATE AjusteBiometrico SET LFD = 0";

                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                // Comando builds a provider-specific DbCommand from the text, and the using block
                // disposes the command as soon as ExecuteNonQuery returns or throws.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                // OLE DB errors go to TratarOleExcepTion instead of the policy below; after that
                // call returns, this method ends normally.
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                // Any other exception is tagged with the resource message under the key
                // "mensagem"; Data.Add throws ArgumentException if that key is already present on
                // the exception.
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                // The Enterprise Library policy named "Politica Da" processes the exception and
                // returns true when it recommends rethrowing it.
                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    // A bare throw rethrows the same exception with its stack trace intact; when
                    // the policy returns false, the method returns as if the update had worked,
                    // and the caller cannot tell the difference.
                    throw;
                }
            }
        }


        /// <summary>
        /// Sets TimeoutCama to 5 on every row of AjusteBiometrico, with the same statement for both
        /// providers and the same error handling as the LFD step.
        /// </summary>
        public void AtualizarAjusteBioTimeoutCamaDefault3_0_0_0()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    sql += "UPDATE AjusteBiometrico SET TimeoutCama = 5";

                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// 26/12/2007
        /// Adicionar Coluna DedoDuplicado
        /// </summary>
        public void AtualizarAjusteBioDedoDuplicado3_0_0_0()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            // The provider switch sits outside the Text switch here; a tipoConexao value other
            // than Access or SqlServer leaves sql empty, and the empty text is still passed to
            // Comando and executed.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    switch (commandType)
                    {
                        case CommandType.Text:
                            // Access DDL needs ADD COLUMN and uses the YESNO type with a default
                            // of No.
                            sql += "ALTER TABLE AjusteBiometrico ADD COLUMN DedoDuplicado YESNO DEFAULT NO ";
                            break;

                        case CommandType.StoredProcedure:
                            break;
                    }

                    break;

                case TipoConexao.SqlServer:
                    switch (commandType)
                    {
                        case CommandType.Text:
                            // T-SQL takes ADD without COLUMN; SQL Server stores any nonzero bit
                            // value as 1, so DEFAULT -1 means 1, and because the column is
                            // nullable, existing rows get NULL rather than the default.
                            // AtualizarAjusteBio3_0_0_0 later writes -1 into every row.
                            sql += "ALTER TABLE AjusteBiometrico ADD DedoDuplicado BIT DEFAULT -1 ";
                            break;

                        case CommandType.StoredProcedure:
                            break;
                    }

                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Writes TimeOut = 5 and DedoDuplicado = -1 into every AjusteBiometrico row, so the
        /// DedoDuplicado column has to exist first. -1 is True in an Access Yes/No field and
        /// becomes 1 in a SQL Server bit.
        /// </summary>
        public void AtualizarAjusteBio3_0_0_0()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    sql += " UPDATE AjusteBiometrico set TimeOut = 5,DedoDuplicado = -1 ";
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Only the row with ajusteBiometricoId 5 gets IdentCama = 3; if no such row exists, the
        /// UPDATE matches zero rows and finishes without error.
        /// </summary>
        public void AtualizarAjusteBioIdentCamaMedio3_0_0_0()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    sql += " UPDATE AjusteBiometrico set IdentCama = 3 where ajusteBiometricoId = 5 ";
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same pattern as the step above, for the row with ajusteBiometricoId 6, which gets
        /// IdentCama = 4; a missing row leaves the table unchanged.
        /// </summary>
        public void AtualizarAjusteBioIdentCamaAlto3_0_0_0()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    sql += " UPDATE AjusteBiometrico set IdentCama = 4 where ajusteBiometricoId = 6 ";
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// 02/06/2008 - Adicionar Novo MetaDados
        /// </summary>
        public void AtualizarREPMetaDatosDMP2De5Mod11()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    // Both providers receive identical INSERT text, but the switch still matters:
                    // with any other connection type sql stays empty.
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // FormatoCartaoID is given explicitly as 9 rather than generated by
                            // the database, so the new row always has that id.
                            sql += " INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) VALUES (9,'00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15','Formato Padrão Módulo 11')";
                            break;
                        case TipoConexao.SqlServer:
                            sql += " INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) VALUES (9,'00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15','Formato Padrão Módulo 11')";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        #endregion Atualização da versao 5.0

        #region Atualização da versão 7.0

        /// <summary>
        /// Adicionar o campo HostDNS na tabela REP
        /// </summary>
        public void AtualizarREPHostDNS()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    // Here the provider switch is nested inside the Text case, the reverse of the
                    // DedoDuplicado step; either order gives the same result while commandType is
                    // Text.
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // In Access, TEXT is a short text field, while in SQL Server TEXT is
                            // the legacy large-text type, so the same word yields different column
                            // kinds on the two providers.
                            sql += "ALTER TABLE REP ADD COLUMN HostDNS TEXT";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "ALTER TABLE REP ADD HostDNS TEXT";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adicionar o campo DNS na tabela REP
        /// </summary>
        public void AtualizarREPDNS()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // The DNS column holds up to 16 characters: varchar in Access and
                            // Unicode nvarchar in SQL Server, nullable in both.
                            sql += "ALTER TABLE REP ADD COLUMN DNS varchar(16) NULL";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "ALTER TABLE REP ADD DNS nvarchar(16) NULL";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adicionar o campo TipoConexaoDNS na tabela REP
        /// </summary>
        public void AtualizarREPTipoConexaoDNS()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // The two strings differ only in ADD COLUMN versus ADD. On SQL Server
                            // a nullable column added with a default leaves existing rows NULL;
                            // the 0 only applies to rows inserted later.
                            sql += "ALTER TABLE REP ADD COLUMN TipoConexaoDNS Integer default 0";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "ALTER TABLE REP ADD TipoConexaoDNS Integer default 0";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Alterar o campo nomeExibicao para 16 digitos na tabela Empregado
        /// </summary>
        public void AtualizarEmpregadosTamanhoNomeExibicao()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // ALTER COLUMN redefines nomeExibicao with a length of 16 in place,
                            // keeping the column name; SQL Server gets nvarchar and Access gets
                            // varchar.
                            sql += "ALTER TABLE Empregado ALTER COLUMN nomeExibicao varchar(16)";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "ALTER TABLE Empregado ALTER COLUMN nomeExibicao nvarchar(16)";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adicionar o campo NomeRep na tabela Rep
        /// </summary>
        public void AtualizarREPNomeRep()
        {
            String sql = "";
            String sqlStr = String.Empty;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // Adds NomeRep to Rep with the same TEXT type that AtualizarREPHostDNS
                            // uses, so the Access versus SQL Server difference in TEXT applies
                            // here as well.
                            sql += "ALTER TABLE Rep ADD COLUMN NomeRep TEXT";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "ALTER TABLE Rep ADD NomeRep TEXT";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        #endregion Atualização da versão 7.0

        #region Atualização da versão 3.0.1.0

        /// <summary>
        /// alterar a coluna da tabela TemplatesCama de nvarchar(1000) para null
        /// </summary>
        public void AlterarTabelaTemplatesCAMA3_0_1_0()
        {
            // Unlike the earlier steps, this one and the next one can produce no statement at all,
            // and the empty check below makes that case a no-op instead of an execution.
            String sql = "";
            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        // On Access no text is appended, so sql stays empty and nothing runs.
                        case TipoConexao.Access:
                            break;
                        case TipoConexao.SqlServer:
                            // Six ALTER COLUMN statements separated by semicolons go to SQL Server
                            // as one batch in a single command, making template1 and template2
                            // nullable nvarchar(1000) in TemplatesCama, TemplatesEnvioREP and
                            // TemplatesREPAtualizado.
                            sql += "alter table TemplatesCama alter column template1 nvarchar(1000) null;";
                            sql += " alter table TemplatesCama alter column template2 nvarchar(1000) null;";
                            sql += " alter table TemplatesEnvioREP alter column template1 nvarchar(1000) null;";
                            sql += " alter table TemplatesEnvioREP alter column template2 nvarchar(1000) null;";
                            sql += " alter table TemplatesREPAtualizado alter column template1 nvarchar(1000) null;";
                            sql += " alter table TemplatesREPAtualizado alter column template2 nvarchar(1000) null;";                            
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                // Skipping empty text keeps Comando and ExecuteNonQuery from being called when the
                // provider produced no statement, for example on Access.
                if (!sql.Equals(""))
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// exclui a coluna "HostDNS" da tabela "REP"
        /// </summary>
        public void ExcluirHostDNSTabelaRep3_0_1_0()
        {
            String sql = "";
            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // The same drop statement serves both providers; it expects HostDNS to
                            // exist, so AtualizarREPHostDNS must have run on this database.
                            sql += "alter table Rep drop column HostDNS";                            
                            break;
                        case TipoConexao.SqlServer:
                            sql += "alter table Rep drop column HostDNS";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                if (!sql.Equals(""))
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// alterar o nome da tabela "Templates" para "TemplatesNitgen".
        /// adicionar uma "primary key" na tabela "TemplatesNitgen".
        /// </summary>
        public void AlterarNomeTabelaTemplates3_0_1_0()
        {
            // sql copies the data, sql2 adds the primary key and sql3 drops the old table, and
            // they run in that order, each in its own try block.
            String sql = "";
            String sql2 = "";
            String sql3 = "";
            // Set only from the row count of the copy; it decides whether Templates is dropped at
            // the end.
            Boolean copiado = false;

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    // SELECT INTO creates TemplatesNitgen and fills it in one statement, so the
                    // table must not already exist; the new table does not carry over the source's
                    // primary key, which sql2 then adds.
                    sql += "select * into TemplatesNitgen from Templates";
                    sql3 = "drop table Templates";
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // Access takes a plain ADD PRIMARY KEY on TemplatesId.
                            sql2 = "ALTER TABLE TemplatesNitgen ADD PRIMARY KEY (TemplatesId)";
                            break;
                        case TipoConexao.SqlServer:
                            // The pieces join into ALTER TABLE TemplatesNitgen ADD PRIMARY KEY
                            // CLUSTERED (      templatesId ASC)WITH (...) ON [PRIMARY], a
                            // clustered key on templatesId in the PRIMARY filegroup.
                            sql2 = "ALTER TABLE TemplatesNitgen ADD PRIMARY KEY CLUSTERED ";
                            sql2 += "(";
                            sql2 += "      templatesId ASC";
                            sql2 += ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                // Example: if Templates holds 120 rows, the copy reports 120 and copiado is true;
                // if Templates is empty, it reports 0, so copiado is false even though
                // TemplatesNitgen was created.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ExecuteNonQuery reports a failed copy as 0 rows instead of throwing.
                    copiado = ExecuteNonQuery(cmd) > 0;
                }
            }
            catch (OleDbException e)
            {
                // When the copy throws and the handler or policy does not rethrow, copiado keeps
                // its initial false, and the method goes on to the key step.
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            // The key step runs whether or not the copy reported rows, because it does not check
            // copiado.
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql2))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            // This drop is the last step, so the old data in Templates is removed only after the
            // copy into TemplatesNitgen has succeeded.
            if (!copiado)
            {
                // Leaving here keeps both Templates and TemplatesNitgen in the database; a later
                // call would try the SELECT INTO again against an existing TemplatesNitgen.
                return;
            }
            try
            {
                // sql3 is the same for both providers, so it is set before the provider switch.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql3))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// criar a coluna empregadoId no tabela templatesNitgen
        /// </summary>
        public void CriarColunaEmpregadoIdTemplatesNitgen3_0_1_0()
        {
            // Adds EmpregadoId to TemplatesNitgen, which exists only after
            // AlterarNomeTabelaTemplates3_0_1_0 has copied Templates into it, so that step must
            // come first.
            String sql = "";

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // No default is given, so existing template rows get NULL in
                            // EmpregadoId on both providers.
                            sql += "alter table TemplatesNitgen add column EmpregadoId INT ";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "alter table TemplatesNitgen add EmpregadoId INT ";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// criar a coluna empregadoId no tabela templatesCama
        /// </summary>
        public void CriarColunaEmpregadoIdTemplatesCama3_0_1_0()
        {
            // Same change as the TemplatesNitgen step, on TemplatesCama; the column is a nullable
            // INT with no default, so existing rows hold NULL until they are filled.
            String sql = "";

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            sql += "alter table TemplatesCama add column EmpregadoId INT ";
                            break;
                        case TipoConexao.SqlServer:
                            sql += "alter table TemplatesCama add EmpregadoId INT ";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// criar a coluna numero na tabela empregado
        /// </summary>
        public void CriarColunaNumeroEmpregado3_0_1_0()
        {
            // Adds the numero column to Empregado, using the same Access and SQL Server split as
            // the other ADD steps.
            String sql = "";

            CommandType commandType = CommandType.Text;
            switch (commandType)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            sql += "alter table Empregado add column numero Decimal(18,0) NOT NULL default 0";
                            break;
                        case TipoConexao.SqlServer:
                            // On SQL Server, adding a NOT NULL column with a default fills every
                            // existing row with 0, which is what lets the column be added to a
                            // table that already has rows.
                            sql += "alter table Empregado add numero Decimal(18,0) NOT NULL default 0";
                            break;
                    }
                    break;

                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception f)
            {
                String sqlMsg = Resources.errACONTECEU_ERRO_INESPERADO;
                f.Data.Add("mensagem", sqlMsg);

                Boolean rethrow = ExceptionPolicy.HandleException(f, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
        }

        #endregion Atualização da versão 3.0.1.0
    }
}

/*
 * These methods migrate the database schema and data for one version, with each method doing one
 * step. Each step builds SQL text for Access or SQL Server from configBD.tipoConexao, gets a
 * command from the ConexaoDao singleton's provider and runs it through ExecuteNonQuery. The steps
 * depend on each other through the schema. Columns must exist before they are filled, Cartao is
 * read before DROP TABLE Cartao removes it, and IdBiometrico is copied before it is dropped. Every
 * method catches its own exceptions, so a failed step may return normally, and the next step then
 * runs against whatever schema the failure left.
 */
#region

using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

#endregion

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
        //criar a coluna numeroProx na tabela empregado - versao 3.0.1.0
        public void CriarColunaNumeroProxEmpregado3_0_1_0()
        {
            // sql starts empty, and only the Access or SqlServer branch fills it. With any other
            // tipoConexao value, the empty text is what reaches Comando.
            String sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            // cmdType is set to Text just above, so the Text branch is the one that builds the
            // statement.
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int) TipoConexao.Access)
                    {
                        // Access DDL needs the COLUMN keyword and SQL Server rejects it, which is
                        // why there are two texts. NOT NULL with DEFAULT 0 gives every existing
                        // Empregado row the value 0. MigrarTabelaCartaoParaEmpregado later
                        // overwrites it for employees that have a Cartao row.
                        sql = "alter table Empregado add column numeroProx Decimal(18,0) NOT NULL default 0";
                    }
                    if (configBD.tipoConexao == (int) TipoConexao.SqlServer)
                    {
                        sql = "alter table Empregado add numeroProx Decimal(18,0) NOT NULL default 0";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // The using block disposes the command once the statement has run, whether it
                // succeeds or throws.
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                // OleDb errors are handed to TratarOleExcepTion. Whether this method then returns
                // or throws is decided there.
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                // Exception.Data.Add throws ArgumentException if the key "mensagem" is already
                // present on the caught exception.
                exc.Data.Add("mensagem", msg);
                // HandleException applies the "Politica Da" policy and returns true when that
                // policy asks for a rethrow. "throw;" keeps the original stack trace. When it
                // returns false, the method returns normally and the caller goes on to its next
                // step.
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //criar a coluna numeroBarras na tabela empregado - versao 3.0.1.0
        public void CriarColunaNumeroBarrasEmpregado3_0_1_0()
        {
            String sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int) TipoConexao.Access)
                    {
                        // numeroBarras gets the same NOT NULL DEFAULT 0 treatment as numeroProx.
                        // Both columns must exist before the Cartao data is copied in.
                        sql = "alter table Empregado add column numeroBarras Decimal(18,0) NOT NULL default 0";
                    }
                    if (configBD.tipoConexao == (int) TipoConexao.SqlServer)
                    {
                        sql = "alter table Empregado add numeroBarras Decimal(18,0) NOT NULL default 0";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //popular as novas colunas da tabela empregado com as informacoes de cartao - versao 3.0.1.0
        public void MigrarTabelaCartaoParaEmpregado3_0_1_0()
        {
            String sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int) TipoConexao.Access)
                    {
                        // Access accepts a join directly inside UPDATE, with SET placed after the
                        // join.
                        sql = "UPDATE Empregado AS E ";
                        // Because this is an inner join, employees without a Cartao row are left
                        // untouched. They keep numero and the zero defaults.
                        sql += "INNER JOIN Cartao AS C ON E.EmpregadoId = C.EmpregadoId ";
                        sql += "SET  E.numero = C.numero, ";
                        sql += "E.numeroProx = C.numeroProx, ";
                        sql += "E.numeroBarras = C.numeroBarras ";
                    }
                    if (configBD.tipoConexao == (int) TipoConexao.SqlServer)
                    {
                        // SQL Server uses the UPDATE alias … FROM … JOIN form. If one employee
                        // matches several Cartao rows, which row's values end up stored is not
                        // defined by SQL Server.
                        sql = "UPDATE E ";
                        sql += "SET  numero = C.numero, ";
                        sql += "     numeroProx = C.numeroProx, ";
                        sql += "     numeroBarras = C.numeroBarras ";
                        sql += "FROM Empregado AS E ";
                        sql += "    INNER JOIN Cartao AS C ON E.EmpregadoId = C.EmpregadoId ";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // This needs Cartao to still exist and both new columns to be present. It must
                    // therefore run after the two column steps and before
                    // ExcluirTabelaCartao3_0_1_0.
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //popular as novas colunas da tabela TemplatesNitgen com as informacoes do id biometrico
        public void MigrarIdBiometriaParaEmpregadoIdTemplatesNitgen3_0_1_0()
        {
            try
            {
                //Carrega todas as digitais pelo idBiometrico no Dao
                TemplateBio tmpBio = new TemplateBio();
                // The lookup runs with the inherited _dbtransaction. The loop below reads the
                // returned columns by position: 0 is the template id, 1 is the employee id and 2
                // is the employer id.
                DataTable dtIdBio = tmpBio.PesquisarTemplatesIdRepPlusDataSource(_dbtransaction);

                // Atualizar
                string sql = "";
                CommandType cmdType = CommandType.Text;
                switch (cmdType)
                {
                    case CommandType.Text:
                        // The filter uses both templatesId and empregadorId, so a template id is
                        // matched only together with its employer.
                        sql = "UPDATE TemplatesNitgen SET empregadoId = @empregadoId WHERE templatesId = @templatesId AND empregadorId = @empregadorId";
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }
                // One UPDATE is sent per row. Three rows give three commands, and an empty table
                // sends none.
                foreach (DataRow item in dtIdBio.Rows)
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        // int.Parse of ToString() throws FormatException for DBNull, because
                        // DBNull gives an empty string, or for non-integer text. The general catch
                        // then ends the loop, and this method does nothing to undo updates already
                        // sent for earlier rows.
                        cmd.Parameters.Add(ValidaInteiro("empregadoId", int.Parse(item[1].ToString())));
                        cmd.Parameters.Add(ValidaInteiro("templatesId", int.Parse(item[0].ToString())));
                        cmd.Parameters.Add(ValidaInteiro("empregadorId", int.Parse(item[2].ToString())));
                        ExecuteNonQuery(cmd);
                    }
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //popular as novas colunas da tabela TemplatesNitgen com as informacoes do id biometrico sem empregado
        public void MigrarIdBiometriaParaCartaoSemEmpregadoTemplatesNitgen3_0_1_0()
        {
            string sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    // This handles rows with no employee. A row with idBiometrico 57 and a null
                    // empregadoId ends with CartaoSemEmpregado 57 and empregadoId 0. The
                    // IdBiometrico column must still exist, so this step comes before
                    // ExcluirIdBiometriaTemplatesNitgen3_0_1_0.
                    sql = "UPDATE TemplatesNitgen SET CartaoSemEmpregado = idBiometrico,empregadoId = 0 WHERE empregadoId = 0 or empregadoId is null";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                // OleDb errors here skip TratarOleExcepTion and go to the policy with the
                // database-error message instead.
                string msg = Resources.errACONTECEU_ERRO_DB;
                excOleDB.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(excOleDB, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //Zera o cartao sem empregado quando o empregado Id for diferente de zero
        public void AtualizarCartaoSemEmpregadoSemEmpregadoZeradoTemplatesNitgen3_0_1_0()
        {
            string sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    // CriaColunaCartaoSemEmpregado copies idBiometrico into every row. This step
                    // clears it again where an employee is linked. A row with idBiometrico 57 and
                    // empregadoId 12 goes from 57 to 0.
                    sql = "UPDATE TemplatesNitgen SET CartaoSemEmpregado = 0 WHERE empregadoId <> 0 and empregadoId is not null";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //excluir a coluna IdBiometrico dos templates de biometria da cama
        public void ExcluirIdBiometriaTemplatesCama3_0_1_0()
        {
            // Verifica se a coluna id biometrico eh constraint
            string sql = "";
            CommandType cmdType = CommandType.Text;
            // The reader is declared outside the try so the finally block can close it.
            DbDataReader rder = null;
            string nomeConstraint = string.Empty;

            switch (cmdType)
            {
                case CommandType.Text:
                    // Only SQL Server gets a lookup. For Access, sql stays empty, so both the
                    // lookup and the constraint drop are skipped and only the column drop runs.
                    if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // Type 'D' selects default constraints. In LIKE, '_' matches any single
                        // character, so each "__" matches two characters of the generated name.
                        // Only the first match is read. parent_obj limits the match to this table.
                        sql = "SELECT name FROM dbo.sysobjects WHERE type = 'D' and name like '%Templates__IdBio%' and parent_obj = OBJECT_ID('dbo.TemplatesCama')";
                    }
                    if (configBD.tipoConexao == (int)TipoConexao.Access)
                    {
                        sql = "";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            // Any failure of the lookup is swallowed by the empty catch. nomeConstraint then stays
            // empty, so the constraint drop is skipped.
            try
            {
                if (!sql.Equals(""))
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        rder = ExecuteDataReader(cmd);
                        if (rder.Read())
                        {
                            // A NULL name is treated the same as no match.
                            nomeConstraint = rder[0] is DBNull ? "" : rder.GetString(0);
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                if (!sql.Equals(""))
                {
                    try
                    {
                        // If ExecuteDataReader threw, rder is still null. The resulting exception
                        // from Close is swallowed by the inner catch.
                        rder.Close();
                    }
                    catch
                    { }
                }

            }

            // SQL Server will not drop a column that a default constraint still references, so the
            // constraint found above has to go first.
            if (!nomeConstraint.Equals(""))
            {
                switch (cmdType)
                {
                    case CommandType.Text:
                        if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                        {
                            // Inside a bracketed identifier, "]" is written as "]]". A name a]b
                            // therefore becomes [a]]b].
                            sql = "ALTER TABLE [dbo].[TemplatesCama] DROP CONSTRAINT [" + nomeConstraint.Replace("]", "]]") + "]";
                        }
                        if (configBD.tipoConexao == (int)TipoConexao.Access)
                        {
                            sql = "";
                        }
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }

                // A failure to drop the constraint is swallowed. The column drop below is still
                // attempted, and its error goes through the normal handling.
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
                catch
                { }
                finally
                {
                    if (!sql.Equals(""))
                    {
                        try
                        {
                            // This Close runs on the reader that the first finally already closed.
                            // Any error from it is swallowed.
                            rder.Close();
                        }
                        catch
                        { }
                    }

                }

            }

            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int) TipoConexao.Access)
                    {
                        // Both engines accept the same DROP COLUMN text.
                        sql = "alter table TemplatesCama drop column IdBiometrico";
                    }
                    if (configBD.tipoConexao == (int) TipoConexao.SqlServer)
                    {
                        sql = "alter table TemplatesCama drop column IdBiometrico";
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
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //excluir a coluna IdBiometrico dos templates de biometria da nitgen
        public void ExcluirIdBiometriaTemplatesNitgen3_0_1_0()
        {
            // Verifica se a coluna id biometrico eh constraint
            string sql = "";
            CommandType cmdType = CommandType.Text;
            DbDataReader rder = null;
            string nomeConstraint = string.Empty;

            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // This is the same default-constraint lookup as for TemplatesCama, limited
                        // to TemplatesNitgen by parent_obj.
                        sql = "SELECT name FROM dbo.sysobjects WHERE type = 'D' and name like '%Templates__IdBio%' and parent_obj = OBJECT_ID('dbo.TemplatesNitgen')";
                    }
                    if (configBD.tipoConexao == (int)TipoConexao.Access)
                    {
                        sql = "";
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
                        rder = ExecuteDataReader(cmd);
                        if (rder.Read())
                        {
                            nomeConstraint = rder[0] is DBNull ? "" : rder.GetString(0);                                    
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                if (!sql.Equals(""))
                {
                    try
                    {
                        rder.Close();
                    }
                    catch
                    { }
                }

            }

            if (!nomeConstraint.Equals(""))
            {
                switch (cmdType)
                {
                    case CommandType.Text:
                        if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                        {
                            sql = "ALTER TABLE [dbo].[TemplatesNitgen] DROP CONSTRAINT [" + nomeConstraint.Replace("]", "]]") + "]";
                        }
                        if (configBD.tipoConexao == (int)TipoConexao.Access)
                        {
                            sql = "";
                        }
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }

                // As with TemplatesCama, a failed constraint drop is swallowed and the column drop
                // is still attempted. This version has no second Close of the reader.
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
                catch
                { }

            }

            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int) TipoConexao.Access)
                    {
                        sql = "alter table TemplatesNitgen drop column IdBiometrico";
                    }
                    if (configBD.tipoConexao == (int) TipoConexao.SqlServer)
                    {
                        sql = "alter table TemplatesNitgen drop column IdBiometrico";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                // After this runs, TemplatesNitgen.IdBiometrico is gone. Both
                // CriaColunaCartaoSemEmpregado's copy and MigrarIdBiometriaParaCartaoSemEmpregado
                // read that column, so they must run before it.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //criar a coluna CartaoSemEmpregado
        public void CriaColunaCartaoSemEmpregadoTemplatesNitgen3_0_1_0()
        {
            string sql = "";
            string sql2 = "";
            // The stored integer is cast to the enum. A value matching neither case leaves sql
            // empty.
            switch ((TipoConexao) configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    // The Access column has a default but no NOT NULL. The SQL Server version is
                    // NOT NULL, which fills existing rows with 0.
                    sql = "alter table TemplatesNitgen ADD COLUMN CartaoSemEmpregado DECIMAL Default 0";
                    break;
                case TipoConexao.SqlServer:
                    sql = "alter table TemplatesNitgen ADD CartaoSemEmpregado Numeric(18,0) NOT NULL Default 0";
                    break;
            }

            // This copies idBiometrico into every row, with or without an employee. Later steps
            // narrow the result down.
            sql2 = "UPDATE TemplatesNitgen SET CartaoSemEmpregado = idBiometrico";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }

            // The copy runs even if the ALTER failed and the policy did not rethrow. It would then
            // fail on the missing column and go through the same handling.
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql2))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //Excluir a tabela cartão
        public void ExcluirTabelaCartao3_0_1_0()
        {
            String sql = "";
            CommandType cmdType = CommandType.Text;
            switch (cmdType)
            {
                case CommandType.Text:
                    // This removes Cartao and all its rows. The copy into Empregado has to have
                    // run before this step.
                    sql = "DROP TABLE Cartao";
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
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //Alterar a tabela templatescama colocando o campo templatesId como primarykey
        public void CriarConstraintTemplatesCama3_0_1_0()
        {
            String sql = "";
            CommandType cmdType = CommandType.Text;
            DbCommand cmd = null;
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int)TipoConexao.Access)
                    {
                        // Adding the primary key fails if TemplatesId holds duplicates or nulls,
                        // and the exception then takes the catch path below.
                        sql = "ALTER TABLE TemplatesCama ADD CONSTRAINT PK_TemplatesCama  PRIMARY KEY(TemplatesId)";
                    }
                    if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // On SQL Server the key is clustered, in ascending TemplatesId order.
                        sql = "Alter Table TemplatesCama add Constraint PK_TemplatesCama PRIMARY KEY CLUSTERED ";
                        sql += " ( ";
                        sql += "  TemplatesId ASC ";
                        sql += " ) ";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }
            try
            {
                using (cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //Recria a tabela TemplatesEnvioREP
        public void AlterarTabelaTemplatesEnvioREP3_0_1_0()
        {
            String sql = "";
            ConfigBD_BI confBD = ConfigBD_BI.getInstance();
            CommandType cmdType = CommandType.Text;

            // The table is dropped and recreated, so any rows in it are discarded. If the drop
            // fails, for example because the table is absent, the create below still runs unless
            // the handler rethrows.
            sql = "DROP TABLE TemplatesEnvioREP";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                TratarOleExcepTion(excOleDB);
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }

            // sql is reset so that a connection type other than Access or SqlServer sends empty
            // text rather than repeating the DROP.
            sql = String.Empty;
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int)TipoConexao.Access)
                    {
                        // Access uses YESNO and varchar where SQL Server uses bit and nvarchar.
                        // EmpregadoId is the only column declared NOT NULL.
                        sql = "CREATE TABLE TemplatesEnvioREP( TemplatesId int NULL, Rep int NULL, EmpregadoId numeric(18) NOT NULL, TipoTemplate int NULL, Enviado YESNO NULL, Acao varchar(1) NULL )";
                    }
                    if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        sql = "CREATE TABLE [dbo].[TemplatesEnvioREP]( [TemplatesId] [int] NULL, [Rep] [int] NULL, [EmpregadoId] [numeric](18,0) NOT NULL, [TipoTemplate] [int] NULL, [Enviado] [bit] NULL, [Acao] [nvarchar](1) NULL ) ON [PRIMARY] ";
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
            catch (OleDbException excOleDB)
            {
                // Here, OleDb errors from the create go to the policy with the database-error
                // message rather than to TratarOleExcepTion.
                string msg = Resources.errACONTECEU_ERRO_DB;
                excOleDB.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(excOleDB, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }

        //Recria a tabela TemplatesREPAtualizado
        public void AlterarTabelaTemplatesREPAtualizado3_0_1_0()
        {
            String sql = "";
            ConfigBD_BI confBD = ConfigBD_BI.getInstance();
            CommandType cmdType = CommandType.Text;

            // This follows the same drop-then-create pattern as TemplatesEnvioREP. OleDb errors
            // from both statements go straight to the policy.
            sql = "DROP TABLE TemplatesREPAtualizado";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException excOleDB)
            {
                string msg = Resources.errACONTECEU_ERRO_DB;
                excOleDB.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(excOleDB, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }

            // sql is reset so that an unmatched connection type sends empty text instead of the
            // DROP again.
            sql = String.Empty;
            switch (cmdType)
            {
                case CommandType.Text:
                    if (configBD.tipoConexao == (int)TipoConexao.Access)
                    {
                        // Compared with TemplatesEnvioREP, this table has a Status int column and
                        // no TemplatesId, Enviado or Acao columns.
                        sql = "CREATE TABLE TemplatesREPAtualizado( Rep int NULL, EmpregadoId numeric(18) NOT NULL, TipoTemplate int NULL, Status int NULL)";
                    }
                    if (configBD.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        sql = "CREATE TABLE [dbo].[TemplatesREPAtualizado]( [Rep] [int] NULL, [EmpregadoId] [numeric](18,0) NOT NULL, [TipoTemplate] [int] NULL, [Status] [int] NULL) ON [PRIMARY] ";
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
            catch (OleDbException excOleDB)
            {
                string msg = Resources.errACONTECEU_ERRO_DB;
                excOleDB.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(excOleDB, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception exc)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", msg);
                bool reThrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
        }
    }
}

/*
 * Applies one-off upgrade steps to the configured database: adding or altering columns, creating
 * tables, replacing a primary key and seeding metadata rows. Most steps choose their SQL text by
 * configBD.tipoConexao, with one version for Access and one for SQL Server; a few send one fixed
 * text to every database. Each text becomes a DbCommand from
 * ConexaoDao.getInstance().Provedor.Comando, runs through the inherited ExecuteNonQuery and is
 * then disposed. OleDbException goes to the inherited TratarOleExcepTion; other exceptions get a
 * message attached and pass to the "Politica Da" policy, which decides on rethrow. No step checks
 * whether its change already exists, so a repeated run fails in the database and takes that same
 * error path.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
        /// <summary>
        /// Makes Templates.EmpregadorID an int NOT NULL. The text is the same for Access and SQL
        /// Server, so the inner switch only decides whether any statement is set. On SQL Server the
        /// ALTER fails while any row still holds NULL in that column. A primary key that includes
        /// EmpregadorID, as AtualizarChavePrimariaTemplates builds, needs the column to be NOT NULL
        /// first.
        /// </summary>
        public void AtualizarEmpregadorIDTemplates()
        {
            string strSQL = "";
            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            // commandType is fixed to Text just above, so only the Text branch runs and the
            // StoredProcedure branch never assigns strSQL.
            switch (commandType)
            {
                case CommandType.Text:
                    {
                        // The stored connection type picks the dialect. Only Access and SqlServer
                        // assign a statement; any other value leaves strSQL at its initial empty
                        // value when it reaches Comando.
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = "Alter Table Templates alter column EmpregadorID int not null";
                                break;
                            case TipoConexao.SqlServer:
                                strSQL = "Alter Table Templates alter column EmpregadorID int not null";
                                break;
                        }
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }
            // The try covers both building the command and running it, so a failure inside Comando
            // takes the same catch path as a failed statement.
            try
            {
                // Comando receives the raw text with no parameters attached, so the statement must
                // be complete exactly as written.
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    // The explicit finally releases the command whether or not the statement
                    // throws, and the null test keeps the cast from failing if no command was
                    // produced.
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                // OleDbException is caught before the general Exception clause because it derives
                // from it. With this order it goes only to the inherited handler and skips the
                // tagging and the policy below.
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                // Any other failure gets the resource text stored under the "mensagem" key of
                // Exception.Data, where handlers configured for the policy can read it.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                // HandleException runs the handlers configured for the "Politica Da" policy and
                // returns true when that policy asks for the original exception to be rethrown.
                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    // A bare throw keeps the original stack trace. When the policy returns false,
                    // the error is absorbed and the method returns as if the step had succeeded.
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces the primary key of Templates with PK_Templates, clustered on (IdBiometrico,
        /// EmpregadorID). The batch is T-SQL only (DECLARE, dynamic EXECUTE, INFORMATION_SCHEMA)
        /// and is sent whatever the connection type. The old key's name is looked up at run time,
        /// so the drop works whatever the existing constraint is called.
        /// </summary>
        public void AtualizarChavePrimariaTemplates()
        {
            try
            {
                StringBuilder str = new StringBuilder();
                // @sql holds the whole drop statement. The fixed prefix is 38 characters and a
                // constraint name is at most 128, so the longest result of 166 characters fits
                // well within varchar(400).
                str.Append(" Declare @sql varchar(400) ");
                // KEY_COLUMN_USAGE has one row per key column, so a two-column key returns its
                // name twice. TOP 1 keeps the subquery to a single value, because SET with a
                // subquery that returns more than one row raises an error.
                str.Append(" set @sql = (SELECT Top 1 'Alter Table Templates Drop Constraint ' + Constraint_Name ");
                str.Append("  FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE ");
                // The IsPrimaryKey test excludes foreign-key and unique constraints, which also
                // list their columns in KEY_COLUMN_USAGE.
                str.Append(" WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 ");
                str.Append(" AND table_name = 'Templates') ");
                // The dynamic drop must run before the ADD below, because a table can hold only
                // one primary key and PK_Templates could not be created while the old key exists.
                str.Append(" execute (@sql) ");
                // Both columns must be NOT NULL and each (IdBiometrico, EmpregadorID) pair must be
                // unique in the existing rows. Otherwise SQL Server rejects the new key after the
                // earlier drop has already run.
                str.Append(" Alter Table Templates add Constraint PK_Templates PRIMARY KEY CLUSTERED ");
                str.Append(" ( ");
                str.Append("  [IdBiometrico] ASC, ");
                str.Append("   [EmpregadorID] ");
                str.Append(" ) ");

                // The using block disposes the command even when ExecuteNonQuery throws, the same
                // effect as the explicit finally in the other steps.
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(str.ToString()))
                {
                    ExecuteNonQuery(dbCommand);
                }

            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds row 16 to TipoTerminalMetaDado. On SQL Server the INSERT is wrapped in SET
        /// IDENTITY_INSERT ON and OFF so that an explicit terminalId can be written into the
        /// table's identity column. The table name is qualified with the database name from
        /// configBD.NomeBD.
        /// </summary>
        public void AtualizarTabelaTerminalRepBioBarrasProxDemo_plus()
        {
            string strSQL = "";

            string strSetIdentityInsert = "";
            string strSetIdentityPost = "";

            string strSQLUnitario = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        TipoConexao tipoConexao = ((TipoConexao)configBD.tipoConexao);
                        // Only SqlServer gets the identity wrappers. For Access both stay empty,
                        // so strSQL is just the bare INSERT.
                        if (tipoConexao == TipoConexao.SqlServer)
                        {
                            // The trailing space after ON and the leading space before the OFF
                            // text keep the three parts apart once they are concatenated.
                            strSetIdentityInsert = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] ON ";
                            strSetIdentityPost = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] OFF ";
                        }

                        // The row is inserted unconditionally. If terminalId 16 already exists in
                        // a key column, the database rejects it and the error goes through the
                        // handling below.
                        strSQLUnitario = @"INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (16,'Inner Rep Plus Demonstração')";

                        // Example: SqlServer with NomeBD Db1 yields "SET IDENTITY_INSERT
                        // [Db1].[dbo].[TipoTerminalMetaDado] ON INSERT INTO TipoTerminalMetaDado
                        // ... SET IDENTITY_INSERT [Db1].[dbo].[TipoTerminalMetaDado] OFF", sent as
                        // one batch.
                        strSQL = strSetIdentityInsert + strSQLUnitario + strSetIdentityPost;

                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }
            try
            {
                // Autonumbering is turned off before the insert and back on after it. The finally
                // block below runs HabilitarAutonumeracao for this table even if the insert throws.
                this.DesabilitarAutonumeracao("TipoTerminalMetaDado");
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
            finally
            {
                this.HabilitarAutonumeracao("TipoTerminalMetaDado");
            }
        }

        /// <summary>
        /// Adds an integer FormatoCartaoProxID column to REP. The two dialects differ only in ADD
        /// COLUMN versus ADD and in INTEGER versus INT.
        /// </summary>
        public void AtualizarREPFormatoCartaoProx_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {

                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE REP ADD COLUMN FormatoCartaoProxID INTEGER";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE REP ADD FormatoCartaoProxID INT";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Seeds FormatoCartaoMetaDado with format id 7, whose pattern lists the sixteen positions
        /// 01 to 16; the text is identical for both connection types. Unlike the terminal step, no
        /// IDENTITY_INSERT is set, so on SQL Server this succeeds only if FormatoCartaoID is not an
        /// identity column.
        /// </summary>
        public void AtualizarREPMetaDatosAbatrack_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {

                            case TipoConexao.Access:
                                strSQL = @" INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) VALUES (7,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16','Considerar todos os dígitos do cartão (Abatrack)')";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @" INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID,FormatoCartao,descricaoFormato) VALUES (7,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16','Considerar todos os dígitos do cartão (Abatrack)')";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds two nullable integer columns to Templates, InfoNivelSeguranca and then
        /// NivelSeguranca, each with its own try/catch. If the first ALTER fails and the policy
        /// absorbs the error, the second still runs.
        /// </summary>
        public void AtualizarTemplatesNaoEmulado_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @" ALTER TABLE Templates ADD COLUMN InfoNivelSeguranca Integer null";
                                break;
                            case TipoConexao.SqlServer:
                                strSQL = @" ALTER TABLE Templates ADD InfoNivelSeguranca Int null";
                                break;
                        }
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }
            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    // Rethrowing here leaves the method at once, so the NivelSeguranca step below
                    // is never attempted.
                    throw;
                }
            }

            // strSQL is reused. For Access and SqlServer the second switch overwrites it, so the
            // first statement is not sent again.
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @" ALTER TABLE Templates ADD COLUMN NivelSeguranca Integer null";
                                break;
                            case TipoConexao.SqlServer:
                                strSQL = @" ALTER TABLE Templates ADD  NivelSeguranca Int null";
                                break;
                        }
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }
            }

            // This try is independent of the first one. It runs after the first statement
            // succeeded or after its error was absorbed by the policy.
            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the flag SobrescreveTemplates to Configuracoes as NOT NULL with a false default.
        /// The DEFAULT is what allows a NOT NULL column to be added to a table that already has
        /// rows, because SQL Server fills each existing row with 0.
        /// </summary>
        public void CriarSobrescreveTemplates()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                // Access spells the type YESNO and the false default NO, while SQL
                                // Server uses Bit and 0, so both dialects end with the same
                                // false-valued column.
                                strSQL = @" ALTER TABLE Configuracoes ADD COLUMN SobrescreveTemplates YESNO not null DEFAULT NO";
                                break;
                            case TipoConexao.SqlServer:
                                strSQL = @" ALTER TABLE Configuracoes ADD SobrescreveTemplates Bit not null DEFAULT 0";
                                break;
                        }
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }
            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same single-column pattern as the other steps, but a transaction is started first.
        /// Nothing in this method commits or rolls back that transaction. The statement uses the
        /// Access form (ADD COLUMN, which the SQL Server and Oracle providers turn into ADD) for
        /// every connection type.
        /// </summary>
        public void AtualizarTabelaEnvioRep_CpfResponsavel()
        {
            IniciarTransacao();

            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        strSQL = @"ALTER TABLE EnvioREP ADD COLUMN CpfResponsavel nVarchar(20)";
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }
            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// One statement for all database types, in the Access form (ADD COLUMN, which the SQL
        /// Server and Oracle providers turn into ADD). A column of 200 characters is added.
        /// </summary>
        public void AtualizarTabelaEnvioRep_ChavePublicaRepPlus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        strSQL = @"ALTER TABLE EnvioREP ADD COLUMN ChavePublicaRepPlus nVarchar(200)";
                        break;
                    }
                case CommandType.StoredProcedure:
                    {
                        break;
                    }
            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates LogEmpregados in the dialect of the configured database, with no primary key or
        /// index. There is no CommandType switch here, only the connection-type one. The two
        /// versions declare the same seven columns in the same order; EmpregadoId and EmpregadorId
        /// are the only NOT NULL ones.
        /// </summary>
        private void CriaTabelaLogsAtualizacaoEmpregados()
        {
            string strSQL = "";
            StringBuilder Condicao = new StringBuilder(string.Empty);
            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            switch ((TipoConexao)configBD.tipoConexao)
            {
                // Access declares STATUS as TEXT(120) and the other text columns as Varchar,
                // matching the nvarchar lengths in the SQL Server version.
                case TipoConexao.Access:
                    //ACCESS
                    strSQL = "CREATE TABLE LogEmpregados ( EmpregadoId Integer not NULL,   Pis Varchar(20),  STATUS" +
                             " TEXT(120),  RepId Integer null,  TipoAtualizacao Varchar(1),   Nome Varchar(255),  EmpregadorId Integer not NULL) ";
                    break;

                // STATUS gets an explicit Latin1_General_CI_AS collation, so comparisons on it
                // ignore case but not accents, whatever the database default is. ON [PRIMARY]
                // places the table in the primary filegroup.
                case TipoConexao.SqlServer:
                    //SqlServer  
                    strSQL = "CREATE TABLE [dbo].[LogEmpregados]( [EmpregadoId] [Int] not NULL, [Pis] [nvarchar](20)NULL," +
                             "[STATUS] [nvarchar](120) COLLATE Latin1_General_CI_AS NULL,[RepId] [Int]NULL, " +
                             "[TipoAtualizacao] [nvarchar](1) NULL, [Nome] [nvarchar](255) NULL,[EmpregadorId] [Int]not NULL,) " +
                             "ON [PRIMARY]";
                    break;
            }

            try
            {
                // CREATE TABLE fails if LogEmpregados already exists, and that error takes the
                // same catch path as any other.
                using (DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    this.ExecuteNonQuery(DbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                this.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }   

        /// <summary>
        /// Creates ExclusoesEmpregadosRepPlus with three columns and no key. EmpregadorID and RepID
        /// are NOT NULL and Pis may be null; Access uses VARCHAR where SQL Server uses nvarchar,
        /// both 20 long.
        /// </summary>
        private void CriaTabelaExclusoesEmpregadosRepPlus()
        {
            string strSQL = "";
            StringBuilder Condicao = new StringBuilder(string.Empty);
            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    //ACCESS
                    strSQL = "CREATE TABLE ExclusoesEmpregadosRepPlus ( " +
                          "EmpregadorID INTEGER NOT NULL, " +
                        "  Pis VARCHAR (20) NULL, " +
                         " RepID INTEGER NOT NULL)";
                    break;

                case TipoConexao.SqlServer:
                    //SqlServer  
                    strSQL = "CREATE TABLE [dbo].[ExclusoesEmpregadosRepPlus](  " +
                             "[EmpregadorID] [int]not NULL,  " +
                             "[Pis] [nvarchar](20) NULL,  " +
                             "[RepID] [int]not NULL    " +
                             ") ON [PRIMARY]";
                    break;
            }

            try
            {
                // The using block takes the place of the explicit finally used in the public
                // steps. In both forms the command is released when the statement ends or throws.
                using (DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    this.ExecuteNonQuery(DbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                this.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable 16-character CPF column to Operador, declared as Varchar on Access and
        /// nvarchar on SQL Server.
        /// </summary>
        public void AtualizarTabelaOperadores_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE Operador ADD COLUMN CPF Varchar(16) NULL";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE Operador ADD CPF nvarchar(16) NULL";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable 16-character ConfiguracaoLeitorCPF column to Rep.
        /// AtualizarTabelaEnvioRep_ConfiguracaoLeitorCpf_plus adds a column with the same name,
        /// size and types to EnvioRep.
        /// </summary>
        public void AtualizarTabelaRep_ConfiguracaoLeitorCpf_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE Rep ADD COLUMN ConfiguracaoLeitorCPF Varchar(16) NULL";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE Rep ADD ConfiguracaoLeitorCPF nvarchar(16) NULL";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable DateTime ConfiguracaoLeitorDataHora column to Rep. The type name is the
        /// same in both dialects, so the two branches differ only in ADD COLUMN versus ADD.
        /// </summary>
        public void AtualizarTabelaRepConfiguracaoLeitorDataHora_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE Rep ADD COLUMN ConfiguracaoLeitorDataHora DateTime NULL";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE Rep ADD ConfiguracaoLeitorDataHora DateTime NULL";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the same column as on Rep to EnvioRep: nullable, 16 characters, Varchar on Access
        /// and nvarchar on SQL Server.
        /// </summary>
        public void AtualizarTabelaEnvioRep_ConfiguracaoLeitorCpf_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE EnvioRep ADD COLUMN ConfiguracaoLeitorCPF Varchar(16) NULL";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE EnvioRep ADD ConfiguracaoLeitorCPF nvarchar(16) NULL";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable boolean Processado to Empregado, YESNO on Access and Bit on SQL Server.
        /// With no DEFAULT, existing SQL Server rows get NULL rather than 0, so code reading the
        /// column sees NULL, not false, for them.
        /// </summary>
        public void AtualizarTabelaEmpregadosProcessado_plus()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = @"ALTER TABLE Empregado ADD COLUMN Processado YESNO NULL";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = @"ALTER TABLE Empregado ADD Processado Bit NULL";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds numDigitosFixos to ConfiguracaoGeral as a nullable integer with default 0. On SQL
        /// Server, a default on a nullable column added without WITH VALUES applies only to later
        /// inserts: existing rows get NULL, while a row inserted afterwards without this column
        /// gets 0.
        /// </summary>
        public void AtualizarTabelaREPNumDigitosFixos()
        {
            string strSQL = "";

            StringBuilder Condicao = new StringBuilder(string.Empty);

            BrimeNo.Framework.Core.ConfigBD_BI.getInstance();
            CommandType commandType = CommandType.Text;

            switch (commandType)
            {
                case CommandType.Text:
                    {
                        switch ((TipoConexao)configBD.tipoConexao)
                        {
                            case TipoConexao.Access:
                                strSQL = "ALTER TABLE ConfiguracaoGeral ADD COLUMN numDigitosFixos Integer NULL DEFAULT 0 ";
                                break;

                            case TipoConexao.SqlServer:
                                strSQL = "ALTER TABLE ConfiguracaoGeral ADD numDigitosFixos int NULL DEFAULT 0 ";
                                break;
                        }
                        break;
                    }

                case CommandType.StoredProcedure:
                    {
                        break;
                    }

            }

            try
            {
                DbCommand DbCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
                try
                {
                    this.ExecuteNonQuery(DbCommand);
                }
                finally
                {
                    if (DbCommand != null)
                    {
                        ((IDisposable)DbCommand).Dispose();
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException odbEx)
            {
                base.TratarOleExcepTion(odbEx);
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool desejaRethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (desejaRethrow == true)
                {
                    throw;
                }
            }
        }
    }
}

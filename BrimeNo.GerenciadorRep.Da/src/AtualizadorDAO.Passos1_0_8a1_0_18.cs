/*
 * Schema-upgrade steps, one method per step, that run DDL and data updates against either an
 * Access (OLE DB) or a SQL Server database. Each step reads the connection type from
 * configuration, picks the dialect-specific SQL text, wraps it in a command from the ConexaoDao
 * provider, and runs it through the inherited ExecuteNonQuery or ExecuteDataReader helpers.
 * Several steps depend on earlier ones: an UPDATE can only run once the ALTER TABLE that adds its
 * column has succeeded, so callers must keep the ADD-then-UPDATE order. Every step handles errors
 * the same way: OleDbException goes to TratarOleExcepTion, and anything else is tagged with a
 * message and passed to the Enterprise Library policy "Politica Da".
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Data.OleDb;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.SqlClient;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe que atualiza os dados da tabela Rep do banco de dados. A classe herda de 
    /// <c>AcessoBanco</c> que possui atributos e métodos comuns a todas as DAO.
    /// </summary>
    public partial class AtualizadorDAO : AcessoBanco
    {
        /// <summary>
        /// Creates the GrupoRepXusuario link table with two nullable int columns, GrupoRepId and
        /// EmpregadoID. No key or constraint is declared, so duplicate pairs are not rejected by
        /// the schema. The two dialects differ only in the dbo schema prefix used on SQL Server.
        /// </summary>
        private void CriaTabelaGruposRepXusuarios1_0_8_0_2()
        {
            string sqlLocal = "", sqlAccess;
            sqlAccess = string.Empty;
            // The connection type is read from the configuration singleton on every call. If it
            // matches neither Access nor SqlServer, sqlLocal keeps its empty initial value, and
            // that empty text is what gets passed to Comando.
            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            if (configBd.tipoConexao == (int)TipoConexao.Access)
            {
                sqlLocal = "CREATE TABLE GrupoRepXusuario (GrupoRepId INT NULL,  EmpregadoID INT NULL)";
            }
            else if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                sqlLocal = "CREATE TABLE dbo.GrupoRepXusuario (GrupoRepId INT NULL,  EmpregadoID INT NULL)";
            }

            try
            {
                // The provider builds a command of the right ADO.NET type for the configured
                // database. The using block disposes the command even when ExecuteNonQuery throws,
                // before the catch clauses run.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                // OLE DB errors, which only the Access path produces, are handed off whole. This
                // catch comes before the general one, so it takes precedence for that type.
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                // Any other exception gets the resource message stored in its Data dictionary
                // under the key "mensagem", so handlers configured in the policy can read a
                // user-facing text.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                // HandleException returns true when the "Politica Da" policy asks for a rethrow.
                // When it returns false, the exception is swallowed and the method returns
                // normally, as if the step had succeeded.
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    // A bare throw rethrows the original exception with its stack trace intact.
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable GrupoRepID int column to Rep. UpdateRep1_0_8_0_6 writes to this column,
        /// so this step must succeed first.
        /// </summary>
        private void AlteraTabelaRep1_0_8_0_3()
        {
            string sqlLocal = "", sqlAccess;
            sqlAccess = string.Empty;
            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            if (configBd.tipoConexao == (int)TipoConexao.Access)
            {
                // Access DDL needs the COLUMN keyword after ADD.
                sqlLocal = "ALTER TABLE Rep ADD COLUMN GrupoRepID INT NULL";
            }
            else if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                // T-SQL does not accept ADD COLUMN, so the SQL Server branch uses plain ADD.
                sqlLocal = "ALTER TABLE Rep ADD GrupoRepID INT NULL";
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds the nullable UTILIZA_GRUPOS flag to Configuracoes. The flag type differs by engine:
        /// YESNO on Access, BIT on SQL Server. UpdateConfiguracoes1_0_8_0_7 depends on this column.
        /// </summary>
        private void AlteraConfiguracoes1_0_8_0_4()
        {
            string sqlLocal = "", sqlAccess;
            sqlAccess = string.Empty;
            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            if (configBd.tipoConexao == (int)TipoConexao.Access)
            {
                sqlLocal = "ALTER TABLE Configuracoes ADD COLUMN UTILIZA_GRUPOS YESNO NULL";
            }
            else if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                sqlLocal = "ALTER TABLE Configuracoes ADD UTILIZA_GRUPOS BIT NULL";
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds a nullable GrupoId int column to StatusPapel, with the same Access/SQL Server ADD
        /// COLUMN versus ADD split as the other ALTER steps.
        /// </summary>
        private void AlteraStatusPapel1_0_8_0_5()
        {
            string sqlLocal = "", sqlAccess;
            sqlAccess = string.Empty;
            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            if (configBd.tipoConexao == (int)TipoConexao.Access)
            {
                sqlLocal = "ALTER TABLE StatusPapel ADD COLUMN GrupoId INT NULL";
            }
            else if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                sqlLocal = "ALTER TABLE StatusPapel ADD GrupoId INT NULL";
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets GrupoRepId to 0 on every Rep row. The column added by AlteraTabelaRep1_0_8_0_3
        /// starts as NULL, and this step replaces that NULL with 0.
        /// </summary>
        private void UpdateRep1_0_8_0_6()
        {
            string sqlAccess = string.Empty;

            // The same text is valid in both dialects, so no connection-type check is made. There
            // is no WHERE clause, so any value already in the column is overwritten too.
            string sqlLocal = "UPDATE Rep SET GrupoRepId = 0";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets UTILIZA_GRUPOS to false on every Configuracoes row. It requires the column from
        /// AlteraConfiguracoes1_0_8_0_4.
        /// </summary>
        private void UpdateConfiguracoes1_0_8_0_7()
        {
            string sqlAccess = string.Empty;

            // Zero means false for both an Access YESNO column and a SQL Server BIT column, so one
            // statement serves both engines.
            string sqlLocal = "UPDATE Configuracoes SET UTILIZA_GRUPOS = 0";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlLocal))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Método que atualiza a tabela Rep no banco de dados.
        /// </summary>
        public void AlteraTabelaRep1_0_14_0()
        {
            string sqlAccess = "";

            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            // tipoComando is fixed to Text, so the SQL is always chosen inside the Text case.
            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    if (configBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        // Adds the Rederemota flag to Rep with no NULL or DEFAULT clause, so
                        // existing rows get NULL. AlteraTabelaRep1_0_14_1 then fills the column
                        // from Configuracoes.
                        sqlAccess = "ALTER TABLE Rep ADD COLUMN Rederemota YESNO ";
                    }
                    else if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        sqlAccess = "ALTER TABLE Rep ADD Rederemota bit ";
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Método que atualiza a tabela Rep no banco de dados para o valor REDE_REMOTA da tabela Configurações
        /// </summary>
        public void AlteraTabelaRep1_0_14_1()
        {
            // Copies the REDE_REMOTA setting into every Rep row's rederemota column in two
            // commands: first a SELECT that reads the value, then a parameterised UPDATE that
            // writes it. This step requires the column created by AlteraTabelaRep1_0_14_0.
            string sqlAccess = "", sqlTipoValor = "";
            // The array is declared as DbParameter[] so it can hold either provider's parameters.
            // It is replaced below with the array type that matches the connection.
            DbParameter[] param = new OleDbParameter[1];
            DbDataReader dr = null;
            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    // No WHERE clause, so all Rep rows receive the same value.
                    sqlAccess = "update Rep set rederemota = @rederemota ";
                    sqlTipoValor = "select REDE_REMOTA from Configuracoes";
                    break;
                case CommandType.StoredProcedure:

                    break;
            }
            // The parameter class must match the provider that builds the command. Boolean is used
            // for OLE DB and Bit for SQL Server, matching the YESNO and bit column types added in
            // 1_0_14_0.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    param = new OleDbParameter[1];               
                    param[0] = new OleDbParameter("@rederemota", OleDbType.Boolean);                    
                break;

                case TipoConexao.SqlServer:
                    param = new SqlParameter[1];                    
                    param[0] = new SqlParameter("@rederemota", SqlDbType.Bit);
                    break;
            }
            try
            {
                // The SELECT runs first so its result can be bound into the UPDATE's parameter.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlTipoValor))
                {
                    dr = ExecuteDataReader(cmd);
                    // Each row read overwrites the parameter value, so if Configuracoes holds
                    // several rows, the last row read wins. For example, if the rows read are true
                    // and then false, every Rep row is set to false. If there are no rows, no
                    // value is assigned here.
                    while (dr.Read())
                    {                       
                        // GetValue returns the raw provider value. A NULL in REDE_REMOTA arrives
                        // as DBNull.Value and is written to Rep as NULL.
                        param[0].Value = dr.GetValue(0);             
                    }
                    // The reader is not inside a using block, so it is closed explicitly here.
                    // This ensures no reader is still open when the UPDATE command runs.
                    dr.Close();

                }         
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    // The same parameter instance filled by the read loop is attached to the
                    // UPDATE, carrying the value just read.
                    cmd.Parameters.AddRange(param);
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        #region [v1.0.16]

        /// <summary>
        /// Método que Cria a Tabela EnvioREP no Banco de Dados
        /// </summary>
        public void CriarTabelaEnvioRep1_0_16_0()
        {
            // Creates the EnvioREP table with an auto-numbered ID plus employer, Rep, record-type,
            // sent/error and template-action columns. The ConfigBD_BI result is not kept; the
            // dialect is taken from the configBD member instead.
            string sqlAccess = "";
            ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // On Access, ID is an AUTOINCREMENT column, and no primary key is
                            // declared in this statement. The other columns are all nullable, with
                            // booleans stored as YESNO.
                            sqlAccess = "CREATE TABLE EnvioREP " +
                                        "(ID AUTOINCREMENT, empregadorID int NULL, Rep int NULL, TipoRegistro int NULL, Enviado YESNO NULL, RepClient YESNO NULL, Erro varchar(255) NULL, AcaoTemplate varchar(1) NULL,ModeloFim int NULL,CancelarOperacao YESNO )";
                            break;
                        case TipoConexao.SqlServer:
                            // On SQL Server, ID is a bigint IDENTITY starting at 1 with step 1. It
                            // carries both a clustered primary key and a separate unique
                            // nonclustered constraint, and both are placed on the PRIMARY
                            // filegroup.
                            sqlAccess = "CREATE TABLE [dbo].[EnvioREP]( [ID] [bigint] IDENTITY(1,1) NOT NULL, [empregadorID] [int] NULL, [Rep] [int] NULL, [TipoRegistro] [int] NULL, [Enviado] [bit] NULL, [RepClient] [bit] NULL, [Erro] [nvarchar](255) NULL, [AcaoTemplate] [nvarchar](1) NULL, [ModeloFim] [int] NULL, [CancelarOperacao] [bit] NULL, CONSTRAINT [PK_EnvioREP] PRIMARY KEY CLUSTERED  (     [ID] ASC )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY],  CONSTRAINT [IX_EnvioREP] UNIQUE NONCLUSTERED  (     [ID] ASC )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] ) ON [PRIMARY] ";
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Método que Cria a Tabela Serviço no Banco de Dados
        /// </summary>
        public void CriarTabelaServico1_0_16_0()
        {
            // Creates the Servico table, which has a single nullable DtHrUtilizacao DATETIME
            // column. The only difference between dialects is the dbo prefix.
            string sqlAccess = "";
            ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            sqlAccess = "CREATE TABLE Servico " +
                                        "(DtHrUtilizacao DATETIME NULL)";
                            break;
                        case TipoConexao.SqlServer:
                            sqlAccess = "CREATE TABLE dbo.Servico (DtHrUtilizacao DATETIME NULL)";
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Método que Cria a Tabela TemplatesEnvioREP no Banco de Dados
        /// </summary>
        public void CriarTabelaTemplatesREP1_0_16_0()
        {
            // Creates TemplatesEnvioREP, which holds per-card templates queued for sending to a
            // Rep. It has the same dialect split as the other CREATE TABLE steps.
            string sqlAccess = "";
            ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // Cartao, a numeric(18) column, is the only NOT NULL column; every
                            // other column accepts NULL. On Access, the template columns are of
                            // type text.
                            sqlAccess = "CREATE TABLE TemplatesEnvioREP" +
                                        "( empregadorID int NULL, Rep int NULL, Cartao numeric(18) NOT NULL," +
                                        " Nome varchar(200) NULL, Senha varchar(50) NULL, Template1 text NULL, Template2 text NULL, TipoTemplate int NULL, " +
                                        "Enviado YESNO NULL, Acao varchar(1) NULL )";
                            break;
                        case TipoConexao.SqlServer:
                            // On SQL Server, the template columns are nvarchar(900) rather than an
                            // unbounded type. Template values longer than 900 characters will not
                            // fit in this table.
                            sqlAccess = "CREATE TABLE [dbo].[TemplatesEnvioREP]( " +
                                        "[empregadorID] [int] NULL, [Rep] [int] NULL, [Cartao] [numeric](18,0) NOT NULL," +
                                        " [Nome] [nvarchar](200) NULL, [Senha] [nvarchar](50) NULL, [Template1] [nvarchar](900) NULL," +
                                        " [Template2] [nvarchar](900) NULL, [TipoTemplate] [int] NULL, [Enviado] [bit] NULL, [Acao] [nvarchar](1) NULL " +
                                        ") ON [PRIMARY] ";
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Método que Cria a Tabela TemplatesREPAtualizado no Banco de Dados
        /// </summary>
        public void CriarTabelaTemplatesREPAtualizado1_0_16_0()
        {
            // Creates TemplatesREPAtualizado. Its columns match TemplatesEnvioREP except that it
            // has a Status int column and no Enviado or Acao columns.
            string sqlAccess = "";
            ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    switch ((TipoConexao)configBD.tipoConexao)
                    {
                        case TipoConexao.Access:
                            // As in TemplatesEnvioREP, Cartao is the only NOT NULL column, and
                            // Access stores the templates as text.
                            sqlAccess = "CREATE TABLE TemplatesREPAtualizado" +
                                        "( empregadorID int NULL, Rep int NULL, Cartao numeric(18) NOT NULL," +
                                        " Nome varchar(200) NULL, Senha varchar(50) NULL, Status int NULL, Template1 text NULL, Template2 text NULL, TipoTemplate int NULL " +
                                        ")";
                            break;
                        case TipoConexao.SqlServer:
                            sqlAccess = "CREATE TABLE [dbo].[TemplatesREPAtualizado]( " +
                                        "[empregadorID] [int] NULL, [Rep] [int] NULL, [Cartao] [numeric](18,0) NOT NULL," +
                                        " [Nome] [nvarchar](200) NULL, [Senha] [nvarchar](50) NULL, [Status] int NULL, [Template1] [nvarchar](900) NULL," +
                                        " [Template2] [nvarchar](900) NULL, [TipoTemplate] [int] NULL " +
                                        ") ON [PRIMARY] ";
                            break;
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Adiciona as Novas Colunas na Tabela ColetaAutomatica
        /// </summary>
        public void AlterarTabelaColetaAutomatica1_0_16_0()
        {
            // Adds two columns to ColetaAutomatica in a single ALTER statement: a nullable
            // Servidor flag and a NOT NULL VerificarStatusPapel flag that defaults to true.
            string sqlAccess = "";

            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    // The two connection checks are separate ifs rather than else-if. Only one of
                    // them can match a given tipoConexao, and if neither matches, sqlAccess stays
                    // empty.
                    if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        sqlAccess = "ALTER TABLE ColetaAutomatica ADD " +
                                    "Servidor bit null,VerificarStatusPapel bit not null  DEFAULT 1 ";
                    }
                    // On Access, YES is the literal used as the DEFAULT value for the YESNO
                    // column.
                    if (configBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        sqlAccess = "ALTER TABLE ColetaAutomatica ADD COLUMN " +
                                    "Servidor YESNO null,VerificarStatusPapel YESNO not null DEFAULT YES ";
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Atualiza a nova coluna VerificarStatusPapel da Tabela: ColetaAutomatica para Verdadeiro.
        /// </summary>
        public void AtualizarVerificarStatusPapelColetaAutomatica1_0_16_0()
        {
            // Sets VerificarStatusPapel to true on every ColetaAutomatica row, using each engine's
            // numeric encoding for true. It requires the column from
            // AlterarTabelaColetaAutomatica1_0_16_0.
            string sqlAccess = "";

            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // A SQL Server bit stores true as 1.
                        sqlAccess = "UPDATE ColetaAutomatica SET VerificarStatusPapel = 1";
                    }
                    if (configBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        // An Access YESNO field stores true as -1, so writing 1 here would not
                        // produce the same value that YES does.
                        sqlAccess = "UPDATE ColetaAutomatica SET VerificarStatusPapel = -1";
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }
        #endregion [v1.0.16]

        #region [v1.0.17]

        /// <summary>
        /// Adiciona as Novas Colunas na Tabela ColetaAutomatica
        /// </summary>
        public void AlterarTabelaColetaAutomatica1_0_17_0()
        {
            // Adds a nullable GerarArquivoAFD flag with a default of true. On SQL Server, adding a
            // nullable column with a DEFAULT but without WITH VALUES leaves existing rows NULL.
            // That is why the next method sets the column explicitly.
            string sqlAccess = "";

            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // In this SQL Server branch, DEFAULT 1 applies only to rows inserted after
                        // the column exists.
                        sqlAccess = "ALTER TABLE ColetaAutomatica ADD " +
                                    "GerarArquivoAFD bit null DEFAULT 1 ";
                    }
                    if (configBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        // The Access branch uses YESNO with DEFAULT YES, mirroring the SQL Server
                        // bit with DEFAULT 1.
                        sqlAccess = "ALTER TABLE ColetaAutomatica ADD COLUMN " +
                                    "GerarArquivoAFD YESNO null DEFAULT YES ";
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Atualiza a nova coluna GerarArquivoAFD da Tabela: ColetaAutomatica para Verdadeiro.
        /// </summary>
        public void AtualizarVerificarStatusPapelColetaAutomatica1_0_17_0()
        {
            // Despite its name, this method writes GerarArquivoAFD, not VerificarStatusPapel. It
            // sets the flag to true on every row, using 1 for SQL Server and -1 for Access.
            string sqlAccess = "";

            ConfigBD_Entidade configBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    if (configBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        sqlAccess = "UPDATE ColetaAutomatica SET GerarArquivoAFD = 1";
                    }
                    if (configBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        sqlAccess = "UPDATE ColetaAutomatica SET GerarArquivoAFD = -1";
                    }
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess))
                {
                    ExecuteNonQuery(cmd);
                }

            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts five fixed descriptions into TipoTerminalMetaDado, each as its own command. The
        /// method does not check for existing rows, so running it again issues the same five
        /// inserts.
        /// </summary>
        public void InserirTipoTerminalMetaDado1_0_17_0()
        {
            List<string> sqlAccess = new List<string>();

            string sqlCommand = string.Empty;

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    // Only descricao is supplied, so any other columns of TipoTerminalMetaDado get
                    // whatever values the table defines for them.
                    sqlAccess.Add("INSERT INTO TipoTerminalMetaDado (descricao)VALUES ('Inner Ponto Bio')");
                    sqlAccess.Add("INSERT INTO TipoTerminalMetaDado (descricao)VALUES ('Inner Ponto Barras')");
                    sqlAccess.Add("INSERT INTO TipoTerminalMetaDado (descricao)VALUES ('Inner Ponto Prox')");
                    sqlAccess.Add("INSERT INTO TipoTerminalMetaDado (descricao)VALUES ('Inner Ponto Bio Barras')");
                    sqlAccess.Add("INSERT INTO TipoTerminalMetaDado (descricao)VALUES ('Inner Ponto Bio Prox')");
                    break;

                case CommandType.StoredProcedure:

                    break;
            }
            try
            {
                // The inserts run in list order. An exception ends the loop at the failing insert,
                // and rows inserted before it are not undone by this method.
                for(int i = 0 ; i < sqlAccess.Count; i++)
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlAccess[i]))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }

        #endregion


        #region [v1.0.18]

        /// <summary>
        /// Reads ColetaAutoIntervaloIndex from the first ColetaAutomatica row. When that value is
        /// 25, the method turns GerarArquivoAFD off for all rows; otherwise it changes nothing. It
        /// depends on the GerarArquivoAFD column added in 1_0_17_0.
        /// </summary>
        public void AtualizarGerarArquivoAFDColetaAuto1_0_18_0()
        {
            string sqlComando = "";

            CommandType tipoComando = CommandType.Text;
            switch (tipoComando)
            {
                case CommandType.Text:
                    // No ORDER BY is given, so which row counts as first depends on the order the
                    // engine returns rows in.
                    sqlComando = "SELECT ColetaAutoIntervaloIndex FROM ColetaAutomatica";
                    break;
                case CommandType.StoredProcedure:

                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlComando))
                {
                    using (DbDataReader dataReader = ExecuteDataReader(cmd))
                    {
                        // Only one Read is made, so any rows after the first are not examined. If
                        // the table is empty, the method ends without updating anything.
                        if (dataReader.Read())
                        {
                            // A NULL index is treated as 0, so it never matches 25. For example, a
                            // stored 25 triggers the update, while 24 or NULL leaves the table
                            // untouched.
                            int temp = (dataReader[0] is DBNull) ? 0 : dataReader.GetInt32(0);

                            if (temp == 25)
                            {
                                // The reader is closed before the UPDATE command is created, so it
                                // is no longer open while the update runs. The enclosing using
                                // block still disposes it afterwards.
                                dataReader.Close();
                                // No WHERE clause, so every row's GerarArquivoAFD becomes false,
                                // not just the row that was read.
                                sqlComando = "UPDATE ColetaAutomatica SET GerarArquivoAFD = 0";

                                using (DbCommand cmd2 = ConexaoDao.getInstance().Provedor.Comando(sqlComando))
                                {
                                    // This calls the command's own ExecuteNonQuery directly,
                                    // rather than the inherited ExecuteNonQuery helper that the
                                    // other steps use.
                                    cmd2.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (OleDbException ole)
            {
                TratarOleExcepTion(ole);
            }
            catch (Exception exc)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(exc, "Politica Da"))
                {
                    throw;
                }
            }
        }
        #endregion

    }
}

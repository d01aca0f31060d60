/*
 * Upgrades the application's database schema step by step: each private method builds one CREATE
 * TABLE, ALTER TABLE or INSERT statement (or, in the first step, one ALTER per listed table) and
 * runs it once. Methods that read ConfigBD_BI.getInstance() choose Access or SQL Server syntax
 * from tipoConexao, while the rest send the same text to any backend. Every step asks the shared
 * ConexaoDao instance's Provedor for a command built from that text and runs it through the
 * inherited ExecuteNonQuery. Errors split two ways: OleDbException goes to TratarOleExcepTion, and
 * any other exception is labelled with a resource message and passed to the Enterprise Library
 * policy "Politica Da", which decides whether to rethrow. The methods keep no state between calls
 * and check nothing first, so each assumes the tables it alters exist and the columns or tables it
 * adds do not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using Conexao = BrimeNo.GerenciadorRep.Da.Conexao; 
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.Framework.Core;

namespace BrimeNo.GerenciadorRep.Da
{
	public partial class AtualizadorDAO : Conexao.AcessoBanco
	{

        #region versao 1.0.3.0
        /// <summary>
        /// Adds a processado YESNO column to each table named by the entries from
        /// PesquisarRegistrosRepAFD, one ALTER TABLE per entry; an empty list issues no statement
        /// at all. The try sits inside the loop, so a failure on one table is handled for that
        /// table alone and the loop moves on, unless the policy asks for a rethrow, which ends the
        /// method and leaves the remaining tables unaltered.
        /// </summary>
        private void AlteraTabelasAFD1_0_3_0()
        {
            // aux carries the SQL text for the current statement; it is overwritten on every pass
            // of the loop.
            string	aux				= "";
			// aux2 is only used to hold the resource message attached to an unexpected exception.
			string	aux2			= string.Empty;
            // tipoComando is fixed to Text here, so the switch below always takes the Text branch.
            CommandType tipoComando = CommandType.Text; 
             
            RepAFD repAFD = new RepAFD();
            // Each entry's nomeTabela is spliced directly into the SQL text, so it must already be
            // a valid table name for the backend as stored.
            List<Bi.Entidade.RepAFD> listaRepAFD  = repAFD.PesquisarRegistrosRepAFD();

            foreach (Bi.Entidade.RepAFD repAFD_ in listaRepAFD)
            {
                switch (tipoComando)
                {
                    case CommandType.Text:
                        // Example: an entry whose nomeTabela is AFD_1 yields ALTER TABLE AFD_1 ADD
                        // COLUMN processado YESNO. YESNO is Access's boolean type, and this text
                        // is the same whatever tipoConexao is configured.
                        aux = "ALTER TABLE " + repAFD_.nomeTabela + " ADD COLUMN processado YESNO";
                        break;
                    case CommandType.StoredProcedure:
                        break;
                }

                try
                {
                    // The command is built by the shared ConexaoDao instance's Provedor from the
                    // text in aux; the using block disposes it after ExecuteNonQuery returns or
                    // throws.
                    using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                        this.ExecuteNonQuery(dbCommand);
                }
                catch (OleDbException ex)
                {
                    // OleDbException has to be caught before Exception, since C# rejects a general
                    // catch placed ahead of a more specific one; whether this error then
                    // propagates is up to TratarOleExcepTion.
                    this.TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    // The resource text is attached to the exception itself so the policy's
                    // handlers receive it together with the error.
                    aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    // Exception.Data.Add throws ArgumentException when the key mensagem is already
                    // present, so an exception that already carries that entry leaves this handler
                    // as that new exception instead.
                    ex.Data.Add("mensagem", aux2);
                    // HandleException applies the Politica Da policy and returns true when the
                    // policy wants the caller to rethrow; on false the error is swallowed and the
                    // method carries on (here, with the next table).
                    bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    // A bare throw rethrows the caught exception with its original stack trace
                    // intact.
                    if (reThrow)
                        throw;
                }
            }
        }
        #endregion

        #region versao 1.0.5.1
        /// <summary>
        /// Adds an Integer tipoArquivo column to ArquivoAFD in the ADD COLUMN form, with the same
        /// text sent whatever backend is configured.
        /// </summary>
        private void AlteraTabelaArquivoAFD1_0_5_1()
        {
            string aux      = "";
			string aux2		= string.Empty;
            CommandType tipoComando = CommandType.Text;

            // With tipoComando fixed to Text, only the first case runs; the StoredProcedure case
            // leaves aux empty.
            switch (tipoComando)
            {
                case CommandType.Text:
                    aux = "ALTER TABLE ArquivoAFD ADD COLUMN tipoArquivo Integer";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            // If the backend rejects the statement, for example because the column already exists
            // from an earlier run, the error reaches one of these handlers instead of stopping the
            // upgrade outright, unless a handler rethrows.
            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.5.2
        /// <summary>
        /// Adds a formato Varchar(255) column to ArquivoAFD, following the same single-statement
        /// pattern as AlteraTabelaArquivoAFD1_0_5_1 with no backend check.
        /// </summary>
        private void AlteraTabelaArquivoAFD1_0_5_2()
        {
            string aux = "";
			string aux2 = string.Empty;
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    aux = "ALTER TABLE ArquivoAFD ADD COLUMN formato Varchar(255)";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            // Failures take the same split as the other steps: OleDbException to
            // TratarOleExcepTion, anything else through Politica Da with the mensagem entry
            // attached.
            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.5.3
        /// <summary>
        /// Adds an Integer diasPeriodo column to ArquivoAFD, one statement per call, the same text
        /// for every backend.
        /// </summary>
        private void AlteraTabelaArquivoAFD1_0_5_3()
        {
            string aux  = "";
			string aux2	= string.Empty;
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    aux = "ALTER TABLE ArquivoAFD ADD COLUMN diasPeriodo Integer";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // aux2 is assigned only on this path; it serves just to label the exception before
                // the policy sees it.
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.5.1
        private void AlteraTabelaColetaAutomatica1_0_5_1()
        {
            string aux = "";
			string aux2 = string.Empty;
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    aux = "ALTER TABLE ColetaAutomatica ADD COLUMN nomeMaquina Varchar(255)";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.5.0
        /// <summary>
        /// Creates RepComunicacao with a required RepID and nullable NomeMaquina and DtHrUtilizacao
        /// columns, choosing the statement text by tipoConexao.
        /// </summary>
        private void CriaTabelaRepComunicacao1_0_5_0()
        {
            string aux = "";
            string aux2 = string.Empty;
            // The configuration's tipoConexao is an int, so it is compared against the TipoConexao
            // enum values cast to int.
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            // Access gets an unqualified table name and SQL Server gets the dbo schema prefix. Any
            // other tipoConexao leaves aux empty, and that empty text is still passed to Comando.
            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "CREATE TABLE RepComunicacao ( RepID INT NOT NULL, " +
                                                   " NomeMaquina VARCHAR (255) NULL, " +
                                                   " DtHrUtilizacao DATETIME NULL)";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                // Apart from dbo., this text matches the Access one, since INT, VARCHAR and
                // DATETIME are accepted by both backends.
                aux = "CREATE TABLE dbo.RepComunicacao ( RepID INT NOT NULL, " +
                                                       " NomeMaquina VARCHAR (255) NULL, " +
                                                       " DtHrUtilizacao DATETIME NULL)";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                        this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.5.0
        /// <summary>
        /// Creates MultiGerenciador with a NomeMaquina column and four nullable flag columns,
        /// AtualizaArquivoAFD, AtualizaEmpregado, AtualizaEmpregador and AtualizaRep, with text
        /// chosen per backend.
        /// </summary>
        private void CriaTabelaCriaTabelaMultiGerenciador1_0_5_0()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                // Access declares the flags as YESNO; the SQL Server text below uses BIT for them
                // and NVARCHAR rather than VARCHAR for NomeMaquina.
                aux = "CREATE TABLE MultiGerenciador ( NomeMaquina VARCHAR (255) NULL, " +
                                                     " AtualizaArquivoAFD YESNO NULL, " +
                                                     " AtualizaEmpregado YESNO NULL," +
                                                     " AtualizaEmpregador YESNO NULL," +
                                                     " AtualizaRep YESNO NULL)";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "CREATE TABLE dbo.MultiGerenciador ( NomeMaquina NVARCHAR (255) NULL, " +
                                                         " AtualizaArquivoAFD BIT NULL, " +
                                                         " AtualizaEmpregado BIT NULL," +
                                                         " AtualizaEmpregador BIT NULL," +
                                                         " AtualizaRep BIT NULL)";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.0
        /// <summary>
        /// Adds a nullable repClient flag to Rep; the backend choice is made inside the Text
        /// branch, so it is the only branch that sets aux.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_0()
        {
            string aux = "";
            string aux2 = string.Empty;

            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    if (cfgBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        // Access takes the ADD COLUMN form, while T-SQL does not accept the COLUMN
                        // keyword, hence plain ADD in the SQL Server text; YESNO and bit are each
                        // backend's boolean type.
                        aux = "ALTER TABLE Rep ADD COLUMN repClient YESNO NULL";
                    }
                    else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        aux = "ALTER TABLE Rep ADD repClient bit NULL";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.1
        /// <summary>
        /// Adds a nullable ipServidor text column to Rep. Example: with tipoConexao equal to
        /// TipoConexao.SqlServer, aux becomes ALTER TABLE Rep ADD ipServidor nvarchar(16) NULL;
        /// with Access it becomes ALTER TABLE Rep ADD COLUMN ipServidor Varchar(16) NULL.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_1()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN ipServidor Varchar(16) NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD ipServidor nvarchar(16) NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.2
        /// <summary>
        /// Adds mascaraRede to Rep as a nullable 16-character text column, with the same
        /// per-backend types as ipServidor.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_2()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN mascaraRede Varchar(16) NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD mascaraRede nvarchar(16) NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.3
        /// <summary>
        /// Adds Gateway to Rep, again a nullable 16-character text column with backend-specific
        /// syntax.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_3()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN Gateway Varchar(16) NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD Gateway nvarchar(16) NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.4
        /// <summary>
        /// Adds a nullable integer portaServidor to Rep; Integer and int are the Access and SQL
        /// Server spellings of the same type.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_4()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN portaServidor Integer NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD portaServidor int NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.5
        /// <summary>
        /// Adds a nullable integer tempoEspera to Rep. Because no default is given, rows that
        /// already exist read NULL in this column, so code reading it has to handle null.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_5()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN tempoEspera Integer NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD tempoEspera int NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.6
        /// <summary>
        /// Adds a nullable integer intervaloConexao to Rep; as with tempoEspera, existing rows hold
        /// NULL until something writes a value.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_6()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN intervaloConexao Integer NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD intervaloConexao int NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.7
        /// <summary>
        /// Adds a nullable portaVariavel flag to Rep, declared YESNO on Access and Bit on SQL
        /// Server.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_7()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN portaVariavel YESNO NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD portaVariavel Bit NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.6.8
        /// <summary>
        /// Adds a nullable nomeServidor text column to Rep. The declared length depends on the
        /// backend: values up to 50 characters fit the Access column, up to 16 the SQL Server one.
        /// </summary>
        private void AlteraTabelaRepBase1_0_6_8()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "ALTER TABLE Rep ADD COLUMN nomeServidor Varchar(50) NULL";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "ALTER TABLE Rep ADD nomeServidor nvarchar(16) NULL";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.7.0.0
        /// <summary>
        /// Inserts a TipoTerminalMetaDado row with descricao 'Rep Bio Barras', giving only that
        /// column; the statement is identical for every backend.
        /// </summary>
        private void InsereTipoTerminalMetaDado1_0_7_0_0()
        {
            string aux2 = string.Empty;
            // Each call adds another row: nothing here checks whether this descricao already
            // exists, so running the step twice leaves two such rows.
            string aux = "INSERT INTO TipoTerminalMetaDado (descricao)" +
                               "VALUES ('Rep Bio Barras')";
            
            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.7.0.1
        /// <summary>
        /// Inserts the 'Rep Bio Prox' row into TipoTerminalMetaDado by the same pattern as
        /// InsereTipoTerminalMetaDado1_0_7_0_0, wrapped in the Text switch; it also adds a new row
        /// on every call.
        /// </summary>
        private void InsereTipoTerminalMetaDado1_0_7_0_1()
        {
            string aux      = "";
			string aux2		= string.Empty;
            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    //INSERE NOVO TIPO DE TERMINAL
                    aux = "INSERT INTO TipoTerminalMetaDado (descricao)" +
                               "VALUES ('Rep Bio Prox')";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.7.0.2
        /// <summary>
        /// Creates ExportacaoArquivos with an auto-numbered exportacaoId and columns for employer,
        /// REP, file location, period flag, date range, export type and format, picking Access or
        /// SQL Server text inside the Text branch.
        /// </summary>
        private void CriaExportacaoArquivos1_0_7_0_2()
        {
            string aux = "";
			string aux2 = string.Empty;

            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;
            // dbDataReader starts as null, and the finally block below closes it only when it
            // holds a reader.
            DbDataReader dbDataReader = null;

            switch (tipoComando)
            {
                case CommandType.Text:
                    
                    if (cfgBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        // COUNTER PRIMARY KEY makes exportacaoId an Access autonumber key; dataDe
                        // and dataAte are stored as 10-character text rather than date columns.
                        aux = "CREATE TABLE ExportacaoArquivos (" +
                                "exportacaoId COUNTER PRIMARY KEY, " +
                                " empregadorId INT NULL, " +
                                " repId INT NULL, " +
                                " localArquivo VARCHAR(255) NULL, " +
                                " periodo YESNO NULL, " +  
                                " dataDe VARCHAR(10) NULL, " +
                                " dataAte VARCHAR(10) NULL, " +
                                " tipoExportacao INT NULL, " +
                                " formato VARCHAR(255) NULL)";
                    }
                    else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {
                        // IDENTITY(1,1) numbers rows from 1 upward in steps of 1. This text
                        // differs from the Access one beyond syntax: empregadorId is NOT NULL, so
                        // inserts on SQL Server must supply it; periodo defaults to 0; and
                        // exportacaoId has no PRIMARY KEY clause.
                        aux = "CREATE TABLE dbo.ExportacaoArquivos (" +
                                    "exportacaoId INT IDENTITY(1,1) NOT NULL, " +
                                    " empregadorId INT NOT NULL, " +
                                    " repId INT NULL, " +
                                    " localArquivo NVARCHAR(255) NULL, " +
                                    " periodo BIT NULL DEFAULT ((0)), " +  
                                    " dataDe NVARCHAR(10) NULL, " +
                                    " dataAte NVARCHAR(10) NULL, " +
                                    " tipoExportacao INT NULL, " +
                                    " formato NVARCHAR(255) NULL)";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                // The inner try handles the statement's errors as in the other steps; the outer
                // try exists for its finally, which runs whether the handlers swallow the error or
                // rethrow it.
                try
                {
                    using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                        ExecuteNonQuery(dbCommand);
                }
                catch (OleDbException ex)
                {
                    this.TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", aux2);
                    bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (reThrow)
                        throw;
                }
            }
            finally {
                if (dbDataReader != null)
                    dbDataReader.Close();
            }
        }
        #endregion

        #region versao 1.0.7.0.3
        /// <summary>
        /// Adds a nullable AdicionarData flag to ArquivoAFD; unlike the earlier ArquivoAFD steps,
        /// this one switches syntax between Access's ADD COLUMN and T-SQL's ADD.
        /// </summary>
        private void AlteraTabelaArquivoAFD1_0_7_0_3()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            CommandType tipoComando = CommandType.Text;

            switch (tipoComando)
            {
                case CommandType.Text:
                    if (cfgBd.tipoConexao == (int)TipoConexao.Access)
                    {
                        aux = "ALTER TABLE ArquivoAFD ADD COLUMN AdicionarData YESNO NULL";
                    }
                    else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
                    {

                        aux = "ALTER TABLE ArquivoAFD ADD AdicionarData bit NULL";
                    }
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.7.0.4
        /// <summary>
        /// Creates StatusPapel, every column nullable: RepId, RepDesc, paired MsgImpressora and
        /// StatusImpressora columns numbered 1 and 2, and the verification time and date kept as
        /// text.
        /// </summary>
        private void CriaTabelaStatusPapel1_0_7_0_4()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                // Neither variant declares a key, so nothing in the table stops several rows from
                // sharing a RepId.
                aux = "CREATE TABLE StatusPapel (" +
                                   "RepId INT NULL , " +
                                   " RepDesc VARCHAR(255) NULL, " +
                                   " MsgImpressora1 VARCHAR(50) NULL, " +
                                   " MsgImpressora2 VARCHAR(50) NULL, " +
                                   " StatusImpressora1 INT NULL, " +
                                   " StatusImpressora2 INT NULL, " +
                                   " HorarioVerificacao VARCHAR(50) NULL, " +
                                   " DataVerificacao VARCHAR(20) NULL)";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                aux = "CREATE TABLE dbo.StatusPapel (" +
                                   "RepId INT NULL , " +
                                   " RepDesc NVARCHAR(255) NULL, " +
                                   " MsgImpressora1 NVARCHAR(50) NULL, " +
                                   " MsgImpressora2 NVARCHAR(50) NULL, " +
                                   " StatusImpressora1 INT NULL, " +
                                   " StatusImpressora2 INT NULL, " +
                                   " HorarioVerificacao NVARCHAR(50) NULL, " +
                                   " DataVerificacao NVARCHAR(20) NULL)";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion

        #region versao 1.0.8.0.1
        /// <summary>
        /// Creates GrupoRep with an auto-numbered GrupoRepId, COUNTER PRIMARY KEY on Access and
        /// IDENTITY(1,1) on SQL Server, plus nullable EmpregadorId, name and description columns.
        /// </summary>
        private void CriaTabelaGrupoRep1_0_8_0_1()
        {
            string aux = "";
            string aux2 = string.Empty;
            ConfigBD_Entidade cfgBd = ConfigBD_BI.getInstance();

            if (cfgBd.tipoConexao == (int)TipoConexao.Access)
            {
                aux = "CREATE TABLE GrupoRep (" +
                                    "GrupoRepId COUNTER PRIMARY KEY, " +
                                    " EmpregadorId INT NULL, " +
                                    "GrupoRepNome VARCHAR(255) NULL, " +
                                    " GrupoRepDesc VARCHAR(255) NULL)";
            }
            else if (cfgBd.tipoConexao == (int)TipoConexao.SqlServer)
            {
                // The SQL Server text adds the dbo prefix and NVARCHAR columns; as in the other
                // creation steps, an unknown tipoConexao leaves aux empty and it is still handed
                // to Comando.
                aux = "CREATE TABLE dbo.GrupoRep (" +
                                    "GrupoRepId INT IDENTITY(1,1) NOT NULL, " +
                                    " EmpregadorId INT NULL, " +
                                    "GrupoRepNome NVARCHAR(255) NULL, " +
                                    " GrupoRepDesc NVARCHAR(255) NULL)";
            }

            try
            {
                using (DbCommand dbCommand = Conexao.ConexaoDao.getInstance().Provedor.Comando(aux))
                    this.ExecuteNonQuery(dbCommand);
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                aux2 = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", aux2);
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                    throw;
            }
        }
        #endregion
    }
}

/*
 * Holds database upgrade steps for AtualizarDAO. Each public step builds a fixed SQL text, wraps
 * it in a command from ConexaoDao.getInstance().Provedor.Comando, and runs it with
 * ExecuteNonQuery. Several steps read configBD.tipoConexao to choose SQL for one dialect or to run
 * only for one connection value. Every step handles failures the same way: an OleDbException goes
 * to TratarOleExcepTion, and any other exception is tagged with a message and passed to the
 * Enterprise Library policy "Politica Da", which decides whether to rethrow. The AtualizarPara
 * methods write a version number through UpdateVersaoDB and then UpdateVersaoProduto, and some
 * step pairs, such as adding and then filling TempoStatusPapel, depend on their call order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
        public void AtualizarTipotermianlmetadadoInnerRepPlusDemoparaLFD4_0_0_1()
        {
            string SQL = "";
            string mensagem = string.Empty;

            // tipoCommando is fixed to Text, so only the Text case assigns SQL, and the other
            // cases leave it as the empty string it started with.
            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    SQL = "UPDATE TipoTerminalMetaDado SET descricao = @descricao WHERE terminalId = 16";
                    break;
                default:
                    break;
            }

            try
            {
                // The command is created and disposed inside using, so it is released even when
                // ExecuteNonQuery throws.
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    query.Parameters.Add(ValidaString("@descricao", "Inner Rep Plus LFD Demonstração"));
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                // OleDb errors go to TratarOleExcepTion and do not reach the general handler
                // below.
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                // ex.Data receives the resource text for an unexpected error under the key
                // mensagem before the exception is given to the policy.
                ex.Data.Add("mensagem", msg);
                // HandleException returns whether the policy named Politica Da asks for a rethrow;
                // when it returns false, the exception ends here and the method returns normally.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Inserts the TipoTerminalMetaDado row with the explicit terminalId 19. SQLComandoTotal is
        /// the INSERT placed between an optional identity prefix and suffix, so all three parts run
        /// as one command text.
        /// </summary>
        public void AtualizarTabelaTerminalInnerRepPlus4_0_0_1()
        {
            string SQL = "";
            string SQL_IDENTITY_INSERT_ON = "";
            string SQL_IDENTITY_INSERT_OFF = "";
            string SQLComandoTotal = "";
            string mensagem = string.Empty;

            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:

                    // The configuration value is cast to TipoConexao, and only the SqlServer case
                    // fills the identity toggles, so Access, Oracle and any other value run the
                    // bare INSERT.
                    TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
                    switch (tipoConexao)
                    {
                        case TipoConexao.Access:
                            // Não preciso de mais nada pois estou utilizando uam conexão Access ( Antes eu deixava ativado quando estava usando SQL)
                            break;
                        case TipoConexao.SqlServer:
                            // SET IDENTITY_INSERT ON lets SQL Server accept the explicit
                            // terminalId in an identity column. For example, with NomeBD Dados the
                            // full text becomes SET IDENTITY_INSERT
                            // [Dados].[dbo].[TipoTerminalMetaDado] ON INSERT INTO
                            // TipoTerminalMetaDado (terminalId,Descricao) VALUES (19,@ModeloRep)
                            // SET IDENTITY_INSERT [Dados].[dbo].[TipoTerminalMetaDado] OFF.
                            SQL_IDENTITY_INSERT_ON = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] ON ";
                            // The trailing space after ON and the leading space before SET here
                            // keep the three statements apart once they are concatenated.
                            SQL_IDENTITY_INSERT_OFF = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] OFF ";
                            break;
                        case TipoConexao.Oracle:
                            break;
                        default:
                            break;
                    }
                    SQL = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (19,@ModeloRep)";

                    // When the connection is not SqlServer, both toggles are still empty strings,
                    // so the concatenation yields the INSERT alone.
                    SQLComandoTotal = SQL_IDENTITY_INSERT_ON + SQL + SQL_IDENTITY_INSERT_OFF;
                    break;
                default:
                    break;
            }
            try
            {
                // DesabilitarAutonumeracao is called for every connection type, before the command
                // is created, and HabilitarAutonumeracao follows the insert with the same table
                // name.
                this.DesabilitarAutonumeracao("TipoTerminalMetaDado");

                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQLComandoTotal))
                {
                    // ValidaString builds the @ModeloRep parameter that the VALUES clause refers
                    // to by name.
                    query.Parameters.Add(ValidaString("@ModeloRep", "Inner Rep Plus"));
                    ExecuteNonQuery(query);
                }

                this.HabilitarAutonumeracao("TipoTerminalMetaDado");
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Follows the same steps as the terminalId 19 insert but writes terminalId 20 with the
        /// demonstration model name, so running both methods adds two distinct rows.
        /// </summary>
        public void AtualizarTabelaTerminalInnerRepPlusDemonstracao4_0_0_1()
        {
            string SQL = "";
            string SQL_IDENTITY_INSERT_ON = "";
            string SQL_IDENTITY_INSERT_OFF = "";
            string SQLComandoTotal = "";
            string mensagem = string.Empty;

            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:

                    TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
                    switch (tipoConexao)
                    {
                        case TipoConexao.Access:
                            // Não preciso de mais nada pois estou utilizando uam conexão Access ( Antes eu deixava ativado quando estava usando SQL)
                            break;
                        case TipoConexao.SqlServer:
                            SQL_IDENTITY_INSERT_ON = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] ON ";
                            SQL_IDENTITY_INSERT_OFF = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[TipoTerminalMetaDado] OFF ";
                            break;
                        case TipoConexao.Oracle:
                            break;
                        default:
                            break;
                    }
                    // Only the terminalId literal and the parameter value differ from the previous
                    // method; the identity handling is identical.
                    SQL = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (20,@ModeloRep)";

                    SQLComandoTotal = SQL_IDENTITY_INSERT_ON + SQL + SQL_IDENTITY_INSERT_OFF;
                    break;
                default:
                    break;
            }
            try
            {
                this.DesabilitarAutonumeracao("TipoTerminalMetaDado");

                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQLComandoTotal))
                {
                    query.Parameters.Add(ValidaString("@ModeloRep", "Inner Rep Plus Demonstração"));
                    ExecuteNonQuery(query);
                }

                this.HabilitarAutonumeracao("TipoTerminalMetaDado");
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Moves every ExportacaoArquivos row from tipoExportacao 1 to 2 in one UPDATE. Rows with
        /// any other value are untouched, so a second run changes nothing unless new rows with 1
        /// were added in between.
        /// </summary>
        public void AtualizarExportacaoArquivosCustomizados4_0_0_1()
        {
            string SQL = "";

            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    SQL = "UPDATE ExportacaoArquivos SET tipoExportacao = 2 WHERE tipoExportacao = 1";
                    break;
                default:
                    break;
            }

            try
            {
                // The statement has only literals, so no parameters are added before it runs.
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Applies the same 1-to-2 conversion to tipoArquivo in ArquivoAFD, with the same effect on
        /// a second run.
        /// </summary>
        public void AtualizarArquivoAFDCustomizados4_0_0_1()
        {
            string SQL = "";

            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    SQL = "UPDATE ArquivoAFD SET tipoArquivo = 2 WHERE tipoArquivo = 1";
                    break;
                default:
                    break;
            }

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Adds a CPFResponsavel varchar(20) column to each table listed by RepAFD, one ALTER TABLE
        /// per table, with the table name concatenated into the statement text.
        /// </summary>
        public void AtualizarAFDCPFResponsavel4_0_0_1()
        {
            string SQL = "";
            string mensagem = string.Empty;

            CommandType tipoCommando = CommandType.Text;
            List<Bi.Entidade.RepAFD> lstTabAFD = new List<Bi.Entidade.RepAFD>();
            try
            {
                lstTabAFD = new List<Bi.Entidade.RepAFD>();
                RepAFD objTabAFD = new RepAFD();
                // RecuperaListaRepAFD supplies the entries, and the nomeTabela of each entry is
                // what goes into the ALTER TABLE.
                lstTabAFD = objTabAFD.RecuperaListaRepAFD();
                foreach (Bi.Entidade.RepAFD tabAFD in lstTabAFD)
                {
                    // Entries for which ExisteTabelaREPAFD returns false are skipped without
                    // opening a transaction.
                    if (objTabAFD.ExisteTabelaREPAFD(tabAFD))
                    {
                        // Each table gets its own transaction, so a failure leaves earlier tables
                        // committed; the failing one is cancelled, and adding the column twice
                        // fails on a table that already has it.
                        IniciarTransacao();
                        switch (tipoCommando)
                        {
                            case CommandType.StoredProcedure:
                                break;
                            case CommandType.Text:
                                // For example, an entry with nomeTabela RepAFD_1 produces ALTER
                                // TABLE RepAFD_1 ADD COLUMN CPFResponsavel varchar(20).
                                SQL = "ALTER TABLE " + tabAFD.nomeTabela + " ADD COLUMN CPFResponsavel varchar(20)";
                                break;
                            default:
                                break;
                        }

                        using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                        {
                            try
                            {
                                // Because this inner catch absorbs any error from the ALTER, the
                                // policy handlers below only see failures from listing or checking
                                // the tables or from the transaction calls.
                                ExecuteNonQuery(query);
                            }
                            catch (Exception)
                            {
                                // The next table is still altered.
                                CancelarTransacao();
                            }
                        }

                        ComitarTransacao();
                    }
                } 
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Adds CPFResponsavel varchar(20) to the single table ColetaAFD. The empty catch around
        /// ExecuteNonQuery swallows any ALTER error, such as the column already existing, so the
        /// outer handlers only see errors raised while the command is created.
        /// </summary>
        public void AtualizarColetaAFDCPFResponsavel4_0_0_1()
        {
            string SQL = "";
            string mensagem = string.Empty;

            CommandType tipoCommando = CommandType.Text;
            try
            {
                switch (tipoCommando)
                {
                    case CommandType.StoredProcedure:
                        break;
                    case CommandType.Text:
                        SQL = "ALTER TABLE ColetaAFD ADD COLUMN CPFResponsavel varchar(20)";
                        break;
                    default:
                        break;
                }

                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    try
                    {
                        ExecuteNonQuery(query);
                    }
                    catch { }
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Atualiza o campo Online para StatusOnline da tabela Rep
        /// </summary>
        public void RenomearCampoOnlineTabelaRep1_0_1_4()
        {
            // sp_rename is the SQL Server system procedure, and its third argument COLUMN makes it
            // rename the Online column of Rep to statusOnline. On a second run there is no Online
            // column, and that error goes to the handlers below.
            const string SQL = "EXECUTE sp_rename 'Rep.Online', 'statusOnline', 'COLUMN'";

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Atualiza a tabela especificando se a marcação do cartão deve incluir empregados sem cadastro
        /// </summary>
        public void CriaColunaCartaoSemEmpregadoTemplatesRepAtualizado4_0_0_1()
        {
            // Adds CartaoSemEmpregado as a DECIMAL column with default 0. Running it when the
            // column already exists sends the resulting error to the handlers.
            const string SQL = "alter table TemplatesREPAtualizado ADD COLUMN CartaoSemEmpregado DECIMAL Default 0";

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Does nothing unless tipoConexao is 2. Otherwise it rebuilds EMPREGADO.Nome as
        /// Varchar2(100) null in four steps: it adds NomeNovo, copies Nome into it, drops Nome and
        /// renames NomeNovo to Nome. The copy has to finish before the drop, or the names are lost.
        /// </summary>
        public void AlterarColunaNomeEmpregado4_0_0_1()
        {
            //apenas no Oracle
            if (configBD.tipoConexao == 2)
            {
                const string SQL1 = "ALTER TABLE EMPREGADO ADD (NomeNovo Varchar2(100) null)";
                const string SQL2 = "UPDATE EMPREGADO SET NomeNovo = Nome";
                const string SQL3 = "ALTER TABLE EMPREGADO DROP COLUMN Nome";
                const string SQL4 = "ALTER TABLE EMPREGADO RENAME COLUMN NomeNovo TO Nome";

                try
                {
                    // The four commands run one after another with no transaction around them, and
                    // an exception skips the rest; for example, a failed rename leaves the names
                    // in NomeNovo with no Nome column.
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL1))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL2))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL3))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL4))
                    {
                        ExecuteNonQuery(query);
                    }
                }
                catch (OleDbException e)
                {
                    TratarOleExcepTion(e);
                }
                catch (Exception ex)
                {
                    string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow)
                        throw;
                }
            }
        }

        /// <summary>
        /// Applies the same four-step rebuild to Pis, through the temporary column PisNovo, as
        /// Varchar2(20) null, and likewise does nothing unless tipoConexao is 2.
        /// </summary>
        public void AlterarColunaPisEmpregado4_0_0_1()
        {
            //apenas no Oracle
            if (configBD.tipoConexao == 2)
            {                
                const string SQL1 = "ALTER TABLE EMPREGADO ADD (PisNovo Varchar2(20) null)";
                const string SQL2 = "UPDATE EMPREGADO SET PisNovo = Pis";
                const string SQL3 = "ALTER TABLE EMPREGADO DROP COLUMN Pis";
                const string SQL4 = "ALTER TABLE EMPREGADO RENAME COLUMN PisNovo TO Pis";

                try
                {
                    // As with Nome, the UPDATE into PisNovo must complete before Pis is dropped,
                    // and a failure at any step stops the remaining steps.
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL1))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL2))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL3))
                    {
                        ExecuteNonQuery(query);
                    }
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL4))
                    {
                        ExecuteNonQuery(query);
                    }
                }
                catch (OleDbException e)
                {
                    TratarOleExcepTion(e);
                }
                catch (Exception ex)
                {
                    string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow)
                        throw;
                }
            }
        }

        /// <summary>
        /// Atualiza os banco de dados após colocar como valor padrão o campo String.Empty
        /// </summary>
        public void CorrigirBancoDeDados4_0_0_5()
        {
            // Runs only when tipoConexao equals 1; for any other value no statement executes.
            if (configBD.tipoConexao == 1)
            {
                StringBuilder SQLComando = new StringBuilder();

                // Both ALTER COLUMN statements redefine a card-format column of ConfiguracaoGeral
                // as NVARCHAR(50) with collation Latin1_General_CI_AS and allow NULL.
                SQLComando.Append("ALTER TABLE dbo.ConfiguracaoGeral ALTER COLUMN [FormatoCartaoPadraoLivre] NVARCHAR(50) COLLATE Latin1_General_CI_AS NULL;");
                SQLComando.Append("ALTER TABLE dbo.ConfiguracaoGeral ALTER COLUMN [FormatoCartaoPadraoAbatrack] NVARCHAR(50) COLLATE Latin1_General_CI_AS NULL");

                // Split(';') turns the script into separate commands. The first statement ends
                // with the semicolon and the second has none, so the array holds exactly two
                // elements; a trailing semicolon would add an empty third element that the loop
                // would still send.
                string[] scriptSql = SQLComando.ToString().Split(';');

                try
                {
                    // Both commands share one try block, so if the first ALTER throws, the second
                    // is not run.
                    for (int i = 0; i < scriptSql.Length; i++)
                    {
                        using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(scriptSql[i]))
                        {
                            ExecuteNonQuery(query);
                        }
                    }
                }
                catch (OleDbException e)
                {
                    TratarOleExcepTion(e);
                }
                catch (Exception ex)
                {
                    string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow)
                        throw;
                }
            }
        }

        /// <summary>
        /// Finds the AjusteBiometrico row whose description is exactly 'Nível Médio', renames it to
        /// 'Nível Médio (Recomendado)' and sets TimeOut 5, DedoDuplicado 0, IdentCama 4 and
        /// TimeOutCama 5. Because the description changes, a second run matches no row.
        /// </summary>
        public void AtualizarAjusteBiometricoNivelMedio3_0_3_0()
        {
            string SQL = "";
            string mensagem = string.Empty;

            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    SQL = "UPDATE AjusteBiometrico SET descricao = 'Nível Médio (Recomendado)', TimeOut = 5 , DedoDuplicado = 0, IdentCama = 4, TimeOutCama = 5 where descricao = 'Nível Médio'";
                    break;
                default:
                    break;
            }

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Adds TempoStatusPapel to Configuracoes as a non-null integer with default 60. It must
        /// run before AtualizarConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0, which writes to
        /// that column.
        /// </summary>
        public void AlterarTabelaConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0()
        {
            string SQL = "";
            string mensagem = string.Empty;
            CommandType tipoCommando = CommandType.Text;

            // Access and SQL Server need different ADD syntax; any other connection returns
            // without running a command.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    switch (tipoCommando)
                    {
                        case CommandType.StoredProcedure:
                            break;
                        case CommandType.Text:
                            SQL = "ALTER TABLE Configuracoes ADD COLUMN TempoStatusPapel INTEGER not null default 60";
                            break;
                        default:
                            break;
                    }
                    break;
                case TipoConexao.SqlServer:
                    switch (tipoCommando)
                    {
                        case CommandType.StoredProcedure:
                            break;
                        case CommandType.Text:
                            SQL = "ALTER TABLE Configuracoes ADD TempoStatusPapel INT not null default 60";
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    return;
            }
            
            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                // The message goes through the mensagem local here, which has the same effect as
                // the msg variable in the other handlers.
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Sets TempoStatusPapel to 60 on every Configuracoes row. The statement has no WHERE
        /// clause and no connection check, so it relies on the column added by the preceding
        /// method.
        /// </summary>
        public void AtualizarConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0()
        {
            string SQL = "";
            string mensagem = string.Empty;
            CommandType tipoCommando = CommandType.Text;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    SQL = "UPDATE Configuracoes Set TempoStatusPapel = 60";
                    break;
                default:
                    break;
            }

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(query);
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Reads one ALTER SCHEMA statement per table in schema usr_gerenciador, passes them to
        /// AlteraSchema, and returns them. For example, a table usr_gerenciador.Rep yields the text
        /// ALTER SCHEMA dbo TRANSFER usr_gerenciador.Rep, which moves that table into dbo.
        /// </summary>
        private List<string> RecuperarTabelasUSR_GERENCIADOR()
        {
            List<string> lstUSR_GERENCIADOR = new List<string>();
            string SQL = "";
            DbDataReader reader = null;

            // The statements are assembled by the SELECT itself, with + joining the literal
            // prefix, TABLE_SCHEMA, a dot and TABLE_NAME for every row the filter keeps.
            SQL = "SELECT 'ALTER SCHEMA dbo TRANSFER ' + TABLE_SCHEMA + '.' +TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'usr_gerenciador' ";

            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    reader = ExecuteDataReader(query);
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string sql = string.Empty;
                            // A NULL column becomes an empty string, and empty strings are not
                            // added, so only non-empty statements reach AlteraSchema.
                            sql = reader[0] is DBNull ? "" : reader.GetString(0);

                            if (sql.Length > 0)
                                lstUSR_GERENCIADOR.Add(sql);
                        }
                    }
                }

                // The reader is closed before the schema move so the connection is free for it.
                reader.Close();
                // AlteraSchema is called only when at least one statement was read.
                if (lstUSR_GERENCIADOR.Count > 0)
                    AlteraSchema(lstUSR_GERENCIADOR);
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Close runs again here so the reader is also released on the error paths that
                // skip the earlier Close.
                if (reader != null)
                    reader.Close();
            }
            // The list is returned even after an error that the policy does not rethrow, so it can
            // hold fewer statements than the query would return.
            return lstUSR_GERENCIADOR; 
        }

        /// <summary>
        /// Runs each statement in its own try block. When the policy does not rethrow, a failure on
        /// one table is handled and the loop moves on to the next statement.
        /// </summary>
        private void AlteraSchema(List<string> lstUSR_GERENCIADOR)
        {
            DbDataReader reader = null;

            foreach (string strSQLAlterarSchema in lstUSR_GERENCIADOR)
            {
                try
                {
                    using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(strSQLAlterarSchema))
                    {
                        ExecuteNonQuery(query);
                    }
                }
                catch (OleDbException e)
                {
                    TratarOleExcepTion(e);
                }
                catch (Exception ex)
                {
                    string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow)
                        throw;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
        }

        /// <summary>
        /// Ensures CONFIGURACOES has a TIMEOUT_BASE value. It counts the non-null TIMEOUT_BASE
        /// entries and, when the count is 0, inserts a row with TIMEOUT_BASE 5000, REDE_REMOTA 0
        /// and UTILIZA_GRUPOS 0.
        /// </summary>
        private void ValidarTabelaConfiguracoes()
        {
            string SQL = "";
            int quantidadeRegistro = 0;
            CommandType tipoCommando = CommandType.Text;

            DbDataReader reader = null;
            switch (tipoCommando)
            {
                case CommandType.StoredProcedure:
                    break;
                case CommandType.Text:
                    // COUNT of a column skips NULLs, so a table whose only row has a NULL
                    // TIMEOUT_BASE also counts 0 and receives a second row.
                    SQL = "SELECT COUNT(TIMEOUT_BASE)  FROM CONFIGURACOES";
                    break;
                default:
                    break;
            }
            try
            {
                using (DbCommand query = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    reader = ExecuteDataReader(query);

                    if (reader.Read())
                    {
                        // A NULL count, or no row read at all, leaves quantidadeRegistro at 0,
                        // which leads to the insert branch.
                        quantidadeRegistro = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                    }
                }

                // After a successful insert the count is 1, so a later call adds nothing.
                if (quantidadeRegistro == 0)
                {
                    SQL = "INSERT INTO CONFIGURACOES  (TIMEOUT_BASE,REDE_REMOTA,UTILIZA_GRUPOS)  VALUES (5000, 0, 0) ";
                    using (DbCommand queryUpdate = ConexaoDao.getInstance().Provedor.Comando(SQL))
                    {
                        ExecuteNonQuery(queryUpdate);
                    }
                }
            }
            catch (OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #region Procedimentos de Atualizar Versão DB

        public void AtualizarPara2_0_1_3_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.1.3");
                UpdateVersaoProduto("2.0.1.3");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_1_4()
        {
            try
            {
                UpdateVersaoDB("2.0.1.4");
                UpdateVersaoProduto("2.0.1.4");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_1_5()
        {
            try
            {
                UpdateVersaoDB("2.0.1.5");
                UpdateVersaoProduto("2.0.1.5");
            }
            catch
            {
                throw;
            }
        }
        public void AtualizarPara2_0_1_6()
        {
            try
            {
                UpdateVersaoDB("2.0.1.6");
                UpdateVersaoProduto("2.0.1.6");
            }
            catch
            {
                throw;
            }
        }
        
        public void AtualizarPara2_0_1_7_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.1.7");
                UpdateVersaoProduto("2.0.1.7");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_0()
        {
            try
            {
                AtualizarConfigBioCPFResponsavel2_0_2_0();
                AtualizarConfigBioDataHoraEnvio2_0_2_0();
                AtualizarAjusteBio2_0_2_0();
            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                UpdateVersaoDB("2.0.2.0");
                UpdateVersaoProduto("2.0.2.0");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_1()
        {
            try
            {
                UpdateVersaoDB("2.0.2.1");
                UpdateVersaoProduto("2.0.2.1");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_5_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.2.5");
                UpdateVersaoProduto("2.0.2.5");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_6()
        {
            try
            {
                UpdateVersaoDB("2.0.2.6");
                UpdateVersaoProduto("2.0.2.6");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_7()
        {
            try
            {
                UpdateVersaoDB("2.0.2.7");
                UpdateVersaoProduto("2.0.2.7");
            }
            catch
            {
                throw;
            }
        }
        
        public void AtualizarPara2_0_2_8_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.2.8");
                UpdateVersaoProduto("2.0.2.8");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The version string is passed as written to both calls and matches the number in the
        /// method name.
        /// </summary>
        public void AtualizarPara2_0_2_12_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.2.12");
                UpdateVersaoProduto("2.0.2.12");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_2_14_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("2.0.2.14");
                UpdateVersaoProduto("2.0.2.14");
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}

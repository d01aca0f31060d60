/*
 * Maintenance tasks for the application database. They compact an Access file into a dated backup
 * through the JRO engine, copy Rep.mdb to a backup folder, read and write the ManutencaoDB
 * settings, test the connection, insert a Configuracoes row, and load or seed the
 * TipoArquivoMetaDado lookup table. Database methods follow the shared AcessoBanco pattern: a
 * command from ConexaoDao's provider, values wrapped by the Valida* helpers, and exceptions handed
 * to the Tratar* handlers. TestarConexaoDB instead turns each failure into a numeric code. The
 * file operations use paths relative to the process's current directory.
 */
#region Using
using System;
using System.Data.OleDb;
using System.Threading;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
#endregion
namespace BrimeNo.GerenciadorRep.Da
{
    public class ManutencaoDB : AcessoBanco
    {
        /// <summary>
        /// Compacts the database named by ConectionString into tempdb.mdb in the current directory,
        /// then moves the result into the folder passed in mdwfilename under a dated bkp_ name. Any
        /// error is rethrown to the caller.
        /// </summary>
        public void CompactAccessDB(string mdwfilename)
        {

            try
            {
                string strConn = ConectionString();
                string sPass = "<DATABASE_PASSWORD>";
                object[] oParams = new object[2];
                object objJetEngine;
                // The type of the JRO interop (ProgId JRO.JetEngine): Mono has no COM activation by ProgId.
                Type type = typeof(JRO.JetEngineClass);
                // The engine is created late-bound, and its members are then called through
                // Type.InvokeMember.
                objJetEngine = Activator.CreateInstance(type);

                //Caso já exista o arquivo certifique que ele será deletado antes da criação do DB
                if (System.IO.File.Exists("tempdb.mdb"))
                {
                    // CompactDatabase writes a new file, so a tempdb.mdb left over from a previous
                    // call is removed first.
                    File.Delete("tempdb.mdb");
                }

                // CompactDatabase takes the source connection string first and the destination
                // second; the destination string also sets the engine type and password of the
                // compacted copy.
                oParams[0] = strConn;
                oParams[1] = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=tempdb.mdb;Jet OLEDB:Engine Type=5;Jet OLEDB:Database Password=" + sPass;

                try
                {
                    // A failed compaction is tried once more; if the second attempt also fails,
                    // its exception is rethrown.
                    type.InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null,
                                       objJetEngine, oParams);
                }
                catch (System.Exception)
                {
                    try
                    {
                        type.InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null,
                                           objJetEngine, oParams);
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }

                // The backup name is built from today's date, with day and month padded to two
                // digits: day 5 of month 11 gives bkp_0511 followed by the year and .mdb. The name
                // is joined to the folder with a backslash.
                mdwfilename += "\\bkp_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Year.ToString() + ".mdb";

                // File.Move throws when the destination exists, so a backup already made today is
                // deleted and replaced.
                if (File.Exists(mdwfilename))
                {
                    File.Delete(mdwfilename);
                }

                File.Move("tempdb.mdb", mdwfilename);
                // Releases the engine's COM reference once the compacted file is in place.
                if (Marshal.IsComObject(objJetEngine))
                    Marshal.ReleaseComObject(objJetEngine);
                objJetEngine = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        //Método para copiar o backup
        public void CopiarBase(Bi.Entidade.ManutencaoDB objManutencaoDB)
        {
            // Copies DB\Rep.mdb, relative to the current directory, to the backup folder under the
            // same bkp_ name that CompactAccessDB uses, overwriting any file with that name.
            string endbkp = string.Empty;
            try
            {
                endbkp += objManutencaoDB.CaminhoParaBkp + "\\bkp_" + DateTime.Now.Day.ToString().PadLeft(2, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Year.ToString() + ".mdb";
                System.IO.File.Copy("DB\\Rep.mdb", endbkp, true);
            }
            catch (System.IO.IOException ex)
            {
                // On an IO error, the current thread's culture and UI culture are switched to
                // pt-BR and remain so after the method ends. A Portuguese message naming the
                // backup path is then thrown, with the original exception kept as the inner
                // exception.
                CultureInfo culture = new CultureInfo("pt-BR");
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                throw new Exception("Não foi possível acessar o caminho " + objManutencaoDB.CaminhoParaBkp + ".", ex);
            }
        }

        public Bi.Entidade.ManutencaoDB PesquisarManutencaoDB()
        {
            #region Variaveis

            #region SQL
            string sql = "";
            #endregion

            DbDataReader rd = null;
            // Returned unchanged when the table has no rows, which gives false and an empty path.
            Bi.Entidade.ManutencaoDB manuDB = new Bi.Entidade.ManutencaoDB();

            #endregion

            #region SQL
            sql = " SELECT manutencaoHabilitada, caminhoParaBkp FROM ManutencaoDB";
            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                #region Execução

                try
                {
                    rd = ExecuteDataReader(dbCommand);
                    // Every row is read and each one overwrites the previous values, so with
                    // several rows the last one wins.
                    while (rd.Read())
                    {
                        // Columns are located by name through GetOrdinal, and a NULL becomes false
                        // or an empty string.
                        manuDB.ManutencaoHabilitada = rd[rd.GetOrdinal("manutencaoHabilitada")] == System.DBNull.Value ? false : Convert.ToBoolean(rd.GetValue(rd.GetOrdinal("manutencaoHabilitada")));
                        manuDB.CaminhoParaBkp = rd[rd.GetOrdinal("caminhoParaBkp")] == System.DBNull.Value ? string.Empty : rd.GetString(rd.GetOrdinal("caminhoParaBkp"));
                    }
                }
                catch (OleDbException odbex)
                {
                    TratarOleExcepTion(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                finally
                {
                    if (rd != null)
                    {
                        rd.Close();
                    }
                }
                #endregion
            }

            return manuDB;
        }

        /// <summary>
        /// Adds a settings row and returns the affected count, or 0 after a handled failure.
        /// </summary>
        public int InserirManutencaoDB(Bi.Entidade.ManutencaoDB manutencaoDB)
        {
            #region Variaveis

            #region SQL
            string sql = "";
            #endregion
            int qtdInserido = 0;

            #endregion
            #region sql

            sql = "INSERT INTO ManutencaoDB (ManutencaoHabilitada, CaminhoParaBkp)"
                + "VALUES(@ManutencaoHabilitada, @CaminhoParaBkp)";

            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                // Parameters are built before the try, so an exception raised while building them
                // is not passed to the Tratar* handlers.
                dbCommand.Parameters.Add(ValidaBIT("@ManutencaoHabilitada", manutencaoDB.ManutencaoHabilitada));
                dbCommand.Parameters.Add(ValidaString("@CaminhoParaBkp", manutencaoDB.CaminhoParaBkp, 255));

                #region Execução

                try
                {
                    qtdInserido = ExecuteNonQuery(dbCommand);
                }
                catch (OleDbException odbex)
                {
                    TratarOleExcepTion(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                #endregion

            }
            return qtdInserido;
        }

        public bool AlterarManutencaoDB(Bi.Entidade.ManutencaoDB _objManutencaoDB)
        {
            bool returnValue = false;
            #region Variaveis

            #region SQL
            string sql = "";
            #endregion

            int qtdAlterada = 0;
            #endregion
            #region SQL

            // With no WHERE clause, the update applies to every row in ManutencaoDB.
            sql = "UPDATE ManutencaoDB SET manutencaoHabilitada = @manutencaoHabilitada,"
                + "caminhoParaBkp=@caminhoParaBkp";
            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                dbCommand.Parameters.Add(ValidaBIT("@manutencaoHabilitada", _objManutencaoDB.ManutencaoHabilitada));
                dbCommand.Parameters.Add(ValidaString("@caminhoParaBkp", _objManutencaoDB.CaminhoParaBkp, 255));

                #region Execução

                try
                {
                    qtdAlterada = ExecuteNonQuery(dbCommand);
                }
                catch (OleDbException odbex)
                {
                    TratarExceptionBase(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                #endregion
                // True only when at least one row changed, so an empty table gives false.
                if (qtdAlterada > 0)
                {
                    returnValue = true;
                }

            }
            return returnValue;
        }

        /// <summary>
        /// Returns 0 when a query against the Versao table succeeds, and a negative code otherwise.
        /// The codes are -1 for a SqlException numbered -1 or any OracleException, -2 for
        /// SqlException number 18456, and -10 for an OleDbException, any other SqlException or any
        /// other exception.
        /// </summary>
        public int TestarConexaoDB()
        {

            #region Variaveis

            #region SQL
            string sql = "";
            #endregion

            DbDataReader rd = null;
            Bi.Entidade.ManutencaoDB manuDB = new Bi.Entidade.ManutencaoDB();

            #endregion

            #region SQL
            sql = "SELECT VersaoDB FROM Versao";
            #endregion

            #region Execução

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    rd = ExecuteDataReader(dbCommand);
                    // The rows are only stepped through so the query runs to the end; their values
                    // are not used.
                    while (rd.Read())
                    {
                    }
                }
            }
            catch (OleDbException odbex)
            {
                return -10;
            }
            catch (System.Data.SqlClient.SqlException sqle)
            {
                switch (sqle.Number)
                {
                    case -1:
                        {
                            return -1;
                        }
                    case 18456:
                        {
                            return -2;
                        }
                    default:
                        {
                            return -10;
                        }
                }
            }
            catch (System.Data.OracleClient.OracleException sqle)
            {
                return -1;
            }
            catch (System.Exception ex)
            {
                return -10;
            }
            finally
            {
                // The reader is closed in every case, including when a catch block returns early.
                if (rd != null)
                {
                    rd.Close();
                }
            }
            #endregion
            return 0;
        }

        /// <summary>
        /// Inserts one Configuracoes row from the values held in the RegistrySingleton and returns
        /// the affected count.
        /// </summary>
        public int InserirConfiguracoes(RegistrySingleton dadosEnt)
        {
            #region Variaveis

            #region SQL
            string sql = "";
            #endregion

            int qtdInserido = 0;

            #endregion

            #region sql

            sql = "INSERT INTO Configuracoes (TIMEOUT_BASE, REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD, ValidaPis, ImportarFormatoWiegandDec, DuasDigitais)"
                + "VALUES(@TIMEOUT_BASE, @REDE_REMOTA, @UTILIZA_GRUPOS,@UNIFICARCOLETAAFD, @ValidaPis, @ImportarFormatoWiegandDec, @DuasDigitais )";

            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                dbCommand.Parameters.Add(ValidaInteiro("@TIMEOUT_BASE", dadosEnt.TIMEOUT_BASE));
                dbCommand.Parameters.Add(ValidaBIT("@REDE_REMOTA", dadosEnt.REDE_REMOTA));
                dbCommand.Parameters.Add(ValidaBIT("@UTILIZA_GRUPOS", dadosEnt.UTILIZA_GRUPOS));
                dbCommand.Parameters.Add(ValidaBIT("@UNIFICARCOLETAAFD", dadosEnt.UNIFICARCOLETAAFD));
                // Property and column names differ here: VALIDA_PIS feeds ValidaPis, and
                // FORMATO_WIEGAND_DEC feeds ImportarFormatoWiegandDec.
                dbCommand.Parameters.Add(ValidaBIT("@ValidaPis", dadosEnt.VALIDA_PIS));
                dbCommand.Parameters.Add(ValidaBIT("@ImportarFormatoWiegandDec", dadosEnt.FORMATO_WIEGAND_DEC));
                dbCommand.Parameters.Add(ValidaBIT("@DuasDigitais", dadosEnt.DuasDigitais));

                #region Execução

                try
                {
                    qtdInserido = ExecuteNonQuery(dbCommand);
                }
                catch (OleDbException odbex)
                {
                    TratarOleExcepTion(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                #endregion

            }
            return qtdInserido;
        }

        /// <summary>
        /// Loads every TipoArquivoMetaDado row as an id and description pair. A NULL becomes 0 or
        /// an empty string, and an empty table gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<TipoArquivoMetaDado> PesquisarTipoArquivoMetaDado()
        {
            #region Variaveis

            #region SQL
            string sql = "";
            #endregion

            DbDataReader rd = null;
            System.Collections.Generic.List<TipoArquivoMetaDado> listaArquivo = new System.Collections.Generic.List<TipoArquivoMetaDado>();

            #endregion

            #region SQL
            sql = "SELECT tipoArquivoId, descricao FROM TipoArquivoMetaDado";
            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                #region Execução

                try
                {
                    rd = ExecuteDataReader(dbCommand);
                    while (rd.Read())
                    {
                        TipoArquivoMetaDado arquivo = new TipoArquivoMetaDado();
                        arquivo.tipoArquivoId = rd[0] == System.DBNull.Value ? 0 : rd.GetInt32(0);
                        arquivo.descricao = rd[1] == System.DBNull.Value ? "" : rd.GetString(1);
                        listaArquivo.Add(arquivo);
                    }
                }
                catch (OleDbException odbex)
                {
                    TratarOleExcepTion(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                finally
                {
                    if (rd != null)
                    {
                        rd.Close();
                    }
                }
                #endregion
            }
            return listaArquivo;
        }

        /// <summary>
        /// Inserts the given file types with their own ids inside one transaction, then reseeds the
        /// identity to the largest id. Returns the count of list items processed.
        /// </summary>
        public int InserirTipoArquivoMetaDado(System.Collections.Generic.List<TipoArquivoMetaDado> ListaTipoArquivo)
        {
            #region Variaveis

            #region Sql
            string sql = "";
            string sqlMax = "";
            string sqlResult = "";
            #endregion

            int qtdInserido = 0;
            int ultimoIDSeq = 0;
            System.Data.Common.DbDataReader rd = null;

            #endregion

            #region SQL
            sql = "INSERT INTO TipoArquivoMetaDado (tipoArquivoId,descricao) VALUES (@tipoArquivoId,@descricao)";
            sqlMax = "SELECT MAX(tipoArquivoId) FROM TipoArquivoMetaDado";
            sqlResult = "DBCC CHECKIDENT (TipoArquivoMetaDado, RESEED, ";
            #endregion

            #region Insere tipos de arquivo
            // Unlike InserirListaArquivoCFG, one transaction covers all items, and autonumbering
            // is switched off once, through the inherited DesabilitarAutonumeracao, before the
            // loop.
            IniciarTransacao();
            DesabilitarAutonumeracao("TipoArquivoMetaDado");

            foreach (TipoArquivoMetaDado ta in ListaTipoArquivo)
            {
                #region Execução
                try
                {
                    using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        dbCommand.Parameters.Add(ValidaInteiro("@tipoArquivoId", ta.tipoArquivoId));
                        // Descriptions are wrapped with a length of 45, while other text columns
                        // in this code use 255.
                        dbCommand.Parameters.Add(ValidaString("@descricao", ta.descricao, 45));
                        ExecuteNonQuery(dbCommand);
                    }
                }
                catch (OleDbException odbex)
                {
                    TratarOleExcepTion(odbex);
                }
                catch (System.Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                #endregion
                // Counted after the try/catch, so an item whose failure was handled without
                // rethrowing still counts.
                qtdInserido++;
            }

            #endregion

            #region Reseta o ID no banco

            // Seleciona o ultimo ID cadastrado

            HabilitarAutonumeracao("TipoArquivoMetaDado");
            // The reseed steps below run after this commit, so they are outside the transaction.
            ComitarTransacao();

            try
            {
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlMax))
                {
                    // RetornarPrimeiroCampo supplies MAX(tipoArquivoId) as an int.
                    ultimoIDSeq = RetornarPrimeiroCampo(dbCommand);
                }
            }
            catch (OleDbException odbex)
            {
                TratarOleExcepTion(odbex);
            }
            catch (System.Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
            }
            // Example: with 12 as the highest id, the command reads DBCC CHECKIDENT
            // (TipoArquivoMetaDado, RESEED, 12), so the next generated id is 13.
            sqlResult += ultimoIDSeq.ToString() + ")";
            try
            {
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlResult))
                {
                    ExecuteNonQuery(dbCommand);
                }

            }
            catch (OleDbException odbex)
            {
                TratarOleExcepTion(odbex);
            }
            catch (System.Exception ex)
            {
                TratarExceptionBase(ex);
            }

            #endregion
            return qtdInserido;
        }

        /// <summary>
        /// A nested helper that keeps an exception and, when DoLog is called, writes its full
        /// ToString text (message and stack trace) to the console.
        /// </summary>
        private class ExceptionLogger
        {
            private Exception _ex;

            public ExceptionLogger(Exception ex)
            {
                _ex = ex;
            }
            public void DoLog()
            {
                Console.WriteLine(_ex.ToString());
            }
        }
    }
}

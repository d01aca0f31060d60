/*
 * Loads and saves the collection settings kept in the ColetaAutomatica table through the shared
 * ConexaoDao provider, with a plain and a Senior version of both the read and the update; the
 * Senior versions also cover TempoEnvioStatusPapel. The reads walk every returned row and
 * overwrite the same result object, so the last row read wins. The updates have no WHERE clause,
 * so they change every row, and they return true only when at least one row was touched. The
 * insert and both updates share MontarParametros, so its parameter list must stay aligned with
 * their SQL. Database errors go to the inherited TratarOleExcepTion and TratarExceptionBase
 * handlers.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BiEntidade = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Data-access class built on AcessoBanco, which supplies the ExecuteDataReader,
    /// ExecuteNonQuery, Valida* parameter builders and error handlers used below.
    /// </summary>
    public class ColetaAutomatica: AcessoBanco
    {
         /// <summary>
         /// Per-instance lock object taken only by PesquisarColetaAutomatica. It serializes that
         /// read among callers sharing one ColetaAutomatica instance. It does nothing across
         /// separate instances or for the other methods.
         /// </summary>
         private readonly object lockBalanced = new object();
        #region Construtor
        public ColetaAutomatica()
        {

        }
        #endregion

        #region Métodos
        /// <summary>
        /// Reads the settings into a new entity while holding lockBalanced for the whole query,
        /// mapping and reader close. If the table is empty, the entity comes back as freshly
        /// constructed. If several rows exist, each overwrites the previous one, so the final row's
        /// values are returned.
        /// </summary>
        public BiEntidade.ColetaAutomatica PesquisarColetaAutomatica()
        {
            string strQuerySql = "";
            // Declared outside the try so the finally block can close it however the try exits. It
            // stays null if the command fails before executing.
            DbDataReader reader = null;
            BiEntidade.ColetaAutomatica Retorno = new BiEntidade.ColetaAutomatica();

            // TempoEnvioStatusPapel is not selected here, so the returned entity keeps whatever
            // value it was constructed with; the Senior read is the one that loads it.
            strQuerySql = " SELECT coletaAutoHabilitada, coletaAutoIntervaloIndex," +
                                       "coletaProgHabilitada,coletaAutoUltimaColeta,coletaProgHorario1,coletaProgHorario2," +
                                       "coletaProgHorario3,coletaProgHorario4,nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog" +
                          " FROM ColetaAutomatica";
            lock (lockBalanced)
            {
                try
                {
                    using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strQuerySql))
                    {
                        reader = ExecuteDataReader(Comando);
                        while (reader.Read())
                        {
                            // Each column is found by name through GetOrdinal, so the SELECT order
                            // may change, but any column dropped from the SELECT makes GetOrdinal
                            // throw. Boolean columns read as false when NULL and otherwise go
                            // through Convert.ToBoolean, so a stored 0 gives false and 1 gives
                            // true.
                            Retorno.ColetaAutoHabilitada = !(reader[reader.GetOrdinal("coletaAutoHabilitada")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("coletaAutoHabilitada")));
                            // NULL becomes 0. Otherwise the value is read with GetInt32 rather
                            // than through Convert, unlike the boolean columns.
                            Retorno.ColetaAutoIntervaloIndex = reader[reader.GetOrdinal("coletaAutoIntervaloIndex")] is System.DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("coletaAutoIntervaloIndex"));
                            Retorno.ColetaProgHabilitada = !(reader[reader.GetOrdinal("coletaProgHabilitada")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("coletaProgHabilitada")));
                            // A NULL date is returned as DateTime.MinValue rather than as a
                            // nullable value, so that value doubles as the empty marker.
                            Retorno.ColetaAutoUltimaColeta = reader[reader.GetOrdinal("coletaAutoUltimaColeta")] is System.DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("coletaAutoUltimaColeta"));
                            // The four schedule slots and the machine name fall back to an empty
                            // string, not null, when the column is NULL.
                            Retorno.ColetaProgHorario1 = reader[reader.GetOrdinal("coletaProgHorario1")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario1"));
                            Retorno.ColetaProgHorario2 = reader[reader.GetOrdinal("coletaProgHorario2")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario2"));
                            Retorno.ColetaProgHorario3 = reader[reader.GetOrdinal("coletaProgHorario3")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario3"));
                            Retorno.ColetaProgHorario4 = reader[reader.GetOrdinal("coletaProgHorario4")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario4"));
                            Retorno.NomeMaquina = reader[reader.GetOrdinal("nomeMaquina")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("nomeMaquina"));
                            Retorno.Servidor = !(reader[reader.GetOrdinal("servidor")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("servidor")));
                            Retorno.VerificarStatusPapel = !(reader[reader.GetOrdinal("VerificarStatusPapel")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("VerificarStatusPapel")));
                            Retorno.GerarArquivoAFD = !(reader[reader.GetOrdinal("GerarArquivoAFD")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("GerarArquivoAFD")));
                            Retorno.GerarLog = !(reader[reader.GetOrdinal("GerarLog")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("GerarLog")));
                        }
                    }
                }
                catch (OleDbException excecao)
                {
                    // If this handler returns instead of throwing, execution goes on through the
                    // finally, and the method returns the entity filled up to the failing column.
                    TratarOleExcepTion(excecao);
                }
                catch (Exception excecao)
                {
                    TratarExceptionBase(excecao);
                }
                finally
                {
                    // Closes the reader after success or failure; the command has already been
                    // disposed by its using block by the time this runs.
                    if (reader != null)
                    reader.Close();
                }
            } 
            // Returned after the lock is released; the object is created per call, so no other
            // caller holds a reference to it.
            return Retorno;
        }

        /// <summary>
        /// Same read as PesquisarColetaAutomatica without the lock, with TempoEnvioStatusPapel also
        /// selected.
        /// </summary>
        public BiEntidade.ColetaAutomatica PesquisarColetaAutomaticaSenior()
        {
            string strQuerySql = "";
            DbDataReader reader = null;
            BiEntidade.ColetaAutomatica Retorno = new BiEntidade.ColetaAutomatica();

            // Same column list as the locked read plus TempoEnvioStatusPapel, so this query needs
            // that column to exist in the table.
            strQuerySql = " SELECT coletaAutoHabilitada, coletaAutoIntervaloIndex," +
                                       "coletaProgHabilitada,coletaAutoUltimaColeta,coletaProgHorario1,coletaProgHorario2," +
                                       "coletaProgHorario3,coletaProgHorario4,nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog,TempoEnvioStatusPapel" +
                          " FROM ColetaAutomatica";
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strQuerySql))
                {
                    reader = ExecuteDataReader(Comando);
                    while (reader.Read())
                    {
                        Retorno.ColetaAutoHabilitada = !(reader[reader.GetOrdinal("coletaAutoHabilitada")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("coletaAutoHabilitada")));
                        Retorno.ColetaAutoIntervaloIndex = reader[reader.GetOrdinal("coletaAutoIntervaloIndex")] is System.DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("coletaAutoIntervaloIndex"));
                        Retorno.ColetaProgHabilitada = !(reader[reader.GetOrdinal("coletaProgHabilitada")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("coletaProgHabilitada")));
                        Retorno.ColetaAutoUltimaColeta = reader[reader.GetOrdinal("coletaAutoUltimaColeta")] is System.DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("coletaAutoUltimaColeta"));
                        Retorno.ColetaProgHorario1 = reader[reader.GetOrdinal("coletaProgHorario1")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario1"));
                        Retorno.ColetaProgHorario2 = reader[reader.GetOrdinal("coletaProgHorario2")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario2"));
                        Retorno.ColetaProgHorario3 = reader[reader.GetOrdinal("coletaProgHorario3")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario3"));
                        Retorno.ColetaProgHorario4 = reader[reader.GetOrdinal("coletaProgHorario4")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("coletaProgHorario4"));
                        Retorno.NomeMaquina = reader[reader.GetOrdinal("nomeMaquina")] is System.DBNull ? "" : reader.GetString(reader.GetOrdinal("nomeMaquina"));
                        Retorno.Servidor = !(reader[reader.GetOrdinal("servidor")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("servidor")));
                        Retorno.VerificarStatusPapel = !(reader[reader.GetOrdinal("VerificarStatusPapel")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("VerificarStatusPapel")));
                        Retorno.GerarArquivoAFD = !(reader[reader.GetOrdinal("GerarArquivoAFD")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("GerarArquivoAFD")));
                        Retorno.GerarLog = !(reader[reader.GetOrdinal("GerarLog")] is System.DBNull) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("GerarLog")));
                        // A NULL TempoEnvioStatusPapel defaults to 1, not 0 as
                        // coletaAutoIntervaloIndex does.
                        Retorno.TempoEnvioStatusPapel = reader[reader.GetOrdinal("TempoEnvioStatusPapel")] is System.DBNull ? 1 : reader.GetInt32(reader.GetOrdinal("TempoEnvioStatusPapel"));
                    }
                }
            }
            catch (OleDbException excecao)
            {
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return Retorno;
        }

        /// <summary>
        /// Writes every settings field except TempoEnvioStatusPapel from the given entity and
        /// returns true when at least one row changed. With no WHERE clause, every row in the table
        /// gets the same values. On an empty table nothing is updated and the result is false,
        /// because the statement never inserts.
        /// </summary>
        public bool AlterarColetaAutomatica(BiEntidade.ColetaAutomatica _objColetaAuto)
        {
            Boolean Retorno = false;
            int intRowsAffected = 0;

            // Placeholder order here matches the order in which MontarParametros adds parameters.
            // This matters when the command binds parameters by position, as OLE DB commands do.
            string strDeleteSql = "UPDATE ColetaAutomatica " +
                                  "SET coletaAutoHabilitada = @coletaAutoHabilitada,coletaAutoIntervaloIndex=@coletaAutoIntervaloIndex, " +
                                  "coletaProgHabilitada=@coletaProgHabilitada,coletaAutoUltimaColeta = @coletaAutoUltimaColeta," +
                                  "coletaProgHorario1 = @coletaProgHorario1, coletaProgHorario2 = @coletaProgHorario2," +
                                  "coletaProgHorario3 = @coletaProgHorario3,coletaProgHorario4 = @coletaProgHorario4," +
                                  "nomeMaquina=@nomeMaquina, servidor=@servidor,VerificarStatusPapel=@VerificarStatusPapel,GerarArquivoAFD = @GerarArquivoAFD, GerarLog=@GerarLog" +
                                  " ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strDeleteSql))
                {
                    MontarParametros(_objColetaAuto, Comando);
                    intRowsAffected = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException excecao)
            {
                // If either handler returns, intRowsAffected is still 0 and the method reports
                // false.
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }

            // For example, an UPDATE touching one row gives 1 and returns true; a failure caught
            // above leaves 0 and returns false.
            if (intRowsAffected > 0)
                Retorno = true;

            return Retorno;
        }

        /// <summary>
        /// Same whole-table update as AlterarColetaAutomatica, with TempoEnvioStatusPapel also
        /// written.
        /// </summary>
        public bool AlterarColetaAutomaticaSenior(BiEntidade.ColetaAutomatica _objColetaAuto)
        {
            Boolean Retorno = false;
            int intRowsAffected = 0;

            // TempoEnvioStatusPapel comes last in the SET list to match its parameter, which is
            // added after the thirteen from MontarParametros.
            string strDeleteSql = "UPDATE ColetaAutomatica " +
                                  "SET coletaAutoHabilitada = @coletaAutoHabilitada,coletaAutoIntervaloIndex=@coletaAutoIntervaloIndex, " +
                                  "coletaProgHabilitada=@coletaProgHabilitada,coletaAutoUltimaColeta = @coletaAutoUltimaColeta," +
                                  "coletaProgHorario1 = @coletaProgHorario1, coletaProgHorario2 = @coletaProgHorario2," +
                                  "coletaProgHorario3 = @coletaProgHorario3,coletaProgHorario4 = @coletaProgHorario4," +
                                  "nomeMaquina=@nomeMaquina, servidor=@servidor,VerificarStatusPapel=@VerificarStatusPapel,GerarArquivoAFD = @GerarArquivoAFD,GerarLog = @GerarLog " +
                                  ",  TempoEnvioStatusPapel = @TempoEnvioStatusPapel";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strDeleteSql))
                {
                    MontarParametros(_objColetaAuto, Comando);
                    // Writes the entity's value as it is. The default of 1 seen on read only
                    // applies when the stored column is NULL.
                    Comando.Parameters.Add(ValidaInteiro("@TempoEnvioStatusPapel", _objColetaAuto.TempoEnvioStatusPapel));
                    intRowsAffected = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException excecao)
            {
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }

            if (intRowsAffected > 0)
                Retorno = true;

            return Retorno;
        }

        /// <summary>
        /// Updates only nomeMaquina and servidor and leaves the flags and schedules untouched. Like
        /// the other updates it has no WHERE clause, and it returns true only when a row changed.
        /// </summary>
        public Boolean ConfigurarSomenteServico(BiEntidade.ColetaAutomatica _objColetaAuto)
        {
            Boolean Retorno = false;
            string strUpdateSql = "";
            int intRowsAffected = 0;

            strUpdateSql = "UPDATE ColetaAutomatica " +
                          "SET nomeMaquina=@nomeMaquina, servidor=@servidor";
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strUpdateSql))
                {
                    // Builds its own two parameters instead of calling MontarParametros, because
                    // this SQL has only these two placeholders. The size of 255 matches the one
                    // MontarParametros uses for nomeMaquina.
                    Comando.Parameters.Add(ValidaString("@nomeMaquina", _objColetaAuto.NomeMaquina, 255));
                    Comando.Parameters.Add(ValidaBIT("@servidor", _objColetaAuto.Servidor));

                    intRowsAffected = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException excecao)
            {
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }
            if (intRowsAffected > 0)
                Retorno = true;

            return Retorno;

        }

        /// <summary>
        /// Adds a settings row from the entity, without TempoEnvioStatusPapel, and returns true
        /// when the insert reports an affected row. Nothing here checks for an existing row, so two
        /// calls leave two rows, after which the reads return whichever row comes last.
        /// </summary>
        public Boolean InserirColetaAutomatica(BiEntidade.ColetaAutomatica _objColetaAuto)
        {
            Boolean Retorno = false;
            int intRowsAffected = 0;

            // Column and placeholder lists follow the same order as MontarParametros.
            string strInsertSql = "INSERT INTO ColetaAutomatica " +
                                  "(coletaAutoHabilitada, coletaAutoIntervaloIndex, " +
                                   "coletaProgHabilitada, coletaAutoUltimaColeta, coletaProgHorario1, " +
                                   "coletaProgHorario2, coletaProgHorario3, coletaProgHorario4, nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog) " +
                          "VALUES(@coletaAutoHabilitada, @coletaAutoIntervaloIndex, " +
                                   "@coletaProgHabilitada, @coletaAutoUltimaColeta, @coletaProgHorario1, " +
                                   "@coletaProgHorario2, @coletaProgHorario3, @coletaProgHorario4, " +
                                   "@nomeMaquina,@servidor,@VerificarStatusPapel,@GerarArquivoAFD,@GerarLog)";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strInsertSql))
                {
                    MontarParametros(_objColetaAuto, Comando);
                    intRowsAffected = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException excecao)
            {
                TratarOleExcepTion(excecao);
            }
            catch (Exception excecao)
            {
                TratarExceptionBase(excecao);
            }


            if (intRowsAffected > 0)
                Retorno = true;

            return Retorno;
        }

        /// <summary>
        /// Função para montar os parâmetros do comando que será executado
        /// </summary>
        private void MontarParametros(BiEntidade.ColetaAutomatica _objColetaAuto, DbCommand Comando)
        {
            // Adds the thirteen parameters in the order their placeholders appear in the insert
            // and update SQL; change this order only together with that SQL. Flags go through
            // ValidaBIT, the interval through ValidaInteiro and the date through ValidaData.
            Comando.Parameters.Add(ValidaBIT("@coletaAutoHabilitada", _objColetaAuto.ColetaAutoHabilitada));
            Comando.Parameters.Add(ValidaInteiro("@coletaAutoIntervaloIndex", _objColetaAuto.ColetaAutoIntervaloIndex));
            Comando.Parameters.Add(ValidaBIT("@coletaProgHabilitada", _objColetaAuto.ColetaProgHabilitada));
            Comando.Parameters.Add(ValidaData("@coletaAutoUltimaColeta", _objColetaAuto.ColetaAutoUltimaColeta));
            // The schedule slots are passed with a size of 5, and the machine name below is passed
            // with 255.
            Comando.Parameters.Add(ValidaString("@coletaProgHorario1", _objColetaAuto.ColetaProgHorario1, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario2", _objColetaAuto.ColetaProgHorario2, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario3", _objColetaAuto.ColetaProgHorario3, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario4", _objColetaAuto.ColetaProgHorario4, 5));
            Comando.Parameters.Add(ValidaString("@nomeMaquina", _objColetaAuto.NomeMaquina, 255));
            Comando.Parameters.Add(ValidaBIT("@servidor", _objColetaAuto.Servidor));
            Comando.Parameters.Add(ValidaBIT("@VerificarStatusPapel", _objColetaAuto.VerificarStatusPapel));
            Comando.Parameters.Add(ValidaBIT("@GerarArquivoAFD", _objColetaAuto.GerarArquivoAFD));
            Comando.Parameters.Add(ValidaBIT("@GerarLog", _objColetaAuto.GerarLog));


        }
        #endregion
    }
}

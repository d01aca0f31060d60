/*
 * Reads, updates and inserts the ColetaAutomatica table, mapping its columns to and from a
 * Bi.Entidade.ColetaAutomatica entity. Each method gets a command for its SQL from the provider
 * held by the ConexaoDao singleton, runs it through the inherited ExecuteDataReader or
 * ExecuteNonQuery, and hands any exception to the inherited handlers. MontarParametros supplies
 * the thirteen columns shared by the update and the insert. The Senior read and update also carry
 * TempoEnvioStatusPapel, and ConfigurarSomenteServico writes only nomeMaquina and servidor.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Xml.Xsl;
using BrimeNo.GerenciadorRep.Bi.Entidade;
namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// AcessoBanco supplies the execution helpers, the Valida* builders whose results are added as
    /// command parameters, and the two exception handlers used throughout.
    /// </summary>
    public class ColetaAutomatica : Conexao.AcessoBanco
    {
        /// <summary>
        /// The lock object is private to each instance, so it only serializes calls made on the
        /// same ColetaAutomatica object, and only PesquisarColetaAutomatica takes it.
        /// </summary>
        private readonly object lockBalanced = new object();

        /// <summary>
        /// Construtor da Classe ColetaAutomatica
        /// </summary>
        public ColetaAutomatica()
        {
        }

        /// <summary>
        /// Pesquisa tabela ColetaAutomatica
        /// </summary>
        /// <returns>Entidade com dados de coleta automática</returns>
        public Bi.Entidade.ColetaAutomatica PesquisarColetaAutomatica()
        {
            //Variaveis
            string Sql = "";// Comando SQL

            //Recordset da pesquisa (Sequencia pois faz uso dista variavel no finaly).
            DbDataReader dr = null;

            //Instancia da Entidade
            Bi.Entidade.ColetaAutomatica _objColetaAuto = new Bi.Entidade.ColetaAutomatica();

            // Propiedade do Sql que passa Comando da Dao.getInstance().Provedor.Comando(Sql)
            Sql = @" SELECT coletaAutoHabilitada, coletaAutoIntervaloIndex,coletaProgHabilitada,coletaAutoUltimaColeta,coletaProgHorario1,coletaProgHorario2,coletaProgHorario3,coletaProgHorario4,nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog FROM ColetaAutomatica";

            // The lock covers the query, the mapping and the reader close in the finally block, so
            // a second caller on this instance waits until the reader is closed.
            lock (lockBalanced)
            {
                //Separar em Tratamento de exceção.
                try
                {

                    //Escopo
                    using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                    {

                        // The reader goes into dr, declared outside the using, because the using
                        // disposes only the command and the finally block must still close the
                        // reader.
                        dr = ExecuteDataReader(Comando);
                        // Each row overwrites every property, so if the table holds several rows
                        // the last one read wins. With no rows the entity keeps its constructor
                        // defaults and is still returned.
                        while (dr.Read())
                        {
                            // A DBNull column gives false, and anything else goes through
                            // Convert.ToBoolean. For example, a stored 1 gives true, 0 gives false
                            // and NULL gives false.
                            _objColetaAuto.ColetaAutoHabilitada = !(dr[dr.GetOrdinal("coletaAutoHabilitada")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("coletaAutoHabilitada")));
                            // A NULL interval index becomes 0.
                            _objColetaAuto.ColetaAutoIntervaloIndex = dr[dr.GetOrdinal("coletaAutoIntervaloIndex")] is DBNull ? 0 : dr.GetInt32(dr.GetOrdinal("coletaAutoIntervaloIndex"));
                            _objColetaAuto.ColetaProgHabilitada = !(dr[dr.GetOrdinal("coletaProgHabilitada")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("coletaProgHabilitada")));
                            // A NULL last-collection date comes back as DateTime.MinValue rather
                            // than null, so callers have to test for that value.
                            _objColetaAuto.ColetaAutoUltimaColeta = dr[dr.GetOrdinal("coletaAutoUltimaColeta")] is DBNull ? DateTime.MinValue : dr.GetDateTime(dr.GetOrdinal("coletaAutoUltimaColeta"));
                            // A NULL time slot becomes an empty string, and the same applies to
                            // the other three slots and to nomeMaquina.
                            _objColetaAuto.ColetaProgHorario1 = dr[dr.GetOrdinal("coletaProgHorario1")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario1"));
                            _objColetaAuto.ColetaProgHorario2 = dr[dr.GetOrdinal("coletaProgHorario2")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario2"));
                            _objColetaAuto.ColetaProgHorario3 = dr[dr.GetOrdinal("coletaProgHorario3")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario3"));
                            _objColetaAuto.ColetaProgHorario4 = dr[dr.GetOrdinal("coletaProgHorario4")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario4"));
                            _objColetaAuto.NomeMaquina = dr[dr.GetOrdinal("nomeMaquina")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("nomeMaquina"));
                            _objColetaAuto.Servidor = !(dr[dr.GetOrdinal("servidor")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("servidor")));
                            _objColetaAuto.VerificarStatusPapel = !(dr[dr.GetOrdinal("VerificarStatusPapel")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("VerificarStatusPapel")));
                            _objColetaAuto.GerarArquivoAFD = !(dr[dr.GetOrdinal("GerarArquivoAFD")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("GerarArquivoAFD")));
                            _objColetaAuto.GerarLog = !(dr[dr.GetOrdinal("GerarLog")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("GerarLog")));
                        }
                    }

                }

                //Tratamento da Excessão
                catch (OleDbException ex)
                {
                    // The OleDbException catch comes before the general one, because C# rejects a
                    // specific catch that follows a catch of its base type.
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }
                finally
                {
                    // dr is still null when building the command or executing the reader threw, so
                    // the null test keeps the finally block from failing on top of the original
                    // error.
                    if (dr != null)
                    {
                        dr.Close();
                    }
                }
            }
            // The entity is returned outside the lock, and when the handlers return normally it
            // holds whatever was mapped before the failure.
            return _objColetaAuto;
        }

        /// <summary>
        /// Pesquisa tabela ColetaAutomatica
        /// </summary>
        /// <returns>Entidade com dados de coleta automática</returns> 
        public Bi.Entidade.ColetaAutomatica PesquisarColetaAutomaticaSenior()
        {
            //Variaveis
            string Sql = "";// Comando SQL

            //Recordset da pesquisa (Sequencia pois faz uso dista variavel no finaly).
            DbDataReader dr = null;

            //Instancia da Entidade
            Bi.Entidade.ColetaAutomatica _objColetaAuto = new Bi.Entidade.ColetaAutomatica();

            // Propiedade do Sql que passa Comando da Dao.getInstance().Provedor.Comando(Sql)
            Sql = @" SELECT coletaAutoHabilitada, coletaAutoIntervaloIndex,coletaProgHabilitada,coletaAutoUltimaColeta,coletaProgHorario1,coletaProgHorario2,coletaProgHorario3,coletaProgHorario4,nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog,TempoEnvioStatusPapel FROM ColetaAutomatica";

            //Separar em Tratamento de exceção.
            try
            {

                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {

                    // Same read as PesquisarColetaAutomatica, but without the lock and with
                    // TempoEnvioStatusPapel also selected.
                    dr = ExecuteDataReader(Comando);
                    // This is the same mapping as PesquisarColetaAutomatica but without taking
                    // lockBalanced, so concurrent calls on one instance are not serialized here.
                    while (dr.Read())
                    {
                        _objColetaAuto.ColetaAutoHabilitada = !(dr[dr.GetOrdinal("coletaAutoHabilitada")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("coletaAutoHabilitada")));
                        _objColetaAuto.ColetaAutoIntervaloIndex = dr[dr.GetOrdinal("coletaAutoIntervaloIndex")] is DBNull ? 0 : dr.GetInt32(dr.GetOrdinal("coletaAutoIntervaloIndex"));
                        _objColetaAuto.ColetaProgHabilitada = !(dr[dr.GetOrdinal("coletaProgHabilitada")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("coletaProgHabilitada")));
                        _objColetaAuto.ColetaAutoUltimaColeta = dr[dr.GetOrdinal("coletaAutoUltimaColeta")] is DBNull ? DateTime.MinValue : dr.GetDateTime(dr.GetOrdinal("coletaAutoUltimaColeta"));
                        _objColetaAuto.ColetaProgHorario1 = dr[dr.GetOrdinal("coletaProgHorario1")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario1"));
                        _objColetaAuto.ColetaProgHorario2 = dr[dr.GetOrdinal("coletaProgHorario2")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario2"));
                        _objColetaAuto.ColetaProgHorario3 = dr[dr.GetOrdinal("coletaProgHorario3")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario3"));
                        _objColetaAuto.ColetaProgHorario4 = dr[dr.GetOrdinal("coletaProgHorario4")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("coletaProgHorario4"));
                        _objColetaAuto.NomeMaquina = dr[dr.GetOrdinal("nomeMaquina")] is DBNull ? "" : dr.GetString(dr.GetOrdinal("nomeMaquina"));
                        _objColetaAuto.Servidor = !(dr[dr.GetOrdinal("servidor")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("servidor")));
                        _objColetaAuto.VerificarStatusPapel = !(dr[dr.GetOrdinal("VerificarStatusPapel")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("VerificarStatusPapel")));
                        _objColetaAuto.GerarArquivoAFD = !(dr[dr.GetOrdinal("GerarArquivoAFD")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("GerarArquivoAFD")));
                        _objColetaAuto.GerarLog = !(dr[dr.GetOrdinal("GerarLog")] is DBNull) && System.Convert.ToBoolean(dr.GetValue(dr.GetOrdinal("GerarLog")));
                        // Unlike the interval index, a NULL TempoEnvioStatusPapel defaults to 1,
                        // not 0.
                        _objColetaAuto.TempoEnvioStatusPapel = dr[dr.GetOrdinal("TempoEnvioStatusPapel")] is DBNull ? 1 : dr.GetInt32(dr.GetOrdinal("TempoEnvioStatusPapel"));
                    }
                }

            }

            //Tratamento da Excessão
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            return _objColetaAuto;
        }

        /// <summary>
        /// Atualiza tabela ColetaAutomatica
        /// </summary>
        /// <param name="_objColetaAuto">Entidade com dados de coleta automática</param>
        /// <returns>Verdadeiro se alguma linha foi alterada</returns> 
        public bool AlterarColetaAutomatica(Bi.Entidade.ColetaAutomatica _objColetaAuto)
        {
            // The UPDATE has no WHERE clause, so it writes to every row of ColetaAutomatica and
            // leaves TempoEnvioStatusPapel untouched.
            bool _optSucesso = false;
            //Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linhas Alteradas 

            //Sql (Estrura de Banco)
            string Sql = "UPDATE ColetaAutomatica SET coletaAutoHabilitada = @coletaAutoHabilitada,coletaAutoIntervaloIndex=@coletaAutoIntervaloIndex, coletaProgHabilitada=@coletaProgHabilitada,coletaAutoUltimaColeta = @coletaAutoUltimaColeta,coletaProgHorario1 = @coletaProgHorario1, coletaProgHorario2 = @coletaProgHorario2,coletaProgHorario3 = @coletaProgHorario3,coletaProgHorario4 = @coletaProgHorario4,nomeMaquina=@nomeMaquina, servidor=@servidor,VerificarStatusPapel=@VerificarStatusPapel,GerarArquivoAFD = @GerarArquivoAFD, GerarLog=@GerarLog ";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // MontarParametros adds the thirteen parameters in the order their
                    // placeholders appear in this UPDATE.
                    MontarParametros(_objColetaAuto, Comando);
                    QtdeLinhaAfetada = ExecuteNonQuery(Comando);
                }
            }
            //Tratamento da Excessão
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            // Success means at least one row changed. An empty table gives 0 and false, and so
            // does an exception that the handlers return from, because the count stays at its
            // initial 0.
            if (QtdeLinhaAfetada > 0) { _optSucesso = true; }
            return _optSucesso;
        }

        /// <summary>
        /// This update is the same as AlterarColetaAutomatica but also writes
        /// TempoEnvioStatusPapel, again to every row, since there is no WHERE clause.
        /// </summary>
        public bool AlterarColetaAutomaticaSenior(Bi.Entidade.ColetaAutomatica _objColetaAuto)
        {
            bool _optSucesso = false;
            //Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linhas Alteradas 

            //Sql (Estrura de Banco)
            string Sql = "UPDATE ColetaAutomatica SET coletaAutoHabilitada = @coletaAutoHabilitada,coletaAutoIntervaloIndex=@coletaAutoIntervaloIndex, coletaProgHabilitada=@coletaProgHabilitada,coletaAutoUltimaColeta = @coletaAutoUltimaColeta,coletaProgHorario1 = @coletaProgHorario1, coletaProgHorario2 = @coletaProgHorario2,coletaProgHorario3 = @coletaProgHorario3,coletaProgHorario4 = @coletaProgHorario4,nomeMaquina=@nomeMaquina, servidor=@servidor,VerificarStatusPapel=@VerificarStatusPapel,GerarArquivoAFD = @GerarArquivoAFD,GerarLog = @GerarLog ,  TempoEnvioStatusPapel = @TempoEnvioStatusPapel";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    MontarParametros(_objColetaAuto, Comando);
                    // The extra parameter is added after MontarParametros because
                    // @TempoEnvioStatusPapel is the last placeholder in the SQL, which keeps the
                    // order right for providers that bind by position.
                    Comando.Parameters.Add(ValidaInteiro("@TempoEnvioStatusPapel", _objColetaAuto.TempoEnvioStatusPapel));
                    QtdeLinhaAfetada = ExecuteNonQuery(Comando);
                }
            }
            //Tratamento da Excessão
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            if (QtdeLinhaAfetada > 0) { _optSucesso = true; }
            return _optSucesso;
        }

        /// <summary>
        /// Only nomeMaquina and servidor change, and they change on every row. The schedule and
        /// flag columns keep their stored values.
        /// </summary>
        public bool ConfigurarSomenteServico(Bi.Entidade.ColetaAutomatica _objColetaAuto )
        {
            bool _optSucesso = false;
            string Sql = "";
            //Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linhas Alteradas 

            //Sql (Estrura de Banco)
            Sql = "UPDATE ColetaAutomatica SET nomeMaquina=@nomeMaquina, servidor=@servidor";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // nomeMaquina gets the same length argument, 255, that MontarParametros uses
                    // for it.
                    Comando.Parameters.Add(ValidaString("@nomeMaquina", _objColetaAuto.NomeMaquina, 255));
                    Comando.Parameters.Add(ValidaBIT("@servidor", _objColetaAuto.Servidor));
                    QtdeLinhaAfetada = ExecuteNonQuery(Comando);
                }
            }
            //Tratamento da Excessão
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            if (QtdeLinhaAfetada > 0) { _optSucesso = true; }
            return _optSucesso;
        }

        /// <summary>
        /// Inserir na Tabela ColetaAutomatica
        /// </summary>
        /// <param name="_objColetaAuto">Entidade de Coleta automática</param>
        /// <returns>Verdadeiro se alguma linha foi inserida</returns> 
        public bool InserirColetaAutomatica(Bi.Entidade.ColetaAutomatica _objColetaAuto)
        {
            // TempoEnvioStatusPapel is not in the INSERT column list, so its value for the new row
            // is whatever the table supplies.
            bool _optSucesso = false;
            // Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linha Afetada

            //Sql (Estrura de Banco)
            string Sql = "INSERT INTO ColetaAutomatica (coletaAutoHabilitada, coletaAutoIntervaloIndex, coletaProgHabilitada, coletaAutoUltimaColeta, coletaProgHorario1, coletaProgHorario2, coletaProgHorario3, coletaProgHorario4, nomeMaquina,servidor,VerificarStatusPapel,GerarArquivoAFD,GerarLog) VALUES(@coletaAutoHabilitada, @coletaAutoIntervaloIndex, @coletaProgHabilitada, @coletaAutoUltimaColeta, @coletaProgHorario1, @coletaProgHorario2, @coletaProgHorario3, @coletaProgHorario4, @nomeMaquina,@servidor,@VerificarStatusPapel,@GerarArquivoAFD,@GerarLog)";
            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    MontarParametros(_objColetaAuto, Comando);
                    QtdeLinhaAfetada = ExecuteNonQuery(Comando);
                }
            }
            //Tratamento da Excessão
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // The result is true only when the provider reports at least one inserted row, so a
            // handled failure leaves it false.
            if (QtdeLinhaAfetada > 0) { _optSucesso = true; }
            return _optSucesso;
        }
        /// <summary>
        /// Appends the thirteen shared parameters to Comando. Both the UPDATE and the INSERT list
        /// these columns in this same sequence.
        /// </summary>
        private void MontarParametros(Bi.Entidade.ColetaAutomatica _objColetaAuto, DbCommand Comando)
        {
            // Keep this order in line with the SQL text. Providers that bind parameters by
            // position, as OleDb does, pair values with placeholders by sequence rather than by
            // name.
            Comando.Parameters.Add(ValidaBIT("@coletaAutoHabilitada", _objColetaAuto.ColetaAutoHabilitada));
            Comando.Parameters.Add(ValidaInteiro("@coletaAutoIntervaloIndex", _objColetaAuto.ColetaAutoIntervaloIndex));
            Comando.Parameters.Add(ValidaBIT("@coletaProgHabilitada", _objColetaAuto.ColetaProgHabilitada));
            Comando.Parameters.Add(ValidaData("@coletaAutoUltimaColeta", _objColetaAuto.ColetaAutoUltimaColeta));
            // Each time slot is passed a length argument of 5, while nomeMaquina is passed 255.
            Comando.Parameters.Add(ValidaString("@coletaProgHorario1", _objColetaAuto.ColetaProgHorario1, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario2", _objColetaAuto.ColetaProgHorario2, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario3", _objColetaAuto.ColetaProgHorario3, 5));
            Comando.Parameters.Add(ValidaString("@coletaProgHorario4", _objColetaAuto.ColetaProgHorario4, 5));
            Comando.Parameters.Add(ValidaString("@nomeMaquina", _objColetaAuto.NomeMaquina,255));
            Comando.Parameters.Add(ValidaBIT("@servidor", _objColetaAuto.Servidor));
            Comando.Parameters.Add(ValidaBIT("@VerificarStatusPapel", _objColetaAuto.VerificarStatusPapel));
            Comando.Parameters.Add(ValidaBIT("@GerarArquivoAFD", _objColetaAuto.GerarArquivoAFD));
            Comando.Parameters.Add(ValidaBIT("@GerarLog", _objColetaAuto.GerarLog));
        }
    }
}

/*
 * Reads and writes daylight-saving start and end dates in two places. One is the inicioHorVerao
 * and fimHorVerao columns of ConfiguracaoGeral, reached from a Rep through RepConfiguracaoGeral.
 * The other is the separate ConfiguracaoHorarioVerao table, which the Multi methods use. Each
 * method gets a DbCommand from the ConexaoDao singleton's provider, binds values with the
 * inherited ValidaInteiro and ValidaData helpers, and runs it with ExecuteDataReader or
 * ExecuteNonQuery. Exceptions go to TratarOleExcepTion or TratarExceptionBase, so if those
 * handlers return, the caller gets the default entity or a count of 0.
 */
using System;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// The data-access class has the same simple name as the Bi.Entidade.Relogio entity, so the
    /// entity is always written with its namespace inside this class.
    /// </summary>
    public class Relogio : AcessoBanco
    {
        public Relogio()
            : base()
        {

        }

        /// <summary>
        /// Pesquisa o Horario de verão no Repositorio
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Relogio PesquisarHorVerao(Int32 RepID)
        {
            // The entity is created before the query, so there is still an object to return if the
            // query fails and the exception handler returns.
            Bi.Entidade.Relogio RelogioDados = new BrimeNo.GerenciadorRep.Bi.Entidade.Relogio();

            // The reader is declared outside the try block so that the finally block can close it
            // on every path.
            DbDataReader DbrRelogio = null;

            // The query joins Rep to its configuration through RepConfiguracaoGeral. If a Rep is
            // linked to several configurations, only the first row the reader returns is used.
            string StrSql = "SELECT ConfiguracaoGeral.configuracaoId, inicioHorVerao, fimHorVerao " +
                            "FROM  (ConfiguracaoGeral INNER JOIN RepConfiguracaoGeral ON  " +
                            "ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId) INNER JOIN Rep ON RepConfiguracaoGeral.repId = Rep.repId " +
                            " Where Rep.repId = @RepId";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {
                    // The caller's id is bound as a parameter rather than concatenated into the
                    // SQL text.
                    Dbc.Parameters.Add(ValidaInteiro("@RepId", RepID));
                    DbrRelogio = this.ExecuteDataReader(Dbc);
                    // This moves to the first row. If no row matches, the column reads below
                    // throw, and the general catch passes that exception to TratarExceptionBase.
                    DbrRelogio.Read();

                    {
                        RelogioDados.ConfiguracaoId = (DbrRelogio[0] is System.DBNull ? 0 : DbrRelogio.GetInt32(0));
                        // A NULL date becomes 01/01/1900 01:01:01. Day and month are both 01, so
                        // the parsed value is the same under day-first and month-first cultures.
                        RelogioDados.InicioHorVerao = (DbrRelogio[1] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(1));
                        RelogioDados.FimHorVerao = (DbrRelogio[2] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(2));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                // The reader is closed here whether the read succeeded or an exception was
                // handled.
                if (DbrRelogio != null)
                    DbrRelogio.Close();
            }
            return RelogioDados;

        }

        /// <summary>
        /// Pesquisar o Horario de verão no Repositorio
        /// </summary>
        /// <returns></returns>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Relogio PesquisarHorVerao()
        {
            Bi.Entidade.Relogio RelogioDados = new BrimeNo.GerenciadorRep.Bi.Entidade.Relogio();

            DbDataReader DbrRelogio = null;

            // This is the same query without the Rep filter, so the result is the first joined row
            // across all Reps.
            string StrSql = "SELECT ConfiguracaoGeral.configuracaoId, inicioHorVerao, fimHorVerao " +
                            "FROM  (ConfiguracaoGeral INNER JOIN RepConfiguracaoGeral ON  " +
                            "ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId) INNER JOIN Rep ON RepConfiguracaoGeral.repId = Rep.repId ";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {
                    DbrRelogio = this.ExecuteDataReader(Dbc);
                    DbrRelogio.Read();

                    {
                        RelogioDados.ConfiguracaoId = (DbrRelogio[0] is System.DBNull ? 0 : DbrRelogio.GetInt32(0));
                        RelogioDados.InicioHorVerao = (DbrRelogio[1] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(1));
                        RelogioDados.FimHorVerao = (DbrRelogio[2] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(2));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                if (DbrRelogio != null)
                    DbrRelogio.Close();
            }
            return RelogioDados;

        }

        /// <summary>
        /// Reads the dates from the first row of ConfiguracaoHorarioVerao and fills
        /// ConfiguracaoHorarioVeraoId rather than ConfiguracaoId. An empty table gives id 0 and the
        /// 1900 dates.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Relogio PesquisarHorVeraoMulti()
        {
            Bi.Entidade.Relogio RelogioDados = new BrimeNo.GerenciadorRep.Bi.Entidade.Relogio();

            string StrSql = "";

            DbDataReader DbrRelogio = null;
            Boolean existe = false;

            StrSql = "SELECT configuracaoHorarioVeraoId, inicioHorVerao, fimHorVerao " +
                            "FROM ConfiguracaoHorarioVerao";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {
                    DbrRelogio = this.ExecuteDataReader(Dbc);
                    // Unlike the ConfiguracaoGeral reads, this method keeps the result of Read, so
                    // an empty table takes the else branch instead of throwing.
                    existe = DbrRelogio.Read();

                    if (existe)
                    {
                        RelogioDados.ConfiguracaoHorarioVeraoId = (DbrRelogio[0] is System.DBNull ? 0 : DbrRelogio.GetInt32(0));
                        RelogioDados.InicioHorVerao = (DbrRelogio[1] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(1));
                        RelogioDados.FimHorVerao = (DbrRelogio[2] is System.DBNull ? DateTime.Parse("01/01/1900 01:01:01") : DbrRelogio.GetDateTime(2));
                    }
                    else
                    {
                        // These are the same defaults used for NULL columns, so an empty table and
                        // a row of NULLs produce the same entity.
                        RelogioDados.ConfiguracaoHorarioVeraoId = 0;
                        RelogioDados.InicioHorVerao = DateTime.Parse("01/01/1900 01:01:01");
                        RelogioDados.FimHorVerao = DateTime.Parse("01/01/1900 01:01:01"); 
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                if (DbrRelogio != null)
                    DbrRelogio.Close();
            }
            return RelogioDados;

        }
        /// <summary>
        /// Metodo que atualiza o horario de verão
        /// </summary>
        /// <returns>Int32</returns>
        public Int32 AtualizarHorVerao(BrimeNo.GerenciadorRep.Bi.Entidade.Relogio relogio)
        {
            Int32 CmdRetorno = 0;

            // The update changes only the row whose configuracaoId matches. The return value is
            // the affected row count: 0 when nothing matches or when an exception was handled.
            string CmdSql = "UPDATE ConfiguracaoGeral SET " +
                            " inicioHorVerao = @inicioHorVerao, fimHorVerao = @fimHorVerao WHERE configuracaoId = @configuracaoId";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {
                    // Parameters are added in the order their placeholders appear in the SQL. With
                    // a provider that binds by position, as OLE DB does, reordering these lines
                    // would swap the values.
                    Dbc.Parameters.Add(ValidaData("@inicioHorVerao", relogio.InicioHorVerao));
                    Dbc.Parameters.Add(ValidaData("@fimHorVerao", relogio.FimHorVerao));
                    Dbc.Parameters.Add(ValidaInteiro("@configuracaoId", relogio.ConfiguracaoId));

                    CmdRetorno = ExecuteNonQuery(Dbc);
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }

            return CmdRetorno;
        }


        /// <summary>
        /// Metodo que atualiza o horario de verão
        /// </summary>
        /// <returns>Int32</returns>
        public Int32 AtualizarHorVeraoMulti(BrimeNo.GerenciadorRep.Bi.Entidade.Relogio relogio)
        {
            Int32 CmdRetorno = 0;
            // There is no WHERE clause, so every row of ConfiguracaoHorarioVerao gets the same two
            // dates.
            string CmdSql = "UPDATE ConfiguracaoHorarioVerao SET " +
                            " inicioHorVerao = @inicioHorVerao, fimHorVerao = @fimHorVerao";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {
                    Dbc.Parameters.Add(ValidaData("@inicioHorVerao", relogio.InicioHorVerao));
                    Dbc.Parameters.Add(ValidaData("@fimHorVerao", relogio.FimHorVerao));

                    CmdRetorno = ExecuteNonQuery(Dbc);
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }

            return CmdRetorno;
        }

        /// <summary>
        /// Metodo que insere o horario de verão
        /// </summary>
        /// <returns>Int32</returns>
        public Int32 InserirHorVeraoMulti(BrimeNo.GerenciadorRep.Bi.Entidade.Relogio relogio)
        {
            Int32 CmdRetorno = 0;
            // Only the two dates are supplied. The row id is not set here.
            string CmdSql = "INSERT INTO ConfiguracaoHorarioVerao (inicioHorVerao, fimHorVerao) " +
                            "VALUES(@inicioHorVerao, @fimHorVerao) ";
            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {
                    Dbc.Parameters.Add(ValidaData("@inicioHorVerao", relogio.InicioHorVerao));
                    Dbc.Parameters.Add(ValidaData("@fimHorVerao", relogio.FimHorVerao));

                    // The return value is the inserted row count: 1 on success, 0 if an exception
                    // was handled.
                    CmdRetorno = ExecuteNonQuery(Dbc);
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            return CmdRetorno;
        }
    }
}

/*
 * Reads and writes the usage date and time in the Servico table and reads a current date from the
 * database. Each method builds SQL, gets a command from the shared provider through
 * ConexaoDao.getInstance() and runs it with the inherited ExecuteNonQuery or ExecuteDataReader.
 * Exceptions go to TratarOleExcepTion or TratarExceptionBase, and the default results are returned
 * if those handlers return without throwing. The class keeps no state of its own between calls.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;
using Framework.Core;

namespace BrimeNo.GerenciadorRep.Da
{
    public class ServicoDAO : AcessoBanco
    {
        #region Construtor
        public ServicoDAO()
        {

        }
        #endregion

        #region Metodos Privados
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Insere uma do Servico
        /// </summary>        
        /// <returns></returns>
        public int InserirServico(Servico ComunicServ)
        {
            int retorno = 0;
            StringBuilder strCommand = new StringBuilder();

            // Each call adds a new row; existing rows are never replaced, so repeated calls add
            // more rows.
            strCommand.Append("INSERT INTO Servico (DtHrUtilizacao) ");
            strCommand.Append(" VALUES (@DtHrUtilizacao)");

            try
            {

                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {

                    _dbCommand.Parameters.Add(ValidaData("@DtHrUtilizacao", ComunicServ.DtHrUtilizacao));
                    retorno = this.ExecuteNonQuery(_dbCommand);

                }
            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
            }

            return retorno;
        }

        /// <summary>
        /// Atualiza dados no Servico
        /// </summary> 
        /// <returns></returns>
        public int AlterarServico(Servico ComunicServ)
        {
            int retorno = 0;
            StringBuilder strCommand = new StringBuilder();

            // There is no WHERE clause, so this statement sets DtHrUtilizacao on every row of
            // Servico.
            strCommand.Append("UPDATE Servico SET ");
            strCommand.Append("DtHrUtilizacao=@DtHrUtilizacao ");

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {
                    _dbCommand.Parameters.Add(ValidaData("@DtHrUtilizacao", ComunicServ.DtHrUtilizacao));
                    retorno = this.ExecuteNonQuery(_dbCommand);
                }




            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
            }
            return retorno;
        }

        /// <summary>
        /// Pesquisa um Servico
        /// </summary> 
        public Servico PesquisarServico()
        {
            string sqlSelect = "";
            DbDataReader dr = null;
            Servico item = null;

            sqlSelect = "SELECT DtHrUtilizacao FROM Servico ";

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    dr = ExecuteDataReader(_dbCommand);
                    // Only the first row returned is used, and the method returns null when the
                    // table is empty.
                    if (dr.Read())
                    {
                        item = new Servico();

                        // A NULL date is mapped to DateTime.MinValue, so a non-null result can
                        // still hold that value.
                        item.DtHrUtilizacao = (dr[0] is DBNull ? DateTime.MinValue : dr.GetDateTime(0));

                    }
                }
            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
                if (null != dr) dr.Close();
            }
            return item;
        }
        /// <summary>
        /// Pesquisar Data
        /// </summary> 
        public DateTime PesquisarDataSistema()
        {
            string sqlSelect = "";
            DbDataReader dr = null;
            CommandType cd = CommandType.Text;
            switch (cd)
            {
                case CommandType.Text:
                    {
                        // The SQL text comes from the provider's DataBancoDedados, so the query
                        // depends on the configured provider.
                        sqlSelect = ConexaoDao.getInstance().Provedor.DataBancoDedados();
                        break;
                    }
                case CommandType.StoredProcedure:
                    {

                        break;
                    }
            }

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    dr = ExecuteDataReader(_dbCommand);
                    if (dr.Read())
                    {
                        // Returning from inside the using and try blocks still runs the finally
                        // clause, which closes the reader; a NULL value gives DateTime.MinValue.
                        return (dr[0] is DBNull ? DateTime.MinValue : dr.GetDateTime(0));

                    }
                }
            }
            catch (OleDbException Ex)
            {
                TratarOleExcepTion(Ex);
            }
            catch (Exception Ex)
            {
                TratarExceptionBase(Ex);
            }
            finally
            {
                if (null != dr) dr.Close();
            }
            // Reached when the query returns no row or when a caught exception is handled without
            // rethrowing; the local machine's clock is returned instead, so callers cannot tell
            // this result from a database value.
            return System.DateTime.Now;
        }
        #endregion

    }
}

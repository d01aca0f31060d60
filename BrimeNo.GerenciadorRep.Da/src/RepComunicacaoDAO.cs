/*
 * Stores and reads records in the RepComunicacao table, each linking a RepID to a machine name and
 * a usage date and time. Each method builds parameterized SQL and gets a command from the shared
 * provider returned by ConexaoDao.getInstance(). It fills the command's parameters from an entity
 * or an argument and runs it through ExecuteNonQuery or ExecuteDataReader, both inherited from
 * AcessoBanco. The methods share no state with each other, so they can be called in any order.
 * Most methods pass exceptions to TratarOleExcepTion or TratarExceptionBase, but
 * ExcluirRepComunicacao and the string overload of ExcluirMaquinaComunicacao swallow every
 * exception.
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
    public class RepComunicacaoDAO : AcessoBanco
    {
        #region Construtor
        public RepComunicacaoDAO()
        {

        }
        #endregion

        #region Metodos Privados
        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Insere uma do RepComunicacao
        /// </summary>        
        /// <returns></returns>
        public int InserirRepComunicacao(RepComunicacao repComunicEnt)
        {
            // retorno starts at 0 and is returned unchanged if an exception is caught and its
            // handler returns without throwing.
            int retorno = 0;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append("INSERT INTO RepComunicacao (RepID, NomeMaquina, DtHrUtilizacao) ");
            strCommand.Append(" VALUES (@RepID, @NomeMaquina, @DtHrUtilizacao)");

            try
            {
                // The command is disposed when the using block ends, including when
                // ExecuteNonQuery throws.
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {


                    // Parameters are added in the order their placeholders appear in the SQL text,
                    // which matters for providers such as OleDb that bind by position rather than
                    // by name.
                    _dbCommand.Parameters.Add(ValidaInteiro("@RepID", repComunicEnt.RepID));
                    _dbCommand.Parameters.Add(ValidaString("@NomeMaquina", repComunicEnt.NomeMaquina, Tamanhos.Texto255));
                    _dbCommand.Parameters.Add(ValidaData("@DtHrUtilizacao", repComunicEnt.DtHrUtilizacao));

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
        /// Atualiza dados no RepComunicacao
        /// </summary> 
        /// <returns></returns>
        public int AlterarRepComunicacao(RepComunicacao repComunicEnt)
        {
            int retorno = 0;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append("UPDATE RepComunicacao SET ");
            strCommand.Append("NomeMaquina=@NomeMaquina, ");
            strCommand.Append("DtHrUtilizacao=@DtHrUtilizacao  ");
            // Only rows whose RepID matches are changed; if none match, nothing changes.
            strCommand.Append("WHERE RepID=@RepID");
            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {
                    _dbCommand.Parameters.Add(ValidaString("@NomeMaquina", repComunicEnt.NomeMaquina, Tamanhos.Texto255));
                    _dbCommand.Parameters.Add(ValidaData("@DtHrUtilizacao", repComunicEnt.DtHrUtilizacao));
                    // @RepID is added last because its placeholder in the WHERE clause comes after
                    // the two SET placeholders, and positional binding needs the same order.
                    _dbCommand.Parameters.Add(ValidaInteiro("@RepID", repComunicEnt.RepID));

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

        public int ExcluirRepComunicacao(int RepID)
        {
            int retorno = 0;

            StringBuilder strCommand = new StringBuilder();
            strCommand.Append("DELETE FROM RepComunicacao WHERE RepID=@RepID");

            // The bare catch below swallows every exception without calling either handler, so any
            // failure returns 0.
            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {
                    _dbCommand.Parameters.Add(ValidaInteiro("@RepID", RepID));
                    retorno = this.ExecuteNonQuery(_dbCommand);
                }
            }
            catch
            { }

            return retorno;

        }

        /// <summary>
        /// Pesquisa um RepComunicacao
        /// </summary> 
        /// <param name="RepID"></param>
        public RepComunicacao PesquisarRepComunicacao(int RepID)
        {
            DbDataReader dr = null;

            RepComunicacao item = null;

            string sqlSelect = "SELECT RepId, NomeMaquina, DtHrUtilizacao " +
                                " FROM RepComunicacao " +
                                " WHERE RepID=@RepID";

            try
            {
                // The reader is declared outside the using block so that the finally clause can
                // still close it after an exception.
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    _dbCommand.Parameters.Add(ValidaInteiro("@RepID", RepID));
                    dr = ExecuteDataReader(_dbCommand);
                    // Only the first row is read, and item stays null when no row has this RepID,
                    // so callers must check for null.
                    if (dr.Read())
                    {
                        item = new RepComunicacao();

                        // NULL columns become defaults (0, empty string, DateTime.MinValue)
                        // instead of throwing on the typed Get calls.
                        item.RepID = (dr[0] is DBNull ? 0 : dr.GetInt32(0));
                        // The machine name is upper-cased and then trimmed, so a stored value of "
                        // pc01 " comes back as "PC01".
                        item.NomeMaquina = (dr[1] is DBNull ? "" : dr.GetString(1).ToUpper().Trim());
                        item.DtHrUtilizacao = (dr[2] is DBNull ? DateTime.MinValue : dr.GetDateTime(2));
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
                // dr is still null if ExecuteDataReader threw, which is why it is checked before
                // Close.
                if (null != dr) dr.Close();
            }
            return item;
        }

        /// <summary>
        /// Deletes every row with this machine name, whatever its RepID; exceptions are swallowed,
        /// so any failure returns 0.
        /// </summary>
        public int ExcluirMaquinaComunicacao(string NomeMaquina)
        {
            string sqlSelect = "DELETE FROM RepComunicacao " +
                                "WHERE NomeMaquina=@NomeMaquina";

            int retorno = 0;

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    _dbCommand.Parameters.Add(ValidaString("@NomeMaquina", NomeMaquina, Tamanhos.Texto255));
                    retorno = this.ExecuteNonQuery(_dbCommand);
                }
            }
            catch
            { }

            return retorno;
        }

        /// <summary>
        /// Removes the same rows as ExcluirRepComunicacao, but exceptions go to TratarOleExcepTion
        /// and TratarExceptionBase instead of being swallowed.
        /// </summary>
        public int ExcluirMaquinaComunicacao(int RepId)
        {

            int retorno = 0;
            StringBuilder strCommand = new StringBuilder();

            strCommand.Append("DELETE FROM RepComunicacao ");
            strCommand.Append("WHERE RepID=@RepId");

            try
            {
                using (DbCommand _dbCommand = ConexaoDao.getInstance().Provedor.Comando(strCommand.ToString()))
                {
                    _dbCommand.Parameters.Add(ValidaInteiro("@RepID", RepId));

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

        #endregion

    }
}

/*
 * Reads and writes rows of the ArquivoCFG table, which holds a CFG value, a company name and a
 * tlm10Digitos flag for each Rep. Commands are built by the provider held in ConexaoDao's
 * singleton. Every method follows the same path: write SQL with @-named placeholders, wrap the
 * values with the inherited Valida* helpers, run the command through ExecuteNonQuery or
 * ExecuteDataReader, and pass OleDbException and any other exception to the inherited Tratar*
 * handlers. Readers are closed in finally blocks, and database NULLs become 0, an empty string or
 * false. The bulk insert keeps the caller's IDs by switching autonumbering off around each row,
 * and then reseeds the identity to the highest stored ID.
 */
using System;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Collections.Generic;
using System.Data;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Gets its parameter builders, command runners, transaction calls and exception handlers from
    /// AcessoBanco, and declares no fields of its own.
    /// </summary>
    public class ArquivoCFGDA : AcessoBanco
    {
        /// <summary>
        /// Inserir arquivo CFG
        /// </summary>
        /// <param name="_arquivoCFGEnt"></param>
        /// <returns></returns>
        public int InserirArquivoCFG(ArquivoCFGEntity _arquivoCFGEnt)
        {
            // Stays 0 when the insert throws and the handler returns, so in that case the caller
            // sees 0 affected rows.
            int returnValue = 0;
            #region Comando
            // The ID column is left out, so the database assigns it; InserirListaArquivoCFG
            // supplies ID explicitly instead.
            string sql = " INSERT INTO ArquivoCFG (RepID,CFG,NomeEmpresa,tlm10Digitos)"
                       + " VALUES(@RepID,@CFG,@NomeEmpresa,@tlm10Digitos)";
            #endregion
            try
            {
                #region Comando e parametros
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in the order their placeholders appear in the SQL,
                    // which matters for providers that bind parameters by position.
                    dbCommand.Parameters.Add(ValidaInteiro("@RepID", _arquivoCFGEnt.RepId));
                    dbCommand.Parameters.Add(ValidaString("@CFG", _arquivoCFGEnt.CFG, 255));
                    dbCommand.Parameters.Add(ValidaString("@NomeEmpresa", _arquivoCFGEnt.NomeEmpresa, 255));
                    dbCommand.Parameters.Add(ValidaBIT("@tlm10Digitos", _arquivoCFGEnt.Tlm10Digitos));
                    returnValue = ExecuteNonQuery(dbCommand);
                }
                #endregion
            }
            catch (OleDbException odbex)
            {
                TratarOleExcepTion(odbex);
            }
            catch (System.Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Alterar arquivo CFG
        /// </summary>
        /// <param name="_arquivoCFGEnt"></param>
        /// <returns></returns>
        public int AtualizarArquivoCFG(ArquivoCFGEntity _arquivoCFGEnt)
        {
            int returnValue = 0;
            #region Comando
            // Overwrites all four data columns of the row whose ID matches, including RepID, so a
            // row can be moved to another Rep.
            string sql = " UPDATE ArquivoCFG"
                       + " SET  RepID = @RepID,"
                       + "      CFG= @CFG,"
                       + "      NomeEmpresa = @NomeEmpresa,"
                       + "      tlm10Digitos = @tlm10Digitos "
                       + " WHERE ID = @ID";
            #endregion
            try
            {
                #region Comando e parametros
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCommand.Parameters.Add(ValidaInteiro("@RepID", _arquivoCFGEnt.RepId));
                    dbCommand.Parameters.Add(ValidaString("@CFG", _arquivoCFGEnt.CFG, 255));
                    dbCommand.Parameters.Add(ValidaString("@NomeEmpresa", _arquivoCFGEnt.NomeEmpresa, 255));
                    dbCommand.Parameters.Add(ValidaBIT("@tlm10Digitos", _arquivoCFGEnt.Tlm10Digitos));
                    // @ID is added last because its placeholder, in the WHERE clause, comes last
                    // in the statement.
                    dbCommand.Parameters.Add(ValidaInteiro("@ID", _arquivoCFGEnt.ID));
                    returnValue = ExecuteNonQuery(dbCommand);
                }
                #endregion
            }
            catch (OleDbException odbex)
            {
                TratarOleExcepTion(odbex);
            }
            catch (System.Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // The affected row count is 0 when no row has the given ID.
            return returnValue;
        }

        /// <summary>
        /// Excluir arquivo CFG do Rep
        /// </summary>
        /// <param name="repID"></param>
        public void ExcluirArquivoCFGPorRepID(int repID)
        {
            ArquivoCFGEntity arquivoCFGEntity = new ArquivoCFGEntity();
            #region SQL
            // Removes every CFG row of the Rep, not just one; a Rep with no rows simply affects
            // nothing. The count returned by ExecuteNonQuery is discarded, so callers cannot tell
            // how many rows were removed.
            string sql = " Delete ArquivoCFG where REpID = @RepId ";
            #endregion
            try
            {
                #region Comando e parametros
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    ExecuteNonQuery(dbCommand);
                }
                #endregion
            }
            catch (OleDbException odbex)
            {
                TratarOleExcepTion(odbex);
            }
            catch (System.Exception ex)
            {
                TratarExceptionBase(ex);
            }
        }

        /// <summary>
        /// Retorna arquivo CFG do Rep
        /// </summary>
        /// <param name="repID"></param>
        /// <returns></returns>
        public ArquivoCFGEntity PesquisarArquivoCFGPorRepID(int repID)
        {
            // Created up front, so a Rep with no CFG row yields an entity holding default values
            // rather than null.
            ArquivoCFGEntity arquivoCFGEntity = new ArquivoCFGEntity();
            #region SQL
            // Declared outside the try so the finally block can close it even when reading fails.
            System.Data.Common.DbDataReader rd = null;
            string sql = " SELECT ID,RepID,CFG,NomeEmpresa,tlm10Digitos FROM ArquivoCFG "
                       + " WHERE RepID = @RepID";
            #endregion
            try
            {
                #region Comando e parametros
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    rd = ExecuteDataReader(dbCommand);
                    // Only the first matching row is read; any further rows for the same RepID are
                    // ignored.
                    if (rd.Read())
                    {
                        // Each column is checked for DBNull before the typed getter is called,
                        // because GetInt32 and GetString cannot read a NULL; NULLs map to 0, an
                        // empty string or false.
                        arquivoCFGEntity.ID = rd[0] == System.DBNull.Value ? 0 : rd.GetInt32(0);
                        arquivoCFGEntity.RepId = rd[1] == System.DBNull.Value ? 0 : rd.GetInt32(1);
                        arquivoCFGEntity.CFG = rd[2] == System.DBNull.Value ? "" : rd.GetString(2);
                        arquivoCFGEntity.NomeEmpresa = rd[3] == System.DBNull.Value ? "" : rd.GetString(3);
                        // Convert.ToBoolean on the raw value accepts a bit column or a numeric
                        // one, where any non-zero value gives true.
                        arquivoCFGEntity.Tlm10Digitos = rd[4] == System.DBNull.Value ? false : Convert.ToBoolean(rd.GetValue(4));
                    }
                }
                #endregion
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
            // Also reached after a handled exception, in which case the entity may be only partly
            // filled.
            return arquivoCFGEntity;
        }

        /// <summary>
        /// Pesquisar arquivos CFG
        /// </summary>
        /// <returns></returns>
        public List<ArquivoCFGEntity> PesquisarArquivoCFG(CommandType cmdType)
        {
            // An empty table gives an empty list, never null.
            List<ArquivoCFGEntity> arquivoCFGLista = new List<ArquivoCFGEntity>();
            #region SQL
            System.Data.Common.DbDataReader rd = null;
            // With no WHERE clause, every CFG row of every Rep is returned; with no ORDER BY, the
            // order is not fixed.
            string sql = " SELECT ID,RepID,CFG,NomeEmpresa,tlm10Digitos FROM ArquivoCFG";
            #endregion
            try
            {
                #region Comando e parametros
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    rd = ExecuteDataReader(dbCommand);
                    while (rd.Read())
                    {
                        // A new entity is made for each row, so the list entries never share one
                        // object.
                        ArquivoCFGEntity arquivoCFGEntity = new ArquivoCFGEntity();
                        arquivoCFGEntity.ID = rd[0] == System.DBNull.Value ? 0 : rd.GetInt32(0);
                        arquivoCFGEntity.RepId = rd[1] == System.DBNull.Value ? 0 : rd.GetInt32(1);
                        arquivoCFGEntity.CFG = rd[2] == System.DBNull.Value ? "" : rd.GetString(2);
                        arquivoCFGEntity.NomeEmpresa = rd[3] == System.DBNull.Value ? "" : rd.GetString(3);
                        arquivoCFGEntity.Tlm10Digitos = rd[4] == System.DBNull.Value ? false : Convert.ToBoolean(rd.GetValue(4));
                        arquivoCFGLista.Add(arquivoCFGEntity);
                    }
                }
                #endregion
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
            return arquivoCFGLista;
        }

        /// <summary>
        /// Inserts each entity with the ID it already carries, using one transaction per item, and
        /// then aligns the table's identity seed with the largest ID present.
        /// </summary>
        public int InserirListaArquivoCFG(List<ArquivoCFGEntity> ListaArquivoCFGEnt)
        {
            #region Variaveis

            #region Sql
            string sql = "";
            string sqlTriggers = "";
            string sqlMax = "";
            string sqlResult = "";
            #endregion

            int qtdInserido = 0;
            int ultimoIDSeq = 0;
            System.Data.Common.DbDataReader rd = null;
            #endregion

            #region SQL
            sql = " INSERT INTO ArquivoCFG (RepID,CFG,NomeEmpresa,tlm10Digitos, ID)"
                  + " VALUES(@RepID,@CFG,@NomeEmpresa,@tlm10Digitos, @ID)";
            sqlMax = " SELECT MAX(ID) FROM ArquivoCFG";
            // Deliberately left open; the closing number and parenthesis are appended once MAX(ID)
            // is known.
            sqlResult = "DBCC CHECKIDENT (ArquivoCFG, RESEED, ";
            #endregion

            #region Insere arquivos CFG
            foreach (ArquivoCFGEntity arquivoCFGEnt in ListaArquivoCFGEnt)
            {
                // Each item gets its own transaction, so items committed earlier are not undone
                // when a later one fails.
                IniciarTransacao();
                try
                {
                    // The provider supplies the SQL that switches autonumbering off for
                    // ArquivoCFG. It must run before the insert so that the explicit @ID value can
                    // be written.
                    sqlTriggers = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("ArquivoCFG");
                    using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlTriggers))
                    {
                        ExecuteNonQuery(dbCommand);
                    }
                    using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        dbCommand.Parameters.Add(ValidaInteiro("@RepID", arquivoCFGEnt.RepId));
                        dbCommand.Parameters.Add(ValidaString("@CFG", arquivoCFGEnt.CFG, 255));
                        dbCommand.Parameters.Add(ValidaString("@NomeEmpresa", arquivoCFGEnt.NomeEmpresa, 255));
                        dbCommand.Parameters.Add(ValidaBIT("@tlm10Digitos", arquivoCFGEnt.Tlm10Digitos));
                        dbCommand.Parameters.Add(ValidaInteiro("@ID", arquivoCFGEnt.ID));
                        ExecuteNonQuery(dbCommand);
                    }
                    // Autonumbering is switched back on before the commit, so the table is not
                    // left accepting explicit IDs.
                    sqlTriggers = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("ArquivoCFG");
                    using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlTriggers))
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
                // Counted after the try/catch, so an item whose failure was handled without
                // rethrowing still adds to the count.
                qtdInserido++;
                ComitarTransacao();
            }
            #endregion

            #region Reseta o ID no banco
            try
            {
                using (System.Data.Common.DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlMax))
                {
                    rd = ExecuteDataReader(dbCommand);
                    // MAX returns a single row, so this loop reads one value.
                    while (rd.Read())
                    {
                        ultimoIDSeq = rd.GetInt32(0);
                    }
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
            // Example: if MAX(ID) is 40, the command becomes DBCC CHECKIDENT (ArquivoCFG, RESEED,
            // 40), and SQL Server then hands out 41 as the next generated ID.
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
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
            }
            #endregion
            // The count of list items handled, not of rows the database confirmed.
            return qtdInserido;
        }
    }
}

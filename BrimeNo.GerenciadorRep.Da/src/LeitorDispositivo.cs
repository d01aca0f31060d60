/*
 * Stores, finds and removes reader devices in the Leitor table; each device is tied to a Rep by
 * RepId and carries a technology code and a biometric technology id. Commands come from the
 * provider held by ConexaoDao's singleton, values are wrapped by the inherited Valida* helpers,
 * and OleDbException and other failures go to the inherited Tratar* handlers, after which each
 * method returns its default value. A static getInstance hands out one shared instance, created on
 * first use.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Collections.Generic;

namespace BrimeNo.GerenciadorRep.Da
{
    public class LeitorDispositivo : AcessoBanco
    {
        private System.Collections.Generic.List<LeitorDispositivo> listaNotificacao = new System.Collections.Generic.List<LeitorDispositivo>();
        /// <summary>
        /// The shared instance; it is assigned only in getInstance.
        /// </summary>
        private static LeitorDispositivo mensagem;

        /// <summary>
        /// Pega a instancia que esta alocada em memoria
        /// </summary>
        /// <returns></returns>
        public static LeitorDispositivo getInstance()
        {
            // The first call creates the instance, and every later call returns that same object.
            if (mensagem == null)
            {
                mensagem = new LeitorDispositivo();
            }
            return mensagem;
        }


        /// <summary>
        /// Returns the affected row count, or 0 when the insert fails and the handler returns.
        /// LeitorId is not in the column list, so the database assigns it.
        /// </summary>
        public int Inserir(Bi.Entidade.LeitorDispositivo leitorEnt)
        {
            #region Variaveis
            int returnValue = 0;
            #endregion

            #region Comando
            string sql = @"INSERT INTO Leitor (LeitorSeniorId, Descricao, RepId, Tecnologia, IdTecnologiaBio) " +
                @"VALUES (@leitorSeniorId, @descricao, @repId, @tecnologia, @idTecnologiaBio)";
            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    #region Parametros
                    dbCommand.Parameters.Add(ValidaInteiro("@leitorSeniorId", leitorEnt.LeitorSeniorId));
                    dbCommand.Parameters.Add(ValidaString("@descricao", leitorEnt.Descricao, 100));
                    dbCommand.Parameters.Add(ValidaInteiro("@repId", leitorEnt.RepId));
                    // Tecnologia is written as a small int here and is read back with
                    // Convert.ToInt16 in PesquisarPorId.
                    dbCommand.Parameters.Add(ValidaSmallInt("@tecnologia", Convert.ToInt32(leitorEnt.Tecnologia)));
                    dbCommand.Parameters.Add(ValidaSmallInt("@idTecnologiaBio", leitorEnt.IdTecnologiaBio));
                    #endregion

                    #region Execução

                    returnValue = ExecuteNonQuery(dbCommand);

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

        }

        public Bi.Entidade.LeitorDispositivo PesquisarPorId(int leitorId)
        {

            #region Variaveis
            // Stays null when no row matches, or when the query fails and the handler returns.
            Bi.Entidade.LeitorDispositivo returnValue = null;

            #endregion

            #region Comando
            // SELECT * is used and the columns are read back by name, so their order in the table
            // does not matter, but each named column must exist.
            string sql = " SELECT * FROM Leitor "
                       + " WHERE LeitorId = @leitorId";

            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    #region Parametros
                    dbCommand.Parameters.Add(ValidaInteiro("@leitorId", leitorId));
                    #endregion

                    #region Execução

                    using (DbDataReader reader = ExecuteDataReader(dbCommand))
                    {
                        if (reader.Read())
                        {
                            // There is no DBNull check here: a NULL in a numeric column makes
                            // Convert throw, and the exception goes to TratarExceptionBase. A NULL
                            // Descricao becomes an empty string through ToString.
                            returnValue = new Bi.Entidade.LeitorDispositivo
                            {
                                LeitorId = Convert.ToInt32(reader["LeitorId"]),
                                LeitorSeniorId = Convert.ToInt32(reader["LeitorSeniorId"]),
                                Descricao = reader["Descricao"].ToString(),
                                RepId = Convert.ToInt32(reader["RepId"]),
                                Tecnologia = Convert.ToInt16(reader["Tecnologia"]),
                                IdTecnologiaBio = Convert.ToInt16(reader["IdTecnologiaBio"])
                            };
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
            }
            return returnValue;
        }

        /// <summary>
        /// The value is compared with RepId, so the statement deletes every reader that belongs to
        /// that Rep.
        /// </summary>
        public int Excluir(int leitorId)
        {
            #region Variaveis
            int returnValue = 0;

            #endregion

            #region Comando
            // A second statement in the same batch runs TRUNCATE only when the delete left the
            // table empty. On SQL Server, TRUNCATE also resets the identity seed.
            string sql = @"DELETE FROM Leitor WHERE RepId = @leitorId " +

            // MELHORIA PARA APAGAR O INDENTIFICADOR QUANDO ELA FICA VAZIA
           @"  IF (SELECT COUNT(*) FROM Leitor) = 0 
                    BEGIN 
                        TRUNCATE TABLE Leitor; 
                    END";

            #endregion

            using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    #region Parametros
                    dbCommand.Parameters.Add(ValidaInteiro("@leitorId", leitorId));
                    #endregion

                    #region Execução

                    returnValue = ExecuteNonQuery(dbCommand);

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

            // The affected row count reported for the batch, or 0 after a handled failure.
            return returnValue;

        }


    }
}

using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.Framework;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe de acesso a dados com a tabela Leitor
    /// </summary>
    public class LeitorDispositivo : Conexao.AcessoBanco
    {
        private static LeitorDispositivo mensagem;

        /// <summary>
        /// implementação do padrão SINGLETON para recuparar uma instância da
        /// classe de acesso a dados com a tabela Leitor.
        /// </summary>
        /// <returns></returns>
        public static LeitorDispositivo getInstance()
        {
            // The instance is created lazily and the check is not locked, so two threads arriving
            // together can each build one; callers must not rely on a single instance across
            // threads.
            if (mensagem == null)
            {
                mensagem = new LeitorDispositivo();
            }
            return mensagem;
        }

        // Lista de leitores
        List<LeitorDispositivo> listaNotificacao = new List<LeitorDispositivo>();

        /// <summary>
        /// Incluir leitor na tabela Leitor
        /// </summary>
        /// <param name="leitorEnt">Entidade a ser incluida na tabela Leitor</param>
        /// <returns>Quantidade de registros incluidos na tabela Leitor</returns>
        public Int32 Inserir(Bi.Entidade.LeitorDispositivo leitorEnt)
        {
            int retorno = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "INSERT INTO Leitor (LeitorSeniorId, Descricao, RepId, Tecnologia, IdTecnologiaBio) VALUES (@leitorSeniorId, @descricao, @repId, @tecnologia, @idTecnologiaBio)";

            // The command is disposed by the using block even when a handler below rethrows, so no
            // parameter list outlives the call.
            using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    comando.Parameters.Add(ValidaInteiro("@leitorSeniorId", leitorEnt.LeitorSeniorId));
                    // Descricao is bounded to 100 characters by ValidaString; the value goes
                    // through a parameter, never into the SQL text.
                    comando.Parameters.Add(ValidaString("@descricao", leitorEnt.Descricao, 100));
                    comando.Parameters.Add(ValidaInteiro("@repId", leitorEnt.RepId));
                    // Tecnologia is converted to Int32 first and then passed as a small integer,
                    // so its value must fit the small-integer range the column accepts.
                    comando.Parameters.Add(ValidaSmallInt("@tecnologia", Convert.ToInt32(leitorEnt.Tecnologia)));
                    comando.Parameters.Add(ValidaSmallInt("@idTecnologiaBio", leitorEnt.IdTecnologiaBio));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    retorno = ExecuteNonQuery(comando);
                }
                catch (OleDbException oleEx)
                {
                    TratarOleExcepTion(oleEx);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }
            }
            // Stays 0 when a handler swallows the error, so a zero return means either no row
            // inserted or a failure that was handled.
            return retorno;
        }

        public Bi.Entidade.LeitorDispositivo PesquisarPorId(int leitorId)
        {
            Bi.Entidade.LeitorDispositivo retorno = null;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "SELECT * FROM Leitor WHERE LeitorId = @leitorId";

            using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    comando.Parameters.Add(ValidaInteiro("@leitorId", leitorId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    using (DbDataReader registro = ExecuteDataReader(comando))
                    {
                        // Only the first row is read; LeitorId is expected to be unique, and when
                        // no row matches the method returns null.
                        if (registro.Read())
                        {
                            retorno = new Bi.Entidade.LeitorDispositivo()
                            {
                                LeitorId = Convert.ToInt32(registro["LeitorId"]),
                                LeitorSeniorId = Convert.ToInt32(registro["LeitorSeniorId"]),
                                Descricao = registro["Descricao"].ToString(),
                                RepId = Convert.ToInt32(registro["RepId"]),
                                Tecnologia = Convert.ToInt16(registro["Tecnologia"]),
                                IdTecnologiaBio = Convert.ToInt16(registro["IdTecnologiaBio"])
                            };
                        }
                    }
                }
                catch (OleDbException oleEx)
                {
                    TratarOleExcepTion(oleEx);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }
            }
            return retorno;
        }

        /// <summary>
        ///     Removendo do banco os leitores do Rep informado
        /// </summary>
        /// <returns>Numero de linhas afetadas.</returns>
        public Int32 Excluir(Int32 leitorId)
        {
            Int32 retorno = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "DELETE FROM Leitor WHERE RepId = @leitorId "
                          +"  IF (SELECT COUNT(*) FROM Leitor) = 0 BEGIN TRUNCATE TABLE Leitor; END";
            
            using(DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    comando.Parameters.Add(ValidaInteiro("@leitorId", leitorId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    retorno = ExecuteNonQuery(comando);
                }
                catch (OleDbException oleEx)
                {
                    TratarOleExcepTion(oleEx);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }
            }
            return retorno;
        }
    }
}

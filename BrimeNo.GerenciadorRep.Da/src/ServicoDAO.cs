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
    /// Data access for the Servico table, which holds the service's last-use time. Every command
    /// comes from the shared provider, so it runs against whichever database the current
    /// configuration selects.
    /// </summary>
    public class ServicoDAO : Conexao.AcessoBanco
    {
        /// <summary>
        /// Contrutor Da Classe ServicoDAO
        /// </summary>
        public ServicoDAO()
        {
        }

        /// <summary>
        /// Inserir na Tabela Servico
        /// </summary>
        /// <param name="ComunicServ">Entidade com dados da tabela Servico</param>
        /// <returns>Quantidade de linhas afetadas</returns> 
        public int InserirServico(Servico ComunicServ)
        {
            // Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linha Afetada

            //Sql (Estrura de Banco)
            string Sql = "INSERT INTO Servico (DtHrUtilizacao)  VALUES (@DtHrUtilizacao)";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // The parameter name must match the placeholder in the SQL above.
                    Comando.Parameters.Add(ValidaData("@DtHrUtilizacao", ComunicServ.DtHrUtilizacao));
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
            // If a handler returns without rethrowing, this still returns 0, so a failed insert
            // looks the same as zero rows.
            return QtdeLinhaAfetada;
        }

        /// <summary>
        /// Atualiza tabela Servico
        /// </summary>
        /// <param name="ComunicServ">Entidade com dados da tabela Servico</param>
        /// <returns>Quantidade de linhas afetadas</returns> 
        public int AlterarServico(Servico ComunicServ)
        {
            //Variaveis
            int QtdeLinhaAfetada = 0;//Quantidade de Linhas Alteradas

            //Sql (Estrura de Banco)
            string Sql = @" UPDATE Servico SET DtHrUtilizacao=@DtHrUtilizacao ";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // The UPDATE has no WHERE clause, so every row of Servico receives the same
                    // date. An empty table is left unchanged and this returns 0.
                    Comando.Parameters.Add(ValidaData("@DtHrUtilizacao", ComunicServ.DtHrUtilizacao));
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
            return QtdeLinhaAfetada;
        }

        /// <summary>
        /// Pesquisa tabela Servico
        /// </summary>
        /// <returns>Retorna objeto da classe Servico</returns> 
        public Servico PesquisarServico()
        {
            //Variaveis
            string Sql = "";// Comando SQL

            //Recordset da pesquisa (Sequencia pois faz uso dista variavel no finaly).
            DbDataReader dr = null;

            //Instancia da Entidade       
            Servico ComunicServ = null;

            // Propiedade do Sql que passa Comando da Dao.getInstance().Provedor.Comando(Sql)
            Sql = "SELECT DtHrUtilizacao FROM Servico ";

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    dr = ExecuteDataReader(Comando);
                    // Only the first row is read. With no rows the method returns null rather than
                    // an empty entity, so callers must check for null.
                    if (dr.Read())
                    {
                        ComunicServ = new Servico();
                        // A NULL column becomes DateTime.MinValue instead of making GetDateTime
                        // throw.
                        ComunicServ.DtHrUtilizacao = dr[0] is DBNull ? DateTime.MinValue : dr.GetDateTime(0);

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
                // The reader is closed here because the using block only disposes the command. dr
                // is still null if ExecuteDataReader failed.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return ComunicServ;

        }

        /// <summary>
        /// pesquisa a data do sistema do SGBD (SystemDate) 
        /// </summary>
        /// <returns>Retorna a data do sistema do SGBD (SystemDate)</returns>
        public DateTime PesquisarDataSistema()
        {
            //Variaveis
            string Sql = "";// Comando SQL

            //Recordset da pesquisa (Sequencia pois faz uso dista variavel no finaly).
            DbDataReader dr = null;

            CommandType tipoCommand = CommandType.Text;

            switch (tipoCommand)
            {
                case CommandType.Text:
                    //Statement
                    Sql = Conexao.ConexaoDao.getInstance().Provedor.DataBancoDedados();
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            //Separar em Tratamento de exceção.
            try
            {
                //Escopo
                using (DbCommand Comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    dr = ExecuteDataReader(Comando);
                    if (dr.Read())
                    {
                        // Returning inside the try still runs the finally, so the reader is closed
                        // before the value reaches the caller.
                        return dr[0] is DBNull ? DateTime.MinValue : dr.GetDateTime(0);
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

            // Reached only when no row came back or a handler returned without rethrowing. The
            // local machine clock is then used instead of the server's.
            return DateTime.Now;

        }
    }
}

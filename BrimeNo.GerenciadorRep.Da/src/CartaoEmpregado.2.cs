/*
 * Data access for employee card data. It lists employees with card number, display name and
 * password, deletes an employer's cards, lists the card values tied to a facial reader, and
 * records a FacesEquipamento row plus a pending process for such a reader. Commands come from the
 * shared ConexaoDao provider and run through the AcessoBanco helpers. The two listing methods
 * attach a message and pass errors to the "Politica Da" policy, while the delete and the inserts
 * discard every exception. ExcluirLeitorFacial always finishes by calling criarProcesso for the
 * same reader.
 */
using System;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data.SqlClient;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Collections.Generic;

namespace BrimeNo.GerenciadorRep.Da
{
    public class CartaoEmpregado : BrimeNo.GerenciadorRep.Da.Conexao.AcessoBanco
    {
        public CartaoEmpregado()
            : base()
        { }

        /// <summary>
        /// Reads every Empregado row into a sortable list. CartaoId and EmpregadoId both take
        /// empregadoId from column 0. A null numero becomes card 0, and a null name or password
        /// becomes an empty string.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.CartaoEmpregado> PesquisarCartoesEmpregados()
        {
            string strQuery = "";
            DbDataReader SqlDataReader = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.CartaoEmpregado> lista = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.CartaoEmpregado>();

            strQuery = "SELECT Empregado.empregadoId,numero,nomeExibicao,senha from Empregado "; 

            try
            {
                using (DbCommand _SqlCommand = ConexaoDao.getInstance().Provedor.Comando(strQuery))
                {                    
                    SqlDataReader = this.ExecuteDataReader(_SqlCommand);

                    while (SqlDataReader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.CartaoEmpregado cartaoEmpregado = new BrimeNo.GerenciadorRep.Bi.Entidade.CartaoEmpregado();
                        cartaoEmpregado.CartaoId = SqlDataReader.GetInt32(0);
                        cartaoEmpregado.EmpregadoId = SqlDataReader.GetInt32(0);
                        cartaoEmpregado.CartaoNum = Convert.ToUInt64(SqlDataReader[1] is DBNull ? 0 : SqlDataReader.GetDecimal(1));
                        cartaoEmpregado.NomeExibicao = SqlDataReader[2] is DBNull ? "" : SqlDataReader.GetString(2);
                        cartaoEmpregado.Senha = SqlDataReader[3] is DBNull ? "" : SqlDataReader.GetString(3);
                        lista.Add(cartaoEmpregado);
                    }
                }
            }
            catch (OleDbException ole)
            {
                String msg = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (SqlDataReader != null)
                {
                    SqlDataReader.Close();
                }

            }

            return lista;
        }

        /// <summary>
        /// Deletes all Cartao rows of the employer and returns the count. Any exception is
        /// discarded, and the method then returns 0.
        /// </summary>
        public int ExcluirCartoesPorEmpregador(Empregador _empregadorEnt, CommandType cmdType)
        {
            int cont = 0;
            string strQuery = "";

            strQuery = "DELETE FROM Cartao WHERE empregadorId = @empregadorId";
            try
            {
                using (DbCommand _SqlCommand = ConexaoDao.getInstance().Provedor.Comando(strQuery))
                {                    
                    _SqlCommand.Parameters.Add(this.ValidaObjeto("@empregadorId", _empregadorEnt.EmpregadorId));
                    cont = ExecuteNonQuery(_SqlCommand);
                }
            }
            catch { }

            return cont;
        }

        /// <summary>
        /// Returns one card value per employee reachable from the reader through GrupoRepXusuario
        /// and the Rep rows with this idLeitorFacial. TecnologiaProx picks the value: 2 yields
        /// numeroProx, 3 yields numero, and anything else yields 0. If the chosen column is NULL,
        /// ISNULL turns it into -1. An employee appears once per matching group and clock pair, so
        /// values can repeat.
        /// </summary>
        public List<string> CartoesSenior(int idleitorFacial)
        {
            string strQuery = "";
            DbDataReader SqlDataReader = null;
            List<string> lista = new List<string>();

            strQuery = "SELECT (ISNULL((SELECT CASE WHEN R.TecnologiaProx = 2 THEN E.numeroProx "+
		                        " WHEN R.TecnologiaProx = 3 THEN E.numero ELSE 0 END), -1)) as Cartao "+ 
                        "   FROM Empregado E "+
                        " INNER JOIN GrupoRepXusuario G ON E.empregadoId = G.EmpregadoID  "+
                        "   INNER JOIN Rep R ON R.GrupoRepID = G.GrupoRepId "+ 
                        " WHERE R.idLeitorFacial = @idLeitorFacial";

            try
            {
                using (DbCommand _SqlCommand = ConexaoDao.getInstance().Provedor.Comando(strQuery))
                {
                    _SqlCommand.Parameters.Add(this.ValidaObjeto("@idLeitorFacial", idleitorFacial));
                    SqlDataReader = this.ExecuteDataReader(_SqlCommand);

                    while (SqlDataReader.Read())
                    {
                        // Values are returned as text through ToString, whatever the column type.
                        lista.Add(SqlDataReader[0] is DBNull ? "" : SqlDataReader.GetValue(0).ToString());
                    }
                }
            }
            catch (OleDbException ole)
            {
                String msg = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (SqlDataReader != null)
                {
                    SqlDataReader.Close();
                }
            }

            return lista;
        }

        /// <summary>
        /// Inserts a FacesEquipamento row for the reader, employee and card, with an empty
        /// macOrigemProcesso and selecionado = 1. Insert errors are discarded.
        /// </summary>
        public void ExcluirLeitorFacial(int idLeitorFacial, int idEmpregado, string cartao)
        {
            string strQuery = "";

            // (20/05/2015)
            // Por questões de segurança do banco de dados, por enquanto, o Gerenciador REP NÃO pode acessar (leitura e escrição) dados do tipo DateiTime.
            // Devido a tal restrição, a fim de não afetar o funcionamento do Gerenciador REP, evitando a implementação de código específico,
            // as inserções na tabela FacesEquipamento não deverão informar campos do tipo DateiTime.
            // Por isso, foi definido um valor NULL para o campo dtConfirmacao.

            strQuery = "Insert into FacesEquipamento (idLeitorFacial, idUsuario, cartao, " +
                       " macOrigemProcesso, selecionado) " +
                       " values(@idLeitorFacial, @IdEmpregado, @cartao, '', 1)";

            try
            {
                using (DbCommand _SqlCommand = ConexaoDao.getInstance().Provedor.Comando(strQuery))
                {
                    _SqlCommand.Parameters.Add(this.ValidaObjeto("@idLeitorFacial", idLeitorFacial));
                    _SqlCommand.Parameters.Add(this.ValidaObjeto("@IdEmpregado", idEmpregado));
                    _SqlCommand.Parameters.Add(this.ValidaString("@cartao", cartao));
                    ExecuteNonQuery(_SqlCommand);
                }
            }
            catch { }
            finally
            {
                // Because this runs in finally, the ProcessosPendentes row is added whether or not
                // the insert succeeded.
                this.criarProcesso(idLeitorFacial);
            }
        }
        /// <summary>
        /// Adds a ProcessosPendentes row for the reader with idProcesso 2, status 0 and an empty
        /// macOrigemProcesso. Errors are discarded.
        /// </summary>
        private void criarProcesso(int idLeitorFacial)
        {
            string strQuery = "";

            strQuery = "insert into ProcessosPendentes (idLeitorFacial, idProcesso, status, " +
                            " macOrigemProcesso) " +
                            " values (@idLeitorFacial, 2, 0, '')";
            try
            {
                using (DbCommand _SqlCommand = ConexaoDao.getInstance().Provedor.Comando(strQuery))
                {
                    _SqlCommand.Parameters.Add(this.ValidaObjeto("@idLeitorFacial", idLeitorFacial));
                    ExecuteNonQuery(_SqlCommand);
                }
            }
            catch {}
        }
    }
}

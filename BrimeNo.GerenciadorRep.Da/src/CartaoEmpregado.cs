/*
 * Reads and writes employee card data through the ConexaoDao provider and the AcessoBanco helpers.
 * PesquisarCartoesEmpregados builds one CartaoEmpregado entity per Empregado row. CartoesSenior
 * lists the card number of each employee linked to a facial reader through a rep group.
 * ExcluirCartoesPorEmpregador deletes an employer's cards. ExcluirLeitorFacial queues an
 * employee's removal from a facial reader and then, through criarProcesso, queues a pending
 * process for that reader. The read methods pass errors to the "Politica Da" exception policy,
 * while the write methods discard every exception.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data.Common;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// The entity class has the same simple name, so inside this namespace it is written as
    /// Bi.Entidade.CartaoEmpregado to keep it from resolving to this class.
    /// </summary>
    public class CartaoEmpregado : AcessoBanco
    {
        /// <summary>
        ///   construtor 
        /// </summary>
        public CartaoEmpregado()
        {
            //no construtor
        }

        /// <summary>
        ///   Pesquisa as cartoesEmpregados
        /// </summary>
        public SortableBindingList<Bi.Entidade.CartaoEmpregado> PesquisarCartoesEmpregados()
        {
            var CommandText = "";
            DbDataReader reader = null;
            var _cartaoEmpregados = new SortableBindingList<Bi.Entidade.CartaoEmpregado>();
            // There is no filter, so every employee row becomes one entity, including employees
            // with no card number.
            CommandText = "SELECT Empregado.empregadoId,numero,nomeExibicao,senha from Empregado ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    reader = ExecuteDataReader(cmd);
                    while (reader.Read())
                    {
                        var _cartaoEmpregado = new Bi.Entidade.CartaoEmpregado();
                        // CartaoId and EmpregadoId both take column 0, empregadoId.
                        _cartaoEmpregado.CartaoId = reader.GetInt32(0);
                        _cartaoEmpregado.EmpregadoId = reader.GetInt32(0);
                        // numero is read as a decimal, with NULL becoming 0. Convert.ToUInt64 then
                        // turns 1234m into 1234, and a negative value throws OverflowException,
                        // which the general catch handles.
                        _cartaoEmpregado.CartaoNum = Convert.ToUInt64(reader[1] is DBNull ? 0m : reader.GetDecimal(1));
                        _cartaoEmpregado.NomeExibicao = reader[2] is DBNull ? "" : reader.GetString(2);
                        _cartaoEmpregado.Senha = reader[3] is DBNull ? "" : reader.GetString(3);


                        _cartaoEmpregados.Add(_cartaoEmpregado);
                    }
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // If the policy swallows an exception, the rows read before it are still returned.
            return _cartaoEmpregados;
        }

        /// <summary>
        ///   Exclui os cartoes pertencentes ao empregador
        /// </summary>
        /// <returns> </returns>
        public int ExcluirCartoesPorEmpregador(Bi.Entidade.Empregador _empregadorEnt, CommandType cmdType)
        {
            var rowsAffected = 0;
            var CommandText = "";

            CommandText = "DELETE FROM Cartao WHERE empregadorId = @empregadorId";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorId", _empregadorEnt.EmpregadorId));
                    rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch
            {
            }

            // Returns the rows deleted, or 0 when the command failed, because the empty catch
            // discards every exception.
            return rowsAffected;
        }

        /// <summary>
        ///   Recupera os cartoes pertencentes ao leitor facial
        /// </summary>
        public List<string> CartoesSenior(int idleitorFacial)
        {
            var CommandText = "";
            DbDataReader reader = null;
            var lista = new List<string>();
            // For each rep, TecnologiaProx 2 picks numeroProx, 3 picks numero and any other value
            // gives 0, while ISNULL turns a NULL card into -1. For example, an employee with
            // numero 1234 on a rep with TecnologiaProx 3 yields "1234". An employee reachable
            // through several matching groups or reps appears once per join match. idleitorFacial
            // is an int, so the text concatenated into the query is always a number.
            CommandText = @"SELECT (ISNULL((SELECT CASE WHEN R.TecnologiaProx = 2 THEN E.numeroProx WHEN R.TecnologiaProx = 3 THEN E.numero ELSE 0 END), -1)) as Cartao" +
                        @"    FROM Empregado E " +
                        @" INNER JOIN GrupoRepXusuario G ON E.empregadoId = G.EmpregadoID   " +
                        @" INNER JOIN Rep R ON R.GrupoRepID = G.GrupoRepId " +
                        @" WHERE R.idLeitorFacial =  " + idleitorFacial;
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    reader = ExecuteDataReader(cmd);
                    while (reader.Read())
                    {
                        // Convert.ToString gives the number's decimal text, such as "-1" for the
                        // ISNULL fallback.
                        lista.Add(reader[0] is DBNull ? "" : Convert.ToString(reader[0]));
                    }
                }
            }
            catch (OleDbException oles)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oles.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(oles, "Politica Da");
                if (reThrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                var reThrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (reThrow)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return lista;
        }

        /// <summary>
        ///   Quando excluir o usuario, ele mandara para remover no leitor e enviar
        ///   uma flag para o sistema se comunicar com o leitor e excluir o usuario
        /// </summary>
        /// <returns> </returns>
        public void ExcluirLeitorFacial(int idLeitorFacial, int idEmpregado, string cartao)
        {
            var CommandText = "";

            // The row is queued with an empty macOrigemProcesso and with selecionado set to 1.
            CommandText = @"Insert into FacesEquipamento (idLeitorFacial, idUsuario, cartao,  macOrigemProcesso, selecionado) "+
                          @" values(@idLeitorFacial, @IdEmpregado, @cartao, '', 1)";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    cmd.Parameters.Add(ValidaObjeto("@idLeitorFacial", idLeitorFacial));
                    cmd.Parameters.Add(ValidaObjeto("@IdEmpregado", idEmpregado));
                    cmd.Parameters.Add(ValidaString("@cartao", cartao));
                    var rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch
            {
            }
            finally
            {
                // Because this is in finally, criarProcesso runs even when the insert above threw,
                // so a pending process is recorded whether or not the FacesEquipamento row was
                // written.
                criarProcesso(idLeitorFacial);
            }

        }

        /// <summary>
        /// Inserts one ProcessosPendentes row for the reader with idProcesso 2 and status 0. Any
        /// exception is discarded, so ExcluirLeitorFacial gets no sign of failure.
        /// </summary>
        private void criarProcesso(int idLeitorFacial)
        {
            var CommandText = "";

            CommandText = @"insert into ProcessosPendentes (idLeitorFacial, idProcesso, status,  macOrigemProcesso) " +
                          @" values (@idLeitorFacial, 2, 0, '')";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(CommandText))
                {
                    cmd.Parameters.Add(ValidaObjeto("@idLeitorFacial", idLeitorFacial));
                    var rowsAffected = ExecuteNonQuery(cmd);
                }
            }
            catch
            {
            }
        }

    }
}

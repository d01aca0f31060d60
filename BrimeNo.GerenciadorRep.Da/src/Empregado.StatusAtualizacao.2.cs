/*
 * Reads employee rows for an employer, optionally narrowed to one REP group, and reads and deletes
 * rows of the LogEmpregados table, which holds per-REP update records for employees. Every method
 * follows the same path. It builds one SQL text, gets a command from the provider of the
 * ConexaoDao singleton, binds its values through ValidaObjeto or ValidaString, and runs it with
 * ExecuteDataReader or ExecuteNonQuery from AcessoBanco. Errors get a resource message under the
 * "mensagem" key of ex.Data and go to the "Politica Da" exception policy. When the policy does not
 * ask for a rethrow, the method returns what it had built so far: a partial list, or a row count
 * that may still be 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OracleClient;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Security.Cryptography;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        #region Metodos Publicos
        /// <summary>
        /// Returns one Empregado per joined row for the employer. The LEFT JOIN keeps employees
        /// that have no GrupoRepXusuario row; for them the card fields come back as 0 and the
        /// password as "". An employee with rows in several groups appears once per group row. Only
        /// this query reads duplaVerificacao, and only this method formats the PIS with
        /// FormatarPis.
        /// </summary>
        public virtual SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregador(int idEmpregador)
        {
            string query = "";
            DbDataReader dataReader = null;
            SortableBindingList<Bi.Entidade.Empregado> listaEmpregado = new SortableBindingList<Bi.Entidade.Empregado>();

            // The loop below reads these columns by position, so adding, removing or reordering a
            // column here shifts every index from that point on.
            query = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.NumeroProx,G.NumeroBarras, Matricula, duplaVerificacao, Cpf FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.empregadorId=@empregadorid";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));

                    // The reader is held in a variable outside the using block so that the finally
                    // block can close it even when mapping a row throws.
                    dataReader = ExecuteDataReader(comando);
                    while (dataReader.Read())
                    {
                        Bi.Entidade.Empregado objEmpregado = new Bi.Entidade.Empregado();
                        // Column 0 comes from Empregado, the left side of the join, so it is read
                        // without a DBNull check.
                        objEmpregado.EmpregadoId = dataReader.GetInt32(0);
                        objEmpregado.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        objEmpregado.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        objEmpregado.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        // A NULL card number becomes 0. Convert.ToUInt64 throws OverflowException
                        // for a negative stored value such as -1, and the generic catch below then
                        // handles it.
                        objEmpregado.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetValue(4));
                        objEmpregado.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        // Convert.ToBoolean maps any nonzero numeric to true, so a stored 1 or -1
                        // both give true and 0 gives false.
                        objEmpregado.VerificaBiometria = dataReader[6] is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        objEmpregado.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        objEmpregado.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetValue(8));
                        objEmpregado.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetValue(9));
                        objEmpregado.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetValue(10));
                        objEmpregado.Matricula = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                        objEmpregado.DuplaVerificacao = dataReader[12] is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(12));
                        // The CPF is passed through somentenumeros on the entity, while a NULL CPF
                        // becomes "" without that call.
                        objEmpregado.Cpf = dataReader[13] is DBNull ? "" : objEmpregado.somentenumeros(dataReader.GetString(13));
                        // The employer id is not selected by the query; it is copied from the
                        // argument, which the WHERE clause guarantees is the same value.
                        objEmpregado.EmpregadorId = idEmpregador;
                        listaEmpregado.Add(objEmpregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                // HandleException returns true when the configured policy asks the caller to
                // rethrow, and the bare throw then keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {
                // The reader stays null if the command failed before ExecuteDataReader returned,
                // so the check avoids a NullReferenceException in the finally block.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }

            // If an exception was swallowed by the policy, this list holds only the rows mapped
            // before the failure.
            return listaEmpregado;
        }

        /// <summary>
        /// Returns the employer's employees that belong to the given REP group. The INNER JOIN on
        /// GrupoRepXusuario drops employees with no row for that group. Unlike the
        /// SortableBindingList variant, this one leaves the PIS unformatted and does not read
        /// duplaVerificacao, so the CPF sits at index 12 instead of 13.
        /// </summary>
        public virtual List<Bi.Entidade.Empregado> PesquisarListaEmpregadosPorEmpregador(int idEmpregador, int grupoRepId)
        {
            DbDataReader dataReader = null;
            List<Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();

            string query = @"SELECT 
                                    Empregado.empregadoId,nome,Pis,
                                    nomeExibicao,
                                    G.numero, 
                                    G.senha,
                                    verificaBIO,
                                    PersonId,
                                    Teclado,
                                    G.NumeroProx,
                                    G.NumeroBarras, 
                                    Matricula, 
                                    Cpf 
                               FROM Empregado
                               INNER JOIN GrupoRepXusuario G 
                                    ON G.EmpregadoID = Empregado.EmpregadoId 
                               WHERE G.GrupoRepId = @GrupoRepId AND
                                    Empregado.empregadorId=@empregadorid";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The parameters are added in the same order as their placeholders appear in
                    // the SQL. Providers that bind by position, such as OleDb, depend on that
                    // order.
                    comando.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    dataReader = ExecuteDataReader(comando);
                    while (dataReader.Read())
                    {
                        Bi.Entidade.Empregado objEmpregado = new Bi.Entidade.Empregado();
                        objEmpregado.EmpregadoId = dataReader.GetInt32(0);
                        objEmpregado.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        // The PIS is taken as stored, without the FormatarPis call that
                        // PesquisarEmpregadosPorEmpregador applies.
                        objEmpregado.Pis = dataReader[2] is DBNull ? "" : dataReader.GetString(2);
                        objEmpregado.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        objEmpregado.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetValue(4));
                        objEmpregado.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        objEmpregado.VerificaBiometria = dataReader[6] is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        objEmpregado.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        objEmpregado.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetValue(8));
                        objEmpregado.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetValue(9));
                        objEmpregado.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetValue(10));
                        objEmpregado.Matricula = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                        // The CPF is column 12 here because this select has no duplaVerificacao
                        // column.
                        objEmpregado.Cpf = dataReader[12] is DBNull ? "" : objEmpregado.somentenumeros(dataReader.GetString(12));
                        objEmpregado.EmpregadorId = idEmpregador;
                        listaEmpregado.Add(objEmpregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            // The list may be partial or empty when the policy swallowed an error.
            return listaEmpregado;
        }

        /// <summary>
        /// Uses the same LEFT JOIN as PesquisarEmpregadosPorEmpregador, so employees without a
        /// group row are included with zeroed card fields. An employee in several groups appears
        /// once per group row. It returns a plain List and uses the same 13-column layout as the
        /// group-filtered overload.
        /// </summary>
        public virtual List<Bi.Entidade.Empregado> PesquisarListaEmpregadosPorEmpregador(int idEmpregador)
        {
            DbDataReader dataReader = null;
            List<Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();

            string query = @"SELECT 
                                    Empregado.empregadoId,nome,Pis,
                                    nomeExibicao,
                                    G.numero, 
                                    G.senha,
                                    verificaBIO,
                                    PersonId,
                                    Teclado,
                                    G.NumeroProx,
                                    G.NumeroBarras, 
                                    Matricula, 
                                    Cpf 
                               FROM Empregado
                               LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId
                               WHERE 
                                    Empregado.empregadorId=@empregadorid";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {

                    // The only parameter is the employer id. The join has no group filter, so
                    // nothing else needs binding.
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    dataReader = ExecuteDataReader(comando);
                    while (dataReader.Read())
                    {
                        Bi.Entidade.Empregado objEmpregado = new Bi.Entidade.Empregado();
                        objEmpregado.EmpregadoId = dataReader.GetInt32(0);
                        objEmpregado.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        objEmpregado.Pis = dataReader[2] is DBNull ? "" : dataReader.GetString(2);
                        objEmpregado.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        objEmpregado.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetValue(4));
                        objEmpregado.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        objEmpregado.VerificaBiometria = dataReader[6] is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        objEmpregado.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        objEmpregado.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetValue(8));
                        objEmpregado.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetValue(9));
                        objEmpregado.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetValue(10));
                        objEmpregado.Matricula = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                        // The CPF index is 12 because duplaVerificacao is not selected.
                        objEmpregado.Cpf = dataReader[12] is DBNull ? "" : objEmpregado.somentenumeros(dataReader.GetString(12));
                        objEmpregado.EmpregadorId = idEmpregador;
                        listaEmpregado.Add(objEmpregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            return listaEmpregado;
        }
        /// <summary>
        /// Lists the update records of one REP together with the current employee and card data.
        /// Inclusion ('I') and change ('A') records are kept only while the employee still exists,
        /// and deletion ('E') records are always kept. Deletions sort first through the CASE
        /// expression, and records then follow in id order.
        /// </summary>
        public SortableBindingList<StatusAtualizacao> PesquisarStatusAtualizacaoByRep(int RepId)
        {
            string query = "";
            DbDataReader dataReader = null;

            SortableBindingList<StatusAtualizacao> listaStatusAtualizacao = new SortableBindingList<StatusAtualizacao>();

            // GrupoRepXusuario is joined on both the employee and the REP's GrupoRepID, so the
            // card numbers are those of the group that this REP belongs to. An employee with no
            // row in that group gets NULL card columns.
            query = @"SELECT LogEmpregados.Nome, 
                              LogEmpregados.Pis, 
                              LogEmpregados.Status, Rep.Descricao,
                  LogEmpregados.id, TipoAtualizacao, LogEmpregados.CPF,
                  Empregado.nomeExibicao, Empregado.Teclado, G.numero, G.numeroBarras,
                  G.numeroProx, Empregado.duplaVerificacao, Empregado.verificaBIO, Empregado.empregadoID

                  FROM ((LogEmpregados
                             LEFT JOIN Empregado ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)
                             INNER JOIN REP ON REP.RepId = LogEmpregados.RepId)
                             LEFT JOIN GrupoRepXusuario G ON Empregado.EmpregadoId = G.EmpregadoId
                                   AND REP.GrupoRepID = G.GrupoRepID
                       WHERE LogEmpregados.RepId = @RepId
                         AND (
                               (LogEmpregados.TipoAtualizacao IN ('I','A') AND Empregado.EmpregadoId IS NOT NULL)
                               OR
                               (LogEmpregados.TipoAtualizacao = 'E')
                             )
                       ORDER BY CASE WHEN LogEmpregados.TipoAtualizacao = 'E' THEN 0 ELSE 1 END,
                                LogEmpregados.id";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // RepId is used once in the WHERE clause; the joins take no parameters.
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    dataReader = ExecuteDataReader(comando);
                    while (dataReader.Read())
                    {
                        StatusAtualizacao objStatusAtualizacao = new StatusAtualizacao();
                        objStatusAtualizacao.Nome = dataReader[0] is DBNull ? "" : dataReader.GetString(0).ToUpper();
                        objStatusAtualizacao.Pis = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        objStatusAtualizacao.Status = dataReader[2] is DBNull ? "" : dataReader.GetString(2).ToUpper();
                        objStatusAtualizacao.Descricao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        // From here on, columns are looked up by name through GetOrdinal, so these
                        // lines do not depend on the column order in the select. The first four
                        // still use positions 0 to 3.
                        objStatusAtualizacao.id = dataReader.GetValue(dataReader.GetOrdinal("id")) is DBNull ? 0 : dataReader.GetInt32(dataReader.GetOrdinal("id"));
                        objStatusAtualizacao.TipoAtualizacao = dataReader.GetValue(dataReader.GetOrdinal("TipoAtualizacao")) is DBNull ? "" : dataReader.GetString(dataReader.GetOrdinal("TipoAtualizacao")).ToUpper();
                        // The CPF is copied as stored in LogEmpregados, without the digit
                        // stripping applied to employee rows.
                        objStatusAtualizacao.Cpf = dataReader.GetValue(dataReader.GetOrdinal("CPF")) is DBNull ? "" : dataReader.GetString(dataReader.GetOrdinal("CPF"));
                        // For a deletion record whose employee is gone, the LEFT JOIN leaves every
                        // Empregado and G column NULL. That row therefore gets "" here, 0 for the
                        // card numbers and keypad code, false for both flags, and 0 for
                        // EmpregadoId.
                        objStatusAtualizacao.NomeExibicao = dataReader.GetValue(dataReader.GetOrdinal("NomeExibicao")) is DBNull ? "" : dataReader.GetString(dataReader.GetOrdinal("NomeExibicao")).ToUpper();
                        // numero, numeroBarras and numeroProx come from the group row that matches
                        // this REP's group. A NULL becomes 0 before conversion, because
                        // Convert.ToUInt64 cannot take DBNull.
                        objStatusAtualizacao.Numero = Convert.ToUInt64(dataReader.GetValue(dataReader.GetOrdinal("numero")) is DBNull ? 0 : dataReader.GetValue(dataReader.GetOrdinal("numero")));
                        objStatusAtualizacao.NumBarras = Convert.ToUInt64(dataReader.GetValue(dataReader.GetOrdinal("numeroBarras")) is DBNull ? 0 : dataReader.GetValue(dataReader.GetOrdinal("numeroBarras")));
                        objStatusAtualizacao.NumProx = Convert.ToUInt64(dataReader.GetValue(dataReader.GetOrdinal("numeroProx")) is DBNull ? 0 : dataReader.GetValue(dataReader.GetOrdinal("numeroProx")));
                        objStatusAtualizacao.Teclado = Convert.ToUInt64(dataReader.GetValue(dataReader.GetOrdinal("Teclado")) is DBNull ? 0 : dataReader.GetValue(dataReader.GetOrdinal("Teclado")));
                        objStatusAtualizacao.VerificacaoBio = dataReader.GetValue(dataReader.GetOrdinal("verificaBIO")) is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(dataReader.GetOrdinal("verificaBIO")));
                        objStatusAtualizacao.duplaVerificacao = dataReader.GetValue(dataReader.GetOrdinal("duplaVerificacao")) is DBNull ? false : Convert.ToBoolean(dataReader.GetValue(dataReader.GetOrdinal("duplaVerificacao")));
                        // EmpregadoId is read from Empregado, not from LogEmpregados, so it is 0
                        // whenever the employee no longer exists.
                        objStatusAtualizacao.EmpregadoId = dataReader.GetValue(dataReader.GetOrdinal("EmpregadoId")) is DBNull ? 0 : dataReader.GetInt32(dataReader.GetOrdinal("EmpregadoId"));
                        // The id filled above is the key that ExcluirStatusAtualizacaoPorId takes,
                        // so a caller can delete exactly the records it has processed.
                        listaStatusAtualizacao.Add(objStatusAtualizacao);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }

            return listaStatusAtualizacao;
        }

        /// <summary>
        /// Efetua pesquisa do Status de atualização de todos os empregados
        /// </summary>
        /// <param name="idEmpregador">Id do empregador</param>
        /// <returns>Lista de Staus de Atualizacao</returns>
        public SortableBindingList<StatusAtualizacao> PesquisarTodosStatusAtualizacao(int idEmpregador)
        {
            // Combines two selects with UNION. The first returns the employer's records of any
            // type whose EmpregadoId still matches an existing employee. The second returns
            // deletion records whose PIS and CPF pair is no longer used by any employee of the
            // same employer.
            string query = "";
            DbDataReader dataReader = null;

            SortableBindingList<StatusAtualizacao> listaStatusAtualizacao = new SortableBindingList<StatusAtualizacao>();

            // Registros de Inclusão/Alteração de Empregados já existentes
            query = @"SELECT LogEmpregados.Nome,LogEmpregados.Pis,LogEmpregados.Status,Rep.Descricao,LogEmpregados.Cpf FROM (LogEmpregados " +
                @" INNER JOIN Empregado ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId) " +
                @" INNER JOIN REP ON REP.RepId = LogEmpregados.RepId WHERE LogEmpregados.EmpregadorId = @empregadorid ";

            // Registros de Exclusão de Empregados 
            // As tags "SELECT" são para fazer o UNION com a query principal
            query += " UNION ";
            // Both selects must return the same five columns in the same order for the UNION to be
            // valid. UNION, unlike UNION ALL, also merges identical rows, so two records with
            // equal name, PIS, status, REP description and CPF appear once.
            query += " SELECT LogEmpregados.Nome,Pis,Status,Rep.Descricao,LogEmpregados.Cpf FROM LogEmpregados " +
                " INNER JOIN REP ON REP.RepId = LogEmpregados.RepId ";

            // Example: a deletion record with PIS 111 and CPF 222 for employer 5 is hidden while
            // employer 5 still has an employee with both of those values. It shows up once that
            // employee is gone or either value differs.
            query += " WHERE TipoAtualizacao = 'E' AND LogEmpregados.EmpregadorId = @empregadorid " +
                     "   AND NOT EXISTS ( " +
                     "         SELECT 1 FROM Empregado e " +
                     "         WHERE e.Pis = LogEmpregados.Pis " +
                     "           AND e.Cpf = LogEmpregados.Cpf " +
                     "           AND e.EmpregadorId = LogEmpregados.EmpregadorId " +
                     "   ) ";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The employer id appears in both halves of the UNION. It is bound here as a
                    // single named parameter.
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));

                    dataReader = ExecuteDataReader(comando);
                    while (dataReader.Read())
                    {
                        StatusAtualizacao objStatusAtualizacao = new StatusAtualizacao();
                        // Only five columns are mapped, so id, TipoAtualizacao, card numbers and
                        // EmpregadoId keep their default values on these objects.
                        objStatusAtualizacao.Nome = dataReader[0] is DBNull ? "" : dataReader.GetString(0).ToUpper();
                        objStatusAtualizacao.Pis = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        objStatusAtualizacao.Status = dataReader[2] is DBNull ? "" : dataReader.GetString(2).ToUpper();
                        objStatusAtualizacao.Descricao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        // The CPF goes through ToUpper like the other text columns. Digits are
                        // unaffected by it.
                        objStatusAtualizacao.Cpf = dataReader[4] is DBNull ? "" : dataReader.GetString(4).ToUpper();
                        listaStatusAtualizacao.Add(objStatusAtualizacao);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }

            return listaStatusAtualizacao;
        }

        /// <summary>
        /// Exclui todos os Status da tabela LogEmpregados
        /// </summary>
        /// <returns></returns>
        public int ExcluirStatusAtualizacao()
        {
            // Stays 0 when the policy swallows an error, so callers cannot tell a failure from an
            // empty table by the return value alone.
            int linhaAfetadas = 0;

            // The statement has no WHERE clause, so it deletes the records of every employer and
            // every REP.
            string query = "DELETE FROM LogEmpregados";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // ExecuteNonQuery returns the number of deleted rows, which becomes the return
                    // value.
                    linhaAfetadas = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }

        /// <summary>
        /// Deletes the records that link one employee id to one REP. Deletion records whose
        /// EmpregadoId no longer matches are removed only if they still carry that same id.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepEmpregado(int empregadoId, int RepId)
        {
            int linhaAfetadas = 0;

            // Both conditions must match, so records of the same employee on other REPs stay
            // untouched.
            string query = "DELETE FROM LogEmpregados WHERE EmpregadoId = @empregadoid and RepId = @RepId";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoId));
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    // The variable starts at 0, so += here gives the same result as a plain
                    // assignment.
                    linhaAfetadas += ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }

        /// <summary>
        /// Deletes a single record by its key, as read into StatusAtualizacao.id by
        /// PesquisarStatusAtualizacaoByRep. It returns 1 when the row existed and 0 otherwise.
        /// </summary>
        public int ExcluirStatusAtualizacaoPorId(int id)
        {
            int linhaAfetadas = 0;

            // The id alone identifies the row, so no REP or employer filter is needed.
            string query = "DELETE FROM LogEmpregados WHERE id = @id";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    comando.Parameters.Add(ValidaObjeto("@id", id));
                    linhaAfetadas += ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }

        /// <summary>
        /// Matches records by document numbers instead of employee id, so it also reaches records
        /// whose employee row is gone. A record is deleted when either the PIS or the CPF matches
        /// on that REP.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepEmpregado(string cpf, string pis, int RepId)
        {
            int linhaAfetadas = 0;

            // Example: with pis "111", cpf "222" and RepId 3, a record on REP 3 with PIS 111 and
            // any CPF is deleted, and so is one with CPF 222 and any PIS.
            string query = "DELETE FROM LogEmpregados WHERE (pis = @pis or cpf = @cpf)  and RepId = @RepId";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The values are added in the order pis, cpf, RepId, which is the order of the
                    // placeholders in the SQL.
                    comando.Parameters.Add(ValidaString("@pis", pis));
                    comando.Parameters.Add(ValidaString("@cpf", cpf));
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    linhaAfetadas += ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }

        /// <summary>
        /// Removes the employer's records that point to a REP no longer listed under that employer
        /// in the rep table.
        /// </summary>
        public int ExcluirStatusAtualizacaoInvalido(int empregadorId)
        {
            int linhaAfetadas = 0;

            // Example: if employer 5 now owns REPs 1 and 2, its records on REP 3 are deleted while
            // those on REPs 1 and 2 stay. The subquery reuses the same employer parameter.
            string query = "DELETE FROM LogEmpregados WHERE EmpregadorId = @empregadorid AND  repid not in(select repid from rep where empregadorid = @empregadorid)";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    // The result is the number of records removed, or 0 when nothing matched or an
                    // error was swallowed.
                    linhaAfetadas += ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }

        /// <summary>
        /// Deletes every record of the REP whatever its employer or employee, for example before
        /// the REP itself is removed or its records are rebuilt.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepId(int RepId)
        {
            int linhaAfetadas = 0;

            string query = "DELETE FROM LogEmpregados WHERE RepId = @repId";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The parameter name matches the lowercase @repId placeholder used in this
                    // query.
                    comando.Parameters.Add(ValidaObjeto("@repId", RepId));
                    linhaAfetadas += ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            return linhaAfetadas;
        }
        #endregion
    }
}

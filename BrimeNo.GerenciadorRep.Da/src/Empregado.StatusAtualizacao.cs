/*
 * Reads employee rows and their update-status log rows (LogEmpregados) from the database, and
 * deletes log rows under several filters. Every method builds a fixed SQL text and gets a command
 * from the shared ConexaoDao.getInstance().Provedor. It binds values through ValidaObjeto and runs
 * the command with ExecuteDataReader or ExecuteNonQuery. Readers map each row by column position
 * into a new entity, turning DBNull into empty strings, zero or false. Any error gets a resource
 * message under the "mensagem" key and goes to the "Politica Da" policy. When that policy does not
 * ask for a rethrow, the method returns what it had built so far.
 */
using System;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;


namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {

        /// <summary>
        /// Returns the employees of one employer as a sortable binding list. Unlike
        /// PesquisarListaEmpregadosPorEmpregador, it runs the PIS through FormatarPis and also
        /// reads duplaVerificacao. An employer with no employees yields an empty list, not null.
        /// </summary>
        public virtual SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregador(int idEmpregador)
        {
            string sql = "";
            DbDataReader dr = null;
            // The list is created before the try block, so the method still returns a non-null
            // list when the policy swallows an error.
            SortableBindingList<Bi.Entidade.Empregado> listaEmpregado = new SortableBindingList<Bi.Entidade.Empregado>();

            #region SQL

            // The 14 columns are read by ordinal 0 to 13 in the loop below. Reordering or
            // inserting a column here means changing every index that follows it.
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras, Matricula, duplaVerificacao, Cpf FROM Empregado where Empregado.empregadorId=@empregadorid";
            #endregion
            try
            {
               
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The name passed here matches the @empregadorid placeholder in the SQL text.
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                  
                    // The reader is kept in the outer variable so the finally block can close it
                    // even if mapping a row throws.
                    dr = ExecuteDataReader(cmd);

                    // Each pass builds a fresh entity, so no two list entries share an instance.
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
 
                        // EmpregadoId is read without a DBNull check, so this column is expected
                        // to be non-null. A null there would throw and land in the general catch.
                        empregado.EmpregadoId = dr.GetInt32(0);
                        // Names are uppercased on read, so callers see upper-case text whatever
                        // case was stored.
                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        // The DBNull test runs before FormatarPis, which therefore receives an
                        // empty string rather than a DBNull value.
                        empregado.Pis = FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // The ternary yields either the int 0 or the boxed column value, and
                        // Convert.ToUInt64 accepts both. For example, a stored 4521 becomes
                        // 4521UL, a DBNull becomes 0, and a negative value would raise
                        // OverflowException.
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetValue(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // Convert.ToBoolean accepts a stored bool or number, so a numeric flag of
                        // 1 gives true and 0 gives false. DBNull gives false without calling it.
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetValue(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull)? 0 : dr.GetValue(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetValue(10));
                        empregado.Matricula = dr[11] is DBNull ? "" : dr.GetString(11);
                        empregado.DuplaVerificacao = (dr[12] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(12));
                        // An absent CPF stays an empty string and skips the somentenumeros call on
                        // the entity being filled.
                        empregado.Cpf = dr[13] is DBNull ? "" : empregado.somentenumeros(dr.GetString(13));
                        // EmpregadorId comes from the argument rather than a column, since the
                        // WHERE clause limits every row to that employer.
                        empregado.EmpregadorId = idEmpregador;

                        listaEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                // Only OLE DB provider errors get the database-error message. Errors from other
                // providers, such as SqlException, fall to the general catch below with the
                // unexpected-error message.
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                // HandleException applies the configured policy and reports whether to rethrow.
                // throw; keeps the original stack trace. When it returns false, control reaches
                // the return with the rows read before the failure.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }
            finally
            {
                // Runs on every path, so the reader is also closed when the policy swallows the
                // error.
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Runs the same lookup as PesquisarEmpregadosPorEmpregador, without duplaVerificacao, and
        /// returns a plain List. DuplaVerificacao keeps the entity's default, and the PIS is stored
        /// as read, without FormatarPis.
        /// </summary>
        public virtual List<Bi.Entidade.Empregado> PesquisarListaEmpregadosPorEmpregador(int idEmpregador)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();
           
                string strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras, Matricula, Cpf FROM Empregado where Empregado.empregadorId=@empregadorid";
        
                 try
                 {
                        using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                        {
                            cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                          
                            dr = ExecuteDataReader(cmd);
        
                            while (dr.Read())
                            {
                                Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
 
                                empregado.EmpregadoId = dr.GetInt32(0);
                                empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                                // PIS is kept exactly as stored here, unlike in the binding-list
                                // variant.
                                empregado.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                                empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                                empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetValue(4));
                                empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                                empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                                empregado.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                                empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetValue(8));
                                empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetValue(9));
                                empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetValue(10));
                                empregado.Matricula = dr[11] is DBNull ? "" : dr.GetString(11);
                                // Ordinal 12 is Cpf because this SELECT has no duplaVerificacao
                                // column. Adding that column before Cpf would shift this index.
                                empregado.Cpf = dr[12] is DBNull ? "" : empregado.somentenumeros(dr.GetString(12));
                                empregado.EmpregadorId = idEmpregador;
        
                                listaEmpregado.Add(empregado);
                            }
                        }
                 }
                catch (OleDbException ex)
                {
                    string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                    ex.Data.Add("mensagem", strMsgErro);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow){throw;}
                }
                catch (Exception ex)
                {
                    string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", strMsgErro);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow){ throw; }
                }
                finally
                {
                    if (dr != null) dr.Close();
                }

            return listaEmpregado;
        }

        /// <summary>
        /// Selects employees through their link to one REP group in GrupoRepxUsuario rather than by
        /// employer, so one call can return employees of several employers. That is why
        /// EmpregadorId is read from each row instead of from an argument.
        /// </summary>
        public virtual SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorSenior(int grupoRepId)
        {
            DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.Empregado> listaEmpregado = new SortableBindingList<Bi.Entidade.Empregado>();

            // The IN subquery returns each matching employee once, even if GrupoRepxUsuario lists
            // them several times for the same group.
            string sql = @"SELECT  Empregado.empregadoId,nome,Pis, 
        nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras, Empregado.empregadorId, duplaVerificacao,CPF 
   FROM Empregado   WHERE Empregado.empregadoId In
                (SELECT EmpregadoId
                        FROM GrupoRepxUsuario
                       WHERE GrupoRepId = @GrupoRepId) ";
            try
            {
                
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
 
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // This reader uses GetDecimal for numero, Teclado, NumeroProx and
                        // NumeroBarras, where the other two readers use GetValue. So it expects
                        // the provider to return these four columns as decimal values.
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetDecimal(10));
                        // Read from column 11 without a DBNull check, so every selected employee
                        // is expected to have an employer id.
                        empregado.EmpregadorId = dr.GetInt32(11);
                        empregado.DuplaVerificacao = (dr[12] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(12));

                        // The CPF is reduced to digits, as in the other queries.
                        empregado.Cpf = dr[13] is DBNull ? "" : empregado.somentenumeros(dr.GetString(13));

                        listaEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Lists the update-status log rows of one REP, each with the REP's description, as display
        /// rows of name, PIS, status and description.
        /// </summary>
        public SortableBindingList<StatusAtualizacao> PesquisarStatusAtualizacaoByRep(int RepId)
        {
            string sql = "";
            
            DbDataReader dr = null;
            SortableBindingList<StatusAtualizacao> listaStatusAtualizacao = new SortableBindingList<StatusAtualizacao>();

            // Because of the inner join, the first branch keeps only log rows whose EmpregadoId
            // still exists in Empregado.
            sql = "SELECT LogEmpregados.Nome,LogEmpregados.Pis,LogEmpregados.Status,Rep.Descricao " +
                    "FROM (LogEmpregados  " +
                    " INNER JOIN Empregado ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)  " +
                    "INNER JOIN REP ON REP.RepId = LogEmpregados.RepId " +
                    "WHERE LogEmpregados.RepId = @RepId ";

            // UNION, not UNION ALL, merges identical result rows. A log row matched by both
            // branches appears once, while rows that differ only in Status stay separate.
            sql += " UNION ";

            sql += " SELECT LogEmpregados.Nome,Pis,Status,Rep.Descricao FROM LogEmpregados  " +
                    " INNER JOIN REP ON REP.RepId = LogEmpregados.RepId ";
            // The second branch adds rows with TipoAtualizacao 'E' without joining Empregado.
            // These rows are listed even when no matching employee row exists.
            sql += " WHERE TipoAtualizacao = 'E' AND LogEmpregados.RepId = @RepId ";

            

            try
            {
    
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        StatusAtualizacao statusEmpregado = new StatusAtualizacao();

                        // All four text columns are uppercased, Pis and Status included, and none
                        // is formatted or reduced.
                        statusEmpregado.Nome = dr[0] is DBNull ? "" : dr.GetString(0).ToUpper();
                        statusEmpregado.Pis = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        statusEmpregado.Status = dr[2] is DBNull ? "" : dr.GetString(2).ToUpper();
                        statusEmpregado.Descricao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        listaStatusAtualizacao.Add(statusEmpregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }
            finally
            {
                if(dr != null) dr.Close();
            }

            return listaStatusAtualizacao;
        }

        /// <summary>
        /// Runs the same two-branch union as PesquisarStatusAtualizacaoByRep, but filtered by
        /// employer instead of REP, and it also returns the CPF stored in the log row.
        /// </summary>
        public SortableBindingList<StatusAtualizacao> PesquisarTodosStatusAtualizacao(int idEmpregador)
        {
            string sql = "";
            
            DbDataReader dr = null;
            SortableBindingList<StatusAtualizacao> listaStatusAtualizacao = new SortableBindingList<StatusAtualizacao>();

            // Each branch carries its own TOP 10000, so the union can hold up to 20000 rows before
            // identical rows merge. With no ORDER BY, the query itself does not decide which rows
            // a branch keeps beyond that cap.
            sql = "SELECT TOP 10000 LogEmpregados.Nome,LogEmpregados.Pis,LogEmpregados.Status,Rep.Descricao, LogEmpregados.Cpf " +
                    "FROM (LogEmpregados  " +
                    " INNER JOIN Empregado ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)  " +
                    "INNER JOIN REP ON REP.RepId = LogEmpregados.RepId " +
                    "WHERE LogEmpregados.EmpregadorId = @empregadorid";

            sql += " UNION ";

            sql += " SELECT TOP 10000 LogEmpregados.Nome,Pis,Status,Rep.Descricao, LogEmpregados.Cpf FROM LogEmpregados  " +
                    " INNER JOIN REP ON REP.RepId = LogEmpregados.RepId ";
            // The same @empregadorid placeholder filters both branches.
            sql += " WHERE TipoAtualizacao = 'E' AND LogEmpregados.EmpregadorId = @empregadorid";

                       try
            {
            
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        StatusAtualizacao statusEmpregado = new StatusAtualizacao();

                        statusEmpregado.Nome = dr[0] is DBNull ? "" : dr.GetString(0).ToUpper();
                        statusEmpregado.Pis = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        statusEmpregado.Status = dr[2] is DBNull ? "" : dr.GetString(2).ToUpper();
                        statusEmpregado.Descricao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // The log CPF is uppercased as read and not passed through somentenumeros,
                        // unlike the CPF in the employee readers.
                        statusEmpregado.Cpf = dr[4] is DBNull ? "" : dr.GetString(4).ToUpper();
                        listaStatusAtualizacao.Add(statusEmpregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }
            finally
            {
                if(dr != null) dr.Close();
            }

            return listaStatusAtualizacao;
        }

        /// <summary>
        /// Deletes every row of LogEmpregados, for all employers and REPs, and returns the count
        /// reported by ExecuteNonQuery. If the policy swallows an error, 0 is returned.
        /// </summary>
        public int ExcluirStatusAtualizacao()
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    _linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }

        /// <summary>
        /// Removes one employee's log rows on one REP. Both conditions must match, so that
        /// employee's rows on other REPs are kept.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepEmpregado(int empregadoId, int RepId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE EmpregadoId = @empregadoid and RepId = @RepId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    // Starting from 0, += yields the single count from ExecuteNonQuery. The result
                    // is 0 when nothing matched.
                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }
        
        /// <summary>
        /// Works like the employee-and-REP delete but keys on the PIS text. The value passed must
        /// equal the stored PIS for a row to be removed.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepPis(string pis, int RepId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE pis = @pis and RepId = @RepId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@pis", pis));
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }

        /// <summary>
        /// Deletes an employer's log rows whose REP is no longer among that employer's REPs. For
        /// example, if employer 7 owns REPs 1 and 2, its log rows with RepId 3 are removed and
        /// those with RepId 1 or 2 stay.
        /// </summary>
        public int ExcluirStatusAtualizacaoInvalido(int empregadorId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE EmpregadorId = @empregadorid AND  repid not in(select repid from rep where empregadorid = @empregadorid)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;
                }
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }

        /// <summary>
        /// Deletes all log rows of one REP, whatever their employer or employee, and returns how
        /// many were removed.
        /// </summary>
        public int ExcluirStatusAtualizacaoByRepId(int RepId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE RepId = @repId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repId", RepId));

                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }

        /// <summary>
        /// Deletes one employee's log rows on every REP at once, returning the affected-row count.
        /// </summary>
        public int ExcluirStatusAtualizacaoByEmpregadoId(int EmpregadoId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE EmpregadoId = @empregadoid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", EmpregadoId));

                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }

        /// <summary>
        /// Deletes one REP's log rows whose cpf is null or exactly a single space. Log rows with
        /// any other cpf value are kept, and the count removed is returned.
        /// </summary>
        public int ExcluirStatusAtualizacaoCpfEmBranco(int RepId)
        {
            int _linhasAfetadas = 0;
            string sql = "DELETE FROM LogEmpregados WHERE RepId = @repId AND (cpf is null or cpf = ' ')";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repId", RepId));

                    _linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){throw;}
            }
            catch (Exception ex)
            {
                string strMsgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", strMsgErro);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow){ throw; }
            }

            return _linhasAfetadas;
        }
    }

}

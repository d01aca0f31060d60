/*
 * Runs the database work for employee records. It marks employees as processed, deletes rows
 * marked with action 'E', builds sorted PIS and CPF lists from the LogEmpregados entries for
 * inclusion ('I' or 'A') and exclusion ('E'), counts collisions of card and keypad numbers within
 * one employer, and removes group links and biometric templates. Every method follows one path:
 * build parameterized SQL, get a command from the Provedor of the ConexaoDao singleton, add
 * parameters through the inherited Valida helpers, then run it through an inherited execute
 * helper. Each failure is tagged under the Data key "mensagem" and handed to the Enterprise
 * Library policy "Politica Da". When that policy does not ask for a rethrow, the method returns
 * its default value or whatever it had collected so far.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Sets Processado to true for the one Empregado row whose empregadoId matches the entity's
        /// EmpregadoId, and returns the result of the inherited ExecuteNonQuery helper. Only
        /// EmpregadoId is read from the entity.
        /// </summary>
        public int AtualizarEmpregadoProcessado(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;

            // The SQL always writes true through the parameter and never false. Clearing the flag
            // has to be done somewhere else.
            string sql = "UPDATE Empregado SET " +
                   " Processado = @processado " +
                    " WHERE empregadoId = @empregadoid ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ValidaBIT builds the bit parameter. The hard-coded true is what marks the
                    // row as processed.
                    Comando.Parameters.Add(ValidaBIT("@processado", true));
                    Comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                // Provider errors are caught before the general catch so they carry the database
                // error text instead of the generic one. Both paths attach their text under the
                // same "mensagem" key.
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                // HandleException applies the configured "Politica Da" policy and returns whether
                // the caller should still see the exception. The bare throw rethrows the same
                // exception object without restarting its stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            // Holds 0 if the policy swallowed the exception, so callers get the same value as an
            // update that matched no row.
            return retorno;
        }

        /// <summary>
        /// Marks every employee of one employer as processed in a single statement. The return
        /// value is whatever ExecuteNonQuery reports for that batch.
        /// </summary>
        public int AtualizarTodosEmpregadoProcessadoPorEmpregador(int empregadorid)
        {
            int retorno = 0;

            // Filters only on empregadorId, so rows that are already processed are written again
            // with the same value.
            string sql = "UPDATE Empregado SET " +
                   " Processado = @processado " +
                   " WHERE empregadorId = @empregadorid";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Comando.Parameters.Add(ValidaBIT("@processado", true));
                    Comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorid));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            // Is 0 when an exception was swallowed, which looks the same as an employer with no
            // employees.
            return retorno;
        }

        /// <summary>
        /// Deletes the employer's Empregado rows whose Acao is 'E'. Despite the method name, the
        /// Processado column plays no part in the filter.
        /// </summary>
        public int ExcluirTodosEmpregadoProcessadoPorEmpregador(int empregadorid)
        {
            int retorno = 0;

            // The 'E' literal sits in the SQL text, so only empregadorid is bound.
            string sql = "DELETE FROM Empregado WHERE empregadorId = @empregadorid and Acao = 'E'";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorid));
                    // The result from ExecuteNonQuery is kept as the method's return value.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Returns the PIS of employees that have an inclusion ('I') or update ('A') log entry for
        /// the given repId, sorted by PIS.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaInclusao(int repId)
        {
            DbDataReader dr = null;
            List<string> lst = new List<string>();

            // The inner join gives one row for each matching log entry. An employee with both an
            // 'I' and an 'A' entry therefore shows up twice in the list.
            string sql = "SELECT Empregado.Pis FROM Empregado inner join LogEmpregados on Empregado.empregadoId = LogEmpregados.empregadoId WHERE repId = @repId " +
                          " AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') ORDER BY Empregado.Pis";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repId", repId));

                    // The reader is assigned to the outer variable and not declared in a using
                    // block. That way the finally block below can close it on both the success
                    // path and the error path.
                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        // A NULL PIS becomes the text "0" rather than being skipped, so the list
                        // length always equals the number of rows. Non-null values are read with
                        // GetString, so the column has to come back as text.
                        lst.Add((dr[0] is DBNull ? "0" : dr.GetString(0)));
                    }
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // The finally block runs after the using block has disposed the command, so the
                // reader is closed last. The null check covers a failure before ExecuteDataReader
                // returned.
                if (dr != null)
                    dr.Close();
            }

            // If the policy swallowed an exception part-way through reading, this list holds only
            // the rows read before the failure.
            return lst;
        }


        /// <summary>
        /// Collects inclusion or update PIS values for a group context. It returns the employees
        /// linked to grupoId in GrupoRepXusuario, plus the employees that belong to no group at all
        /// but match repId.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRepInclusao(int grupoId, int repId)
        {
            DbDataReader dr = null;
            List<string> lst = new List<string>();

            // UNION ALL keeps duplicates. An employee who appears in both branches, or who has
            // several qualifying log rows, is listed once per row. For example, one member with an
            // 'I' and an 'A' log row yields two PIS entries. The ORDER BY text comes from the
            // provider's OrderByInUnion for table Empregado and column PIS, not from a literal
            // column name.
            string sql = "SELECT Empregado.Pis FROM Empregado " +
                  "inner join LogEmpregados on Empregado.EmpregadoId = LogEmpregados.EmpregadoId " +
                  "WHERE Empregado.empregadoId in " +
                  "      (SELECT empregadoId " +
                  "      FROM GrupoRepXusuario " +
                  "      WHERE grupoRepId=@grupoRepId)  " +
                  "AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') " +
                  "UNION ALL " +
                  "SELECT Empregado.Pis FROM Empregado " +
                  " inner join LogEmpregados on Empregado.EmpregadoId = LogEmpregados.EmpregadoId " +
                  " WHERE Empregado.empregadoId not in " +
                  "      (SELECT distinct empregadoId " +
                  "      FROM GrupoRepXusuario )  " +
                  "AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') " +
                  " AND RepId=@RepId " +
                  "  Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Added in the order the SQL names them, for providers that bind by position.
                    cmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    cmd.Parameters.Add(ValidaObjeto("@RepId", repId));

                    // The reader is handled the same way as in the other list queries: it is
                    // closed in finally, and a NULL PIS maps to "0".
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        lst.Add((dr[0] is DBNull ? "0" : dr.GetString(0)));
                    }
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // If an exception was swallowed, the list holds only the rows read before it.
            return lst;
        }

        /// <summary>
        /// Returns the PIS of the exclusion ('E') entries for one REP, sorted by PIS.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaExclusao(int RepId)
        {
            DbDataReader dr = null;
            List<string> lst = new List<string>();

            // Reads PIS straight from LogEmpregados with no join to Empregado. An exclusion entry
            // is listed even when no matching Empregado row exists.
            string sql = "SELECT Pis FROM LogEmpregados WHERE repId = @RepId " +
                          " AND LogEmpregados.TipoAtualizacao = 'E' ORDER BY Pis";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        // A NULL PIS becomes "0", as in the inclusion lists, so callers see one
                        // string per log row.
                        lst.Add((dr[0] is DBNull ? "0" : dr.GetString(0)));
                    }
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            return lst;
        }

        /// <summary>
        /// Runs the same exclusion query as PesquisarLstPISOrdenadaExclusao, filtered only by
        /// repId. The SQL binds no group.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRepExclusao(int grupoId, int repId)
        {
            DbDataReader dr = null;
            List<string> lst = new List<string>();

            // Exclusion entries are taken from the log table alone, ordered by PIS.
            string sql = "SELECT Pis FROM LogEmpregados WHERE repId=@repId and TipoAtualizacao = 'E' " +
                         " ORDER BY Pis";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@repId", repId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        // Each row adds one string. A NULL PIS is stored as "0".
                        lst.Add((dr[0] is DBNull ? "0" : dr.GetString(0)));
                    }
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            return lst;
        }

        /// <summary>
        /// Builds one Empregado entity for each exclusion log entry of a REP, and only when that
        /// REP belongs to the given employer. Only Pis is filled in on each entity.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBExclusaoByEmpregador(int RepId, int empregadorId)
        {
            #region Obter Logs Descarregar
            string sql = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lstempre = new List<Bi.Entidade.Empregado>();
            string retorno = "";
            // The join to REP checks that the REP belongs to empregadorId. A RepId owned by a
            // different employer returns an empty list, not an error.
            sql = "SELECT REP.empregadorId,LogEmpregados.Pis FROM LogEmpregados "+
               " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "+
               " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid " +
               " AND TipoAtualizacao = 'E' ORDER BY LogEmpregados.Pis";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in the order the SQL names them: @RepId first, then
                    // @empregadorid. Providers that bind by position depend on this order.
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadoEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        // Column index 1 is the log's Pis; index 0 is not read here. A NULL Pis
                        // becomes an empty string, unlike the string lists, which use "0".
                        empregadoEnt.Pis = (dr[1] is DBNull ? "" : dr.GetString(1));

                        lstempre.Add(empregadoEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                if (retorno == "")
                {
                    string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", msgErro);
                    bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (rethrow)
                        throw;
                }
                else
                {
                    string mensagemexcecao = e.ToString();
                    e.Data.Add("mensagem", mensagemexcecao);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            #endregion

            // The list is returned in log PIS order. It holds only the rows read before the
            // failure if an exception was swallowed.
            return lstempre;
        }

        /// <summary>
        /// Works like the PIS exclusion lookup but returns CPF values. Each non-null CPF is passed
        /// through the entity's somentenumeros before it is stored in Cpf.
        /// </summary>
        public List<GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBExclusaoByEmpregadorCPF(int RepId, int empregadorId)
        {
            #region Obter Logs Descarregar
            string sql = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lstempre = new List<Bi.Entidade.Empregado>();
            string retorno = "";
            // Rows are sorted by the CPF exactly as stored in LogEmpregados, before any change by
            // somentenumeros.
            sql = "SELECT REP.empregadorId,LogEmpregados.Cpf FROM LogEmpregados "+
               " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "+
               " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid " +
               " AND TipoAtualizacao = 'E' ORDER BY LogEmpregados.Cpf";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadoEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        // Column 1 is the CPF. A NULL becomes an empty string without calling
                        // somentenumeros. A non-null value is converted through the new entity's
                        // own somentenumeros.
                        empregadoEnt.Cpf = (dr[1] is DBNull ? "" : empregadoEnt.somentenumeros(dr.GetString(1)));

                        lstempre.Add(empregadoEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                if (retorno == "")
                {
                    string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", msgErro);
                    bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (rethrow)
                        throw;
                }
                else
                {
                    string mensagemexcecao = e.ToString();
                    e.Data.Add("mensagem", mensagemexcecao);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            #endregion

            return lstempre;
        }

        /// <summary>
        /// Runs the same query as RecuperarEmpregadosDBExclusaoByEmpregadorCPF but stores each CPF
        /// as read, without passing it through somentenumeros.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosCPFDBExclusaoByEmpregador(int RepId, int empregadorId)
        {
            #region Obter Logs Descarregar
            string sql = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lstempre = new List<Bi.Entidade.Empregado>();
            string retorno = "";
            // Filters by REP, by the owning employer, and by exclusion type 'E', sorted by the
            // stored CPF.
            sql = "SELECT REP.empregadorId,LogEmpregados.Cpf FROM LogEmpregados "+
               " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "+
               " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid " +
               " AND TipoAtualizacao = 'E' ORDER BY LogEmpregados.Cpf";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadoEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        // A NULL CPF becomes an empty string. Other values are copied from the
                        // column unchanged.
                        empregadoEnt.Cpf = (dr[1] is DBNull ? "" : dr.GetString(1));

                        lstempre.Add(empregadoEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                if (retorno == "")
                {
                    string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", msgErro);
                    bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (rethrow)
                        throw;
                }
                else
                {
                    string mensagemexcecao = e.ToString();
                    e.Data.Add("mensagem", mensagemexcecao);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            #endregion

            return lstempre;
        }

        /// <summary>
        /// Counts the other employees of the same employer who already use this employee's
        /// proximity card number. A result above 0 means the number is taken.
        /// </summary>
        public int VerificarSeExisteCartaoProxPorEmpregadorRepPlus(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;

            // The empregadoId <> @empregadoid condition leaves the employee being saved out of the
            // count. The numeroProx <> 0 condition means a card number of 0 always counts as 0, so
            // any number of employees may have no card.
            string sql = "SELECT COUNT (numeroProx) AS Qtde " +
                   " FROM Empregado WHERE numeroProx = @numero AND empregadoId <> @empregadoid" +
                   " AND empregadorId = @empregadorid and numeroProx <> 0";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Example: employee 7 of employer 2 with card 123 gives 1 when employee 9 of
                    // employer 2 also has 123. It gives 0 when the only other holder belongs to
                    // employer 3.
                    Comando.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.CartaoProx));
                    Comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    Comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    // RetornarPrimeiroCampo reads the first field of the result, which here is the
                    // Qtde count. The result stays 0 if an exception is swallowed, which a caller
                    // would read as "not taken".
                    retorno = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Runs the same collision count as the proximity check, but against numeroBarras with the
        /// entity's CartaoBarras. Barcode 0 never counts as taken.
        /// </summary>
        public int VerificarSeExisteCartaoBarrasPorEmpregadorRepPlus(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;

            // Excludes the employee's own row and limits the check to one employer, so the same
            // barcode can exist under different employers.
            string sql = "SELECT COUNT (numeroBarras) AS Qtde " +
                   " FROM Empregado WHERE numeroBarras = @numero AND empregadoId <> @empregadoid " +
                   " AND empregadorId = @empregadorid and numeroBarras <> 0";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Comando.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.CartaoBarras));
                    Comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    Comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    // The count comes back as the first field. A swallowed exception leaves 0.
                    retorno = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Runs the same collision count against the keypad code in the teclado column. A code of 0
        /// is ignored, so employees without a keypad code never clash.
        /// </summary>
        public int VerificarSeExisteTecladoPorEmpregadorRepPlus(Bi.Entidade.Empregado empregadoEnt)
        {
            int retorno = 0;

            // COUNT(Teclado) counts only non-null values. Together with teclado <> 0, only real
            // codes equal to the entity's Teclado are counted.
            string sql = "SELECT COUNT (Teclado) AS Qtde " +
                   " FROM Empregado WHERE teclado = @numero AND empregadoId <> @empregadoid " +
                   " AND empregadorId = @empregadorid and teclado <> 0";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Comando.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Teclado));
                    Comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    Comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    // Returns the number of other employees of this employer that share the code.
                    retorno = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }
	
	    /// <summary>
	    /// Removes every GrupoRepXusuario link for the group. Running this before the template
	    /// deletions below means that employees left in no group lose their templates in those
	    /// steps.
	    /// </summary>
	    public int ExcluirGrupoRepXusuarioSenior(int grupoId)
        {
            int retorno = 0;

            // Only GrupoRepId is filtered, so all employees of the group are unlinked at once.
            string sql = " Delete GrupoRepXusuario " +
                          " Where GrupoRepId = @GrupoRepId"; 

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Comando.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoId));
                                      
                    // The result from ExecuteNonQuery is returned as is.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Deletes the TemplatesNitgen rows whose IdBiometrico is not an EmpregadoId in any
        /// GrupoRepXusuario row, across all groups. The grupoId argument is not bound into the SQL.
        /// </summary>
        public int ExcluirTemplateGrupoSenior(int grupoId)
        {
            int retorno = 0;

            // If GrupoRepXusuario is empty, every row is deleted. Under standard SQL NOT IN rules,
            // a NULL EmpregadoId in GrupoRepXusuario makes the condition unknown for every row, so
            // nothing is deleted.
            string sql = "Delete from TemplatesNitgen where " +
                          "IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";
            
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Runs the same membership sweep against TemplatesCama. Templates stay only for
        /// IdBiometrico values still linked in GrupoRepXusuario.
        /// </summary>
        public int ExcluirTemplateCamaGrupoSenior(int grupoId)
        {
            int retorno = 0;

            // Checks against all groups, not just grupoId. A template survives if its owner
            // belongs to any group.
            string sql = "Delete from TemplatesCama where " +
                          "IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }

        /// <summary>
        /// Runs the same sweep against TemplatesSagem. It depends on GrupoRepXusuario already
        /// reflecting the current links when it runs.
        /// </summary>
        public int ExcluirTemplateSagemGrupoSenior(int grupoId)
        {
            int retorno = 0;

            // If GrupoRepXusuario is empty, every Sagem template is deleted. This matches the
            // Nitgen and Cama sweeps.
            string sql = "Delete from TemplatesSagem where " +
                          "IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ole)
            {
                string msgErro = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", msgErro);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow)
                    throw;
            }
            return retorno;
        }
    }
}

/*
 * Reads and deletes employee data tied to REP groups. It can find one employee by person id and
 * card numbers within a group, or find another person of the same employer who holds a given PIS,
 * CPF or card. It also lists CPFs for a group and deletes a group's user links and the biometric
 * templates of employees left in no group. Each method builds parameterized SQL, gets a command
 * from the ConexaoDao singleton's provider, runs it through the base class's ExecuteDataReader or
 * ExecuteNonQuery and maps result columns by position. Errors go through the "Politica Da"
 * exception policy, which decides whether to rethrow or let the method return its default result.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Collections.Generic;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe de acsso do BD a tabela Empregado.
    /// </summary>
    public partial class Empregado : AcessoBanco
    {
        #region METODOS MOBILIZADOS - SENIOR
        /// <summary>
        /// Pesquisa PersonId e Cartão do empregado
        /// </summary>
        /// <param name="empregadoEnt">Empregado</param>
        /// <param name="grupoRepId">Grupo da RepId</param>
        /// <returns>Empregado preenchido ou não</returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorPersonId_CartaoSenior(Bi.Entidade.Empregado empregadoEnt, int grupoRepId)
        {
            // dr is declared outside the try so that the finally block can close it even when
            // reading or mapping throws.
            DbDataReader dr = null;
            // A GrupoRepXusuario row of the group matches when its employee has the given person
            // id and employer and at least one of the number, proximity number or barcode number
            // equals the entity's matching card, so one equal card is enough.
            string sql = @"SELECT E.empregadoID, 
                                     G.senha, 
                                     G.Numero, 
                                     G.NumeroProx, 
                                     G.NumeroBarras, 
                                     E.personId, 
                                     E.empregadorId  
                              FROM Empregado E
                              INNER Join GrupoRepXusuario G 
                              ON E.empregadoID = G.empregadoID
                              WHERE G.GrupoRepId = @GrupoRepId 
                                    AND (E.personId = @personid 
                                    AND EmpregadorId = @empregadorid 
                                    AND (numero = @numero or numeroProx = @numeroProx or numeroBarras = @numeroBarras) 
                             )";

            try
            {
                // The using block disposes the command; the reader it produces is closed
                // separately in finally.
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));
                    // PersonId is passed through ToString, so a null PersonId throws
                    // NullReferenceException, which is handled by the general catch below.
                    dbCmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));
                    dbCmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The three card values are sent as their decimal text, e.g. a Cartao of 12345
                    // becomes "12345", and compared with the numero columns.
                    dbCmd.Parameters.Add(ValidaObjeto("@numero", empregadoEnt.Cartao.ToString()));
                    dbCmd.Parameters.Add(ValidaObjeto("@numeroProx", empregadoEnt.CartaoProx.ToString()));
                    dbCmd.Parameters.Add(ValidaObjeto("@numeroBarras", empregadoEnt.CartaoBarras.ToString()));

                    dr = ExecuteDataReader(dbCmd);

                    // Only the first matching row is read. When nothing matches, the caller's
                    // entity is returned unchanged.
                    if (dr.Read())
                    {
                        // The entity passed in is overwritten in place, so its card numbers are
                        // replaced by the stored ones, including the cards that did not take part
                        // in the match.
                        empregadoEnt.EmpregadoId = dr.GetInt32(0);
                        // A null or empty stored password becomes "1234", so this path never
                        // returns an empty Senha.
                        empregadoEnt.Senha = dr[1] is DBNull || dr.GetString(1) == "" ? "1234" : dr.GetString(1);
                        // DBNull maps to 0; otherwise Convert.ToUInt64 converts the stored value,
                        // and a negative value throws OverflowException, which is handled by the
                        // general catch.
                        empregadoEnt.Cartao = Convert.ToUInt64(dr[2] is DBNull ? 0 : dr.GetValue(2));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(dr[3] is DBNull ? 0 : dr.GetValue(3));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetValue(4));
                        // Null and empty both give "".
                        empregadoEnt.PersonId = dr[5] is DBNull || dr.GetString(5) == "" ? "" : dr.GetString(5);
                        empregadoEnt.EmpregadorId = dr.GetInt32(6);
                    }
                }
            }
            catch (OleDbException ex)
            {
                // The resource message is stored in the exception's Data under "mensagem" before
                // the policy handles it.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                // HandleException returns true when the policy wants the exception rethrown, and
                // the plain throw keeps the original stack trace. When it returns false, the error
                // is swallowed and the method returns the entity as far as it was modified.
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as a conversion overflow or a null PersonId, takes this
                // branch with the unexpected-error message.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and on a swallowed error alike; dr is still null if
                // the failure happened before ExecuteDataReader returned.
                if (dr != null)
                    dr.Close();
            }

            return empregadoEnt;
        }
        #endregion METODOS MOBILIZADOS - SENIOR

        /// <summary>
        /// Exclui todos os usuarios de um grupo de REP do banco
        /// </summary>
        /// <param name="grupoId">Grupo Rep Id</param>
        /// <returns>Número de exclusões</returns>
        public int ExcluirGrupoRepXusuarioSenior(int grupoId)
        {
            // ret stays 0 when the policy swallows an exception, so a result of 0 does not tell an
            // empty group from a failed delete.
            int ret = 0;
            // Removes every user link of the group whatever the employer; the employee rows in
            // Empregado are not touched.
            string sql = " Delete GrupoRepXusuario Where GrupoRepId = @GrupoRepId";

            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoId));

                    // The value ExecuteNonQuery returns is passed on as the count of deleted
                    // links.
                    ret = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Exclui os templates Nitgen de usuarios que não pertencem a nenhum grupo de REP
        /// </summary>
        /// <returns>Número de exclusões</returns>
        public int ExcluirTemplateGrupoSenior()
        {
            int ret = 0;
            // Deletes Nitgen templates across all groups, keeping only those whose IdBiometrico is
            // an EmpregadoId in some group. The subquery reads GrupoRepXusuario as it stands, so
            // running this after ExcluirGrupoRepXusuarioSenior also removes the templates of the
            // employees just unlinked, unless they belong to another group. Under standard SQL NOT
            // IN rules, a single NULL EmpregadoId in GrupoRepXusuario makes the condition unknown
            // for every row, and nothing is deleted.
            string sql = "Delete from TemplatesNitgen where IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The statement is fixed text with no parameters.
                    ret = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Exclui os templates Cama de usuarios que não pertencem a nenhum grupo de REP
        /// </summary>
        /// <returns>Número de exclusões</returns>
        public int ExcluirTemplateCamaGrupoSenior()
        {
            int ret = 0;
            // Applies the same membership rule to TemplatesCama. Each template table has its own
            // method, so every kind is cleared only when all three are called.
            string sql = "Delete from TemplatesCama where IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ret = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Exclui os templates Sagem de usuarios que não pertencem a nenhum grupo de REP
        /// </summary>
        /// <returns>Número de exclusões</returns>
        public int ExcluirTemplateSagemGrupoSenior()
        {
            int ret = 0;
            // Applies the same membership rule to TemplatesSagem.
            string sql = "Delete from TemplatesSagem where IdBiometrico not in (Select EmpregadoId from GrupoRepXusuario)";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ret = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Pesquisa a Lista de CPF do REP ordenada numericamente
        /// </summary>
        /// <param name="grupoId">Id do Grupo do REP</param>
        /// <param name="empregadorId">Id do empregador</param>
        /// <returns>Lista de CPF</returns>
        public List<string> PesquisarLstCPFOrdenadaGrupoRep(int grupoId, int empregadorId)
        {
            DbDataReader dr = null;
            // A new instance of this data-access class is created only to call its Sonumeros
            // method on each CPF.
            Empregado emp = new Empregado();
            List<string> ret = new List<string>();
            // The first branch takes the employer's employees linked to this group, and the second
            // takes the employer's employees with no link to any group; employees linked only to
            // other groups appear in neither. Both branches drop null or empty CPFs and any CPF
            // holding eleven zeros in a row. Example: for employer 5 and group 2, with A in group
            // 2, B in group 3 and C in no group, the list has the CPFs of A and C. The branches
            // cannot share an employee, so UNION ALL adds no duplicates.
            string sql = @"SELECT Cpf
                              FROM Empregado
                             WHERE empregadoId in 
                                  (SELECT empregadoId 
                                  FROM GrupoRepXusuario 
                                  WHERE grupoRepId=@grupoRepId) and Empregado.empregadorId = @empregadorid and
										(not CPF is null AND CPF <> '' and not CPF like '%00000000000%')
                             UNION ALL 
                            SELECT Cpf
                             FROM Empregado  LEFT JOIN GrupoRepXusuario ON Empregado.empregadoId = GrupoRepXusuario.empregadoId 
                             WHERE EmpregadorId=@empregadorId AND GrupoRepXusuario.empregadoId IS NULL AND
								(not CPF is null AND CPF <> '' and not CPF like '%00000000000%')
                             ORDER BY Cpf";

            // ORDER BY sorts the whole union on the stored CPF text, before Sonumeros changes any
            // value.
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    dbCmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(dbCmd);
                    // Every row is read, unlike the lookups that map only the first row.
                    while (dr.Read())
                    {
                        // The list keeps the SQL order. DBNull becomes "0", although the WHERE
                        // clauses already exclude null CPFs.
                        ret.Add(dr[0] is DBNull ? "0" : emp.Sonumeros(dr.GetString(0)));
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // If the policy swallows an error during reading, the CPFs added so far are returned.
            return ret;
        }

        /// <summary>
        /// Pesquisar um empregado no banco pelo pis
        /// </summary>
        /// <param name="empregado">Entidade com o PIS do empregado</param>
        /// <returns>Objeto Empregado</returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorPis(Bi.Entidade.Empregado empregado)
        {
            DbDataReader dr = null;
            // The result is a fresh entity, separate from the search parameter.
            Bi.Entidade.Empregado emp = new Bi.Entidade.Empregado();
            // The inner join finds only employees linked to at least one group, and an employee
            // with several links gives several rows, of which only the first is read. The PersonId
            // <> filter leaves out the caller's own person, so a hit means another person of the
            // same employer holds this PIS; in SQL, a row with NULL Personid also fails the <>
            // test and is excluded.
            string sql = @"SELECT E.empregadoId,E.nome,E.Pis,
                            E.nomeExibicao,G.numero, G.senha,E.verificaBIO,E.PersonId 
                            FROM Empregado E INNER JOIN GrupoRepXusuario G 
                            On E.EmpregadoID = G.EmpregadoId
                            where E.Pis=@Pis and E.EmpregadorID=@EmpregadorID and E.Personid <> @PersonId ";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Pis and PersonId go through ToString, so a null in either throws and is
                    // handled by the general catch. The PIS is compared exactly as given, so its
                    // format must match the stored text.
                    dbCmd.Parameters.Add(ValidaString("@Pis", empregado.Pis.ToString(), 20));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    dbCmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));
                    dr = ExecuteDataReader(dbCmd);

                    if (dr.Read())
                    {
                        emp.EmpregadoId = dr.GetInt32(0);
                        // Names are uppercased with the current culture, and a null becomes "".
                        emp.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        // The stored PIS, or "" for DBNull, goes through FormatarPis before it is
                        // stored on the entity.
                        emp.Pis = FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        emp.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // Only G.numero is read, so the proximity and barcode numbers never reach
                        // the result; DBNull gives 0.
                        emp.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        emp.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // Convert.ToBoolean accepts a bool, a number (nonzero is true) or the text
                        // "True"/"False"; DBNull gives false.
                        emp.VerificaBiometria = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        emp.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        // EmpregadorId is copied from the input rather than read, since the WHERE
                        // clause already fixes it.
                        emp.EmpregadorId = empregado.EmpregadorId;
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // When no row matched, or the policy swallowed an error before mapping, the returned
            // entity is the new one with its class defaults.
            return emp;
        }

        /// <summary>
        /// Pesquisar um empregado no banco pelo pis, ainda com o CPF do empregado
        /// </summary>
        /// <param name="empregado">Entidade com o PIS do empregado</param>
        /// <returns>Objeto Empregado</returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorPisComCpf(Bi.Entidade.Empregado empregado)
        {
            DbDataReader dr = null;
            Bi.Entidade.Empregado emp = new Bi.Entidade.Empregado();
            // The LEFT JOIN keeps employees with no group link; for them numero and senha come
            // back as DBNull and map to 0 and "". There is no PersonId exclusion, so the caller's
            // own record can be returned.
            string sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,Cpf, personId FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.Pis=@Pis and Empregado.EmpregadorID=@EmpregadorID ";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaString("@Pis", empregado.Pis.ToString(), 20));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    dr = ExecuteDataReader(dbCmd);

                    if (dr.Read())
                    {
                        emp.EmpregadoId = dr.GetInt32(0);
                        emp.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        emp.Pis = FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        emp.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        emp.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        emp.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        emp.VerificaBiometria = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        // Unlike PIS in the same row, the CPF is returned as stored, with no
                        // formatting call.
                        emp.Cpf = dr[7] is DBNull ? "" : dr.GetString(7);
                        // EmpregadorId comes from the input, as the WHERE clause fixes it.
                        emp.EmpregadorId = empregado.EmpregadorId;
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            return emp;
        }

        /// <summary>
        /// Pesquisar um empregado no banco pelo CPF
        /// </summary>
        /// <param name="empregado">Entidade com o CPF do empregado</param>
        /// <returns>Objeto Empregado</returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorCpf(Bi.Entidade.Empregado empregado)
        {
            DbDataReader dr = null;
            Bi.Entidade.Empregado emp = new Bi.Entidade.Empregado();
            // Same shape as the PIS lookup but keyed on cpf: it finds only group-linked employees
            // of the employer whose person id differs from the caller's.
            string sql = @"SELECT E.empregadoId,E.nome,E.cpf,
                                    E.nomeExibicao,G.numero, G.senha,E.verificaBIO,E.PersonId 
                            FROM Empregado E 
                            INNER JOIN GrupoRepXusuario G On E.EmpregadoID = G.EmpregadoId
                            WHERE E.cpf=@cpf 
                            AND   E.EmpregadorID=@EmpregadorID and 
                                  E.Personid <> @PersonId ";
            try
            {
                using (var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The CPF is compared exactly as passed, so its punctuation must match the
                    // stored column text.
                    dbCmd.Parameters.Add(ValidaString("@cpf", empregado.Cpf.ToString(), 20));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    dbCmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));
                    dr = ExecuteDataReader(dbCmd);

                    if (dr.Read())
                    {
                        emp.EmpregadoId = dr.GetInt32(0);
                        emp.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        // The stored CPF, or "" for DBNull, goes through FormatarCpf.
                        emp.Cpf = FormatarCpf(dr[2] is DBNull ? "" : dr.GetString(2));
                        emp.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        emp.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        emp.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        emp.VerificaBiometria = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        emp.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        emp.EmpregadorId = empregado.EmpregadorId;
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // With no match, the fresh entity with its class defaults is returned.
            return emp;
        }

        /// <summary>
        /// Pesquisar um empregado no banco pelo cartao
        /// </summary>
        /// <param name="empregado">Entidade com o cartao do empregado</param>
        /// <returns>Objeto Empregado</returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorCartao(Bi.Entidade.Empregado empregado)
        {
            DbDataReader dr = null;
            Bi.Entidade.Empregado emp = new Bi.Entidade.Empregado();
            // A link matches when any one of its three card columns equals the parameter for it;
            // e.g. Cartao 100 matches a link whose numero is 100 even when its proximity and
            // barcode numbers differ. The PersonId filter leaves out the caller's own person.
            string sql = @"SELECT E.empregadoId,
                                     E.nome,E.Pis,
                                     E.nomeExibicao,
                                     G.numero, 
                                     G.senha,E.verificaBIO,E.PersonId 
                             FROM Empregado E INNER JOIN GrupoRepXusuario G
                                On E.EmpregadoID = G.EmpregadoId 
                             WHERE (G.numero = @cartao  
                                    OR G.numeroProx = @cartaoProx 
                                    OR G.numeroBarras = @cartaoBarras)
                                AND E.EmpregadorID=@EmpregadorID and 
                                E.Personid <> @PersonId ";
            try
            {
                using(var dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Here the cards are bound as decimals, whereas the group lookup above sends
                    // them as text.
                    dbCmd.Parameters.Add(ValidaDecimal("@cartao", empregado.Cartao));
                    dbCmd.Parameters.Add(ValidaDecimal("@cartaoProx", empregado.CartaoProx));
                    dbCmd.Parameters.Add(ValidaDecimal("@cartaoBarras", empregado.CartaoBarras));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    dbCmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));
                    dr = ExecuteDataReader(dbCmd);

                    if (dr.Read())
                    {
                        emp.EmpregadoId = dr.GetInt32(0);
                        emp.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        emp.Pis = FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        emp.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // Only numero is copied back, so Cartao holds the main card number even
                        // when the match came from the proximity or barcode number.
                        emp.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));                     
                        emp.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        emp.VerificaBiometria = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        emp.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        emp.EmpregadorId = empregado.EmpregadorId;
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // With no match or a swallowed error, the returned entity is the fresh one, not the
            // search parameter.
            return emp;
        }
    }
}

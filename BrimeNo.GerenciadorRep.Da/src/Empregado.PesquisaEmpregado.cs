/*
 * Reads employee data from the Empregado table in two forms: four methods return sorted lists of
 * PIS or CPF strings for a rep group, and the rest return one employee entity filled from the
 * first matching row. Each method gets a command from the provider held by the ConexaoDao
 * singleton, binds values through the Valida helpers of AcessoBanco, reads through
 * ExecuteDataReader and closes the reader in finally. Errors get a resource message under the
 * "mensagem" key in Exception.Data and go to the "Politica Da" exception policy, which decides
 * whether they propagate. When they do not, the method returns whatever it had built so far.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Returns the PIS of each employee of empregadorId who is in group grupoId, plus each
        /// employee of that employer who is in no group at all, as one list sorted by Pis. Example:
        /// employer 2 has A in group 5, B in group 7 and C in no group; grupoId 5 gives the PIS of
        /// A and C but not B.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRep(int grupoId, int empregadorId)
        {

            // Declared outside the try so that finally can close it whether reading finished,
            // failed or never started.
            DbDataReader drd = null;
            // Created before the query, so the method never returns null; after a swallowed error
            // the list comes back empty or partly filled.
            List<string> retorno = new List<string>();

            // Definindo o texto do comando a ser executado.
            string sql = "SELECT Pis FROM Empregado WHERE empregadoId in " +
                         "      (SELECT empregadoId " +
                         "      FROM GrupoRepXusuario " +
                         "      WHERE grupoRepId=@grupoRepId) and Empregado.empregadorId = @empregadorid " +
                         "  UNION ALL SELECT Pis FROM Empregado " +
                         " LEFT JOIN GrupoRepXusuario ON Empregado.empregadoId = GrupoRepXusuario.empregadoId " +
                         " WHERE EmpregadorId=@empregadorid AND GrupoRepXusuario.empregadoId IS NULL " +
                         " ORDER BY Pis";

            // In the SQL above, the first SELECT takes group members of this employer, and the
            // second uses LEFT JOIN with IS NULL to keep only employees that have no
            // GrupoRepXusuario row. UNION ALL keeps repeated Pis values, and the final ORDER BY
            // sorts the combined result, not just the second SELECT.
            try
            {
                // The command is disposed by using, but the reader is not part of that using and
                // is closed in finally instead.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // grupoId is used only by the first SELECT, while empregadorId is used by both
                    // halves of the union.
                    cmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    drd = ExecuteDataReader(cmd);
                    while (drd.Read())
                    {
                        // Each row adds exactly one entry, and a null Pis becomes "0" instead of
                        // being skipped, so the list length equals the row count.
                        retorno.Add(drd[0] is DBNull ? "0" : drd.GetString(0));
                    }
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                // This catch handles OleDbException and attaches the database-error resource,
                // while the catch below attaches the unexpected-error resource to any other
                // exception.
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                // HandleException runs the configured "Politica Da" policy and returns true when
                // the caller should rethrow. throw; then keeps the original stack trace, and a
                // false result lets control fall through to the return.
                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                // Also catches errors raised while the provider builds the command and cast errors
                // from GetString when a column does not hold text.
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                // drd stays null if building or executing the command failed, and this check keeps
                // finally from throwing a NullReferenceException that would hide the first error.
                if (drd != null)
                {
                    drd.Close();

                }
            }
            // Reached on success and after a swallowed error alike.
            return retorno;
        }

        /// <summary>
        /// Returns only members of grupoId, with no employer filter and without ungrouped
        /// employees, sorted by Pis. With the example above, grupoId 5 gives only A's PIS,
        /// whichever employer A belongs to.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRepSenior(int grupoId)
        {

            DbDataReader drd = null;
            List<string> retorno = new List<string>();

            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Pis
                                    FROM Empregado
                                        WHERE empregadoId in 
                                                        (SELECT empregadoId  FROM GrupoRepXusuario  WHERE grupoRepId=@grupoRepId) 
                                    ORDER BY Pis";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The SQL has no employer condition, so @grupoRepId is the only parameter.
                    cmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));

                    drd = ExecuteDataReader(cmd);
                    while (drd.Read())
                    {
                        // A null Pis becomes "0" here too, so each matching row yields one entry.
                        retorno.Add(drd[0] is DBNull ? "0" : drd.GetString(0));
                    }
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();

                }
            }
            return retorno;
        }

        /// <summary>
        /// Returns the CPFs of group members with no employer filter, sorted by Cpf. The SQL drops
        /// null CPFs and any CPF matching the zero pattern in NOT LIKE, and the loop then drops
        /// values that come out of Sonumeros empty or blank.
        /// </summary>
        public List<string> PesquisarLstCPFOrdenadaGrupoRepSenior(int grupoId)
        {
            DbDataReader drd = null;
            // A second instance of this data-access class, created only to call Sonumeros on each
            // value.
            Empregado empEnt = new Empregado();
            List<string> retorno = new List<string>();

            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Cpf
                              FROM Empregado
                             WHERE empregadoId in 
                                  (SELECT empregadoId 
                                  FROM GrupoRepXusuario 
                                  WHERE grupoRepId=@grupoRepId)  
                                     AND CPF IS NOT NULL                                    
                                    AND CPF NOT LIKE '%00000000000%'
                             ORDER BY Cpf";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));

                    drd = ExecuteDataReader(cmd);
                    while (drd.Read())
                    {
                        // Each CPF passes through Sonumeros before it is checked and stored.
                        string cpf = (drd[0] is DBNull ? "0" : empEnt.Sonumeros(drd.GetString(0)));
                        // Drops values that are empty or only whitespace, so a CPF that passed the
                        // SQL filters can still be left out and the list can be shorter than the
                        // row count.
                        if (cpf.Trim().Length > 0)
                        {
                            retorno.Add(cpf);
                        }
                    }
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Returns CPFs for group grupoId within employer empregadorId, plus CPFs of that
        /// employer's employees who are in no group, sorted by Cpf. Both halves of the UNION ALL
        /// repeat the same CPF filter: not null, not empty and not matching the zero pattern. Here
        /// that filtering happens in SQL, while the Senior variant also checks the length after
        /// Sonumeros.
        /// </summary>
        public List<string> PesquisarLstCPFOrdenadaGrupoRep(int grupoId, int empregadorId)
        {

            DbDataReader drd = null;
            Empregado empEnt = new Empregado();
            List<string> retorno = new List<string>();

            // Definindo o texto do comando a ser executado.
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
                             WHERE EmpregadorId=@empregadorid AND GrupoRepXusuario.empregadoId IS NULL AND
								(not CPF is null AND CPF <> '' and not CPF like '%00000000000%')
                             ORDER BY Cpf";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    drd = ExecuteDataReader(cmd);
                    while (drd.Read())
                    {
                        // No length check follows Sonumeros here, so a value that it reduces to an
                        // empty string is still added.
                        retorno.Add(drd[0] is DBNull ? "0" : empEnt.Sonumeros(drd.GetString(0)));
                    }
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {
                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Looks up one employee by PersonId and returns a new entity filled from the first row.
        /// When no row matches, the entity comes back as constructed, so callers can tell "not
        /// found" apart only by its field values. Only the eight selected columns are mapped, and
        /// EmpregadorId is not set.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorPersonId(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId FROM Empregado where Empregado.PersonID=@personid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // PersonId is passed as a string with size 23; a null PersonId makes ToString
                    // throw NullReferenceException, which the general catch handles.
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));

                    drd = ExecuteDataReader(cmd);
                    // This is if, not while: only the first matching row is read, and with no
                    // ORDER BY the database decides which row that is.
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        // Names are upper-cased with the current culture, and a null name becomes
                        // an empty string.
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        // A null Pis is passed to FormatarPis as an empty string.
                        retorno.Pis = FormatarPis(drd[2] is DBNull ? "" : drd.GetString(2));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        // numero is read as a decimal and converted to UInt64, and the (object)0
                        // cast gives both branches the type object. A fractional value is rounded
                        // to an integer, and a negative value makes Convert throw
                        // OverflowException, which the general catch handles.
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        // Convert.ToBoolean accepts the column's provider type, such as a bit or a
                        // number, where any nonzero number gives true; a null column gives false.
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        retorno.PersonId = drd[7] is DBNull ? "" : drd.GetString(7);

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            // After a swallowed error this is also the constructed entity, the same result as when
            // no row matched.
            return retorno;
        }

        /// <summary>
        /// Finds an employee of the same employer with the given Pis, never the record whose
        /// PersonId equals the argument's. A row with a null Personid is never returned either,
        /// because &lt;&gt; against NULL is not true in SQL.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorPis(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado)
        {
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId FROM Empregado where Empregado.Pis=@Pis and Empregado.EmpregadorID=@EmpregadorID and Empregado.Personid <> @PersonId ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Pis is compared with = as text, so a formatted PIS and an unformatted PIS do
                    // not match each other.
                    cmd.Parameters.Add(ValidaString("@Pis", empregado.Pis.ToString(), 20));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    cmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(drd[2] is DBNull ? "" : drd.GetString(2));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        retorno.PersonId = drd[7] is DBNull ? "" : drd.GetString(7);
                        // EmpregadorId is copied from the argument instead of being read, which
                        // holds because the WHERE clause fixes it to that value.
                        retorno.EmpregadorId = empregado.EmpregadorId;

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Uses the same Pis and employer match as PesquisarEmpregadoPorPis but excludes no
        /// PersonId, so the employee passed in can find its own record. This variant also returns
        /// Cpf.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorPisComCpf(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado)
        {
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,Cpf, personId FROM Empregado where Empregado.Pis=@Pis and Empregado.EmpregadorID=@EmpregadorID ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@Pis", empregado.Pis.ToString(), 20));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(drd[2] is DBNull ? "" : drd.GetString(2));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        // Cpf is stored as read, without formatting, and PersonId is not mapped on
                        // this path.
                        retorno.Cpf = drd[7] is DBNull ? "" : drd.GetString(7);
                        retorno.EmpregadorId = empregado.EmpregadorId;

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Searches all employers for an exact Cpf match or a Pis that contains conteudo anywhere,
        /// and returns the first row read. An empty conteudo makes the pattern "%%", which matches
        /// every row with a non-null Pis.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorCpfOurCPFSenior(string conteudo)
        {
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,Cpf, personId FROM Empregado where Empregado.Cpf=@Cpf OR Empregado.Pis like @Pis ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@Cpf", conteudo, 12));
                    // The wildcards go around conteudo, so a stored Pis with punctuation still
                    // matches a contiguous digit run inside it: "45678" matches "123.45678.90-1".
                    // A % or _ inside conteudo also acts as a wildcard.
                    cmd.Parameters.Add(ValidaString("@Pis", "%" + conteudo + "%", 24));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        // Pis skips FormatarPis here; dots and hyphens are removed instead, so
                        // "123.45678.90-1" becomes "12345678901".
                        retorno.Pis = (drd[2] is DBNull ? "" : drd.GetString(2).Replace(".", "").Replace("-",""));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        retorno.Cpf = drd[7] is DBNull ? "" : drd.GetString(7);
                        retorno.PersonId = drd[8] is DBNull ? "" : drd.GetString(8);

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same approach as PesquisarEmpregadoPorPis, with cpf in place of Pis: it finds an
        /// employee of the employer with this exact cpf and never the record with the argument's
        /// PersonId.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorCpf(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado)
        {
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,cpf, nomeExibicao,numero, senha,verificaBIO,PersonId FROM Empregado where Empregado.cpf=@cpf and Empregado.EmpregadorID=@EmpregadorID and Empregado.Personid <> @PersonId ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@cpf", empregado.Cpf.ToString(), 20));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    cmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        // Column 2 is cpf on this path and goes through FormatarCpf, while Pis is
                        // left as constructed.
                        retorno.Cpf = FormatarCpf(drd[2] is DBNull ? "" : drd.GetString(2));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        retorno.PersonId = drd[7] is DBNull ? "" : drd.GetString(7);
                        retorno.EmpregadorId = empregado.EmpregadorId;

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Metodo responsável por Localizar um empregado por qualquer um dos cartões.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorCartao(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado)
        {
            // Matches when either the proximity number or the barcode number equals the matching
            // card of the argument, within the employer and excluding the argument's own PersonId.
            // Example: CartaoProx 500 matches a record whose numeroProx is 500 even if its
            // numeroBarras differs. A zero card value also matches records that store zero in that
            // column.
            DbDataReader drd = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Definindo o texto do comando a ser executado.
            string sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId FROM Empregado where (Empregado.numeroProx = @cartaoProx or Empregado.numeroBarras = @cartaoBarras) and Empregado.EmpregadorID=@EmpregadorID and Empregado.Personid <> @PersonId ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaDecimal("@cartaoProx", empregado.CartaoProx));
                    cmd.Parameters.Add(ValidaDecimal("@cartaoBarras", empregado.CartaoBarras));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorID", empregado.EmpregadorId));
                    cmd.Parameters.Add(ValidaString("@PersonId", empregado.PersonId.ToString(), 23));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        retorno.EmpregadoId = drd.GetInt32(0);
                        retorno.Nome = drd[1] is DBNull ? "" : drd.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(drd[2] is DBNull ? "" : drd.GetString(2));
                        retorno.NomeExibicao = drd[3] is DBNull ? "" : drd.GetString(3).ToUpper();
                        // Cartao is filled from numero, not from numeroProx or numeroBarras, and
                        // the two card fields are not set on the result.
                        retorno.Cartao = Convert.ToUInt64(drd[4] is DBNull ? (object)0 : drd.GetDecimal(4));
                        retorno.Senha = drd[5] is DBNull ? "" : drd.GetString(5);
                        retorno.VerificaBiometria = drd[6] is DBNull ? false : Convert.ToBoolean(drd.GetValue(6));
                        retorno.PersonId = drd[7] is DBNull ? "" : drd.GetString(7);
                        retorno.EmpregadorId = empregado.EmpregadorId;

                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Fills the entity passed in and returns that same object, matching by PersonId, Pis or
        /// CPF within the employer. Any one of the three identifiers is enough; when several rows
        /// match, only the first row read is used. With no match the argument is returned
        /// untouched.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorPersonIdSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            DbDataReader drd = null;

            string sql = @"SELECT Empregado.empregadoID, senha, Numero, NumeroProx, NumeroBarras " +
                         "  FROM Empregado " +
                         " WHERE (Empregado.personId = @personid OR " +
                         "Empregado.Pis = @pis OR " +
                         "empregado.CPF = @cpf ) " +
                         "AND EmpregadorId = @empregadorid";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
            
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis.ToString(), 20));
                    // CPF is bound with size 14, Pis with 20 and PersonId with 23, and all three
                    // must be non-null or ToString throws.
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf.ToString(), 14));
                    // The employer is bound with ValidaObjeto here, while the other
                    // single-employee lookups use ValidaInteiro.
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    drd = ExecuteDataReader(cmd);
                    if (drd.Read())
                    {
                        empregadoEnt.EmpregadoId = drd.GetInt32(0);
                        // A null or empty senha is replaced with the fixed default in the code, so
                        // the entity never leaves with an empty password.
                        empregadoEnt.Senha = (drd[1] is DBNull ? "1234" : 
                                              (drd.GetString(1) == "" ? "1234":
                                              drd.GetString(1)));
                        // The three card columns are read with GetValue, so any numeric column
                        // type is accepted, and a null column gives 0. Convert.ToUInt64 throws
                        // OverflowException for a negative value and FormatException for
                        // non-numeric text; the general catch handles both.
                        empregadoEnt.Cartao = Convert.ToUInt64(drd[2] is DBNull ? 0 : drd.GetValue(2));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(drd[3] is DBNull ? 0 : drd.GetValue(3));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(drd[4] is DBNull ? 0 : drd.GetValue(4));
                    }//if read
                }//using
            }
            catch (System.Data.OleDb.OleDbException oleDB)
            {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                oleDB.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(oleDB, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (System.Exception exc)
            {
                String mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagem);

                bool rethrow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            finally
            {

                if (drd != null)
                {
                    drd.Close();
                }
            }
            // Returns the argument itself, so the caller's object already holds the changes even
            // if the return value is ignored.
            return empregadoEnt;
        }
    }
}

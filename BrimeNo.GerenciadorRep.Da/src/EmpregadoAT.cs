/*
 * Reads employee records from the Access database through OLE DB. Each method builds a
 * parameterised SELECT, runs it with ExecuteDataReader on a command from the shared ConexaoDao
 * provider, and copies each row into a new Empregado. The PIS lookup and the three per-employer
 * searches pass the PIS through FormatarPis. The two REP lists keep the PIS as stored and, unless
 * COLETA_ARQUIVO_AFD is set, run each row through ValidaParametrosEmpregadoRepPlus after pointing
 * the inherited listaEmpregadoAux field at the list being built. Errors go to TratarOleExcepTion
 * or TratarExceptionBase, and the reader is closed in finally, so whatever was gathered before a
 * handled error is returned.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using BrimeNo.GerenciadorRep.Da.Conexao;
    using BrimeNo.GerenciadorRep.Ferramentas;

    /// <summary>
    /// Access-backed employee reader. Every query maps the same columns into Empregado, and DBNull
    /// becomes an empty string, 0 or false.
    /// </summary>
    public class EmpregadoAT : Empregado
    {
        /// <summary>
        /// Returns the first matching record only. When several rows share the PIS under one
        /// employer, the lowest numero wins. With no match, a new Empregado with default values is
        /// returned rather than null, so callers must check EmpregadoId.
        /// </summary>
        public override Bi.Entidade.Empregado PesquisarEmpregadosPorPis(Bi.Entidade.Empregado empregadoLista)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
            // The select list fixes the reader indices used below, 0 to 10, so adding or removing
            // a column here means shifting every later index in the mapping.
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras "
                + "FROM Empregado "
                + " WHERE Empregado.pis = @pis"
                + " AND Empregado.EmpregadorId = @empregadorid"
                + " ORDER BY numero";

            try
            {
                // The command is disposed when this using block ends, while the reader it produced
                // stays in dr and is closed afterwards in finally.
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The PIS is compared exactly as passed, so its formatting must match the
                    // stored text.
                    comando.Parameters.Add(ValidaString("@pis", empregadoLista.Pis));
                    // Added after @pis because OleDb binds parameters by position in the order
                    // they appear in the SQL, not by name, so swapping these two lines would
                    // compare the PIS against the employer id.
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    dr = ExecuteDataReader(comando);

                    // An if rather than a loop: only the first row under the ORDER BY is copied,
                    // and any later rows are discarded when the reader closes.
                    if (dr.Read())
                    {
                        // The id is read without a DBNull check, so every matching row is expected
                        // to hold a value here. A null would throw InvalidCastException into the
                        // general catch.
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        // The PIS is formatted here. The RepPlus and inclusion lists keep the
                        // stored text unformatted, and validation receives that unformatted text.
                        empregado.Pis = this.FormatarPis((dr[2] is DBNull) ? "" : dr.GetString(2));
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        // GetDecimal requires a numeric column. Convert.ToUInt64 rounds a fraction
                        // to the nearest integer, so 12.6 becomes 13. A negative value throws
                        // OverflowException, which the general catch handles.
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        // Convert.ToBoolean on GetValue works for both bit and numeric columns,
                        // where 0 gives false and any other number gives true.
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        // GetString requires a text column. A numeric PersonId column would throw
                        // InvalidCastException instead of being converted.
                        empregado.PersonId = (dr[7] is DBNull) ? "" : dr.GetString(7);
                        // Converted the same way as Cartao, so a null column and a stored 0 both
                        // reach the caller as 0.
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetDecimal(10));
                    }
                }
            }
            catch (OleDbException ex)
            {
                // If this handler returns instead of rethrowing, control falls through to the
                // return below with whatever fields were set before the failure.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                // The reader is null if the command failed before executing. It is closed here on
                // every path, including after a handled exception.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // Returned even after a handled error. With no row read, EmpregadoId keeps its default
            // value.
            return empregado;
        }

        /// <summary>
        /// Loads every employee of one employer, ordered by numero, with the PIS unformatted and no
        /// PersonId. Each row is checked against the clock's field limits before it is added.
        /// </summary>
        public override List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorRepPlus(int empregadorId)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            List<Bi.Entidade.Empregado> resultado = new List<Bi.Entidade.Empregado>();
            // Declared outside the loop and reassigned on each validated row. It is read only
            // right after its own assignment.
            string mensagemErro = "";

            // PersonId is not selected, so Teclado, numeroProx and numeroBarras sit at indices 7,
            // 8 and 9 here, one lower than in the queries that include PersonId.
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras "
                + "FROM Empregado "
                + "WHERE Empregado.empregadorId = @empregadorid ORDER BY numero";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(comando);
                    while (dr.Read()) 
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        empregado.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64((dr[7] is DBNull) ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));

                        // Set before validating, so during the check this list holds only the
                        // records already accepted and never the current one.
                        this.listaEmpregadoAux = resultado;

                        // Field limits are checked only when records are not being collected from
                        // files.
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // The numeric fields are passed as decimal text, so a null column read
                            // as 0 is validated as "0" rather than as an empty value.
                            mensagemErro = ValidaParametrosEmpregadoRepPlus(
                                        empregado.Nome,
                                        empregado.Pis,
                                        empregado.CartaoBarras.ToString(),
                                        empregado.CartaoProx.ToString(),
                                        empregado.Teclado.ToString(),
                                        empregado.NomeExibicao,
                                        false,
                                        empregado.Senha,
                                        empregado.VerificaBiometria);

                            // The first record that fails validation stops the whole read. The
                            // exception is caught below and passed to TratarExceptionBase. If that
                            // handler returns, the records read before the failing one are
                            // returned.
                            if (mensagemErro != "")
                                throw new Exception(mensagemErro);
                        }

                        // Reached only when validation passed or was skipped, so on a failure the
                        // list holds exactly the rows before the offending one.
                        resultado.Add(empregado);
                    }
                }
            }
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

            // After a handled error, this may be a partial list in numero order, or an empty one
            // if the query itself failed.
            return resultado;
        }

        /// <summary>
        /// Lists this employer's employees that have insert or change entries in LogEmpregados for
        /// the given REP, with the name taken from the log and the PIS unformatted.
        /// </summary>
        public override List<Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregador(int RepId, int empregadorId)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            List<Bi.Entidade.Empregado> resultado = new List<Bi.Entidade.Empregado>();

            // Returns employees with pending inserts ('I') or changes ('A') for this clock. The
            // name comes from LogEmpregados, not Empregado. An employee with several matching log
            // rows appears once per row.
            sql = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,Empregado.numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras "
                    + "FROM (Empregado  "
                    + "INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)  "
                    + "INNER JOIN REP ON LogEmpregados.RepId = REP.RepId  "
                    + "WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid "
                    + "AND (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A') ORDER BY Empregado.Pis";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // @RepId is added first to match its earlier position in the SQL, since OleDb
                    // binds these parameters by order rather than by name.
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        empregado.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64((dr[7] is DBNull) ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));

                        // Points the field at the same list object that is returned. After the
                        // method ends, the field and the caller's list are one instance, and
                        // changes through either show in both.
                        this.listaEmpregadoAux = resultado;

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // As in the base method, a failed validation is only logged, so
                            // records that fail the clock's limits are still added to the result.
                            string mensagemErro = ValidaParametrosEmpregadoRepPlus(
                                       empregado.Nome,
                                       empregado.Pis,
                                       empregado.CartaoBarras.ToString(),
                                       empregado.CartaoProx.ToString(),
                                       empregado.Teclado.ToString(),
                                       empregado.NomeExibicao,
                                       false,
                                       empregado.Senha,
                                       empregado.VerificaBiometria);
                            // Only a non-empty message is written, and the row is still added to
                            // the result just after.
                            if (mensagemErro != "") { CreateLogFile(mensagemErro); }
                        }

                        resultado.Add(empregado);
                    }
                }
            }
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

            // Rows come in stored-PIS order, and an employee appears more than once when several
            // log rows match.
            return resultado;
        }

        /// <summary>
        /// Same per-employer listing as PesquisarEmpregadosPorEmpregador but ordered by PIS, with
        /// the PIS formatted for display.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorOrdenadoPis(int idEmpregador)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            // Filled row by row and returned empty when nothing matches or the query fails before
            // reading.
            SortableBindingList<Bi.Entidade.Empregado> resultado = new SortableBindingList<Bi.Entidade.Empregado>();

            // Ordered by the stored PIS text, before FormatarPis runs, so the order follows the
            // stored form rather than the displayed one.
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,teclado,numeroProx,numeroBarras FROM Empregado where Empregado.empregadorId=@empregadorid order by Pis";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        // Formatting happens after the database sort, so the list keeps the
                        // stored-text order even if formatting would compare differently.
                        empregado.Pis = this.FormatarPis((dr[2] is DBNull) ? "" : dr.GetString(2));
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.PersonId = (dr[7] is DBNull) ? "" : dr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetDecimal(10));
                        // EmpregadorId is not selected, so it is taken from the argument.
                        empregado.EmpregadorId = idEmpregador;

                        resultado.Add(empregado);
                    }
                }
            }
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

            return resultado;
        }

        /// <summary>
        /// Lists employees reached through this employer's device groups instead of through the
        /// employee's own employer column.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorSenior(int idEmpregador)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.Empregado> resultado = new SortableBindingList<Bi.Entidade.Empregado>();

            // Selects employees that belong to any device group of this employer. It does not
            // filter on Empregado.EmpregadorId, has no ORDER BY, and lists each employee once even
            // if they are in several groups.
            sql = "SELECT  Empregado.empregadoId,nome,Pis, "
                + "        nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras  "
                + "FROM Empregado "
                + "WHERE Empregado.empregadoId In "
                + "                                               (SELECT EmpregadoId "
                + "                        FROM GrupoRepxUsuario "
                + "                       WHERE GrupoRepId in "
                + "                       (SELECT GrupoRepId "
                + "                                FROM grupoREp "
                + "                                WHERE EmpregadorID = @empregadorid)) ";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The one parameter is used only in the innermost subquery, which selects the
                    // employer's groups.
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        // Formatted like the other per-employer searches, unlike the REP lists,
                        // which keep the stored text.
                        empregado.Pis = this.FormatarPis((dr[2] is DBNull) ? "" : dr.GetString(2));
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetDecimal(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.PersonId = (dr[7] is DBNull) ? "" : dr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetDecimal(10));
                        // Stamped with the requested employer even when the record's own employer
                        // column differs.
                        empregado.EmpregadorId = idEmpregador;

                        resultado.Add(empregado);
                    }
                }
            }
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

            return resultado;
        }


        /// <summary>
        /// Lists all employees whose employer column matches, with the PIS formatted and no ORDER
        /// BY, so row order is whatever the provider returns.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregador(int idEmpregador)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.Empregado> resultado = new SortableBindingList<Bi.Entidade.Empregado>();

            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras FROM Empregado where Empregado.empregadorId=@empregadorid";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = dr.GetInt32(0);
                        empregado.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1);
                        empregado.Pis = this.FormatarPis((dr[2] is DBNull) ? "" : dr.GetString(2));
                        empregado.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3);
                        // GetValue lets Convert.ToUInt64 accept any numeric column type, or
                        // numeric text, instead of requiring a decimal.
                        empregado.Cartao = Convert.ToUInt64((dr[4] is DBNull) ? 0 : dr.GetValue(4));
                        empregado.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = (dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6));
                        empregado.PersonId = (dr[7] is DBNull) ? "" : dr.GetString(7);
                        // With GetValue, a text column holding non-numeric characters makes
                        // Convert.ToUInt64 throw FormatException. The general catch then ends the
                        // read at that row and returns the rows already collected.
                        empregado.Teclado = Convert.ToUInt64((dr[8] is DBNull) ? 0 : dr.GetValue(8));
                        empregado.CartaoProx = Convert.ToUInt64((dr[9] is DBNull) ? 0 : dr.GetValue(9));
                        empregado.CartaoBarras = Convert.ToUInt64((dr[10] is DBNull) ? 0 : dr.GetValue(10));
                        // Here the assigned value always equals the stored employer column,
                        // because the WHERE filters on that column.
                        empregado.EmpregadorId = idEmpregador;

                        resultado.Add(empregado);
                    }
                }
            }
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

            // The returned list is the only copy. Unlike the REP lists, this method does not touch
            // listaEmpregadoAux.
            return resultado;
        }
    }
}

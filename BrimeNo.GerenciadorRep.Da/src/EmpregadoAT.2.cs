/*
 * Reads employee rows from the database and maps them into Bi.Entidade.Empregado objects for one
 * employer. It looks up a single employee by PIS, lists by employer in three orderings or filters,
 * and lists employees with insert or update log entries for one REP. Every method follows the same
 * path: build the SQL text, get a command from the ConexaoDao singleton's Provedor, add
 * parameters, open a reader with ExecuteDataReader, and map columns by ordinal. OleDbException and
 * other exceptions go to TratarOleExcepTion or TratarExceptionBase, and a finally block closes the
 * reader. Two of the list methods also validate each row unless the registry flag
 * COLETA_ARQUIVO_AFD is set.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Overrides the employee queries of the base Empregado DAO. The row mapping is repeated in
    /// each method, so a column added to one SELECT must be added to the matching ordinal reads in
    /// that method, and every ordinal after it must shift.
    /// </summary>
    public class EmpregadoAT: Empregado
    {
        /// <summary>
        /// Returns the first employee whose PIS and EmpregadorId match the fields of
        /// empregadoLista; only those two fields of the argument are read. With no match, or if an
        /// error is handled without rethrowing, the caller gets the fresh Empregado created below,
        /// with none of its fields set by this method. The stored PIS is passed through FormatarPis
        /// before it is returned.
        /// </summary>
        public override Bi.Entidade.Empregado PesquisarEmpregadosPorPis(Bi.Entidade.Empregado empregadoLista)
        {
            string strSql = "";
            DbDataReader rdrConsulta = null;
            Bi.Entidade.Empregado empregadoLocalizado = new Bi.Entidade.Empregado();

            // The correlated subquery yields one password per employee: if the employee sits in
            // several rows of GrupoRepXusuario, MAX picks the greatest value, and with no rows the
            // column is NULL and Senha becomes "". The SELECT has 11 columns, so PersonId is
            // ordinal 7 and the card numbers are 8 to 10.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras FROM Empregado  WHERE Empregado.pis = @pis AND Empregado.EmpregadorId = @empregadorid ORDER BY numero";
            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Parameters are added in the order their placeholders appear in the SQL,
                    // which matters for positional providers such as OLE DB, where names are not
                    // matched.
                    cmdConsulta.Parameters.Add(ValidaString("@pis", empregadoLista.Pis));
                    cmdConsulta.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    rdrConsulta = this.ExecuteDataReader(cmdConsulta);
                    // Only one row is read. ORDER BY numero makes the row with the lowest numero
                    // win when the same PIS appears more than once for the employer.
                    if (rdrConsulta.Read())
                    {
                        empregadoLocalizado.EmpregadoId = rdrConsulta.GetInt32(0);
                        empregadoLocalizado.Nome = rdrConsulta[1] is DBNull ? "" : rdrConsulta.GetString(1);
                        empregadoLocalizado.Pis = this.FormatarPis(rdrConsulta[2] is DBNull ? "" : rdrConsulta.GetString(2));
                        empregadoLocalizado.NomeExibicao = rdrConsulta[3] is DBNull ? "" : rdrConsulta.GetString(3);
                        // The ternary has type decimal, so Convert.ToUInt64(decimal) is used: a
                        // NULL becomes 0, a fraction is rounded to the nearest integer, and a
                        // negative value throws OverflowException, which reaches the general
                        // catch.
                        empregadoLocalizado.Cartao = Convert.ToUInt64(rdrConsulta[4] is DBNull ? 0 : rdrConsulta.GetDecimal(4));
                        empregadoLocalizado.Senha = rdrConsulta[5] is DBNull ? "" : rdrConsulta.GetString(5);
                        // Convert.ToBoolean accepts a bool or a numeric value (any non-zero number
                        // gives true), so the column can be stored either way; NULL means no
                        // biometric check.
                        empregadoLocalizado.VerificaBiometria = rdrConsulta[6] is DBNull ? false : Convert.ToBoolean(rdrConsulta.GetValue(6));
                        empregadoLocalizado.PersonId = rdrConsulta[7] is DBNull ? "" : rdrConsulta.GetString(7);
                        empregadoLocalizado.Teclado = Convert.ToUInt64(rdrConsulta[8] is DBNull ? 0 : rdrConsulta.GetDecimal(8));
                        empregadoLocalizado.CartaoProx = Convert.ToUInt64(rdrConsulta[9] is DBNull ? 0 : rdrConsulta.GetDecimal(9));
                        empregadoLocalizado.CartaoBarras = Convert.ToUInt64(rdrConsulta[10] is DBNull ? 0 : rdrConsulta.GetDecimal(10));
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                // The reader is closed on every path, including when a column cast or conversion
                // throws partway through mapping.
                if (rdrConsulta != null)
                {
                    rdrConsulta.Close();
                }
            }
            return empregadoLocalizado;
        }//fim PesquisarEmpregadosPorPis

        /// <summary>
        /// Lists all employees of one employer, ordered by numero, without PersonId and with the
        /// PIS left unformatted. Unless COLETA_ARQUIVO_AFD is set, each row must pass
        /// ValidaParametrosEmpregadoRepPlus. A failing row throws, which stops the loop, so if
        /// TratarExceptionBase returns normally the caller gets only the rows added before it.
        /// </summary>
        public override List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorRepPlus(int empregadorId)
        {
            string strSql = "";
            DbDataReader rdr = null;
            List<Bi.Entidade.Empregado> lstEmpregado = new List<Bi.Entidade.Empregado>();

            string mensagemErro = "";

            // This SELECT has 10 columns with no PersonId, so Teclado is ordinal 7 and the card
            // numbers are 8 and 9, unlike the single-employee query.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha, verificaBIO,Teclado,numeroProx,numeroBarras FROM Empregado WHERE Empregado.empregadorId = @empregadorid ORDER BY numero";

            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmdConsulta.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    rdr = this.ExecuteDataReader(cmdConsulta);
                    while (rdr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1);
                        empregado.Pis = rdr[2] is DBNull ? "" : rdr.GetString(2);
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(rdr[7] is DBNull ? 0 : rdr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));


                        // The shared field listaEmpregadoAux is pointed at the list being built
                        // before the validation call. At that moment it holds only the rows
                        // already accepted, not the current one, which is added after validation
                        // passes.
                        listaEmpregadoAux = lstEmpregado;
                        // When the registry flag COLETA_ARQUIVO_AFD is true, rows are added with
                        // no validation at all.
                        if (!BrimeNo.GerenciadorRep.Bi.Entidade.RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // The numeric card fields are passed as text, so a NULL column that
                            // became 0 reaches the validator as "0". The raw, unformatted PIS is
                            // passed.
                            mensagemErro = ValidaParametrosEmpregadoRepPlus(empregado.Nome, empregado.Pis, empregado.CartaoBarras.ToString(), empregado.CartaoProx.ToString(), empregado.Teclado.ToString(), empregado.NomeExibicao, false, empregado.Senha, empregado.VerificaBiometria);
                            if (mensagemErro != "")
                            {
                                // The thrown message is caught by the catch (Exception) below and
                                // handed to TratarExceptionBase, so validation failures and
                                // database errors leave this method the same way.
                                throw new Exception(mensagemErro);
                            }
                        }

                        lstEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
            return lstEmpregado;
        }//fim RecuperarEmpregadosDB

        /// <summary>
        /// Lists employees of one employer that have log entries of type 'I' or 'A' for the given
        /// REP, ordered by PIS. It uses the same column layout and validation call as the RepPlus
        /// list, but a failed validation is written with CreateLogFile and the row is still added.
        /// </summary>
        public override List<Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregador(int RepId, int empregadorId)
        {
            string strSql = "";
            DbDataReader rdr = null;
            List<Bi.Entidade.Empregado> lstEmpregado = new List<Bi.Entidade.Empregado>();

            // The name comes from LogEmpregados rather than Empregado. Because of the inner join,
            // an employee with several matching log rows for this REP appears once per row, and
            // one with no 'I' or 'A' entry does not appear at all.
            strSql = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,Empregado.numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha, verificaBIO,Teclado,numeroProx,numeroBarras FROM (Empregado  INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)  INNER JOIN REP ON LogEmpregados.RepId = REP.RepId  WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A') ORDER BY Empregado.Pis";
            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // RepId is added before empregadorid because @RepId comes first in the WHERE
                    // clause.
                    cmdConsulta.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmdConsulta.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    rdr = this.ExecuteDataReader(cmdConsulta);
                    while (rdr.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1);
                        empregado.Pis = rdr[2] is DBNull ? "" : rdr.GetString(2);
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(rdr[7] is DBNull ? 0 : rdr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));

                        // As in the RepPlus list, listaEmpregadoAux holds only the rows added
                        // before the current one while it is being validated.
                        listaEmpregadoAux = lstEmpregado;
                        if (!BrimeNo.GerenciadorRep.Bi.Entidade.RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            string mensagemErro = ValidaParametrosEmpregadoRepPlus(empregado.Nome, empregado.Pis, empregado.CartaoBarras.ToString(), empregado.CartaoProx.ToString(), empregado.Teclado.ToString(), empregado.NomeExibicao, false, empregado.Senha, empregado.VerificaBiometria);
                            // As in the base method, a failed validation is only logged.
                            if (mensagemErro != "") { CreateLogFile(mensagemErro); }
                        }

                        lstEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
            return lstEmpregado;
        }//fim RecuperarEmpregadosDB

        /// <summary>
        /// Lists all employees of one employer ordered by PIS and sets EmpregadorId on each from
        /// the argument. Unlike the RepPlus list, it reads PersonId, formats the PIS and does no
        /// validation.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorOrdenadoPis(int idEmpregador)
        {
            string strSql = "";
            DbDataReader rdrConsulta = null;
            SortableBindingList<Bi.Entidade.Empregado> empregadorLocalizado = new SortableBindingList<Bi.Entidade.Empregado>();

            // The ORDER BY sorts on the stored PIS text, before FormatarPis runs, so the order
            // follows the raw database values.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId,teclado,numeroProx,numeroBarras FROM Empregado where Empregado.empregadorId=@empregadorid order by Pis";

            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmdConsulta.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    rdrConsulta = this.ExecuteDataReader(cmdConsulta);
                    while (rdrConsulta.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdrConsulta.GetInt32(0);
                        empregado.Nome = rdrConsulta[1] is DBNull ? "" : rdrConsulta.GetString(1);
                        empregado.Pis = this.FormatarPis(rdrConsulta[2] is DBNull ? "" : rdrConsulta.GetString(2));
                        empregado.NomeExibicao = rdrConsulta[3] is DBNull ? "" : rdrConsulta.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(rdrConsulta[4] is DBNull ? 0 : rdrConsulta.GetDecimal(4)); ;
                        empregado.Senha = rdrConsulta[5] is DBNull ? "" : rdrConsulta.GetString(5);
                        empregado.VerificaBiometria = rdrConsulta[6] is DBNull ? false : Convert.ToBoolean(rdrConsulta.GetValue(6));
                        empregado.PersonId = rdrConsulta[7] is DBNull ? "" : rdrConsulta.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdrConsulta[8] is DBNull ? 0 : rdrConsulta.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdrConsulta[9] is DBNull ? 0 : rdrConsulta.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdrConsulta[10] is DBNull ? 0 : rdrConsulta.GetDecimal(10));
                        // The query does not return the employer id, so it is copied from the
                        // argument; this is valid because the WHERE clause matches only that
                        // employer.
                        empregado.EmpregadorId = idEmpregador;
                        empregadorLocalizado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (rdrConsulta != null)
                {
                    rdrConsulta.Close();
                }
            }
            return empregadorLocalizado;
        }//fim PesquisarEmpregadosPorEmpregadorOrdenadoPis

        /// <summary>
        /// Lists the employees who belong to any REP group of the given employer, with the same
        /// 11-column mapping as the PIS-ordered list.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorSenior(int idEmpregador)
        {
            string strSql = "";
            DbDataReader rdrConsulta = null;
            SortableBindingList<Bi.Entidade.Empregado> empregadorLocalizado = new SortableBindingList<Bi.Entidade.Empregado>();

            // Membership goes through two IN subqueries, from grupoREp to GrupoRepxUsuario, and
            // ignores Empregado.empregadorId. Because IN is used instead of a join, an employee in
            // several of the employer's groups still comes back once. There is no ORDER BY, so the
            // row order is whatever the database returns.
            strSql = @"SELECT  Empregado.empregadoId,nome,Pis,         nomeExibicao,numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras  FROM Empregado WHERE Empregado.empregadoId In                                               (SELECT EmpregadoId                        FROM GrupoRepxUsuario                       WHERE GrupoRepId in                       (SELECT GrupoRepId                                FROM grupoREp                                WHERE EmpregadorID = @empregadorid)) ";

            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmdConsulta.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    rdrConsulta = this.ExecuteDataReader(cmdConsulta);
                    while (rdrConsulta.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdrConsulta.GetInt32(0);
                        empregado.Nome = rdrConsulta[1] is DBNull ? "" : rdrConsulta.GetString(1);
                        empregado.Pis = this.FormatarPis(rdrConsulta[2] is DBNull ? "" : rdrConsulta.GetString(2));
                        empregado.NomeExibicao = rdrConsulta[3] is DBNull ? "" : rdrConsulta.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(rdrConsulta[4] is DBNull ? 0 : rdrConsulta.GetDecimal(4));
                        empregado.Senha = rdrConsulta[5] is DBNull ? "" : rdrConsulta.GetString(5);
                        empregado.VerificaBiometria = rdrConsulta[6] is DBNull ? false : Convert.ToBoolean(rdrConsulta.GetValue(6));
                        empregado.PersonId = rdrConsulta[7] is DBNull ? "" : rdrConsulta.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdrConsulta[8] is DBNull ? 0 : rdrConsulta.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdrConsulta[9] is DBNull ? 0 : rdrConsulta.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdrConsulta[10] is DBNull ? 0 : rdrConsulta.GetDecimal(10));
                        // EmpregadorId is taken from the argument even though the filter is group
                        // membership, so an employee stored under another employer but placed in
                        // one of this employer's groups is labelled with this employer.
                        empregado.EmpregadorId = idEmpregador;
                        empregadorLocalizado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (rdrConsulta != null)
                {
                    rdrConsulta.Close();
                }
            }
            return empregadorLocalizado;
        }

        /// <summary>
        /// Lists all employees of one employer in no set order, with the same mapping as the
        /// PIS-ordered list, except that the numeric columns are read with GetValue.
        /// </summary>
        public override SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregador(int idEmpregador)
        {
            string strSql = "";
            DbDataReader rdrConsulta = null;
            SortableBindingList<Bi.Entidade.Empregado> empregadorLocalizado = new SortableBindingList<Bi.Entidade.Empregado>();

            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras FROM Empregado where Empregado.empregadorId=@empregadorid";

            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmdConsulta.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    rdrConsulta = this.ExecuteDataReader(cmdConsulta);
                    while (rdrConsulta.Read())
                    {
                        Bi.Entidade.Empregado empregado = new Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdrConsulta.GetInt32(0);
                        empregado.Nome = rdrConsulta[1] is DBNull ? "" : rdrConsulta.GetString(1);
                        empregado.Pis = this.FormatarPis(rdrConsulta[2] is DBNull ? "" : rdrConsulta.GetString(2));
                        empregado.NomeExibicao = rdrConsulta[3] is DBNull ? "" : rdrConsulta.GetString(3);
                        // With GetValue the ternary is typed object, so Convert.ToUInt64(object)
                        // converts any numeric column type, or a numeric string, rather than
                        // needing a decimal column. NULL still gives 0, and a negative value
                        // throws OverflowException.
                        empregado.Cartao = Convert.ToUInt64(rdrConsulta[4] is DBNull ? 0 : rdrConsulta.GetValue(4));
                        empregado.Senha = rdrConsulta[5] is DBNull ? "" : rdrConsulta.GetString(5);
                        empregado.VerificaBiometria = rdrConsulta[6] is DBNull ? false : Convert.ToBoolean(rdrConsulta.GetValue(6));
                        empregado.PersonId = rdrConsulta[7] is DBNull ? "" : rdrConsulta.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdrConsulta[8] is DBNull ? 0 : rdrConsulta.GetValue(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdrConsulta[9] is DBNull ? 0 : rdrConsulta.GetValue(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdrConsulta[10] is DBNull ? 0 : rdrConsulta.GetValue(10));
                        // The employer id is copied from the argument, which matches every row
                        // because the WHERE clause filters on it.
                        empregado.EmpregadorId = idEmpregador;
                        empregadorLocalizado.Add(empregado);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (rdrConsulta != null)
                {
                    rdrConsulta.Close();
                }
            }
            return empregadorLocalizado;
        }//fim PesquisarEmpregadosPorEmpregador
    }//fim EmpregadoAT
}//fim Namespace

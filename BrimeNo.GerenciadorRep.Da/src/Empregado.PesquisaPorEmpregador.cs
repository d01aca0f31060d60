/*
 * Reads employee rows from the Empregado table and deletes an employee's rows from three related
 * tables, as one part of a partial data-access class built on AcessoBanco. Each query method uses
 * the same steps. It gets a command from the ConexaoDao singleton's provider and adds parameters
 * through ValidaObjeto or ValidaDecimal. It runs the command through the base ExecuteDataReader or
 * ExecuteNonQuery, then maps each row by column position into a Bi.Entidade.Empregado, replacing
 * DBNull with "", 0 or false. Errors are tagged with a localized "mensagem" entry and passed to
 * the Enterprise Library policy "Politica Da". That policy decides whether to rethrow; if it does
 * not, the method returns whatever it had gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.Framework.Core;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Returns up to 10000 employees of one employer, ordered by PIS in the database before any
        /// formatting; the list type can also be re-sorted later by a bound UI.
        /// </summary>
        public virtual SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorOrdenadoPis(Int32 idEmpregador)
        {
            // Declared outside the try so the finally block can close it even if reading stops
            // partway; it stays null if the command fails before executing.
            DbDataReader rdr = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> empregados = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            // The SELECT column order is the contract for the positional reads below: index 0 is
            // empregadoId and index 12 is Cpf. Adding or reordering a column here means shifting
            // every rdr index in the loop.
            string strSql = "SELECT  TOP 10000  Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,teclado,numeroProx,numeroBarras, duplaVerificacao, Cpf FROM Empregado where Empregado.empregadorId=@empregadorid order by Pis";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The employer id is bound as a parameter rather than concatenated into the
                    // SQL; it is the only parameter in this query.
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    // The reader is opened inside the using block for the command but is closed
                    // only in finally, so it outlives the command's scope when an exception
                    // occurs.
                    rdr = base.ExecuteDataReader(cmd);
                    while (rdr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        // A NULL name becomes an empty string, and a present name is uppercased,
                        // so "Ana" is returned as "ANA"; the list never holds a null Nome.
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        // FormatarPis receives "" when the column is NULL, so it must handle an
                        // empty input as well as a stored PIS string.
                        empregado.Pis = FormatarPis(rdr[2] is DBNull ? "" : rdr.GetString(2));
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3).ToUpper();
                        // Both branches of the conditional are converted to decimal, so a NULL
                        // card number becomes 0m and then 0. Convert.ToUInt64 rounds half to even
                        // before converting: 12.5m gives 12 and 13.5m gives 14. A negative stored
                        // value throws OverflowException, which is caught by the general handler
                        // below.
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        // GetValue is used instead of GetBoolean so that a bit, integer or text
                        // column can all be converted; Convert.ToBoolean turns a nonzero number
                        // into true, and NULL is read as false.
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        empregado.Teclado  = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        empregado.DuplaVerificacao = rdr[11] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(11));

                        // CPF is passed through somentenumeros on the entity, so any stored
                        // punctuation is stripped before it reaches the caller; NULL becomes ""
                        // without calling it.
                        empregado.Cpf = rdr[12] is DBNull ? "" : empregado.somentenumeros(rdr.GetString(12));
                        
                        // The employer id is copied from the argument, not read from the row,
                        // because the query already filters on it.
                        empregado.EmpregadorId = idEmpregador;
                        empregados.Add(empregado);
                    }
                } //Fim Using Connection
            } //Fim Try
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                // HandleException applies the configured "Politica Da" handlers and returns
                // whether the caller should see the exception; the "mensagem" entry added just
                // before is available to those handlers through ex.Data.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    // A bare throw keeps the original stack trace. When the policy does not ask
                    // for a rethrow, control falls through to the return and the caller gets a
                    // partly filled or empty list instead of an error.
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // The null check covers failures raised before ExecuteDataReader assigned the
                // reader, such as an error while building the command or adding its parameter.
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }
            // An employer with no employees, or an error the policy swallows, both yield an empty
            // list rather than null.
            return (empregados);

        }

        /// <summary>
        /// Same query and mapping as the PIS-ordered search, differing only in ORDER BY Cpf.
        /// Ordering is by the raw stored CPF, so stored punctuation affects the order even though
        /// the returned Cpf values are digits only.
        /// </summary>
        public virtual SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorOrdenadoCpf(Int32 idEmpregador)
        {
            DbDataReader rdr = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> empregados = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string strSql = "SELECT  TOP 10000  Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,teclado,numeroProx,numeroBarras, duplaVerificacao, Cpf FROM Empregado where Empregado.empregadorId=@empregadorid order by Cpf";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    rdr = base.ExecuteDataReader(cmd);
                    while (rdr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        empregado.Pis = FormatarPis(rdr[2] is DBNull ? "" : rdr.GetString(2));
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3).ToUpper();
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        empregado.DuplaVerificacao = rdr[11] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(11));

                        empregado.Cpf = rdr[12] is DBNull ? "" : empregado.somentenumeros(rdr.GetString(12));

                        empregado.EmpregadorId = idEmpregador;
                        empregados.Add(empregado);
                    }
                } //Fim Using Connection
            } //Fim Try
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }
            return (empregados);

        }


        /// <summary>
        /// Builds a search whose WHERE clause grows with each non-empty filter, and every filter is
        /// a substring match. For example, nome "SILVA" with cartao "12" and the other filters
        /// empty returns rows whose name contains SILVA and whose number, proximity number or
        /// barcode number contains 12. Unlike the two sorted searches, it has no TOP limit and no
        /// ORDER BY.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorComFiltro(int idEmpregador, string nome, string cartao, string pis, string cpf)
        {
            string strSql = "";
            DbDataReader rdr = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> empregados = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();

            StringBuilder str = new StringBuilder();
            // The filter clauses are added in the order nome, cartao, pis, cpf, and the parameters
            // are added below in the same order. That matters if the provider binds parameters by
            // position. A null argument is not equal to string.Empty, so it also adds its clause.
            if (nome != string.Empty)
            {
                str.Append(" AND Empregado.Nome like @nome ");
            }
            if (cartao != string.Empty)
            {
                // The three card columns are combined with OR inside parentheses so that a match
                // on any one column still satisfies the other AND filters. Each column gets its
                // own parameter name even though all three carry the same value.
                str.Append(" AND (Empregado.Numero like @cartaoNumero OR Empregado.NumeroProx like @cartaoProx OR Empregado.NumeroBarras like @cartaoBarras)");
            }
            if (pis != string.Empty)
            {
                str.Append(" AND Empregado.Pis like @pis ");
            }
            if (cpf != string.Empty)
            {
                str.Append(" AND Empregado.cpf like @cpf ");
            }

            // The employer filter always comes first, and the optional clauses each start with "
            // AND ", so plain concatenation gives valid SQL whether zero or all four filters are
            // present.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras, duplaVerificacao, cpf FROM Empregado where Empregado.empregadorId=@empregadorid" + str.ToString();

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // @empregadorid must be added first to match its position in the SQL text,
                    // ahead of the optional filter parameters.
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    if (nome != string.Empty)
                    {
                        // The value is wrapped in % on both sides for a LIKE substring match. If
                        // nome is null, the concatenation gives "%%", which matches any non-NULL
                        // name.
                        cmd.Parameters.Add(ValidaObjeto("@nome", "%" + nome + "%"));
                    }
                    if (cartao != string.Empty)
                    {
                        // The numeric card columns are compared with LIKE, so the database
                        // converts them to text. "12" therefore matches 120, 312 and 1200.
                        cmd.Parameters.Add(ValidaObjeto("@cartaoNumero", "%" + cartao + "%"));
                        cmd.Parameters.Add(ValidaObjeto("@cartaoProx", "%" + cartao + "%"));
                        cmd.Parameters.Add(ValidaObjeto("@cartaoBarras", "%" + cartao + "%"));
                    }
                    if (pis != string.Empty)
                    {
                        cmd.Parameters.Add(ValidaObjeto("@pis", "%" + pis + "%"));
                    }
                    if (cpf != string.Empty)
                    {
                        cmd.Parameters.Add(ValidaObjeto("@cpf", "%" + cpf + "%"));
                    }
                    // By this point the parameter list matches exactly the clauses that were added
                    // above, one parameter for each placeholder in the SQL.
                    rdr = base.ExecuteDataReader(cmd);
                    while (rdr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        empregado.Pis = FormatarPis(rdr[2] is DBNull ? "" : rdr.GetString(2));
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3).ToUpper();
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        empregado.DuplaVerificacao = rdr[11] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(11));

                        // As in the sorted searches, the CPF returned is reduced to digits even
                        // though the filter above matched against the stored text.
                        empregado.Cpf = rdr[12] is DBNull ? "" : empregado.somentenumeros(rdr.GetString(12));

                        empregado.EmpregadorId = idEmpregador;
                        empregados.Add(empregado);
                    }
                } //Fim Using Connection
            } //Fim Try
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }

            // Returns an empty list when nothing matches or when the policy swallows an error.
            return empregados;
        }

        /// <summary>
        /// Selects employees by membership in the group rep.grupoId through the grupoRepxUsuario
        /// subquery, rather than by employer, so one call can return employees of several
        /// employers. It applies the same optional name, card and PIS filters but has no CPF
        /// filter. It does not read duplaVerificacao or Cpf, so those entity fields keep their
        /// defaults.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorComFiltroSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase rep, string nome, string cartao, string pis)
        {
            string strSql = "";
            DbDataReader rdr = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> empregados = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();

            StringBuilder str = new StringBuilder();
            if (nome != string.Empty)
            {
                str.Append(" AND Empregado.Nome like @nome ");
            }
            if (cartao != string.Empty)
            {
                str.Append(" AND (Empregado.Numero like @cartaoNumero OR Empregado.NumeroProx like @cartaoProx OR Empregado.NumeroBarras like @cartaoBarras)");
            }
            if (pis != string.Empty)
            {
                str.Append(" AND Empregado.Pis like @pis ");
            }

            // The group condition is the first WHERE term, so the optional clauses, each beginning
            // with " AND ", can be appended directly. Here column 11 is EmpregadorId, not
            // duplaVerificacao as in the other searches.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras, EmpregadorId FROM Empregado where Empregado.empregadoId in (Select empregadoId from grupoRepxUsuario where GrupoRepId = @GrupoRepId) " + str.ToString();

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // rep must not be null; its grupoId is read before any filter parameter is
                    // added, so that its position in the parameter list matches its position in
                    // the SQL.
                    cmd.Parameters.Add(ValidaObjeto("@GrupoRepId", rep.grupoId));
                    if (nome != string.Empty)
                    {
                        cmd.Parameters.Add(ValidaObjeto("@nome", "%" + nome + "%"));
                    }
                    if (cartao != string.Empty)
                    {
                        cmd.Parameters.Add(ValidaObjeto("@cartaoNumero", "%" + cartao + "%"));
                        cmd.Parameters.Add(ValidaObjeto("@cartaoProx", "%" + cartao + "%"));
                        cmd.Parameters.Add(ValidaObjeto("@cartaoBarras", "%" + cartao + "%"));
                    }
                    if (pis != string.Empty)
                    {
                        cmd.Parameters.Add(ValidaObjeto("@pis", "%" + pis + "%"));
                    }
                    rdr = base.ExecuteDataReader(cmd);
                    while (rdr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        empregado.Pis = FormatarPis(rdr[2] is DBNull ? "" : rdr.GetString(2));
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3).ToUpper();
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        // Keeps only the last 9 characters of a PersonId longer than 8.
                        // "12345678901" (length 11) gives Substring(2, 9), which is "345678901". A
                        // 9-character value is kept whole, and values of 8 or fewer characters,
                        // including "", are kept unchanged.
                        empregado.PersonId = empregado.PersonId.Length > 8 ? empregado.PersonId.Substring(empregado.PersonId.Length - 9, 9) : empregado.PersonId;
                        empregado.Teclado = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        // The employer is read from each row because the group query can span
                        // employers. GetInt32 is called without a DBNull check, so this column is
                        // expected to be non-NULL.
                        empregado.EmpregadorId = rdr.GetInt32(11);
                        empregados.Add(empregado);
                    }
                } //Fim Using Connection
            } //Fim Try
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }

            return empregados;
        }

        /// <summary>
        /// Looks up one employee of an employer whose main, proximity or barcode number exactly
        /// equals the given card. Only the first matching row is mapped, even if several match.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorCartao(int idEmpregador, long cartao)
        {
            string strSql = "";
            DbDataReader rdr = null;
            // Created before the query so the method never returns null. When no row matches, the
            // caller gets an entity with default field values and no EmpregadorId set, so callers
            // must inspect it rather than test for null.
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // Unlike the filtered searches, the card is matched by equality, not LIKE. The one
            // @cartao placeholder appears three times, while the command receives a single
            // parameter for it.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,NumeroProx,NumeroBarras FROM Empregado where Empregado.empregadorId=@empregadorid AND (Empregado.numero = @cartao OR Empregado.numeroProx = @cartao OR Empregado.numeroBarras = @cartao)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    // The long card number is bound through ValidaDecimal, matching the decimal
                    // reads used for these columns.
                    cmd.Parameters.Add(ValidaDecimal("@cartao", cartao));
                    rdr = base.ExecuteDataReader(cmd);
                    // Read is called once with if rather than while, so extra matches are ignored.
                    // The reader's order without an ORDER BY is whatever the database returns.
                    if (rdr.Read())
                    {
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        empregado.Pis = FormatarPis(rdr[2] is DBNull ? "" : rdr.GetString(2));
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3).ToUpper();
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        empregado.Teclado = Convert.ToUInt64(rdr[8] is DBNull ? 0 : rdr.GetDecimal(8));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        // Set only inside the matched branch, so it also serves as a sign that a
                        // row was found.
                        empregado.EmpregadorId = idEmpregador;
                    }
                } //Fim Using Connection
            } //Fim Try

            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }
            // Returns the empty entity in two cases, when there is no match or when an error was
            // not rethrown by the policy.
            return (empregado);

        }

        /// <summary>
        /// Loads every employee of every employer, ordered by main card number, with no TOP limit.
        /// It raises the progress event periodically while reading. Its mapping differs from the
        /// searches above in three ways: Pis is only uppercased and not formatted, NomeExibicao
        /// keeps its case, and Cpf is returned as stored without being reduced to digits.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDB()
        {
            DbDataReader rdr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregados = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            // Counts rows since the last progress notification; it is reset to 0 each time the
            // event fires.
            int count = 0;

            // empregadorId sits at index 8 in this query, so from column 8 onward the reader
            // indexes are one higher than in the searches above.
            string strSql = "SELECT Empregado.empregadoId,nome,Pis,nomeExibicao,numero, senha, verificaBIO, PersonId, Empregado.empregadorId, Teclado,numeroProx,numeroBarras, duplaVerificacao, Cpf  FROM Empregado ORDER BY numero";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    rdr = base.ExecuteDataReader(cmd);

                    while (rdr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empregado.EmpregadoId = rdr.GetInt32(0);
                        empregado.Nome = rdr[1] is DBNull ? "" : rdr.GetString(1).ToUpper();
                        // PIS is uppercased here instead of going through FormatarPis, so the
                        // value reaches callers in its stored form.
                        empregado.Pis = rdr[2] is DBNull ? "" : rdr.GetString(2).ToUpper();
                        empregado.NomeExibicao = rdr[3] is DBNull ? "" : rdr.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(rdr[4] is DBNull ? 0 : rdr.GetDecimal(4));
                        empregado.Senha = rdr[5] is DBNull ? "" : rdr.GetString(5);
                        empregado.VerificaBiometria = rdr[6] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(6));
                        empregado.PersonId = rdr[7] is DBNull ? "" : rdr.GetString(7);
                        // The employer comes from the row because this query is not filtered by
                        // employer; GetInt32 is called without a DBNull check.
                        empregado.EmpregadorId = rdr.GetInt32(8);
                        empregado.Teclado  = Convert.ToUInt64(rdr[9] is DBNull ? 0 : rdr.GetDecimal(9));
                        empregado.CartaoProx = Convert.ToUInt64(rdr[10] is DBNull ? 0 : rdr.GetDecimal(10));
                        empregado.CartaoBarras = Convert.ToUInt64(rdr[11] is DBNull ? 0 : rdr.GetDecimal(11));
                        empregado.DuplaVerificacao = rdr[12] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(12));
                        // No somentenumeros call here, so stored punctuation in the CPF is kept.
                        empregado.Cpf = rdr[13] is DBNull ? "" : rdr.GetString(13);
                        
                        listaEmpregados.Add(empregado);

                        // count reaches 1000 after 1000 increments, so the first notification
                        // happens on row 1001. The reset then restarts the cycle, giving
                        // notifications at rows 1001, 2002, 3003 and so on. With 1000 rows or
                        // fewer the event never fires.
                        if (count == 1000)
                        {
                            // Checked for null because no handler may be subscribed; the event
                            // member is declared outside this part of the class.
                            if (notificarProgressBar != null)
                            {
                                // The args carry -5, which is passed on as given. The delegate
                                // itself is supplied as the sender argument.
                                BrimeNo.Framework.Core.EventArgsCustomizados.NotificarProgressBarEventArgs args = new BrimeNo.Framework.Core.EventArgsCustomizados.NotificarProgressBarEventArgs(-5);
                                notificarProgressBar(notificarProgressBar, args);
                            }

                            count = 0;
                        }
                        else
                        {
                            count++;
                        }

                    }
                } //Fim Using Connection
            } //Fim Try
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }//Fecha o data reader 
            }
            return (listaEmpregados);

        }

        /// <summary>
        /// Deletes every RepEmpregado row for the entity's EmpregadoId and returns the number of
        /// rows affected. The result is 0 when none existed or when the policy swallowed an error,
        /// so a caller cannot tell those two cases apart from the return value.
        /// </summary>
        public int ExcluirRepEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdRowsAffected = 0;
            // Only the employee id restricts the delete, so the rows for that employee are removed
            // under every rep, with no employer condition.
            string strSql = "DELETE FROM RepEmpregado WHERE empregadoId = @empregadoid";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    // ExecuteNonQuery runs on the base class and reports how many rows were
                    // deleted.
                    qtdRowsAffected = base.ExecuteNonQuery(cmd);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            // Starts at 0 and is only overwritten when ExecuteNonQuery returns, so any failure
            // that is not rethrown leaves it at 0.
            return qtdRowsAffected;
        }

        /// <summary>
        /// Runs the same delete as ExcluirRepEmpregado through the same ConexaoDao command and base
        /// ExecuteNonQuery. No transaction is created or passed in this method, so any
        /// transactional behavior depends on how the connection provider builds the command.
        /// </summary>
        public int ExcluirRepEmpregadoComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdRowsAffected = 0;
            string strSql = "DELETE FROM RepEmpregado WHERE empregadoId = @empregadoid";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    // Returns the number of RepEmpregado rows removed for this employee, or 0 if
                    // there were none.
                    qtdRowsAffected = base.ExecuteNonQuery(cmd);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            
            // Like the sibling method, it returns 0 both for "nothing to delete" and for an error
            // the policy handled without rethrowing.
            return qtdRowsAffected;
        }

        /// <summary>
        /// Deletes the TemplatesNitgen rows matching both the employee and the employer ids from
        /// the entity, and returns how many were removed.
        /// </summary>
        public int ExcluirTemplates(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdRowsAffected = 0;
            // Both conditions are required, so the entity must carry a correct EmpregadorId as
            // well as EmpregadoId. An entity built by PesquisarEmpregadoPorCartao when no card
            // matched would delete nothing.
            string strSql = "DELETE FROM TemplatesNitgen WHERE empregadoId = @empregadoid AND EmpregadorId = @empregadorid ";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The parameters are added in the same order as their placeholders in the
                    // WHERE clause, employee first and then employer.
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    qtdRowsAffected = base.ExecuteNonQuery(cmd);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            // 0 means no matching template rows, or an error that the policy swallowed.
            return qtdRowsAffected;

        }

        /// <summary>
        /// Same two-key delete as ExcluirTemplates, but against the TemplatesCama table, with the
        /// same parameter order and the same return convention.
        /// </summary>
        public int ExcluirTemplatesCama(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtdRowsAffected = 0;
            string strSql = "DELETE FROM TemplatesCama WHERE empregadoId = @empregadoid AND EmpregadorId = @empregadorid ";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Both ids come from the entity, so its EmpregadorId must be set for any rows
                    // to match.
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    qtdRowsAffected = base.ExecuteNonQuery(cmd);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string centsMsgDatabase = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", centsMsgDatabase);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string centsMsgErroInesperado = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", centsMsgErroInesperado);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            // Returns the count of deleted TemplatesCama rows, or 0 when none matched or an error
            // was not rethrown.
            return qtdRowsAffected;

        }

    }
}

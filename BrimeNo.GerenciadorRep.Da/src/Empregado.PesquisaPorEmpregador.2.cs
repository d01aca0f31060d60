/*
 * Deletes employee log and template rows and reads employee rows joined with their card data into
 * entity objects, for the partial Empregado data class that inherits AcessoBanco. Each method gets
 * a command from the shared ConexaoDao.getInstance().Provedor, binds its values through
 * ValidaObjeto or ValidaDecimal, and runs it through the inherited ExecuteNonQuery or
 * ExecuteDataReader. Readers map columns by position, so the order of the SELECT list and the
 * GetXxx ordinals must stay in step. Database nulls become "", false or zero. Every method sends
 * errors through the "Politica Da" exception policy. When that policy does not ask for a rethrow,
 * the method returns what it had built so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using BrimeNo.Framework.Core.EventArgsCustomizados;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using EmpregadoEntidade = BrimeNo.GerenciadorRep.Bi.Entidade.Empregado;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Exclui o log de atualização do empregado
        /// </summary>
        /// <param name="EmpregadoId">id do empregado</param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirStatusAtualizacaoByEmpregadoId(int EmpregadoId)
        {
            // Starts at zero and only grows by the affected-row count, so a swallowed exception
            // makes the method return 0.
            int retorno = 0;
            // Matches on EmpregadoId alone, so the employee's log rows are removed whatever REP
            // they belong to.
            const string sql = "DELETE FROM LogEmpregados WHERE EmpregadoId = @empregadoid";
            try
            {
                // The using block disposes the command when the block ends, whether or not
                // ExecuteNonQuery throws.
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The parameter name must match the @empregadoid placeholder in the SQL text.
                    objCommand.Parameters.Add(ValidaObjeto("@empregadoid", EmpregadoId));
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                // This catch must stay above the general Exception catch. C# rejects a general
                // catch placed before a more specific one.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                // The message is stored in the exception's Data dictionary under "mensagem", so
                // code further along the "Politica Da" handling chain can read it.
                exbd.Data.Add("mensagem", mensagem);

                // The policy decides the outcome. On true, the bare throw rethrows with the
                // original stack trace. On false, the exception is swallowed and execution falls
                // through to the return with retorno still 0.
                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any failure that is not an OleDbException ends up here, for example one raised
                // while the command or its parameter is being built.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                // The same policy name is used as for database errors, so both kinds share one
                // configuration. Only the attached message differs.
                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            // Holds the number of log rows deleted, or 0 when nothing matched or an error was
            // swallowed.
            return retorno;
        }


        /// <summary>
        /// Exclui o log de atualização com cpf em branco do REP
        /// </summary>
        /// <param name="RepId">id do REP</param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirStatusAtualizacaoCpfEmBranco(int RepId)
        {
            int retorno = 0;
            // Deletes only this REP's rows whose cpf is null or equal to a single space. Rows with
            // any other cpf value for the REP are kept.
            const string sql = "DELETE FROM LogEmpregados WHERE RepId = @repId AND (cpf is null or cpf = ' ')";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The REP id is the only bound value. The blank-cpf test is fixed in the SQL
                    // text.
                    objCommand.Parameters.Add(ValidaObjeto("@repId", RepId));
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                // As in the method above: on false the deletion count stays 0 and the caller gets
                // no exception.
                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            return retorno;
        }


        /// <summary>
        /// Consulta Empregados por Empregador
        /// </summary>
        /// <param name="idEmpregador">id Empregador</param>
        /// <returns>Lista de Empregados</returns>

        public virtual SortableBindingList<EmpregadoEntidade> PesquisarEmpregadosPorEmpregadorOrdenadoPis(int idEmpregador)
        {
            // The reader is declared outside the try so the finally block can close it after any
            // outcome.
            DbDataReader objDataReader = null;
            // Created before the query runs, so callers get an empty list rather than null when
            // there are no rows or an error is swallowed.
            SortableBindingList<EmpregadoEntidade> retorno = new SortableBindingList<EmpregadoEntidade>();
            // TOP 10000 caps the result. The LEFT JOIN keeps employees that have no
            // GrupoRepXusuario row; their card columns arrive as null and are mapped to zero or
            // "". An employee with several matching group rows comes back once per row.
            const string sql = @"SELECT  TOP 10000  Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Cpf FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.empregadorId=@empregadorid order by Pis";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only @empregadorid is bound. The sort on Pis and the row cap are fixed in
                    // the text.
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    objDataReader = ExecuteDataReader(objCommand);

                    // Reads every returned row; an empty result leaves the list empty.
                    while (objDataReader.Read())
                    {
                        var emp = new EmpregadoEntidade();
                        // Column 0 is read without a DBNull check. It comes from Empregado itself
                        // rather than from the joined table.
                        emp.EmpregadoId = objDataReader.GetInt32(0);
                        // A null name becomes "". Otherwise the name is uppercased with the
                        // current culture, for example "maria" becomes "MARIA".
                        emp.Nome = objDataReader[1] is DBNull ? "" : objDataReader.GetString(1).ToUpper();
                        // FormatarPis always receives a string, with "" standing in for a null
                        // PIS.
                        emp.Pis = FormatarPis(objDataReader[2] is DBNull ? "" : objDataReader.GetString(2));
                        emp.NomeExibicao = objDataReader[3] is DBNull ? "" : objDataReader.GetString(3).ToUpper();
                        // The card number is stored as a decimal and converted to UInt64, so 12345
                        // becomes 12345UL and null becomes 0. A stored value of -1 or lower makes
                        // Convert.ToUInt64 throw OverflowException, which the general catch
                        // handles.
                        emp.Cartao = Convert.ToUInt64(objDataReader[4] is DBNull ? 0 : objDataReader.GetDecimal(4));
                        emp.Senha = objDataReader[5] is DBNull ? "" : objDataReader.GetString(5);
                        // Convert.ToBoolean takes the raw value, so a bit or boolean column maps
                        // directly, and a numeric one maps to true when it is non-zero.
                        emp.VerificaBiometria = objDataReader[6] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(6));
                        emp.PersonId = objDataReader[7] is DBNull ? "" : objDataReader.GetString(7);
                        // Teclado, CartaoProx and CartaoBarras use the same decimal-to-UInt64
                        // conversion as Cartao, with 0 for null.
                        emp.Teclado = Convert.ToUInt64(objDataReader[8] is DBNull ? 0 : objDataReader.GetDecimal(8));
                        emp.CartaoProx = Convert.ToUInt64(objDataReader[9] is DBNull ? 0 : objDataReader.GetDecimal(9));
                        emp.CartaoBarras = Convert.ToUInt64(objDataReader[10] is DBNull ? 0 : objDataReader.GetDecimal(10));
                        emp.DuplaVerificacao = objDataReader[11] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(11));
                        // A non-null CPF is passed through the entity's somentenumeros before it
                        // is stored; a null CPF becomes "".
                        emp.Cpf = objDataReader[12] is DBNull ? "" : emp.somentenumeros(objDataReader.GetString(12)); 
                        // Taken from the argument rather than read from the row, because the WHERE
                        // clause already limits every row to this employer.
                        emp.EmpregadorId = idEmpregador;

                        // Rows are added as they are read, so a failure partway through leaves the
                        // earlier employees in the list that is returned when the policy swallows
                        // the error.
                        retorno.Add(emp);
                    }
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                // On a swallowed error, execution continues to the finally block and then returns
                // the list as it stands.
                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            finally
            {
                // The null check covers a failure before ExecuteDataReader returned a reader.
                // Otherwise the reader is closed after a full read, a swallowed error or a
                // rethrow.
                if (objDataReader != null)
                    objDataReader.Close();
            }
            // The list may be empty, or partial when an error was swallowed partway through the
            // read.
            return retorno;
        }

        /// <summary>
        /// Consulta Empregados por Empregador
        /// </summary>
        /// <param name="idEmpregador">id Empregador</param>
        /// <returns>Lista de Empregados</returns>

        public virtual SortableBindingList<EmpregadoEntidade> PesquisarEmpregadosPorEmpregadorOrdenadoCpf(int idEmpregador)
        {
            DbDataReader objDataReader = null;
            SortableBindingList<EmpregadoEntidade> retorno = new SortableBindingList<EmpregadoEntidade>();
            // Same query and row cap as the Pis-ordered version; only the ORDER BY differs.
            // Sorting uses the stored Cpf text, before somentenumeros is applied to it.
            const string sql = @"SELECT  TOP 10000  Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Cpf FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.empregadorId=@empregadorid order by Cpf";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // @empregadorid is the only placeholder, so it is the only parameter added.
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    objDataReader = ExecuteDataReader(objCommand);

                    while (objDataReader.Read())
                    {
                        var emp = new EmpregadoEntidade();
                        emp.EmpregadoId = objDataReader.GetInt32(0);
                        emp.Nome = objDataReader[1] is DBNull ? "" : objDataReader.GetString(1).ToUpper();
                        emp.Pis = FormatarPis(objDataReader[2] is DBNull ? "" : objDataReader.GetString(2));
                        emp.NomeExibicao = objDataReader[3] is DBNull ? "" : objDataReader.GetString(3).ToUpper();
                        emp.Cartao = Convert.ToUInt64(objDataReader[4] is DBNull ? 0 : objDataReader.GetDecimal(4));
                        emp.Senha = objDataReader[5] is DBNull ? "" : objDataReader.GetString(5);
                        emp.VerificaBiometria = objDataReader[6] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(6));
                        emp.PersonId = objDataReader[7] is DBNull ? "" : objDataReader.GetString(7);
                        emp.Teclado = Convert.ToUInt64(objDataReader[8] is DBNull ? 0 : objDataReader.GetDecimal(8));
                        emp.CartaoProx = Convert.ToUInt64(objDataReader[9] is DBNull ? 0 : objDataReader.GetDecimal(9));
                        emp.CartaoBarras = Convert.ToUInt64(objDataReader[10] is DBNull ? 0 : objDataReader.GetDecimal(10));
                        emp.DuplaVerificacao = objDataReader[11] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(11));
                        // Same mapping as the Pis-ordered method. A change to the column list must
                        // be made in both methods, and in the filtered search, to keep the
                        // ordinals aligned.
                        emp.Cpf = objDataReader[12] is DBNull ? "" : emp.somentenumeros(objDataReader.GetString(12));  
                        emp.EmpregadorId = idEmpregador;

                        retorno.Add(emp);
                    }
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            finally
            {
                if (objDataReader != null)
                    objDataReader.Close();
            }
            // Returns the Cpf-ordered list, with the same empty or partial cases as the
            // Pis-ordered version.
            return retorno;
        }

        /// <summary>
        /// Pesquisar empregados por empregador com filtros
        /// </summary>
        /// <param name="idEmpregador">id Empregador</param>
        /// <param name="nome">Nome</param>
        /// <param name="cartao">Cartão</param>
        /// <param name="pis">pis</param>
        /// <param name="cpf">cpf</param>
        /// <returns>Lista de Empregados</returns>
        public SortableBindingList<EmpregadoEntidade> PesquisarEmpregadosPorEmpregadorComFiltro(int idEmpregador, string nome, string cartao, string pis, string cpf)
        {
            // The SQL is built at run time because the WHERE clause gains one condition for each
            // filter argument that is not the empty string.
            string sql = "";
            DbDataReader objDataReader = null;
            SortableBindingList<EmpregadoEntidade> retorno = new SortableBindingList<EmpregadoEntidade>();

            var strFiltros = new StringBuilder();
            // Filter values are gathered here and bound as parameters later, so the user's text
            // never becomes part of the SQL string itself.
            var parametrosFiltro = new List<KeyValuePair<string, string>>();

            // The test is against string.Empty only. A null argument is therefore not skipped: "%"
            // + null + "%" yields "%%", which matches any non-null name.
            if (nome != string.Empty)
            {
                strFiltros.Append(" AND Empregado.Nome like @nome ");
                // Wrapping the value in % makes this a contains-match. For example, "ana" becomes
                // "%ana%" and matches "JULIANA". A % or _ typed by the user keeps its LIKE
                // meaning.
                parametrosFiltro.Add(new KeyValuePair<string, string>("@nome", "%" + nome + "%"));
            }

            if (cartao != string.Empty)
            {
                // Three separately named parameters carry the same pattern, one for each card
                // column. A card number matching the regular, proximity or barcode card is enough.
                strFiltros.Append(" AND (G.Numero like @cartao1 OR G.NumeroProx like @cartao2 OR G.NumeroBarras like @cartao3)");
                parametrosFiltro.Add(new KeyValuePair<string, string>("@cartao1", "%" + cartao + "%"));
                parametrosFiltro.Add(new KeyValuePair<string, string>("@cartao2", "%" + cartao + "%"));
                parametrosFiltro.Add(new KeyValuePair<string, string>("@cartao3", "%" + cartao + "%"));
            }

            // PIS matching is also contains-based and runs against the stored column text, not the
            // FormatarPis output shown to the user.
            if (pis != string.Empty)
            {
                strFiltros.Append(" AND Empregado.Pis like @pis ");
                parametrosFiltro.Add(new KeyValuePair<string, string>("@pis", "%" + pis + "%"));
            }
            if (cpf != string.Empty)
            {
                // CPF is matched against the raw stored text, so the input must contain the same
                // punctuation, if any, that the stored value contains.
                strFiltros.Append(" AND Empregado.cpf like @cpf ");
                parametrosFiltro.Add(new KeyValuePair<string, string>("@cpf", "%" + cpf + "%"));
            }
            // Unlike the two ordered searches, this query has no TOP cap and no ORDER BY, so every
            // matching row is returned in whatever order the database produces.
            sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.NumeroProx,G.NumeroBarras, duplaVerificacao, cpf FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.empregadorId=@empregadorid" + strFiltros.ToString();
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // @empregadorid comes first in the SQL text, so it is added before the filter
                    // parameters. The filter parameters follow in the order their conditions were
                    // appended.
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    foreach (var parametro in parametrosFiltro)
                    {
                        // Every filter value is bound as a string through ValidaObjeto, including
                        // the card patterns.
                        objCommand.Parameters.Add(ValidaObjeto(parametro.Key, parametro.Value));
                    }
                    objDataReader = ExecuteDataReader(objCommand);

                    while (objDataReader.Read())
                    {
                        var emp = new EmpregadoEntidade();
                        // The mapping matches the other two searches column for column, including
                        // FormatarPis, uppercasing and somentenumeros.
                        emp.EmpregadoId = objDataReader.GetInt32(0);
                        emp.Nome = objDataReader[1] is DBNull ? "" : objDataReader.GetString(1).ToUpper();
                        emp.Pis = FormatarPis(objDataReader[2] is DBNull ? "" : objDataReader.GetString(2));
                        emp.NomeExibicao = objDataReader[3] is DBNull ? "" : objDataReader.GetString(3).ToUpper();
                        emp.Cartao = Convert.ToUInt64(objDataReader[4] is DBNull ? 0 : objDataReader.GetDecimal(4));
                        emp.Senha = objDataReader[5] is DBNull ? "" : objDataReader.GetString(5);
                        emp.VerificaBiometria = objDataReader[6] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(6));
                        emp.PersonId = objDataReader[7] is DBNull ? "" : objDataReader.GetString(7);
                        emp.Teclado = Convert.ToUInt64(objDataReader[8] is DBNull ? 0 : objDataReader.GetDecimal(8));
                        emp.CartaoProx = Convert.ToUInt64(objDataReader[9] is DBNull ? 0 : objDataReader.GetDecimal(9));
                        emp.CartaoBarras = Convert.ToUInt64(objDataReader[10] is DBNull ? 0 : objDataReader.GetDecimal(10));
                        emp.DuplaVerificacao = objDataReader[11] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(11));
                        emp.Cpf = objDataReader[12] is DBNull ? "" : emp.somentenumeros(objDataReader.GetString(12));   
                        emp.EmpregadorId = idEmpregador;

                        retorno.Add(emp);
                    }
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            finally
            {
                if (objDataReader != null)
                    objDataReader.Close();
            }
            // With no filters given, this returns every employee of the employer, one entry per
            // joined card row.
            return retorno;
        }

        /// <summary>
        /// Pesquisar empregado por cartão
        /// </summary>
        /// <param name="idEmpregador">id do empregador</param>
        /// <param name="cartao">numero do cartão</param>
        /// <returns>Empregados</returns>
        public EmpregadoEntidade PesquisarEmpregadoPorCartao(int idEmpregador, long cartao)
        {
            string sql = "";
            DbDataReader objDataReader = null;
            // Returned as-is when no row matches or an error is swallowed. Callers then receive a
            // freshly constructed entity rather than null, with nothing filled from the database.
            EmpregadoEntidade retorno = new EmpregadoEntidade();

            // The INNER JOIN only returns employees that have a GrupoRepXusuario row. The number
            // is compared for equality against the regular, proximity and barcode card columns.
            // Neither duplaVerificacao nor cpf is selected.
            sql = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.NumeroProx,G.NumeroBarras FROM Empregado INNER JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where Empregado.empregadorId=@empregadorid AND (G.numero = @cartao OR G.numeroProx = @cartao OR G.numeroBarras = @cartao)";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", idEmpregador));
                    // The card number is bound through ValidaDecimal, matching the decimal type
                    // used when these columns are read back.
                    objCommand.Parameters.Add(ValidaDecimal("@cartao", cartao));
                    objDataReader = ExecuteDataReader(objCommand);

                    // Only the first row is used. If several employees of this employer share the
                    // number, which one is returned depends on the database's row order, since the
                    // query has no ORDER BY.
                    if (objDataReader.Read())
                    {
                        retorno.EmpregadoId = objDataReader.GetInt32(0);
                        retorno.Nome = objDataReader[1] is DBNull ? "" : objDataReader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(objDataReader[2] is DBNull ? "" : objDataReader.GetString(2));
                        retorno.NomeExibicao = objDataReader[3] is DBNull ? "" : objDataReader.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(objDataReader[4] is DBNull ? 0 : objDataReader.GetDecimal(4));
                        retorno.Senha = objDataReader[5] is DBNull ? "" : objDataReader.GetString(5);
                        retorno.VerificaBiometria = objDataReader[6] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(6));
                        retorno.PersonId = objDataReader[7] is DBNull ? "" : objDataReader.GetString(7);
                        retorno.Teclado = Convert.ToUInt64(objDataReader[8] is DBNull ? 0 : objDataReader.GetDecimal(8));
                        retorno.CartaoProx = Convert.ToUInt64(objDataReader[9] is DBNull ? 0 : objDataReader.GetDecimal(9));
                        retorno.CartaoBarras = Convert.ToUInt64(objDataReader[10] is DBNull ? 0 : objDataReader.GetDecimal(10));
                        // DuplaVerificacao and Cpf keep the values given by the entity's
                        // constructor, because those columns are not read here.
                        retorno.EmpregadorId = idEmpregador;                     
                    }
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            finally
            {
                if (objDataReader != null)
                    objDataReader.Close();
            }
            // Returns the filled entity, or the unfilled one described above.
            return retorno;
        }

        /// <summary>
        /// Recupera lista de empregados do DB
        /// </summary>
        /// <returns>Lista de Empregados</returns>
        public List<EmpregadoEntidade> RecuperarEmpregadosDB()
        {
            // Reads every employee of every employer, so EmpregadorId comes from the row rather
            // than from an argument.
            DbDataReader objDataReader = null;
            var empregados = new List<EmpregadoEntidade>();
            // Counts rows since the last progress notification; it drives the notification cadence
            // below.
            int cont = 0;
            // There is no employer filter and no row cap. Ordering by the joined G.numero puts
            // employees without a group row, whose numero is null, together in the position the
            // database gives nulls.
            const string sql =
                @"SELECT Empregado.empregadoId,nome,Pis,nomeExibicao,G.numero, G.senha, verificaBIO, PersonId, Empregado.empregadorId, Teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Cpf  " +               
                "FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId " +
                "ORDER BY G.numero";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // No parameters are bound because the statement has no placeholders.
                    objDataReader = ExecuteDataReader(objCommand);

                    while (objDataReader.Read())
                    {
                        var empregado = new EmpregadoEntidade();
                        empregado.EmpregadoId = objDataReader.GetInt32(0);
                        empregado.Nome = objDataReader[1] is DBNull ? "" : objDataReader.GetString(1).ToUpper();
                        // Unlike the employer searches, PIS is only uppercased, not passed through
                        // FormatarPis.
                        empregado.Pis = objDataReader[2] is DBNull ? "" : objDataReader.GetString(2).ToUpper();
                        // The display name is kept in its stored case here, while the other
                        // readers uppercase it.
                        empregado.NomeExibicao = objDataReader[3] is DBNull ? "" : objDataReader.GetString(3);
                        empregado.Cartao = Convert.ToUInt64(objDataReader[4] is DBNull ? 0 : objDataReader.GetDecimal(4));
                        empregado.Senha = objDataReader[5] is DBNull ? "" : objDataReader.GetString(5);
                        empregado.VerificaBiometria = objDataReader[6] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(6));
                        empregado.PersonId = objDataReader[7] is DBNull ? "" : objDataReader.GetString(7);
                        // This ordinal is 8 because empregadorId is selected between PersonId and
                        // Teclado. Every later column is therefore shifted by one compared with
                        // the employer searches. It is read without a DBNull check.
                        empregado.EmpregadorId = objDataReader.GetInt32(8);
                        empregado.Teclado = Convert.ToUInt64(objDataReader[9] is DBNull ? 0 : objDataReader.GetDecimal(9));
                        empregado.CartaoProx = Convert.ToUInt64(objDataReader[10] is DBNull ? 0 : objDataReader.GetDecimal(10));
                        empregado.CartaoBarras = Convert.ToUInt64(objDataReader[11] is DBNull ? 0 : objDataReader.GetDecimal(11));
                        empregado.DuplaVerificacao = objDataReader[12] is DBNull ? false : Convert.ToBoolean(objDataReader.GetValue(12)); 
                        // CPF is stored exactly as read, without somentenumeros.
                        empregado.Cpf = objDataReader[13] is DBNull ? "" : objDataReader.GetString(13);                       
                        empregados.Add(empregado);

                        // cont climbs from 0 to 1000 over 1000 rows and is reset on the next one.
                        // Notifications therefore fire on rows 1001, 2002, 3003 and so on, once
                        // every 1001 rows.
                        if (cont == 1000)
                        {
                            // The notification is skipped when m is null. Otherwise m is invoked
                            // with itself as the sender.
                            if (m != null)
                            {
                                // The same argument value is sent with every notification; it
                                // carries no row count.
                                var args = new NotificarProgressBarEventArgs(-5);
                                m(m, args);
                            }
                            // Resetting here starts the next 1001-row window.
                            cont = 0;
                        }
                        else
                        {
                            cont++;
                        }
                    }
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                // When the policy swallows the error, the employees read so far are still
                // returned.
                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader even when an error stopped the loop early.
                if (objDataReader != null)
                    objDataReader.Close();
            }
            // Never null: an empty or partial list comes back when nothing was read or the read
            // stopped early.
            return empregados;
        }


        /// <summary>
        /// Exclui templates Nitgen do empregado
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirTemplates(EmpregadoEntidade empregadoEnt)
        {
            int retorno = 0;
            // Both ids must match, so only this employee's TemplatesNitgen rows under this
            // employer are removed.
            const string sql = "DELETE FROM TemplatesNitgen WHERE empregadoId = @empregadoid AND EmpregadorId = @empregadorid ";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Both values are read from the entity, so the caller must have set
                    // EmpregadoId and EmpregadorId before calling.
                    objCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The count reflects only TemplatesNitgen. Removing an employee's Cama and
                    // Sagem templates requires the two methods that follow.
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Exclui templates Cama do empregado
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirTemplatesCama(EmpregadoEntidade empregadoEnt)
        {
            int retorno = 0;
            // Same pattern as the Nitgen deletion, applied to TemplatesCama with both ids required
            // to match.
            const string sql = "DELETE FROM TemplatesCama WHERE empregadoId = @empregadoid AND EmpregadorId = @empregadorid ";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    objCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // Returns 0 when the employee had no Cama templates under this employer.
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Exclui templates Sagem do empregado
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirTemplatesSagem(EmpregadoEntidade empregadoEnt)
        {
            int retorno = 0;
            // Same pattern again for TemplatesSagem, with the same two ids taken from the entity.
            const string sql = "DELETE FROM TemplatesSagem WHERE empregadoId = @empregadoid AND EmpregadorId = @empregadorid ";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    objCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // Each template table is cleared by its own call, and each call runs its own
                    // command.
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Exclui templates Nitgen do empregado
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirTemplatesComTransacao(EmpregadoEntidade empregadoEnt)
        {
            int retorno = 0;
            // Filters on empregadoId alone, so TemplatesNitgen rows are removed under every
            // employer, and only EmpregadoId needs to be set on the entity.
            const string sql = "DELETE FROM TemplatesNitgen WHERE empregadoId = @empregadoid";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    objCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    // This uses the same ExecuteNonQuery call as the other deletions; nothing here
                    // opens or commits a transaction itself.
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            return retorno;
        }


        /// <summary>
        /// Exclui todos os templates Nitgen do empregador
        /// </summary>
        /// <param name="empregadorId">id do empregador</param>
        /// <returns>Quantidade de registros excluídos</returns>
        public int ExcluirTodosTemplatesNitgenPorEmpregador(int empregadorId)
        {
            int retorno = 0;
            // Removes the TemplatesNitgen rows of every employee of this employer in one
            // statement.
            const string sql = "DELETE FROM TemplatesNitgen WHERE empregadorId = @empregadorid";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    objCommand.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    // With many employees this count can be large; it is the total number of
                    // template rows deleted for the employer.
                    retorno += ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException exbd)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exbd.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(exbd, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);

                bool reThrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (reThrow)
                {
                    throw;
                }
            }
            // Returns 0 when the employer had no TemplatesNitgen rows or when an error was
            // swallowed.
            return retorno;
        }
    }
}

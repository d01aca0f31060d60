/*
 * Reads and updates employee records and their card numbers through parameterized SQL built on the
 * shared ConexaoDao provider. Every method creates its command from
 * ConexaoDao.getInstance().Provedor, binds values through the inherited Valida helpers and runs it
 * with ExecuteNonQuery or ExecuteDataReader. Query methods copy the first row, or every row, into
 * new Bi.Entidade.Empregado entities and turn database nulls into empty strings, zero or false.
 * Failures go either to the inherited Tratar handlers or to the Enterprise Library policy
 * "Politica Da". When the handler does not rethrow, the method returns its default result: 0, an
 * unfilled entity, or the rows already read.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        #region Atualizar

        /// <summary>
		/// Atualiza o Cpf do colaborador
		/// </summary>
		public int AtualizarEmpregadoCpf(Bi.Entidade.Empregado empregadoEnt)
		{
			// Starts at 0, so an error that the handler absorbs before ExecuteNonQuery assigns a
			// value makes the method report no rows changed.
			var totalReg = 0;
			var strSql = "";
			// Only the cpf column is written, on the row whose empregadoId matches the entity's
			// EmpregadoId; no other column of the entity is used.
			strSql = "UPDATE Empregado SET " +  
			 " cpf = @cpf" +
			 " WHERE empregadoId = @empregadoid ";
			try
			{
				// The using block disposes the command as soon as the update has run, whether or
				// not it throws.
				using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
				{
					CmdSql.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));
					// The count returned by ExecuteNonQuery becomes the result, so 0 means no row
					// had the given EmpregadoId.
					totalReg = ExecuteNonQuery(CmdSql);
				}
			}
			catch (OleDbException exOleDb)
			{
				// The OleDbException clause must come before the general Exception clause, since
				// C# rejects a general catch placed ahead of a more specific one.
				TratarOleExcepTion(exOleDb);
			}
			catch (Exception ex)
			{
				TratarExceptionBase(ex);
			}
			// This is reached only when the handler returns instead of throwing.
			return totalReg;
		}

        /// <summary>
        /// Atualiza o PIS do colaborador
        /// </summary>
        public int AtualizarEmpregadoPis(Bi.Entidade.Empregado empregadoEnt)
        {
            // As in the Cpf update, this stays 0 when an absorbed error happens before the update
            // runs.
            var totalReg = 0;
            var strSql = "";
            // Only the pis column changes. This is the same pattern as AtualizarEmpregadoCpf, with
            // no length argument given for the value.
            strSql = "UPDATE Empregado SET " +
             " pis = @pis" +
             " WHERE empregadoId = @empregadoid ";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    CmdSql.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));
                    totalReg = ExecuteNonQuery(CmdSql);
                }
            }
            catch (OleDbException exOleDb)
            {
                TratarOleExcepTion(exOleDb);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return totalReg;
        }

        
        /// <summary>
        /// Método para atualizar empregado com transação
        /// </summary>
        /// <param name="empregadoEnt">Entidade de Negócio</param>
        public int AtualizarEmpregadoComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            // Holds the employee row count plus, when the card update runs, the Cartao row count,
            // so the result can exceed one for a single employee.
            var registroAfetados = 0;
            // Writes the six employee columns in one statement from the entity's current values.
            // Card numbers live in Cartao and are handled by the second update.
            var strSql = "UPDATE Empregado SET " +
             " nome = @nome, nomeExibicao = @nomeexibicao, pis = @pis, verificaBIO = @verificabio, personId = @personid, Teclado = @teclado" +
                         " WHERE empregadoId = @empregadoid ";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // String values are passed with length arguments of 100, 16, 11 and 23 for
                    // nome, nomeExibicao, pis and personId.
                    CmdSql.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    CmdSql.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    CmdSql.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 11));
                    CmdSql.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    CmdSql.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    CmdSql.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));
                    
                    // The employee update must run first, because its count decides whether the
                    // card update follows.
                    registroAfetados = ExecuteNonQuery(CmdSql);

                    // The card update is skipped when no employee row matched or when EmpregadoId
                    // is not positive. For example, 1 employee row and 1 Cartao row give 2; 0
                    // employee rows give 0 and Cartao is left untouched.
                    if ( (registroAfetados>0) && (empregadoEnt.EmpregadoId>0) )
                    {
                        // The card method runs its own policy handling. If that policy rethrows,
                        // the exception keeps its type and lands in the catch clauses below, so an
                        // OleDbException still reaches TratarOleExcepTion.
                        registroAfetados += AtualizarCartaoEmpregadoComTransacao(empregadoEnt);
                    }
                }
            }
            catch (OleDbException exOleDb)
            {
                TratarOleExcepTion(exOleDb);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return registroAfetados;
        }

        /// <summary>
        /// Overwrites numero, numeroProx and numeroBarras on every Cartao row linked to the
        /// employee and returns how many rows changed. It is public, so it can also be called
        /// without the employee update.
        /// </summary>
        public int AtualizarCartaoEmpregadoComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            var registroAfetados = 0;
            var strSql = "UPDATE Cartao SET "+
                    "numero = @numero, "+
                    " numeroProx = @numeroprox, "+
                    " numeroBarras = @numerobarras " +
                    " WHERE empregadoId = @empregadoid ";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // All three card numbers come from the entity's Cartao, CartaoProx and
                    // CartaoBarras, which the query methods fill from the same columns.
                    CmdSql.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    CmdSql.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    CmdSql.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));

                    CmdSql.Parameters.Add(ValidaDecimal("@empregadoid", empregadoEnt.EmpregadoId));
                    registroAfetados = ExecuteNonQuery(CmdSql);
                }
            }
            catch (OleDbException oleEx)
            {
                // Attaches a resource message under the key "mensagem" to the exception's Data
                // dictionary and passes it to the "Politica Da" policy. HandleException returns
                // true when the policy wants a rethrow.
                var mensagem =Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                // A bare throw keeps the original stack trace. When the policy returns false,
                // execution falls through and 0 is returned.
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                // Non-OleDb failures get the unexpected-error message instead but go through the
                // same policy.
                var mensagem =Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return registroAfetados;
        }
		#endregion
		
		#region PesquisarUltimoIdEmpregado

        /// <summary>
        /// Este método pesquisa o Id de um Empregado pelo PIS e empregador
        /// </summary>
        public int PesquisarUltimoIdEmpregado(string pis, int empregadorId)
        {
            // Stays 0 when no row matches, when the id column is null, or when the policy absorbs
            // an error. Callers see the same 0 in all three cases.
            var idSequencial = 0;
            DbDataReader rdrSql = null;
            // There is no ORDER BY, so when several employees of one employer share a PIS, the
            // database decides which id comes first.
            var strSql = "SELECT empregadoId FROM Empregado WHERE Pis = @pis AND empregadorId = @empregadorId";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The PIS is bound with a length argument of 12.
                    CmdSql.Parameters.Add(ValidaString("@pis", pis,12));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));
                    // The reader is declared outside the using block so that the finally clause
                    // can close it even after an exception.
                    rdrSql = ExecuteDataReader(CmdSql);
                    // Only the first row is read; any other matching rows are ignored.
                    if (rdrSql.Read())
                    {
                        // Convert.ToInt32 throws InvalidCastException on DBNull, so a null id is
                        // left as 0 instead.
                        if (rdrSql.GetValue(0) != DBNull.Value)
                        {
                            idSequencial = Convert.ToInt32(rdrSql.GetValue(0));
                        }
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // The reader is still null when the failure happened before ExecuteDataReader
                // returned, so Close is called only on a reader that exists.
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }


            return idSequencial;
        }
		#endregion

        /// <summary>
        /// Runs the same query as PesquisarUltimoIdEmpregado but converts without a DBNull check,
        /// so a null id raises an exception that goes through the general catch.
        /// </summary>
        public int PesquisarIdEmpregadoPorPis(string pis, int empregadorId)
        {
            var idSequencial = 0;
            DbDataReader rdrSql = null;
            var strSql = "SELECT empregadoId FROM Empregado where Pis = @pis AND empregadorId = @empregadorId";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    CmdSql.Parameters.Add(ValidaString("@pis", pis, 12));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));
                    rdrSql = ExecuteDataReader(CmdSql);
                    if (rdrSql.Read())
                    {
                        // Convert.ToInt32 also accepts other numeric types, for example a decimal
                        // 42 becomes 42.
                        idSequencial = Convert.ToInt32(rdrSql.GetValue(0));
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }


            // Returns 0 when nothing matched or when the policy absorbed an error.
            return idSequencial;
        }

        /// <summary>
        /// Uses only Pis and EmpregadorId from the argument and returns a new entity built from the
        /// first matching row, not the argument itself.
        /// </summary>
        public virtual Bi.Entidade.Empregado PesquisarEmpregadosPorPis(Bi.Entidade.Empregado empregadoLista)
        {
            var strSql = "";
            DbDataReader rdrSql = null;
            var empregadoLst = new Bi.Entidade.Empregado();
            // The LEFT JOIN keeps employees that have no GrupoRepXusuario row, whose G columns
            // come back null. An employee with several group rows produces several rows, and ORDER
            // BY G.numero makes the first row the lowest numero; where nulls sort depends on the
            // database.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.numeroProx,G.numeroBarras, Cpf FROM Empregado " +
                     " LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.pis = @pis AND Empregado.EmpregadorId = @empregadorid ORDER BY G.numero";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    CmdSql.Parameters.Add(ValidaString("@pis", empregadoLista.Pis));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    rdrSql = ExecuteDataReader(CmdSql);
                    // When nothing matches, the entity is returned exactly as its constructor left
                    // it.
                    if (rdrSql.Read())
                    {
                        // GetInt32 requires the id column to be an integer type; it throws on
                        // DBNull or on other types.
                        empregadoLst.EmpregadoId = rdrSql.GetInt32(0);
                        // Null is replaced by "" before ToUpper runs, so a null name never reaches
                        // ToUpper.
                        empregadoLst.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        // The stored PIS, or "" when null, is passed through FormatarPis before it
                        // is assigned.
                        empregadoLst.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoLst.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        // The conditional has type decimal, with 0 promoted. Convert.ToUInt64
                        // rounds to the nearest integer and throws OverflowException for negative
                        // values: 12345.0 gives 12345, while -1 is caught by the general catch.
                        empregadoLst.Cartao = Convert.ToUInt64(rdrSql[4] is DBNull ? 0 : rdrSql.GetDecimal(4));
                        empregadoLst.Senha = (rdrSql[5] is DBNull ? "" : rdrSql.GetString(5));
                        // The conditional yields an object. Convert.ToBoolean accepts a bool or a
                        // number, and any nonzero number becomes true, for example 1 gives true
                        // and 0 gives false.
                        empregadoLst.VerificaBiometria = Convert.ToBoolean(rdrSql[6] is DBNull ? false : rdrSql.GetValue(6));
                        empregadoLst.PersonId = (rdrSql[7] is DBNull ? "" : rdrSql.GetString(7));
                        empregadoLst.Teclado = Convert.ToUInt64(rdrSql[8] is DBNull ? 0 : rdrSql.GetDecimal(8));
                        empregadoLst.CartaoProx = Convert.ToUInt64(rdrSql[9] is DBNull ? 0 : rdrSql.GetDecimal(9));
                        empregadoLst.CartaoBarras = Convert.ToUInt64(rdrSql[10] is DBNull ? 0 : rdrSql.GetDecimal(10));
                        // The CPF text is passed through the entity's somentenumeros before it is
                        // stored; null becomes "".
                        empregadoLst.Cpf = (rdrSql[11] is DBNull ? "" : empregadoLst.somentenumeros(rdrSql.GetString(11)));
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem =Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem =Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }
            return empregadoLst;
        }


        /// <summary>
        /// The correlated MAX(G.senha) subquery returns one row per employee, so no join duplicates
        /// appear. No card columns are selected, so Cartao, CartaoProx and CartaoBarras keep their
        /// constructor values.
        /// </summary>
        public virtual Bi.Entidade.Empregado PesquisarEmpregadosPorCpf(Bi.Entidade.Empregado empregadoLista)
        {
            var strSql = "";
            DbDataReader rdrSql = null;
            var empregadoLst = new Bi.Entidade.Empregado();
            // ORDER BY empregadoId makes the first row read the lowest id among employees of this
            // employer that share the CPF.
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId,Teclado, Cpf FROM Empregado " +
                     " WHERE Empregado.Cpf = @cpf AND Empregado.EmpregadorId = @empregadorid ORDER BY Empregado.empregadoId";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    CmdSql.Parameters.Add(ValidaString("@cpf", empregadoLista.Cpf));
                    CmdSql.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    rdrSql = ExecuteDataReader(CmdSql);
                    if (rdrSql.Read())
                    {
                        empregadoLst.EmpregadoId = rdrSql.GetInt32(0);
                        empregadoLst.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        empregadoLst.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoLst.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        // The column positions differ from the PIS query (senha is 4, Cpf is 8),
                        // so any change to the SELECT list must keep these indexes aligned.
                        empregadoLst.Senha = (rdrSql[4] is DBNull ? "" : rdrSql.GetString(4));
                        empregadoLst.VerificaBiometria = Convert.ToBoolean(rdrSql[5] is DBNull ? false : rdrSql.GetValue(5));
                        empregadoLst.PersonId = (rdrSql[6] is DBNull ? "" : rdrSql.GetString(6));
                        // Teclado uses the same decimal-to-UInt64 conversion as the card numbers,
                        // so a negative value raises OverflowException.
                        empregadoLst.Teclado = Convert.ToUInt64(rdrSql[7] is DBNull ? 0 : rdrSql.GetDecimal(7));
                        empregadoLst.Cpf = (rdrSql[8] is DBNull ? "" : empregadoLst.somentenumeros(rdrSql.GetString(8)));
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }
            return empregadoLst;
        }
        /// <summary>
        /// Searches across every employer. The first row by empregadoId wins, but with the LEFT
        /// JOIN the ORDER BY does not decide which group row's card numbers and senha that
        /// employee's first row carries.
        /// </summary>
        public virtual Bi.Entidade.Empregado PesquisarEmpregadosPorCpfSemEmpregador(string Cpf)
        {
            var strSql = "";
            DbDataReader rdrSql = null;
            var empregadoEnt = new Bi.Entidade.Empregado();
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.numeroProx,G.numeroBarras, Cpf FROM Empregado " +
                     " LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.Cpf = @cpf ORDER BY Empregado.empregadoId";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // CPF is the only filter; the value is bound without a length argument.
                    CmdSql.Parameters.Add(ValidaString("@cpf", Cpf));
                    rdrSql = ExecuteDataReader(CmdSql);
                    if (rdrSql.Read())
                    {
                        empregadoEnt.EmpregadoId = rdrSql.GetInt32(0);
                        empregadoEnt.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        empregadoEnt.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoEnt.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        empregadoEnt.Cartao = Convert.ToUInt64(rdrSql[4] is DBNull ? 0 : rdrSql.GetDecimal(4));
                        empregadoEnt.Senha = (rdrSql[5] is DBNull ? "" : rdrSql.GetString(5));
                        empregadoEnt.VerificaBiometria = Convert.ToBoolean(rdrSql[6] is DBNull ? false : rdrSql.GetValue(6));
                        empregadoEnt.PersonId = (rdrSql[7] is DBNull ? "" : rdrSql.GetString(7));
                        empregadoEnt.Teclado = Convert.ToUInt64(rdrSql[8] is DBNull ? 0 : rdrSql.GetDecimal(8));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(rdrSql[9] is DBNull ? 0 : rdrSql.GetDecimal(9));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(rdrSql[10] is DBNull ? 0 : rdrSql.GetDecimal(10));
                        // Null CPF becomes ""; otherwise the text goes through somentenumeros.
                        empregadoEnt.Cpf = (rdrSql[11] is DBNull ? "" : empregadoEnt.somentenumeros(rdrSql.GetString(11)));
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }
            return empregadoEnt;
        }

        /// <summary>
        /// This is the PIS counterpart of the previous method, with no employer filter and the same
        /// first-row and join behaviour.
        /// </summary>
        public virtual Bi.Entidade.Empregado PesquisarEmpregadosPorPisSemEmpregador(string Pis)
        {
            var strSql = "";
            DbDataReader rdrSql = null;
            var empregadoEnt = new Bi.Entidade.Empregado();
            strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId,Teclado,G.numeroProx,G.numeroBarras, Cpf FROM Empregado " +
                     " LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.Pis = @pis ORDER BY Empregado.empregadoId";
            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Only the PIS is bound here; no employer parameter exists in this query.
                    CmdSql.Parameters.Add(ValidaString("@pis", Pis));

                    rdrSql = ExecuteDataReader(CmdSql);
                    if (rdrSql.Read())
                    {
                        empregadoEnt.EmpregadoId = rdrSql.GetInt32(0);
                        empregadoEnt.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        empregadoEnt.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoEnt.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        empregadoEnt.Cartao = Convert.ToUInt64(rdrSql[4] is DBNull ? 0 : rdrSql.GetDecimal(4));
                        empregadoEnt.Senha = (rdrSql[5] is DBNull ? "" : rdrSql.GetString(5));
                        empregadoEnt.VerificaBiometria = Convert.ToBoolean(rdrSql[6] is DBNull ? false : rdrSql.GetValue(6));
                        empregadoEnt.PersonId = (rdrSql[7] is DBNull ? "" : rdrSql.GetString(7));
                        empregadoEnt.Teclado = Convert.ToUInt64(rdrSql[8] is DBNull ? 0 : rdrSql.GetDecimal(8));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(rdrSql[9] is DBNull ? 0 : rdrSql.GetDecimal(9));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(rdrSql[10] is DBNull ? 0 : rdrSql.GetDecimal(10));
                        // The column layout matches PesquisarEmpregadosPorPis, so the two mappings
                        // must change together.
                        empregadoEnt.Cpf = (rdrSql[11] is DBNull ? "" : empregadoEnt.somentenumeros(rdrSql.GetString(11)));
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }
            return empregadoEnt;
        }

        #region Pesquisas


        /// <summary>
        /// Método para pesquisar todos os Empregados
        /// </summary>
        /// <returns>Lista</returns>
        public  SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregados()
        {
            // The reader is closed in finally after the loop or after a failure, as in the
            // single-row queries.
            DbDataReader rdrSql = null;
            var empregadoLst = new SortableBindingList<Bi.Entidade.Empregado>();
            // One entity is built per joined row. An employee with N group rows appears N times,
            // each with that row's numero and senha, while an employee with no group rows appears
            // once with Cartao 0 and Senha "". Teclado, CartaoProx and CartaoBarras are not
            // selected.
            var strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha,verificaBIO,PersonId, Cpf FROM Empregado " +
                     " LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId ORDER BY G.numero";

            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    rdrSql = ExecuteDataReader(CmdSql);
                    // Each Read advances to the next row, and the loop ends when the reader is
                    // exhausted. With no employees, the list stays empty.
                    while (rdrSql.Read())
                    {
                        
                        // A fresh entity is created on each pass so that list items never share an
                        // instance.
                        var empregadoEnt = new Bi.Entidade.Empregado();
                        empregadoEnt.EmpregadoId = rdrSql.GetInt32(0);
                        empregadoEnt.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        empregadoEnt.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoEnt.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        empregadoEnt.Cartao = Convert.ToUInt64(rdrSql[4] is DBNull ? 0 : rdrSql.GetDecimal(4));
                        empregadoEnt.Senha = (rdrSql[5] is DBNull ? "" : rdrSql.GetString(5));
                        // Here the DBNull check comes before Convert.ToBoolean, which gives the
                        // same result as the single-row form.
                        empregadoEnt.VerificaBiometria = (rdrSql[6] is DBNull ? false : Convert.ToBoolean(rdrSql.GetValue(6)));
                        empregadoEnt.PersonId = (rdrSql[7] is DBNull ? "" : rdrSql.GetString(7));
                        // The CPF sits at index 8 in this SELECT, unlike the PIS and CPF lookups.
                        empregadoEnt.Cpf = (rdrSql[8] is DBNull ? "" : empregadoEnt.somentenumeros(rdrSql.GetString(8)));
                        empregadoLst.Add(empregadoEnt);
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem =Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem =Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }

            // If the policy absorbs an error halfway through, the rows already added are returned
            // as a partial list.
            return empregadoLst;
        }

        /// <summary>
        /// Método para pesquisar todos os Empregados
        /// </summary>
        /// <returns>Lista</returns>
        public SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosComTransacao()
        {
            // Same reader handling as PesquisarEmpregados, but the query differs.
            DbDataReader rdrSql = null;
            var empregadoLst = new SortableBindingList<Bi.Entidade.Empregado>();
            // The INNER JOIN on Cartao leaves out employees without a Cartao row and repeats an
            // employee once per card. Senha comes from the MAX subquery, so it is the same on
            // every repeated row.
            var strSql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,Cartao.numero, (SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,verificaBIO,PersonId FROM Empregado " +
                     "INNER JOIN Cartao ON Empregado.empregadoId = Cartao.empregadoId ORDER BY Cartao.numero";

            try
            {
                using (var CmdSql = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    rdrSql = ExecuteDataReader(CmdSql);
                    // Rows arrive sorted by Cartao.numero, and the list keeps that order.
                    while (rdrSql.Read())
                    {

                        var empregadoEnt = new Bi.Entidade.Empregado();
                        empregadoEnt.EmpregadoId = rdrSql.GetInt32(0);
                        empregadoEnt.Nome = (rdrSql[1] is DBNull ? "" : rdrSql.GetString(1)).ToUpper();
                        empregadoEnt.Pis = FormatarPis(rdrSql[2] is DBNull ? "" : rdrSql.GetString(2));
                        empregadoEnt.NomeExibicao = (rdrSql[3] is DBNull ? "" : rdrSql.GetString(3).ToUpper());
                        // Cartao here comes from Cartao.numero, not from GrupoRepXusuario, with
                        // the same decimal-to-UInt64 conversion.
                        empregadoEnt.Cartao = Convert.ToUInt64(rdrSql[4] is DBNull ? 0 : rdrSql.GetDecimal(4));
                        empregadoEnt.Senha = (rdrSql[5] is DBNull ? "" : rdrSql.GetString(5));
                        empregadoEnt.VerificaBiometria = (rdrSql[6] is DBNull ? false : Convert.ToBoolean(rdrSql.GetValue(6)));
                        empregadoEnt.PersonId = (rdrSql[7] is DBNull ? "" : rdrSql.GetString(7));
                        empregadoLst.Add(empregadoEnt);
                    }
                }
            }
            catch (OleDbException oleEx)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(oleEx, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                var rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (rdrSql != null)
                {
                    rdrSql.Close();
                }
            }

            // An empty list means either that no employee has a card or that an absorbed error
            // occurred before the first row was read.
            return empregadoLst;
        }
        #endregion
	}
}

/*
 * Reads and writes employee data: it updates the Empregado and Cartao tables, clears single card
 * numbers matched by personId, looks up one employee or its id by Pis or Cpf (with or without an
 * empregadorId filter), lists employees and inserts RepEmpregado links. Each method follows the
 * same path: build parameterized SQL, get a command through ConexaoDao.getInstance().Provedor, add
 * parameters with the inherited Valida* helpers, run ExecuteNonQuery or ExecuteDataReader, and map
 * rows into Bi.Entidade.Empregado objects. The only call between methods is
 * AtualizarEmpregadoComTransacao calling AtualizarCartaoEmpregadoComTransacao once its own update
 * has changed a row. Errors go either to the inherited Tratar* helpers or to the "Politica Da"
 * policy.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data.OracleClient;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe para comunicação com o Banco de Dados
    /// Tabela: Empregado
    /// </summary>
    public partial class Empregado : AcessoBanco
    {
        # region Atualizar Empregado

        /// <summary>
        /// Responsavel pelo Atualizar o Empregado no Banco de Dados
        /// </summary>
        /// <param name="empregadoEnt">Entidade Empregado</param>
        /// <returns>1 = se atualizado com sucesso e 0 = se não atualizado</returns>
        public int AtualizarEmpregadoComTransacao(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            // Holds the affected-row count. If the handlers below swallow an error, the count
            // reached before the error is returned, which is 0 when the first statement never ran.
            int retorno = 0;
            string sql;
            // Overwrites nome, nomeExibicao, senha, pis, verificaBIO, personId and Teclado
            // together, keyed only by empregadoId. A caller must therefore pass an entity that
            // holds every one of these values, not just the changed ones. Card numbers are not
            // written here; they go to Cartao through the second method.
            sql = "UPDATE Empregado " +
                  "SET  nome = @nome, nomeExibicao = @nomeexibicao, senha = @senha,  pis = @pis, verificaBIO = @verificabio, personId = @personid, " +
                  "Teclado = @teclado " +
                  "WHERE empregadoId = @empregadoid ";

            #endregion

            // The try covers both the employee update and the chained card update, so an exception
            // rethrown by the card method also ends up in the catches below.
            try
            {
                #region Try

                // The using block disposes the command at its end. The nested card update builds
                // its own command instead of reusing this one.
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in the same order as their placeholders appear in the
                    // SQL. That keeps the statement correct even where a provider binds by
                    // position rather than by name, so keep both lists aligned when editing either
                    // one.
                    comando.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    comando.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    comando.Parameters.Add(ValidaString("@senha", empregadoEnt.Senha, 4));
                    comando.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 11));
                    // VerificaBiometria goes through ValidaBIT and Teclado through ValidaDecimal.
                    // The read methods below turn these columns back into a bool and a UInt64.
                    comando.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    comando.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    comando.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    // empregadoId is the only WHERE key. An id that matches no row updates
                    // nothing, leaves retorno at 0 and skips the card update.
                    comando.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));

                    // Returns the number of Empregado rows changed. With a unique id this is 1 on
                    // a hit and 0 on a miss.
                    retorno = ExecuteNonQuery(comando);

                    // The Cartao row is updated only after the employee row really changed and the
                    // id is positive. The result is the sum of both counts: one employee row plus
                    // one Cartao row gives 2, while a missing Cartao row leaves the total at 1.
                    if ((retorno > 0) && (empregadoEnt.EmpregadoId > 0))
                    {
                        // AtualizarCartaoEmpregadoComTransacao catches its own errors. When its
                        // policy swallows one, it adds 0 and this method still reports the
                        // employee update.
                        retorno += AtualizarCartaoEmpregadoComTransacao(empregadoEnt);                        
                    }                    
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                // OleDb errors and all other errors go to separate inherited helpers. Whether the
                // caller sees the exception or just the current retorno depends on what those
                // helpers do.
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            
            // The value is 0, 1, 2 or more, following the summing rule above.
            return retorno;
        }


        /// <summary>
        /// Clears numeroBarras on the Empregado row only when both personId and the stored number
        /// equal the entity's values. A stale number clears nothing: an entity holding 123 against
        /// a stored 456 returns 0.
        /// </summary>
        public int RemoverCartaoBarrasEmpSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            int retorno = 0;
            string sql = "";
            // Writes 0 rather than NULL. The readers below also map a NULL number to 0, so callers
            // see both states the same way.
            sql = "UPDATE Empregado "+
                  "SET  numeroBarras = 0 WHERE personId = @personId and numeroBarras = @numeroBarras";
       
            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The ValidaString calls here take no third argument, unlike those in
                    // AtualizarEmpregadoComTransacao.
                    comando.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));
                    // The card number is bound as a decimal, the same type the readers expect from
                    // these columns through GetDecimal.
                    comando.Parameters.Add(ValidaDecimal("@numeroBarras", empregadoEnt.CartaoBarras));

                    // Returns 0 when the pair no longer matches, and more than 1 if several rows
                    // share that personId and number.
                    retorno = ExecuteNonQuery(comando);
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                // The error handling is the same as in AtualizarEmpregadoComTransacao. A swallowed
                // error returns 0, the same value as a non-matching pair.
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Same pattern as RemoverCartaoBarrasEmpSenior, applied to numeroProx and matched against
        /// the entity's CartaoProx.
        /// </summary>
        public int RemoverCartaoProxEmpSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            int retorno = 0;
            string sql = "";
            
            // Both conditions must hold. A row with the right personId but a different numeroProx
            // is left unchanged.
            sql = "UPDATE Empregado " +
                  "SET  numeroProx = 0 WHERE personId = @personId and numeroProx = @numeroProx";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));
                    comando.Parameters.Add(ValidaDecimal("@numeroProx", empregadoEnt.CartaoProx));

                    // As with the bar-code variant, 0 means either no match or a swallowed error.
                    retorno = ExecuteNonQuery(comando);
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Same pattern for the column numero, matched against the entity's Cartao value.
        /// </summary>
        public int RemoverCartaoSmartEmpSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            int retorno = 0;
            string sql = "";
            // Here the number placeholder comes before personId in the SQL, so the parameters
            // below are added in that order too.
            sql = "UPDATE Empregado " +
                  "SET  numero = 0 WHERE numero = @numeroSmart and personId = @personId ";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaDecimal("@numeroSmart",  empregadoEnt.Cartao));
                    comando.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));

                    // The count is read only after both parameters are bound. The same personId
                    // with any other numero is not touched.
                    retorno = ExecuteNonQuery(comando);
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return retorno;
        }


        /// <summary>
        /// Responsavel pelo Atualizar o Cartão do Empregado no Banco de Dados
        /// </summary>
        /// <param name="empregadoEnt">Entidade Empregado</param>
        /// <returns>1 = se atualizado com sucesso e 0 = se não atualizado</returns>
        public int AtualizarCartaoEmpregadoComTransacao(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            // Works on the Cartao table, not Empregado, and writes all three numbers at once. An
            // entity that carries only one changed number still overwrites the other two with
            // whatever it holds.
            int retorno = 0;
            string sql;
            // Every Cartao row with this empregadoId gets the same three numbers. If there is no
            // such row the result is 0 and no row is created.
            sql = "UPDATE Cartao " +
                  "SET numero = @numero, " +
                  " numeroProx = @numeroprox, " +
                  " numeroBarras = @numerobarras " +
                  "WHERE empregadoId = @empregadoid ";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Cartao, CartaoProx and CartaoBarras are UInt64 on the entity (the readers
                    // fill them through Convert.ToUInt64), and they are bound here as decimals.
                    comando.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    comando.Parameters.Add(ValidaDecimal("@numeroprox", empregadoEnt.CartaoProx));
                    comando.Parameters.Add(ValidaDecimal("@numerobarras", empregadoEnt.CartaoBarras));
                    comando.Parameters.Add(ValidaDecimal("@empregadoid", empregadoEnt.EmpregadoId));

                    // The count is what AtualizarEmpregadoComTransacao adds to its own result.
                    retorno = ExecuteNonQuery(comando);
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                // This error is handled inline instead of through TratarOleExcepTion. The resource
                // text errACONTECEU_ERRO_DB is attached under the key mensagem, where handlers run
                // by the policy can find it.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                // Exception.Data.Add throws ArgumentException when the key already exists. An
                // exception that reaches this catch already carrying mensagem therefore raises a
                // new error from this line.
                oleEx.Data.Add("mensagem", mensagem);
                // HandleException runs the handlers configured for the policy named Politica Da.
                // It returns true when that policy asks for the exception to be rethrown.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    // A bare throw keeps the original stack trace. When no rethrow is requested,
                    // execution falls through and the method returns its current retorno.
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                // This general catch must follow the OleDbException catch, because C# rejects a
                // general catch placed before a more specific one. Any other exception, such as an
                // overflow while binding, gets the errACONTECEU_ERRO_INESPERADO text instead.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }

            // Returns 0 when no Cartao row matched or when an error was swallowed.
            return retorno;
        }

        #endregion

        #region PesquisarArp
        /// <summary>
        /// Responsavel pelo Pesquisar o ID do Empregado no Banco de Dados pelo Pis e Empregador
        /// </summary>
        /// <param name="pis">Pis do Empregado</param>
        /// <param name="empregadorId">ID do Empregador</param>
        /// <returns>ID do empregado caso exista, senão 0</returns>
        public int PesquisarUltimoIdEmpregado(string pis, int empregadorId)
        {
            #region Variáveis

            // 0 is the not-found value. It is returned when no row matches, when the id column is
            // NULL, or when an error is swallowed.
            int retorno = 0;
            // Declared outside the try so that the finally block can reach it. It stays null if
            // the command throws before ExecuteDataReader returns.
            IDataReader dataReader = null;
            // Pis and empregadorId together select the row. Only the first row read is used, and
            // with no ORDER BY the database decides which row comes first.
            const string sql = "SELECT empregadoId FROM Empregado WHERE Pis = @pis AND empregadorId = @empregadorId";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaString("@pis", pis, 12));
                    comando.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));
                    // The reader stays open past the using block and is closed only in finally.
                    dataReader = ExecuteDataReader(comando);

                    // Read returns false on an empty result, which leaves retorno at 0.
                    if (dataReader.Read())
                    {
                        // The DBNull check keeps 0 for a NULL id, because Convert.ToInt32 on
                        // DBNull.Value throws InvalidCastException.
                        if (dataReader.GetValue(0) != System.DBNull.Value)
                        {
                            // Convert.ToInt32 accepts whatever numeric type the provider returns:
                            // an Int32 42 and a decimal 42 both give 42.
                            retorno = Convert.ToInt32(dataReader.GetValue(0));
                        }
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                // Close runs on success, on a swallowed error and before a rethrow propagates. The
                // null check covers failures that happen before the reader exists.
                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Método responsável pelo pesquisar o ID do empregado no Banco de Dados pelo seu Pis
        /// </summary>
        /// <param name="pis">Pis do Empregado</param>
        /// <param name="empregadorId">ID do Empregador</param>
        /// <returns>ID do empregado caso exista</returns>
        public int PesquisarIdEmpregadoPorPis(string pis, int empregadorId)
        {
            #region Variáveis

            // Same query and parameters as PesquisarUltimoIdEmpregado. It returns 0 when no row
            // matches or an error is swallowed.
            int retorno = 0;
            IDataReader dataReader = null;
            const string sql = "SELECT empregadoId FROM Empregado where Pis = @pis AND empregadorId = @empregadorId";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaString("@pis", pis, 12));
                    comando.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));
                    dataReader = ExecuteDataReader(comando);

                    // There is no DBNull check before the conversion. A NULL id makes
                    // Convert.ToInt32 throw InvalidCastException, which goes to the general catch.
                    if (dataReader.Read())
                    {
                        retorno = Convert.ToInt32(dataReader.GetValue(0));
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                // The reader is closed whatever the outcome, as in the method above.
                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Responsavel pelo Pesquisar Empregados no Banco de Dados Pelo Pis
        /// </summary>
        /// <returns>Empregado</returns>
        public virtual BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadosPorPis(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoLista)
        {
            #region Sql 

            string sql = "";

            IDataReader dataReader = null;
            // Starts as an empty entity and is returned as-is when no row matches or an error is
            // swallowed. The result is never null, so callers must inspect its fields to tell a
            // miss from a hit.
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // The column order fixes the reader indexes below, from 0 (empregadoId) to 11 (Cpf);
            // adding or moving a column means renumbering every call. ORDER BY numero makes the
            // mapped row the one with the lowest numero when several rows share the Pis and the
            // empregador.
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras, Cpf " +
                          "FROM Empregado " +
                          " WHERE Empregado.pis = @pis AND Empregado.EmpregadorId = @empregadorid ORDER BY numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The passed entity serves only as a filter through Pis and EmpregadorId. The
                    // result is a separate new object.
                    comando.Parameters.Add(ValidaString("@pis", empregadoLista.Pis));
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    dataReader = ExecuteDataReader(comando);

                    // Uses if rather than while, so any later rows are ignored.
                    if (dataReader.Read())
                    {
                        retorno.EmpregadoId = dataReader.GetInt32(0);
                        // A NULL string maps to an empty string. Names are upper-cased with the
                        // current culture, so joão becomes JOÃO.
                        retorno.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        retorno.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        // The ternary mixes an int 0 and a decimal, so both branches are decimal.
                        // Convert.ToUInt64 then rounds to the nearest even integer (12.5 gives 12,
                        // 13.5 gives 14) and throws OverflowException for a negative value such as
                        // -1, which lands in the general catch.
                        retorno.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        retorno.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        // Convert.ToBoolean accepts a bool, a number (nonzero is true, so 1 gives
                        // true) or the text True or False. Other text such as "1" throws
                        // FormatException.
                        retorno.VerificaBiometria = (dataReader[6] is DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        retorno.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        // Teclado, CartaoProx and CartaoBarras follow the same NULL-to-0 and
                        // rounding rule as Cartao.
                        retorno.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetDecimal(8));
                        retorno.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetDecimal(9));
                        retorno.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetDecimal(10));
                        // Cpf passes through the entity's own somentenumeros before being stored
                        // on the result. A NULL becomes an empty string without that call.
                        retorno.Cpf = dataReader[11] is DBNull ? "" : retorno.somentenumeros(dataReader.GetString(11));
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                // Same inline policy handling as in AtualizarCartaoEmpregadoComTransacao. When an
                // error is swallowed, the entity is returned filled only up to the column that
                // failed.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                if (dataReader != null)
                {
                    // The reader is closed even when mapping stopped midway through the row.
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }


        /// <summary>
        /// Same mapping as PesquisarEmpregadosPorPis, filtered by Cpf and EmpregadorId instead. The
        /// filter is compared with the stored Cpf text as passed, so the caller's value must match
        /// the stored form exactly.
        /// </summary>
        public virtual BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadosPorCpf(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoLista)
        {
            #region Sql 

            string sql = "";

            IDataReader dataReader = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras, Cpf " +
                          "FROM Empregado " +
                          " WHERE Empregado.Cpf = @cpf AND Empregado.EmpregadorId = @empregadorid ORDER BY numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only Cpf and EmpregadorId are read from the passed entity.
                    comando.Parameters.Add(ValidaString("@cpf", empregadoLista.Cpf));
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadoLista.EmpregadorId));
                    dataReader = ExecuteDataReader(comando);

                    // As in the Pis look-up, only the row with the lowest numero is mapped.
                    if (dataReader.Read())
                    {
                        retorno.EmpregadoId = dataReader.GetInt32(0);
                        retorno.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        retorno.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        retorno.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        retorno.VerificaBiometria = (dataReader[6] is DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        retorno.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        retorno.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetDecimal(8));
                        retorno.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetDecimal(9));
                        retorno.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetDecimal(10));
                        retorno.Cpf = dataReader[11] is DBNull ? "" : retorno.somentenumeros(dataReader.GetString(11));
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                // A swallowed error here also returns the entity filled up to the column that
                // failed.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }


        /// <summary>
        /// Looks up by Cpf across every employer. When several rows match, only the one with the
        /// lowest numero is mapped, and empregadorId is not in the column list, so the result does
        /// not say which employer it belongs to.
        /// </summary>
        public virtual BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadosPorCpfSemEmpregador(string Cpf)
        {
            #region Sql 

            string sql = "";

            IDataReader dataReader = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras, Cpf " +
                          "FROM Empregado " +
                          " WHERE Empregado.Cpf = @cpf ORDER BY numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The Cpf argument is bound directly, with no entity wrapper.
                    comando.Parameters.Add(ValidaString("@cpf", Cpf));
                    dataReader = ExecuteDataReader(comando);

                    // Returns an empty entity on a miss, as the other single-row look-ups do.
                    if (dataReader.Read())
                    {
                        retorno.EmpregadoId = dataReader.GetInt32(0);
                        retorno.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        retorno.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        retorno.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        retorno.VerificaBiometria = (dataReader[6] is DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        retorno.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        retorno.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetDecimal(8));
                        retorno.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetDecimal(9));
                        retorno.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetDecimal(10));
                        retorno.Cpf = dataReader[11] is DBNull ? "" : retorno.somentenumeros(dataReader.GetString(11));
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Pis counterpart of PesquisarEmpregadosPorCpfSemEmpregador, with the same
        /// first-row-by-numero rule and no employer filter.
        /// </summary>
        public virtual BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadosPorPisSemEmpregador(string Pis)
        {
            #region Sql 

            string sql = "";
           
            IDataReader dataReader = null;
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado retorno = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId,Teclado,numeroProx,numeroBarras, Cpf " +
                          "FROM Empregado " +
                          " WHERE Empregado.Pis = @pis ORDER BY numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The Pis argument is compared as passed, so it must match the stored text
                    // exactly.
                    comando.Parameters.Add(ValidaString("@pis", Pis));
                    dataReader = ExecuteDataReader(comando);

                    // Later rows for the same Pis under other employers are skipped.
                    if (dataReader.Read())
                    {
                        retorno.EmpregadoId = dataReader.GetInt32(0);
                        retorno.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        retorno.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        retorno.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        retorno.VerificaBiometria = (dataReader[6] is DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        retorno.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        retorno.Teclado = Convert.ToUInt64(dataReader[8] is DBNull ? 0 : dataReader.GetDecimal(8));
                        retorno.CartaoProx = Convert.ToUInt64(dataReader[9] is DBNull ? 0 : dataReader.GetDecimal(9));
                        retorno.CartaoBarras = Convert.ToUInt64(dataReader[10] is DBNull ? 0 : dataReader.GetDecimal(10));
                        retorno.Cpf = dataReader[11] is DBNull ? "" : retorno.somentenumeros(dataReader.GetString(11));
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Responsavel pela Inclusão do vínculo entre o Rep e o Empregado
        /// </summary>
        /// <param name="empregadoEnt">Entidade Empregado</param>
        /// <returns>Quantidade de registros inseridos</returns>
        public int InserirRepEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            #region Sql

            // The count of inserted rows: 1 on success, and 0 when the insert fails and the policy
            // swallows the error.
            int retorno = 0;
            string sql;
            // Inserts a link row without first checking whether the same pair already exists.
            sql = "INSERT INTO RepEmpregado (repId, empregadoId) " +
                              "VALUES(@repId,@empregadoid)";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // repId is always the constant 1, not a value taken from the entity, so every
                    // link inserted here names the same repId. Both values go through
                    // ValidaObjeto.
                    comando.Parameters.Add(ValidaObjeto("@repId", 1));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Returns 1 for the single inserted row.
                    retorno = ExecuteNonQuery(comando);
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Responsavel pela Preenchimento dos Dados no tableAdapter no Formulario
        /// Preenche o tabela Empregado com todos os Empregados ordenados numericamente
        /// </summary>
        /// <returns>tabela Empregado</returns>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregados()
        {
            #region Variáveis

            IDataReader dataReader = null;
            // An empty list, never null, comes back when the table is empty or an error is
            // swallowed. In the second case it holds the rows mapped before the failure.
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> retorno = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            // Only nine columns are selected. Teclado, numeroProx and numeroBarras are left out,
            // so those entity properties keep their defaults, and Cpf sits at index 8 instead of
            // 11.
            string sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId, Cpf FROM Empregado "+
                         
                          " ORDER BY numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dataReader = ExecuteDataReader(comando);

                    // while maps every row, in ORDER BY numero order.
                    while (dataReader.Read())
                    {
                        // A new entity is created for each row, so list entries never share one
                        // object.
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado entidade = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        entidade.EmpregadoId = dataReader.GetInt32(0);
                        entidade.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        entidade.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        entidade.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        // The same NULL-to-0 and rounding rule for card numbers as in the
                        // single-row readers.
                        entidade.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        entidade.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        entidade.VerificaBiometria = (dataReader[6] is DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        entidade.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        // Index 8 matches the shorter column list above.
                        entidade.Cpf = dataReader[8] is DBNull ? "" : entidade.somentenumeros(dataReader.GetString(8));

                        retorno.Add(entidade);
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            return retorno;
        }

        /// <summary>
        /// Responsavel pela Preenchimento dos Dados no tableAdapter no Formulario
        /// Preenche o tabela Empregado com todos os Empregados ordenados numericamente
        /// </summary>
        /// <returns>tabela Empregado</returns>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> PesquisarEmpregadosComTransacao()
        {
            #region Variáveis

            // Same cleanup and result rules as PesquisarEmpregados.
            IDataReader dataReader = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> retorno = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            // The INNER JOIN keeps only employees that have a Cartao row, and an employee with two
            // Cartao rows appears twice. The card number comes from Cartao.numero, not
            // Empregado.numero, and Cpf is not read at all.
            string sql = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,Cartao.numero, senha,verificaBIO,PersonId " +
                          "FROM Empregado INNER JOIN Cartao ON Empregado.empregadoId = Cartao.empregadoId " +
                          " ORDER BY Cartao.numero";

            #endregion

            try
            {
                #region Try

                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dataReader = ExecuteDataReader(comando);

                    // Rows arrive sorted by Cartao.numero and are added in that order.
                    while (dataReader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado entidade = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        // The mapping matches PesquisarEmpregados for indexes 0 to 7. Index 4 now
                        // holds the joined card number.
                        entidade.EmpregadoId = dataReader.GetInt32(0);
                        entidade.Nome = dataReader[1] is DBNull ? "" : dataReader.GetString(1).ToUpper();
                        entidade.Pis = FormatarPis(dataReader[2] is DBNull ? "" : dataReader.GetString(2));
                        entidade.NomeExibicao = dataReader[3] is DBNull ? "" : dataReader.GetString(3).ToUpper();
                        entidade.Cartao = Convert.ToUInt64(dataReader[4] is DBNull ? 0 : dataReader.GetDecimal(4));
                        entidade.Senha = dataReader[5] is DBNull ? "" : dataReader.GetString(5);
                        entidade.VerificaBiometria = (dataReader[6] is System.DBNull) ? false : Convert.ToBoolean(dataReader.GetValue(6));
                        entidade.PersonId = dataReader[7] is DBNull ? "" : dataReader.GetString(7);

                        retorno.Add(entidade);
                    }
                }

                #endregion
            }
            catch (OleDbException oleEx)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                oleEx.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(oleEx, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            catch (Exception ex)
            {
                #region Catch

                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }

                #endregion
            }
            finally
            {
                #region Finally

                // The reader is closed even when the join returned no rows.
                if (dataReader != null)
                {
                    dataReader.Close();
                }

                #endregion
            }

            // Returns the list, which may be partial after a swallowed error.
            return retorno;
        }

        #endregion
    }
}

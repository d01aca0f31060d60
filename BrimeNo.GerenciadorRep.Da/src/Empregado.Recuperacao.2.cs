/*
 * Reads employees of one employer from the Empregado table, alone or joined with their
 * GrupoRepXusuario rows, and maps each row to a Bi.Entidade.Empregado or fills a UsuarioBio. Every
 * query method follows the same path: build the SQL, get a command from ConexaoDao's provider, add
 * parameters, read through ExecuteDataReader, map columns by position, and close the reader in
 * finally. Unless the registry flag COLETA_ARQUIVO_AFD is set, the list loaders validate each row,
 * first pointing the shared field listaEmpregadoAux at the list built so far. Errors go through
 * the "Politica Da" exception policy, which decides whether they are rethrown or the method
 * returns what it has.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Data.OracleClient;
using System.IO;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Fills usuarioBioEnt from the employee whose Pis matches IdBiometria for the given
        /// EmpregadorID and returns the same object. If no row matches, the four mapped fields are
        /// left as they were; if several match, only the first row read is used.
        /// </summary>
        public UsuarioBio AssociarEmpregadoBioPorPis(UsuarioBio usuarioBioEnt)
        {
            string sql = "";
            DbDataReader dr = null;

            // MAX reduces any number of GrupoRepXusuario rows to a single senha per employee, so
            // the subquery cannot return several values; with no group row it yields NULL, which
            // becomes "" below.
            sql =
                "SELECT " +
                "Empregado.empregadoId,nome,(SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,Empregado.Pis " +
                "FROM Empregado  where Empregado.Pis=@numero and Empregado.empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The number is padded to 12 characters, so IdBiometria 12345 is sent as
                    // "000000012345" and matches only a Pis stored with the same leading zeros.
                    cmd.Parameters.Add(ValidaString("@numero", usuarioBioEnt.IdBiometria.ToString().PadLeft(12, '0')));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", usuarioBioEnt.EmpregadorID));

                    dr = ExecuteDataReader(cmd);

                    // Read is called once, so extra matching rows are ignored.
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        // Nome is stored in upper case; a NULL name becomes "" rather than null.
                        usuarioBioEnt.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Pis = (dr[3] is DBNull) ? "" : dr.GetString(3);
                    }
                }
            }
            catch (OleDbException ex)
            {
                // OleDbException is caught ahead of the general handler so that it carries the
                // database message; the text goes into ex.Data under "mensagem" for code further
                // up to show.
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                // HandleException applies the configured policy and returns whether to rethrow;
                // when it returns false the error is swallowed and the method returns the entity
                // as filled so far.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            finally
            {
                // dr is still null if the failure happened before ExecuteDataReader returned,
                // hence the check; the command itself is disposed by its using block.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return usuarioBioEnt;
        }

        /// <summary>
        /// Same lookup as the Pis version, but it matches Empregado.Cpf and writes Cpf instead of
        /// Pis.
        /// </summary>
        public UsuarioBio AssociarEmpregadoBioPorCpf(UsuarioBio usuarioBioEnt)
        {
            string sql = "";
            DbDataReader dr = null;

            sql =
                "SELECT " +
                "Empregado.empregadoId,nome,(SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,Empregado.Cpf " +
                "FROM Empregado  where Empregado.Cpf=@numero and Empregado.empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Cpf is padded to 11 characters, so 12345 is sent as "00000012345".
                    cmd.Parameters.Add(ValidaString("@numero", usuarioBioEnt.IdBiometria.ToString().PadLeft(11, '0')));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", usuarioBioEnt.EmpregadorID));

                    dr = ExecuteDataReader(cmd);

                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        usuarioBioEnt.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Cpf = (dr[3] is DBNull) ? "" : dr.GetString(3);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return usuarioBioEnt;
        }

        /// <summary>
        /// Loads the employer's employees joined with their group data, ordered by nome and capped
        /// at 10000 rows, and stops the whole load at the first row that fails validation.
        /// </summary>
        public virtual List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorRepPlus(int empregadorId)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();
            string mensagemErro = "";

            // The LEFT JOIN keeps employees with no GrupoRepXusuario row, whose group columns come
            // back NULL. It also repeats an employee once for each matching group row, so the same
            // EmpregadoId can appear more than once.
            string sql =
                "SELECT TOP 10000" +
                " empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, cpf " +
                "FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.empregadorId = @empregadorid order by nome";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.EmpregadoId = dr.GetInt32(0);
                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        e.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        e.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3).ToUpper();
                        // A NULL numeric column becomes 0. GetDecimal expects a decimal value;
                        // Convert.ToUInt64 rounds a fraction to the nearest integer and throws
                        // OverflowException for a negative value.
                        e.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        e.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        // A NULL flag reads as false; otherwise Convert.ToBoolean converts
                        // whatever type the provider returns, such as a bit or a number.
                        e.VerificaBiometria = (!(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6)));
                        e.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        e.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        e.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        e.DuplaVerificacao = (!(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10)));
                        e.Cpf = (dr[11] is DBNull) ? "" : e.somentenumeros(dr.GetString(11));

                        // e is added only after validation, so at this point the field refers to a
                        // list holding just the earlier rows; whatever reads listaEmpregadoAux
                        // during validation sees that partial list.
                        this.listaEmpregadoAux = lista;

                        //Não pode efetuar a validação do arquivo AFD pois ele não utiliza os dados que 
                        //estão sendo validados nessa função
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // Card and keypad numbers are passed as text, so a NULL column that
                            // became 0 reaches the validator as "0", not "".
                            mensagemErro = this.ValidaParametrosEmpregadoRepPlus(e.Nome, e.Pis, e.CartaoBarras.ToString(), e.CartaoProx.ToString(), e.Teclado.ToString(), e.NomeExibicao, false, e.Senha, e.VerificaBiometria);

                            if (mensagemErro != "")
                            {
                                // The message is logged before the throw, so it is kept even if a
                                // caller discards the exception.
                                CreateLogFile(mensagemErro);
                                // Throwing here ends the loop. The general catch then finds
                                // mensagemErro non-empty and rethrows without consulting the
                                // policy.
                                throw new Exception(mensagemErro);
                            }
                        }

                        lista.Add(e);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // An empty mensagemErro means the failure did not come from validation, so the
                // policy decides; otherwise the validation text is attached and the exception
                // always propagates.
                if (mensagemErro == "")
                {
                    string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);

                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                    if (rethrow == true)
                    {
                        throw;
                    }
                }
                else
                {
                    string msg = mensagemErro;
                    ex.Data.Add("mensagem", msg);
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // When the policy swallowed an error, this list holds only the rows read before it.
            return lista;
        }

        /// <summary>
        /// Loads the same joined data ordered by G.numero with no row cap and validates each whole
        /// entity. Invalid rows are only logged and still returned.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregador(int empregadorId)
        {
            string sql = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();
            string mensagemErro = "";

            sql =
                "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Cpf " +
                "FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.empregadorId = @empregadorid ORDER BY G.numero";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.EmpregadoId = dr.GetInt32(0);
                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        e.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        e.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3).ToUpper();
                        e.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        e.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        e.VerificaBiometria = (!(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6)));
                        e.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        e.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        e.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        e.DuplaVerificacao = (!(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10)));
                        e.Cpf = (dr[11] is DBNull) ? "" : e.somentenumeros(dr.GetString(11));

                        this.listaEmpregadoAux = lista;

                        //Não pode efetuar a validação do arquivo AFD pois ele não utiliza os dados que 
                        //estão sendo validados nessa função
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // A non-empty message does not stop the load; the row is logged and
                            // kept.
                            mensagemErro = this.ValidaParametrosEmpregado(e, false);

                            if (mensagemErro != "")
                            {
                                CreateLogFile(mensagemErro);
                            }
                        }

                        lista.Add(e);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // mensagemErro keeps the result of the last validated row. An exception raised
                // after a row that failed validation therefore takes the else branch and is
                // rethrown with that row's message, bypassing the policy.
                if (mensagemErro == "")
                {
                    string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msg);

                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                    if (rethrow == true)
                    {
                        throw;
                    }
                }
                else
                {
                    string msg = mensagemErro;
                    ex.Data.Add("mensagem", msg);
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return lista;
        }

        /// <summary>
        /// Remove os caracteres especiais (acentos) e troca aspas simples e parênteses por espaço.
        /// </summary>
        private string RemoveCaracteresInvalidos(string text)
        {
            // FormD splits each accented letter into a base letter plus a combining mark, and the
            // loop drops the marks. "D'Ávila (Jr)" becomes "D'Avila (Jr)" here and "D Avila  Jr "
            // after the replacements. A null text throws at Normalize.
            StringBuilder sbReturn = new StringBuilder();
            var arrayText = text.Normalize(NormalizationForm.FormD).ToCharArray();
            foreach (char letter in arrayText)
                if (CharUnicodeInfo.GetUnicodeCategory(letter) != UnicodeCategory.NonSpacingMark)
                    sbReturn.Append(letter);
            
            sbReturn = sbReturn.Replace("'"," ");
            sbReturn = sbReturn.Replace("("," ");
            sbReturn = sbReturn.Replace(")"," ");
            
            return sbReturn.ToString();
        }

        #region " CreateLogFile"
        /// <summary>
        /// Appends message as one line to the day's log file and echoes it to the console. Returns
        /// true on success and false when any step throws; errors never propagate to the caller.
        /// </summary>
        public static bool CreateLogFile(string message)
        {
            try
            {
                // The file goes in a folder named yyyyMMdd under LOG in the current directory, and
                // its name carries the same day as dd.MM. The folders are created when missing.
                string filePath = Environment.CurrentDirectory + "\\LOG\\" + DateTime.Now.Date.ToString("yyyyMMdd") + "\\LOG_" + DateTime.Now.Date.ToString("dd.MM") + "_TOPDRIVER_EXCEPTION.txt";
                FileStream fs;
                // When the file is missing, the folder chain is created first (this does nothing
                // if it exists) and an empty file is made, so the append below has a target.
                if (!File.Exists(filePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    using (fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    { }
                    fs.Close();
                }
                Console.WriteLine(message);
                // The second argument true opens the file in append mode, so earlier messages of
                // the same day are kept.
                StreamWriter sw = new StreamWriter(filePath, true); //append file
                sw.Write(message + Environment.NewLine);
                sw.Close();
                sw = null;
                return true;
            }

            catch (Exception ex)
            {
                // A failure is reported as an error entry in the Windows event log with event id
                // 6000 instead of being thrown.
                System.Diagnostics.EventLog.WriteEntry("MIDocShare", "Error in CreateLogFile" + ex.Message.ToString(), System.Diagnostics.EventLogEntryType.Error, 6000);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Runs the joined query and returns one EmpregadosInvalidos entry per row whose validation
        /// message is not empty. The employee list is built along the way but not returned.
        /// </summary>
        public SortableBindingList<EmpregadosInvalidos> RecuperarEmpregadosDBByEmpregadorDadosInvalidos(int empregadorId)
        {
            string sql = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();
            SortableBindingList<EmpregadosInvalidos> listaErros = new SortableBindingList<EmpregadosInvalidos>();
            string mensagemErro = "";

            // There is no duplaVerificacao column in this query, so Cpf is read from position 10.
            sql =
                "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras, Cpf " +
                "FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.empregadorId = @empregadorid ORDER BY G.numero";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.EmpregadoId = dr.GetInt32(0);
                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        e.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        e.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3).ToUpper();
                        e.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        e.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        e.VerificaBiometria = (!(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6)));
                        e.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        e.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        e.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        e.Cpf = (dr[10] is DBNull) ? "" : e.somentenumeros(dr.GetString(10)); ;

                        this.listaEmpregadoAux = lista;

                        //Não pode efetuar a validação do arquivo AFD pois ele não utiliza os dados que 
                        //estão sendo validados nessa função
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // The second argument is true here, whereas the loader that only logs
                            // passes false.
                            mensagemErro = this.ValidaParametrosEmpregado(e, true);

                            if (mensagemErro != "")
                            {
                                // An employee with several group rows is validated once per row
                                // and can appear several times in the result.
                                EmpregadosInvalidos eInvalido = new EmpregadosInvalidos();

                                eInvalido.empregadoId = e.EmpregadoId;
                                eInvalido.Nome = e.Nome.ToUpper();
                                eInvalido.Descricao = mensagemErro;

                                listaErros.Add(eInvalido);
                            }
                        }

                        lista.Add(e);
                    }
                }
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is handled here; any other exception leaves the method once
                // finally has closed the reader.
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // With COLETA_ARQUIVO_AFD set, no validation runs and the result is always empty.
            return listaErros;
        }


        /// <summary>
        /// Collects invalid employees as the method above does, but checks them field by field
        /// through ValidaParametrosEmpregadoRepPlus; its query reads neither duplaVerificacao nor
        /// Cpf.
        /// </summary>
        public SortableBindingList<EmpregadosInvalidos> RecuperarEmpregadosDBByEmpregadorDadosInvalidosRepPlus(int empregadorId)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();
            SortableBindingList<EmpregadosInvalidos> listaErros = new SortableBindingList<EmpregadosInvalidos>();
            string mensagemErro = "";

            string sql =
                "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras " +
                "FROM Empregado LEFT JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId WHERE Empregado.empregadorId = @empregadorid ORDER BY G.numero";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.EmpregadoId = dr.GetInt32(0);
                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        e.Pis = (dr[2] is DBNull) ? "" : dr.GetString(2);
                        e.NomeExibicao = (dr[3] is DBNull) ? "" : dr.GetString(3).ToUpper();
                        e.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        e.Senha = (dr[5] is DBNull) ? "" : dr.GetString(5);
                        e.VerificaBiometria = (!(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6)));
                        e.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        e.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        e.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));

                        this.listaEmpregadoAux = lista;

                        //Não pode efetuar a validação do arquivo AFD pois ele não utiliza os dados que 
                        //estão sendo validados nessa função
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // This is the same call as in the RepPlus loader. Here a failure is
                            // recorded in listaErros and the loop goes on instead of throwing.
                            mensagemErro = this.ValidaParametrosEmpregadoRepPlus(e.Nome, e.Pis, e.CartaoBarras.ToString(), e.CartaoProx.ToString(), e.Teclado.ToString(), e.NomeExibicao, false, e.Senha, e.VerificaBiometria);

                            if (mensagemErro != "")
                            {
                                EmpregadosInvalidos eInvalido = new EmpregadosInvalidos();

                                eInvalido.empregadoId = e.EmpregadoId;
                                eInvalido.Nome = e.Nome.ToUpper();
                                eInvalido.Descricao = mensagemErro;

                                listaErros.Add(eInvalido);
                            }
                        }

                        lista.Add(e);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // Contains one entry per failing joined row, and is empty when nothing failed or
            // validation was skipped.
            return listaErros;
        }

        /// <summary>
        /// Returns at most two employees whose Pis occurs more than once for the employer; an empty
        /// list means there is no duplicate.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorPisDuplicado(int empregadorId)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();

            // COUNT(pis) skips NULLs, so only real values form groups. The rows are sorted by pis,
            // and the smallest duplicated value has at least two rows, so TOP 2 returns two
            // employees sharing that one Pis. With "111" twice and "222" three times, both rows
            // carry "111".
            string sql =
                "select top 2 Pis, nome from Empregado" +
                "	where empregadorId = @empregadorid and pis in (SELECT pis FROM Empregado where empregadorId = @empregadorid group by pis having count(pis) > 1) and (pis is not null and pis <> ' ') order by pis ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        // Columns are read by position: Pis is column 0 and nome is column 1.
                        e.Pis = (dr[0] is DBNull) ? "" : dr.GetString(0);

                        lista.Add(e);
                    }

                }

            }


            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return lista;
        }

        /// <summary>
        /// Returns up to two employees of the employer whose Pis is NULL or empty. The query has no
        /// ORDER BY, so the database chooses which two.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorSemPis(int empregadorId)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> lista = new List<Bi.Entidade.Empregado>();

            // The limit of two is enough to tell whether any such employee exists and to show one
            // or two examples; an empty list means every employee has a Pis.
            string sql =
               "select top 2 Pis, nome from Empregado" +
                "	where empregadorId = @empregadorid and (pis is null or pis = '') ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado e = new Bi.Entidade.Empregado();

                        e.Nome = (dr[1] is DBNull) ? "" : dr.GetString(1).ToUpper();
                        e.Pis = (dr[0] is DBNull) ? "" : dr.GetString(0);

                        lista.Add(e);
                    }
                }
            }


            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow == true)
                {
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // On a swallowed error this can be empty even when employees without a Pis exist.
            return lista;
        }
    }
}

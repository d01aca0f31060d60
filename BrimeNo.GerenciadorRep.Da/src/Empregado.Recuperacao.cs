/*
 * Reads the employees of one employer, or the pending inclusions of one REP, from the database
 * into entity objects. Unless the COLETA_ARQUIVO_AFD registry flag is set, it runs each row
 * through a validation routine and reports invalid rows, either as a bindable list or as lines in
 * a daily exception log file. Each query method follows the same path: build a command through the
 * ConexaoDao singleton, bind @empregadorid (and @RepId), read rows with DBNull turned into an
 * empty string, zero or false, and close the reader in finally. The validating loops point the
 * shared listaEmpregadoAux field at the list of rows read so far. Small helpers map terminal ids
 * to card fields or ORDER BY clauses, and a batch delete commits after each employee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Data.OleDb;

using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.IO;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Copies one of the two stored card numbers into both Cartao and Teclado, chosen by
        /// terminal id. Ids 1, 2, 6, 8, 9 and 11 take CartaoBarras, and ids 3, 7, 10 and 12 take
        /// CartaoProx. Any other id matches no case, so the entity keeps the Cartao and Teclado it
        /// already had. For example, id 7 with CartaoProx 4521 leaves both fields at 4521.
        /// </summary>
        private static void CarregarCartao(int TerminalId, BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            switch (TerminalId)
            {
                case 1:
                case 2:
                case 6:
                case 8:
                case 9:
                case 11:
                    empregadoEnt.Cartao = empregadoEnt.CartaoBarras;
                    empregadoEnt.Teclado = empregadoEnt.CartaoBarras;
                    break;
                case 3:
                case 7:
                case 10:
                case 12:
                    empregadoEnt.Cartao = empregadoEnt.CartaoProx;
                    empregadoEnt.Teclado = empregadoEnt.CartaoProx;
                    break;
            }
        }

        /// <summary>
        /// Returns an ORDER BY clause using the same terminal-id groups as CarregarCartao: barcode
        /// ids sort by NumeroBarras, proximity ids by NumeroProx, and every other id falls to the
        /// default and sorts by numero. The leading space lets the result be appended directly
        /// after a WHERE clause; id 3 yields " Order by NumeroProx".
        /// </summary>
        private static string OrdernarCartao(int TerminalId)
        {
            string OrderBy = " ";

            switch (TerminalId)
            {
                case 1:
                case 2:
                case 6:
                case 8:
                case 9:
                case 11:
                    OrderBy = " Order by NumeroBarras";
                    break;
                case 3:
                case 7:
                case 10:
                case 12:
                    OrderBy = " Order by NumeroProx";
                    break;
                default:
                    OrderBy = " Order by numero";
                    break;
            }

            return OrderBy;
        }

        /// <summary>
        /// Appends one message line to a per-day log file, echoes it to the console, and returns
        /// true. The path starts at the current directory, then LOG, then a folder named by the
        /// date as yyyyMMdd, then a file named LOG_ plus the day and month as dd.MM plus
        /// _TOPDRIVER_EXCEPTION.txt. Any failure, such as an unwritable folder, is caught and
        /// written to the Windows event log under the source string shown, with event id 6000. In
        /// that case false is returned and nothing is thrown to the caller.
        /// </summary>
        public static bool CreateLogFile(string message)
        {
            try
            {
                string path = Environment.CurrentDirectory + "\\LOG\\" + DateTime.Now.Date.ToString("yyyyMMdd") + "\\" + "LOG" + "_" + DateTime.Now.Date.ToString("dd.MM") + "_TOPDRIVER_EXCEPTION.txt";

                // On the first message of a day, the folder and an empty file are created.
                // CreateDirectory does nothing if the folder already exists, and FileMode.Append
                // creates the file without truncating anything.
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    FileStream stream;
                    using (stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { }

                    stream.Close();
                }
                
                Console.WriteLine(message);

                // The writer opens in append mode, so earlier messages of the same day are kept.
                // Each call opens and closes the file, so no text stays buffered between messages.
                StreamWriter w = new StreamWriter(path, true);

                w.Write(message + Environment.NewLine);

                w.Close();
                w = null;

                return true;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("MIDocShare", "Error in CreateLogFile" + ex.Message.ToString(), EventLogEntryType.Error, 6000);
                return false;
            }
        }

        /// <summary>
        /// Reads every employee of the employer in numero order and returns only the rows the
        /// validation routine rejects. Each rejected row becomes an EmpregadosInvalidos with the
        /// id, the upper-cased name and the validation text. When COLETA_ARQUIVO_AFD is set, no row
        /// is validated and the result is empty. The full employee list built here reaches other
        /// code only through listaEmpregadoAux.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos> RecuperarEmpregadosDBByEmpregadorDadosInvalidos(int empregadorId)
        {
            string query = "";

            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos> Retorno = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos>();
            string mensagem = "";

            query = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras, Cpf FROM Empregado WHERE Empregado.empregadorId = @empregadorid ORDER BY numero";

            try
            {

                // The command comes from the provider held by the ConexaoDao singleton. The using
                // block disposes the command, while the reader is closed separately in finally.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        // empregadoId is read without a DBNull check, so a null in that column
                        // throws instead of defaulting.
                        empregado.EmpregadoId = dr.GetInt32(0);

                        // Text columns map DBNull to "". Names are upper-cased, while the PIS and
                        // the password are kept exactly as stored.
                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();

                        // Number and card columns are read as decimal, with DBNull turned into 0,
                        // and then converted to UInt64. Convert.ToUInt64 rounds a fractional value
                        // and throws OverflowException for negative or oversized values. For
                        // example, a stored 1234 becomes 1234 and a null becomes 0.
                        empregado.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // A null biometric flag counts as false. Otherwise the raw value goes
                        // through Convert.ToBoolean, so a numeric 0 is false and any other number
                        // is true.
                        empregado.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        // Cpf is passed through the entity's somentenumeros before it is stored; a
                        // null Cpf becomes "" without that call.
                        empregado.Cpf = dr[10] is DBNull ? "" : empregado.somentenumeros(dr.GetString(10));

                        // The field is pointed at the list before the current employee is added.
                        // During validation it therefore holds the employees read earlier in this
                        // loop, but not the current one. Because it is the same growing list, the
                        // field holds every row once the loop ends.
                        this.listaEmpregadoAux = listaEmpregado;
                        
                        // When the registry flag COLETA_ARQUIVO_AFD is true, validation is
                        // skipped, but the employee is still added to the list below.
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            mensagem = ValidaParametrosEmpregado(empregado, true);

                            // An empty string from the validation routine means the row passed.
                            // Any other text becomes the Descricao of the invalid entry; the name
                            // is upper-cased a second time, which does not change it.
                            if (mensagem != "")
                            {
                                BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos invalido = new BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos();
                                invalido.empregadoId = empregado.EmpregadoId;
                                invalido.Nome = empregado.Nome.ToUpper();
                                invalido.Descricao = mensagem;
                                Retorno.Add(invalido);
                            }
                        }

                        // Every row is added whether or not it passed validation.
                        listaEmpregado.Add(empregado);
                    }
                }

            }
            catch (OleDbException exc)
            {
                // The user-facing text is stored in the exception's Data under "mensagem" before
                // the "Politica Da" policy handles it. If the policy says not to rethrow, the
                // method returns the invalid entries gathered up to the failing row. Exceptions
                // other than OleDbException are not caught here; they leave the method after the
                // reader is closed.
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                // Closing the reader in finally releases it both on normal completion and when an
                // exception is swallowed or rethrown.
                if (dr != null) dr.Close();
            }

            return Retorno;
        }

        /// <summary>
        /// Performs the same scan as RecuperarEmpregadosDBByEmpregadorDadosInvalidos, but without
        /// the Cpf column and with the RepPlus validation routine. That routine receives the card
        /// numbers as decimal strings, so a null card reaches it as "0" rather than as an empty
        /// string.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos> RecuperarEmpregadosDBByEmpregadorDadosInvalidosRepPlus(int empregadorId)
        {

            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos> Retorno = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos>();
            string mensagem = "";

            // Only ten columns are selected; Cpf is left out, so this method never sets the
            // employee's Cpf.
            string query = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras FROM Empregado WHERE Empregado.empregadorId = @empregadorid ORDER BY numero";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        empregado.EmpregadoId = dr.GetInt32(0);

                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();

                        empregado.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                            
                        // As in the other scan, listaEmpregadoAux holds only the rows read before
                        // this one while validation runs.
                        this.listaEmpregadoAux = listaEmpregado;

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // The arguments are positional: name, PIS, barcode card, proximity
                            // card, keypad, display name, a literal false, password, and biometric
                            // flag.
                            mensagem = ValidaParametrosEmpregadoRepPlus(empregado.Nome, empregado.Pis, empregado.CartaoBarras.ToString(), empregado.CartaoProx.ToString(), empregado.Teclado.ToString(), empregado.NomeExibicao, false, empregado.Senha, empregado.VerificaBiometria);
                            
                            if(mensagem != "")
                            {
                                BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos invalido = new BrimeNo.GerenciadorRep.Bi.Entidade.EmpregadosInvalidos();
                                invalido.empregadoId = empregado.EmpregadoId;
                                invalido.Nome = empregado.Nome.ToUpper();
                                invalido.Descricao = mensagem;
                                Retorno.Add(invalido);
                            }
                        }

                        listaEmpregado.Add(empregado);
                    }
                }

            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return Retorno;
        }

        /// <summary>
        /// Finds employees whose PIS is shared with another employee of the same employer, ignoring
        /// null and the single-space value. The subquery lists each PIS that occurs more than once,
        /// and the outer query sorts the matches by PIS and takes the top two. The returned rows
        /// therefore carry the lowest duplicated PIS. For example, PIS values A, B, B, C, C give
        /// the two B rows, and an empty list means there are no duplicates.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorPisDuplicado(int empregadorId)
        {
            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string query = "select top 2 Pis, nome from Empregado"
                                + "	where empregadorId = @empregadorid and pis in (SELECT pis FROM Empregado where empregadorId = @empregadorid group by pis having count(pis) > 1) and (pis is not null and pis <> ' ') order by pis ";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        // The columns come back as Pis and then nome, so index 1 is the name and
                        // index 0 is the PIS. Only these two fields are filled; the rest keep
                        // their defaults.
                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[0] is DBNull ? "" : dr.GetString(0);

                        listaEmpregado.Add(empregado);
                    }
                }

            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Returns up to two employees of the employer whose PIS is null or empty. The query has no
        /// ORDER BY, so when more than two qualify, the database decides which two come back. A
        /// non-empty list shows that at least one employee lacks a PIS.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorSemPis(int empregadorId)
        {
            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string query = "select top 2 Pis, nome from Empregado"
                                + "	where empregadorId = @empregadorid and (pis is null or pis = '') ";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[0] is DBNull ? "" : dr.GetString(0);

                        listaEmpregado.Add(empregado);
                    }
                }

            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Lists the employees a given REP must receive: rows joined to LogEmpregados entries for
        /// that REP with TipoAtualizacao 'I' or 'A', limited to the employer and ordered by PIS.
        /// The name comes from LogEmpregados, not from Empregado. Because the joins are inner
        /// joins, an employee with two matching log rows appears twice. A failed validation does
        /// not drop a row; it is only written to the daily log file through CreateLogFile, and
        /// every row is returned.
        /// </summary>
        public virtual List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregador(int RepId, int empregadorId)
        {
            string query = "";

            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string mensagem = "";

            query = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,Empregado.numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras, duplaVerificacao, Empregado.Cpf "
                    + "FROM (Empregado  INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId) "
                    + " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId  WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A') ORDER BY Empregado.Pis";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        empregado.EmpregadoId = dr.GetInt32(0);

                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();

                        empregado.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        // DuplaVerificacao follows the same null-means-false rule as
                        // VerificaBiometria.
                        empregado.DuplaVerificacao = !(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10));
                        empregado.Cpf = dr[11] is DBNull ? "" : empregado.somentenumeros(dr.GetString(11));

                        this.listaEmpregadoAux = listaEmpregado;

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            mensagem = ValidaParametrosEmpregadoRepPlus(empregado.Nome, empregado.Pis, empregado.CartaoBarras.ToString(), empregado.CartaoProx.ToString(), empregado.Teclado.ToString(), empregado.NomeExibicao, false, empregado.Senha, empregado.VerificaBiometria);
                            // mensagem is overwritten for each validated row, so at any moment it
                            // holds the latest result. It stays "" while COLETA_ARQUIVO_AFD is
                            // set.
                            if (mensagem != "") { CreateLogFile(mensagem); }
                        }

                        listaEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                // The branch depends on the latest validation result. When it was empty, the
                // exception gets the generic message and the policy decides whether to rethrow.
                // When the latest row produced a validation message, the full exception text is
                // stored under "mensagem" and the exception is always rethrown. For example, a
                // conversion error on the row right after a rejected row is rethrown
                // unconditionally.
                if(mensagem == "")
                {
                    string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                    exc.Data.Add("mensagem", mensagemUsuario);

                    bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                    if (reTrhow) { throw; }
                }
                else
                {
                    string mensagemUsuario = exc.ToString();
                    exc.Data.Add("mensagem", mensagemUsuario);
                    throw;
                }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Works the same as RecuperarEmpregadosDBInclusaoByEmpregador, except that rows are
        /// ordered by Empregado.Cpf. The sort uses the stored column text before somentenumeros is
        /// applied, so the returned Cpf values follow the order of their stored form.
        /// </summary>
        public virtual List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregadorOrderCpf(int RepId, int empregadorId)
        {
            string query = "";

            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string mensagem = "";

            query = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,Empregado.numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras, duplaVerificacao, Empregado.Cpf "
                    + "FROM (Empregado  INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId) "
                    + " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId  WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A') ORDER BY Empregado.Cpf";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                        empregado.EmpregadoId = dr.GetInt32(0);

                        empregado.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregado.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregado.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();

                        empregado.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregado.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregado.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empregado.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregado.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregado.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empregado.DuplaVerificacao = !(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10));
                        empregado.Cpf = dr[11] is DBNull ? "" : empregado.somentenumeros(dr.GetString(11));

                        this.listaEmpregadoAux = listaEmpregado;

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            mensagem = ValidaParametrosEmpregadoRepPlus(empregado.Nome, empregado.Pis, empregado.CartaoBarras.ToString(), empregado.CartaoProx.ToString(), empregado.Teclado.ToString(), empregado.NomeExibicao, false, empregado.Senha, empregado.VerificaBiometria);
                            if (mensagem != "") { CreateLogFile(mensagem); }
                        }

                        listaEmpregado.Add(empregado);
                    }
                }
            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                // Follows the same rule as the PIS-ordered method: an exception after a row that
                // produced a validation message is always rethrown, with the full exception text
                // under "mensagem".
                if (mensagem == "")
                {
                    string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                    exc.Data.Add("mensagem", mensagemUsuario);

                    bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                    if (reTrhow) { throw; }
                }
                else
                {
                    string mensagemUsuario = exc.ToString();
                    exc.Data.Add("mensagem", mensagemUsuario);
                    throw;
                }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaEmpregado;
        }

        /// <summary>
        /// Deletes each employee in turn through ExcluirEmpregadoComTransacao and calls
        /// ComitarTransacao after every one, so commits happen per employee rather than once for
        /// the batch. The return value is the result of the last deletion only, and an empty list
        /// returns 0. If any step throws, CancelarTransacao runs and the exception is rethrown.
        /// Employees whose commit call already completed before the failure are not revisited here.
        /// </summary>
        public int ExcluirEmpregadosPorEmpregadorComTransacao(SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> Empregados)
        {
            int resultado = 0;
            try
            {
                foreach (BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado in Empregados)
                {
                    resultado = ExcluirEmpregadoComTransacao(empregado);
                    ComitarTransacao();
                }
            }
            catch (Exception)
            {
                CancelarTransacao();
                resultado = 0;
                throw;
            }

            return resultado;
        }

        /// <summary>
        /// Returns the employer's PIS values in the database's ORDER BY Pis order, with duplicates
        /// kept. A null PIS is given as "0". Because the list keeps the database's order, a "0"
        /// stands wherever the database places nulls, not where "0" would sort as text.
        /// </summary>
        public List<string> PesquisarLstPISOrdenada(int empregadorId)
        {
            DbDataReader dr = null;
            List<string> listaPis = new List<string>();
            string query = "SELECT Pis FROM Empregado WHERE empregadorId = @empregadorid ORDER BY Pis";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        listaPis.Add(dr[0] is DBNull ? "0" : dr.GetString(0));
                    }
                }

            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaPis;
        }

        /// <summary>
        /// Returns the employer's Cpf values ordered by the stored column, each passed through
        /// Sonumeros, with a null Cpf given as "0". Sorting happens before Sonumeros is applied, so
        /// the list follows the stored text order rather than the order of the returned strings.
        /// </summary>
        public List<string> PesquisarLstCpfOrdenada(int empregadorId)
        {
            DbDataReader dr = null;
            List<string> listaCpf = new List<string>();
            string query = "SELECT Cpf FROM Empregado WHERE empregadorId = @empregadorid ORDER BY Cpf";

            try
            {

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // A separate Empregado instance is created to call Sonumeros, so the call runs
                    // on this new object rather than on this one.
                    Empregado funcoes = new Empregado();
                    
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        listaCpf.Add(dr[0] is DBNull ? "0" : funcoes.Sonumeros(dr.GetString(0)));
                    }
                }

            }
            catch (OleDbException exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_DB;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            catch (Exception exc)
            {
                string mensagemUsuario = Resources.errACONTECEU_ERRO_INESPERADO;
                exc.Data.Add("mensagem", mensagemUsuario);

                bool reTrhow = ExceptionPolicy.HandleException(exc, "Politica Da");
                if (reTrhow) { throw; }
            }
            finally
            {
                if (dr != null) dr.Close();
            }

            return listaCpf;
        }
    }
}

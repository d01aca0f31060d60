/*
 * Reads, checks and updates one employer's employee records using parameterized SQL commands built
 * on the shared connection. Two loading queries return the employees that have inclusion or update
 * log entries for one REP, joined to that REP group's card and password row, and can validate each
 * employee into a log file. Other queries return PIS or CPF lists, and
 * VerificarPisDuplicadoAtualizacao uses PisLogEmpregadoRepetido to detect repeated PIS values in
 * those log entries. The remaining methods delete employees with a commit after each one, or clear
 * or set passwords in GrupoRepXusuario; each reader is closed in a finally block, and errors go
 * through the "Politica Da" policy or the base handlers.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi;
using BrimeNo.GerenciadorRep.Bi.Interfaces;

using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Integer codes for terminal types. The INDEX_ constants are not codes themselves: each is
        /// two less than its matching Inner_Rep_Plus code (13 → 11, 14 → 12, 15 → 13), so the two
        /// sets must not be swapped for one another.
        /// </summary>
        public struct TipoTerminal
        {
            public const int REP_BIO = 1;
            public const int REP_BARRAS = 2;
            public const int REP_PROX = 3;
            public const int REP_MAGNETICO = 4;
            public const int REP_NAO_SELECIONADO = 5;
            public const int REP_BIO_BARRAS = 6;
            public const int REP_BIO_PROX = 7;
            public const int Inner_Ponto_BIO = 8;
            public const int Inner_Ponto_Barras = 9;
            public const int Inner_Ponto_Prox = 10;
            public const int Inner_Ponto_BIO_Barras = 11;
            public const int Inner_Ponto_BIO_Prox = 12;
            public const int Inner_Rep_Plus = 13;
            public const int INDEX_Inner_Rep_Plus = 11;
            public const int Inner_Rep_Plus_Bio_Prox = 14;
            public const int Inner_Rep_Plus_Bio_Barras = 15;
            public const int INDEX_Inner_Rep_Plus_Bio_Prox = 12;
            public const int INDEX_Inner_Rep_Plus_Bio_Barras = 13;
        }
        /// <summary>
        /// Loads each employee of the employer that has an inclusion ('I') or update ('A') log
        /// entry for the REP, ordered by PIS. The LEFT JOIN on both employee and the REP's group
        /// keeps employees with no GrupoRepXusuario row for that group; their card and password
        /// columns come back NULL and are read as 0 or empty strings. If the exception policy
        /// swallows an error, the rows read up to that point are still returned.
        /// </summary>
        public virtual List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregador(int RepId, int empregadorId)
        {
            string sql = "";
            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string stringLog = "";

            // The column order in this SELECT fixes the ordinals read below, from 0 for
            // empregadoId to 11 for Cpf. Adding or reordering columns means changing every index
            // in the loop.
            sql = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Empregado.Cpf " +
                 "FROM " +
                 "((Empregado " +
                 " INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)" +
                " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId) " +
                " LEFT JOIN GrupoRepXusuario G ON Empregado.EmpregadoId = G.EmpregadoId AND REP.GrupoRepID = G.GrupoRepID " +
                " WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND " +
                " (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A')" +
                " ORDER BY Empregado.Pis";


            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    
                    dr = ExecuteDataReader(comando);
                    

                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empAux = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        // empregadoId comes from the inner-joined Empregado row, so it is read
                        // without a NULL check.
                        empAux.EmpregadoId = dr.GetInt32(0);
                        // Text fields never come back null: NULL becomes an empty string, and the
                        // names are upper-cased on read.
                        empAux.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empAux.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empAux.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // Card numbers arrive as decimals and NULL becomes 0. A negative stored
                        // value makes Convert.ToUInt64 throw OverflowException, which is handled
                        // by the general catch below.
                        empAux.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empAux.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // NULL reads as false. Any other value goes through Convert.ToBoolean, so
                        // a nonzero number gives true.
                        empAux.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empAux.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empAux.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empAux.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empAux.DuplaVerificacao = !(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10));
                        empAux.Cpf = dr[11] is DBNull ? "" : empAux.somentenumeros(dr.GetString(11));
                        // The class member listaEmpregadoAux is set to this same list object, so
                        // it also sees rows added later. When the query returns no rows, this call
                        // leaves it untouched.
                        listaEmpregadoAux = listaEmpregado;

                        // Validation runs only while COLETA_ARQUIVO_AFD is off, and a failed check
                        // only writes a log file: the employee is still added. stringLog is
                        // overwritten for each validated row, and its final value decides which
                        // catch branch runs.
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {

                            stringLog = ValidaParametrosEmpregadoRepPlus(empAux.Nome, empAux.Pis, empAux.CartaoBarras.ToString(), empAux.CartaoProx.ToString(), empAux.Teclado.ToString(), empAux.NomeExibicao, false, empAux.Senha, empAux.VerificaBiometria);

                            if (stringLog != "")
                            {
                                CreateLogFile(stringLog);
                            }
                        }
                        listaEmpregado.Add(empAux);




                    }





                }
            }
            catch (OleDbException excpSQL)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                excpSQL.Data.Add("mensagem", mensagem);
                // A true result from HandleException means the policy asks for a rethrow.
                // Otherwise the error is swallowed and the partial list is returned.
                if (ExceptionPolicy.HandleException(excpSQL, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception excp)
            {
                // If stringLog is empty, the generic message is attached and the policy decides
                // whether to rethrow. If the last validated row left a message, the full exception
                // text is attached and the error is always rethrown.
                if (stringLog == "")
                {
                    string strMensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    excp.Data.Add("mensagem", strMensagem);
                    if (ExceptionPolicy.HandleException(excp, "Politica Da"))
                    {
                        throw;
                    }
                }
                else
                {
                    string mensagem = excp.ToString();
                    excp.Data.Add("mensagem", mensagem);
                    throw;
                }
            }
            finally
            {
                // dr is still null if the command failed before the reader was opened.
                if (dr != null)
                {
                    dr.Close();
                }
            }
            return listaEmpregado;
        }


        /*Ordena na Views o cpf*/

        public virtual List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> RecuperarEmpregadosDBInclusaoByEmpregadorOrderCpf(int RepId, int empregadorId)
        {
            string sql = "";
            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
            string stringLog = "";

            // This is the same query as the PIS-ordered loader except for ORDER BY Empregado.Cpf.
            // The database sorts the stored Cpf text before somentenumeros is applied on read, so
            // the returned Cpf values follow the stored order even when stored values differ in
            // formatting.
            sql = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis, nomeExibicao,G.numero, G.senha, verificaBIO,Teclado,G.numeroProx,G.numeroBarras, duplaVerificacao, Empregado.Cpf " +
                 "FROM " +
                 "((Empregado " +
                 " INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId)" +
                " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId) " +
                " LEFT JOIN GrupoRepXusuario G ON Empregado.EmpregadoId = G.EmpregadoId AND REP.GrupoRepID = G.GrupoRepID " +
                " WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND " +
                " (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A')" +
                " ORDER BY Empregado.Cpf";


            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);


                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empAux = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empAux.EmpregadoId = dr.GetInt32(0);
                        empAux.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empAux.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empAux.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        empAux.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empAux.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empAux.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empAux.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empAux.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empAux.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empAux.DuplaVerificacao = !(dr[10] is DBNull) && Convert.ToBoolean(dr.GetValue(10));
                        empAux.Cpf = dr[11] is DBNull ? "" : empAux.somentenumeros(dr.GetString(11));
                        listaEmpregadoAux = listaEmpregado;

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {

                            stringLog = ValidaParametrosEmpregadoRepPlus(empAux.Nome, empAux.Pis, empAux.CartaoBarras.ToString(), empAux.CartaoProx.ToString(), empAux.Teclado.ToString(), empAux.NomeExibicao, false, empAux.Senha, empAux.VerificaBiometria);

                            if (stringLog != "")
                            {
                                CreateLogFile(stringLog);
                            }
                        }
                        listaEmpregado.Add(empAux);




                    }





                }
            }
            catch (OleDbException excpSQL)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                excpSQL.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(excpSQL, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception excp)
            {
                // This uses the same rule as the PIS-ordered loader: the last validated row's log
                // message decides between policy handling and an unconditional rethrow.
                if (stringLog == "")
                {
                    string strMensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    excp.Data.Add("mensagem", strMensagem);
                    if (ExceptionPolicy.HandleException(excp, "Politica Da"))
                    {
                        throw;
                    }
                }
                else
                {
                    string mensagem = excp.ToString();
                    excp.Data.Add("mensagem", mensagem);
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
            return listaEmpregado;
        }



        
        /// <summary>
        /// Deletes the given employees one at a time and calls ComitarTransacao after each one. The
        /// result is the count from the last employee only, not a total, and an empty list returns
        /// 0. If a deletion or commit throws, CancelarTransacao runs and the exception is rethrown;
        /// by then every earlier employee has already gone through ComitarTransacao.
        /// </summary>
        public int ExcluirEmpregadosPorEmpregadorComTransacao(SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> Empregados)
        {
            int linhasAfetadas = 0;

            try
            {
                foreach (BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado in Empregados)
                {
                    linhasAfetadas = ExcluirEmpregadoComTransacao(empregado);  
                    
                    ComitarTransacao();
                }

            }
            catch (Exception )
            {
                CancelarTransacao();
                linhasAfetadas = 0;
                throw;
            }
            return linhasAfetadas;
        }
        
        /// <summary>
        /// Returns the PIS of every employee of the employer in database order. A NULL PIS is
        /// returned as "0" at the position where the database sorted the NULL, so after that
        /// replacement the list need not be in string order.
        /// </summary>
        public List<string> PesquisarLstPISOrdenada(int empregadorId)
        {

            DbDataReader dr = null;
            List<string> lstPis = new List<string>();

            
            string strSql = "SELECT Pis FROM Empregado WHERE empregadorId = @empregadorid ORDER BY Pis";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);
                    
                    while (dr.Read())
                    {
                        lstPis.Add(dr[0] is DBNull ? "0" : dr.GetString(0));
                    }
                    
                }
            }
            catch (OleDbException excpSQL)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                excpSQL.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(excpSQL, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception excp)
            {
                string strMensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                excp.Data.Add("mensagem", strMensagem);
                if (ExceptionPolicy.HandleException(excp, "Politica Da"))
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
            return lstPis;
        }
        /// <summary>
        /// Works like PesquisarLstPISOrdenada but for Cpf. NULL becomes "0", and other values pass
        /// through Sonumeros only after the database has sorted the raw text.
        /// </summary>
        public List<string> PesquisarLstCpfOrdenada(int empregadorId)
        {

            DbDataReader dr = null;
            List<string> lstCpf = new List<string>();


            string strSql = "SELECT Cpf FROM Empregado WHERE empregadorId = @empregadorid ORDER BY Cpf";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // A separate Empregado data-access instance is created here only to call
                    // Sonumeros on each value.
                    Empregado emp = new Empregado();
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);

                    while (dr.Read())
                    {
                        lstCpf.Add(dr[0] is DBNull ? "0" : emp.Sonumeros(dr.GetString(0)));
                    }

                }
            }
            catch (OleDbException excpSQL)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                excpSQL.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(excpSQL, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception excp)
            {
                string strMensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                excp.Data.Add("mensagem", strMensagem);
                if (ExceptionPolicy.HandleException(excp, "Politica Da"))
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
            return lstCpf;
        }
        /// <summary>
        /// Returns the PIS of the employer's employees that either belong to the given REP group or
        /// have no GrupoRepXusuario row at all. Employees assigned only to other groups are left
        /// out.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRep(int grupoId, int empregadorId)
        {

            DbDataReader dr = null;
            List<string> lstPis = new List<string>();


            // No employee can appear in both SELECTs, because the first needs a row for this group
            // and the second needs no row at all. UNION ALL therefore lists each employee once, so
            // a repeated PIS comes from distinct employees. ORDER BY sorts the combined result.
            string strSql = "SELECT Pis FROM Empregado WHERE empregadoId in "+
                            "      (SELECT empregadoId "+
                            "      FROM GrupoRepXusuario "+
                            "      WHERE grupoRepId=@grupoRepId) and Empregado.empregadorId = @empregadorid "+
                          "  UNION ALL "+
                          "SELECT Pis "+
                          "FROM Empregado "+
                          " LEFT JOIN GrupoRepXusuario ON Empregado.empregadoId = GrupoRepXusuario.empregadoId "+
                         " WHERE EmpregadorId=@empregadorid AND GrupoRepXusuario.empregadoId IS NULL "+
                         " ORDER BY Pis";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);

                    while (dr.Read())
                    {
                        lstPis.Add(dr[0] is DBNull ? "0" : dr.GetString(0));
                    }

                }
            }
            catch (OleDbException excpSQL)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                excpSQL.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(excpSQL, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception excp)
            {
                string strMensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                excp.Data.Add("mensagem", strMensagem);
                if (ExceptionPolicy.HandleException(excp, "Politica Da"))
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
            return lstPis;
        }
        /// <summary>
        /// Returns true as soon as an inclusion or update log entry for the REP has a PIS that
        /// PisLogEmpregadoRepetido flags against the entries read before it. That helper also flags
        /// invalid or unparsable values, so true means a repeated or invalid PIS. Any exception
        /// returns false, and the reader is still closed by the finally block.
        /// </summary>
        public bool VerificarPisDuplicadoAtualizacao(int RepId, int empregadorId)
        {
            string sql = "";
            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaLog = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();

            // The filters match those of the loading methods, but without the GrupoRepXusuario
            // join, because only id, name and PIS are needed.
            sql = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis " +
                  "FROM (Empregado " +
                  " INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId) " +
                  " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId " +
                  " WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND " +
                  " (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A')" +
                  " ORDER BY Empregado.Pis";


            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);


                    while (dr.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empAux = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
                        empAux.EmpregadoId = dr.GetInt32(0);
                        empAux.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empAux.Pis = dr[2] is DBNull ? "" : dr.GetString(2);


                        // Each row is checked before it is added. The first occurrence of a PIS is
                        // stored, and the second occurrence returns true through the finally
                        // block.
                        if (PisLogEmpregadoRepetido(empAux.Pis, listaLog))
                        {
                            return true;
                        }
                        listaLog.Add(empAux);




                    }





                }
            }

            catch (Exception)
            {
               
                return false;
               
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when pis matches a PIS already in listaLog or fails the checks below. Any
        /// exception also returns true, such as a null pis or a non-numeric value reaching
        /// Convert.ToInt64.
        /// </summary>
        public bool PisLogEmpregadoRepetido(string pis, List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaLog)
        {
            int result = 0;

            UInt64 numcracha = 0;
            try
            {
                // The value is trimmed and left-padded with zeros to 12 characters, so "
                // 12345678901" becomes "012345678901". Longer input keeps its length.
                string stringTeste = pis.Trim().PadLeft(12, '0');

                UInt64.TryParse(stringTeste, out numcracha);


                if (RegistrySingleton.GetInstance().VALIDA_PIS)
                {
                    // With VALIDA_PIS on, ValidaPIS is consulted only when the numeric value does
                    // not have exactly 12 digits. Example: "012345678901" parses to 12345678901,
                    // which has 11 digits, so ValidaPIS checks "12345678901" (the padded string
                    // without its first character), and a failure returns true.
                    if (Convert.ToInt64(stringTeste).ToString().Length != 12 && !ValidaPIS(stringTeste.Substring(1, 11)))
                    {
                        return true;

                    }


                    if (stringTeste.Length < 11)
                    {
                        return true;
                    }
                }
                //retirando os 13 digitos
                if (stringTeste.Length > 12)
                {
                    // More than 12 characters after trimming is rejected whether or not VALIDA_PIS
                    // is on.
                    return true;
                }


                // Compares the padded value against each list entry's Pis, padded the same way,
                // with ordinal string equality.
                result = listaLog.FindIndex(empregadoRepetido => empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste);

                // FindIndex returns -1 when no entry matches. An entry with a null Pis throws
                // inside the lambda, so the catch returns true.
                if (result >= 0)
                {
                    return true;
                }
               
            }
            catch
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Clears the password on every GrupoRepXusuario row of every employee of the employer,
        /// across all REP groups, and returns the number of rows changed. If the command fails and
        /// the handlers do not rethrow, the count stays 0.
        /// </summary>
        public int LimparSenhasPorEmpregador(int empregadorId)
        {
            int registrosAfetados = 0;
                        
            string strSql = "UPDATE GrupoRepXusuario SET " +
                           " senha = @senha " +
                           " WHERE EmpregadoId " +
                           " IN (SELECT empregadoId FROM Empregado " +
                           " WHERE empregadorId = @empregadorid) ";
                          
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    //Parâmetros
                    comando.Parameters.Add(ValidaString("@senha", string.Empty,4));
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadorId));

                    registrosAfetados = ExecuteNonQuery(comando);

                }
            }
            catch (OleDbException excpSQL)
            {
                TratarOleExcepTion(excpSQL);
            }
            catch (Exception excp)
            {
                TratarExceptionBase(excp);
            }

            return registrosAfetados;
        }
        /// <summary>
        /// Clears the passwords of everyone in the group by writing an empty string through
        /// AtualizarSenhaPorGrupo.
        /// </summary>
        public int LimparSenhasPorGrupo(int grupoRepId)
        {
            return AtualizarSenhaPorGrupo(grupoRepId,string.Empty);
        }

        /// <summary>
        /// Writes the same password to every GrupoRepXusuario row of the group, for all of its
        /// employees at once, and returns the number of rows changed. A null senha is stored as an
        /// empty string. Errors go to the same handlers as in LimparSenhasPorEmpregador, and 0 is
        /// returned when they do not rethrow.
        /// </summary>
        public int AtualizarSenhaPorGrupo(int grupoRepId, string senha)
        {
            int registrosAfetados = 0;

            string strSql = "UPDATE GrupoRepXusuario SET " +
                           " senha = @senha " +
                           " WHERE GrupoRepId = @grupoRepId ";

            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    //Parâmetros
                    comando.Parameters.Add(ValidaString("@senha", senha ?? string.Empty, 4));
                    comando.Parameters.Add(ValidaInteiro("@grupoRepId", grupoRepId));

                    registrosAfetados = ExecuteNonQuery(comando);

                }
            }
            catch (OleDbException excpSQL)
            {
                TratarOleExcepTion(excpSQL);
            }
            catch (Exception excp)
            {
                TratarExceptionBase(excp);
            }

            return registrosAfetados;
        }
      

    }
}

/*
 * Runs the employee-related SQL for the data layer: reading exclusion log entries for a REP,
 * checking whether a card, keypad code, CPF or PIS already belongs to another employee of the same
 * employer, listing a REP's update status, and updating an employee row. Each method follows the
 * same path: it builds the SQL text, gets a command from the provider held by the ConexaoDao
 * singleton, binds parameters through the Valida* helpers, executes, and maps the rows. Most
 * methods attach a resource message under the "mensagem" key and pass exceptions to the "Politica
 * Da" Enterprise Library policy. An exception is rethrown only when that policy asks for it;
 * otherwise the method returns its default (an empty or partial list, 0 or false). Readers are
 * closed in finally blocks, so a swallowed error still releases them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        #region MetodosComSQLEmString

        /// <summary>
        /// Returns one entity for each LogEmpregados row marked 'E' for the given REP, with only
        /// Pis filled and the list ordered by Pis. The join to REP means nothing is returned when
        /// that REP does not belong to empregadorId, even if the log has rows for the RepId.
        /// </summary>
        public List<Ent.Empregado> RecuperarEmpregadosDBExclusaoByEmpregador(int RepId, int empregadorId)
        {
            string sqlCommand = "";
            DbDataReader reader = null;
            List<Ent.Empregado> listaEmpregados = new List<Ent.Empregado>();
            string mensagem = "";

            // Column 0 (REP.empregadorId) is selected but only column 1 is read below. Parameters
            // are added in the same order their placeholders appear in this text.
            sqlCommand = "SELECT REP.empregadorId,LogEmpregados.Pis "
                       + "FROM LogEmpregados "
                       + " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "
                       + " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid AND TipoAtualizacao = 'E'"
                       + " ORDER BY LogEmpregados.Pis";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    reader = this.ExecuteDataReader(comando);
                    while (reader.Read())
                    {
                        Ent.Empregado empregado = new Ent.Empregado();
                        // A NULL Pis becomes "", so callers get an empty string, not null.
                        empregado.Pis = (reader[1] is DBNull) ? "" : reader.GetString(1);
                        listaEmpregados.Add(empregado);
                    }
                }
            }
            catch (OleDbException db)
            {
                // The database error gets the generic DB message before the policy decides whether
                // to rethrow. If it does not rethrow, execution continues past the catch and
                // returns whatever rows were already added, which may be a partial list.
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                if (mensagem.Equals(""))
                {
                    // Non-database errors, including cast failures from GetString on a non-text
                    // column, take this path with the unexpected-error message.
                    string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", MsgNotDB);
                    bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (Reter)
                        throw;
                }
                else
                {
                    string msgErr = e.ToString();
                    e.Data.Add("mensagem", msgErr);
                    throw;
                }
            }
            finally
            {
                // The reader is null when the failure happened before ExecuteDataReader returned.
                // This runs after the using block has already disposed the command.
                if (reader != null)
                    reader.Close();
            }
            return listaEmpregados;
        }

        /// <summary>
        /// Same filter as the PIS version, but reads Cpf and passes each non-null value through the
        /// entity's somentenumeros before storing it. The ORDER BY sorts on the stored column text,
        /// not on the processed value, so a list mixing formatted and unformatted CPFs may not come
        /// out sorted by digits.
        /// </summary>
        public List<Ent.Empregado> RecuperarEmpregadosDBExclusaoByEmpregadorCPF(int RepId, int empregadorId)
        {
            string sqlCommand = "";
            DbDataReader reader = null;
            List<Ent.Empregado> listaEmpregados = new List<Ent.Empregado>();
            string mensagem = "";

            sqlCommand = "SELECT REP.empregadorId,LogEmpregados.Cpf "
                       + "FROM LogEmpregados "
                       + " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "
                       + " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid AND TipoAtualizacao = 'E'"
                       + " ORDER BY LogEmpregados.Cpf";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    reader = this.ExecuteDataReader(comando);
                    while (reader.Read())
                    {
                        Ent.Empregado empregado = new Ent.Empregado();
                        empregado.Cpf = (reader[1] is DBNull) ? "" 
                                      : empregado.somentenumeros(reader.GetString(1));
                        listaEmpregados.Add(empregado);
                    }
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                if (mensagem.Equals(""))
                {
                    string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", MsgNotDB);
                    bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (Reter)
                        throw;
                }
                else
                {
                    string msgErr = e.ToString();
                    e.Data.Add("mensagem", msgErr);
                    throw;
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaEmpregados;
        }

        /// <summary>
        /// Runs the same query as RecuperarEmpregadosDBExclusaoByEmpregadorCPF, but stores Cpf
        /// exactly as it is in the column, punctuation included, with NULL becoming "".
        /// </summary>
        public List<Ent.Empregado> RecuperarEmpregadosCPFDBExclusaoByEmpregador(int RepId, int empregadorId)
        {
            string sqlCommand = "";
            DbDataReader reader = null;
            List<Ent.Empregado> listaEmpregados = new List<Ent.Empregado>();
            string mensagem = "";

            sqlCommand = "SELECT REP.empregadorId,LogEmpregados.Cpf "
                       + "FROM LogEmpregados "
                       + " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId "
                       + " WHERE REP.RepId = @RepID and REP.empregadorId = @empregadorid AND TipoAtualizacao = 'E'"
                       + " ORDER BY LogEmpregados.Cpf";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    reader = this.ExecuteDataReader(comando);
                    while (reader.Read())
                    {
                        Ent.Empregado empregado = new Ent.Empregado();
                        empregado.Cpf = (reader[1] is DBNull) ? "" : reader.GetString(1);
                        listaEmpregados.Add(empregado);
                    }
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                if (mensagem.Equals(""))
                {
                    string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", MsgNotDB);
                    bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                    if (Reter)
                        throw;
                }
                else
                {
                    string msgErr = e.ToString();
                    e.Data.Add("mensagem", msgErr);
                    throw;
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaEmpregados;
        }

        /// <summary>
        /// Counts how many GrupoRepXusuario rows of other employees of the same employer use this
        /// proximity card number. Because the join is per group row, an employee in two groups with
        /// the same number counts twice. Example: CartaoProx 5000, EmpregadoId 7, EmpregadorId 3,
        /// and two other employees of employer 3 each holding 5000 in one group gives 2. A result
        /// of 0 means the number is free, or that an error was swallowed.
        /// </summary>
        public int VerificarSeExisteCartaoProxPorEmpregadorRepPlus(Ent.Empregado empregadoEnt)
        {
            int Qtde = 0;
            // The \r\n and padding are only whitespace in the SQL. The numeroProx <> 0 filter
            // keeps an unset card (0) from ever being reported as a duplicate.
            string sqlCommand = "SELECT COUNT (G.numeroProx) AS Qtde\r\n"
                              + "                              FROM Empregado E INNER JOIN GrupoRepXusuario G\r\n"
                              + "                                On E.EmpregadoId = G.EmpregadoId\r\n"
                              + "                             WHERE G.numeroProx = @numero AND E.empregadoId <> @empregadoid AND E.empregadorId = @empregadorid and G.numeroProx <> 0";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(this.ValidaDecimal("@numero", empregadoEnt.CartaoProx));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The COUNT value from the first column is read through RetornarPrimeiroCampo.
                    Qtde = RetornarPrimeiroCampo(comando);
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                // When the policy swallows the error, Qtde stays 0. That value cannot be told
                // apart from "no conflict".
                if (Reter)
                    throw;
            }
            return Qtde;
        }

        /// <summary>
        /// Barcode counterpart of the proximity check. It counts group rows of other employees of
        /// the same employer whose numeroBarras equals CartaoBarras, with 0 never matching.
        /// </summary>
        public int VerificarSeExisteCartaoBarrasPorEmpregadorRepPlus(Ent.Empregado empregadoEnt)
        {
            int Qtde = 0;
            string sqlCommand = "SELECT COUNT (G.numeroBarras) AS Qtde\r\n"
                              + "                              FROM Empregado E INNER JOIN GrupoRepXusuario G\r\n"
                              + "                                On E.EmpregadoId = G.EmpregadoId\r\n"
                              + "                             WHERE G.numeroBarras = @numero AND E.empregadoId <> @empregadoid AND E.empregadorId = @empregadorid and G.numeroBarras <> 0";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(this.ValidaDecimal("@numero", empregadoEnt.CartaoBarras));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    Qtde = RetornarPrimeiroCampo(comando);
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            return Qtde;
        }
        
        /// <summary>
        /// Keypad-code check. Teclado lives on Empregado itself, with no group join, so each other
        /// employee of the employer with the same non-zero code counts once.
        /// </summary>
        public int VerificarSeExisteTecladoPorEmpregadorRepPlus(Ent.Empregado empregadoEnt)
        {
            int Qtde = 0;
            string sqlCommand = "SELECT COUNT (Teclado) AS Qtde "
                              + " FROM Empregado "
                              + "WHERE teclado = @numero AND empregadoId <> @empregadoid AND empregadorId = @empregadorid and teclado <> 0";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(this.ValidaDecimal("@numero", empregadoEnt.Teclado));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    Qtde = RetornarPrimeiroCampo(comando);
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            return Qtde;
        }

        /// <summary>
        /// Consulta os documentos (Cpf, Pis e PersonId) de todos os empregados de um empregador.
        /// </summary>
        public List<string[]> PesquisarDocumentosPorEmpregador(int empregadorId)
        {
            // Each row becomes a three-element array in the order Cpf, Pis, PersonId. NULLs stay
            // null here, unlike the "" used elsewhere. Convert.ToString also turns non-text
            // columns into text.
            var retorno = new List<string[]>();
            DbDataReader reader = null;
            string sqlCommand = "select Cpf, Pis, PersonId from Empregado where EmpregadorId = @empregadorid";
            // This method has no catch, so any exception reaches the caller unchanged. Only the
            // reader cleanup in finally runs.
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadorId));
                    reader = this.ExecuteDataReader(comando);
                    while (reader.Read())
                    {
                        retorno.Add(new string[] {
                            reader[0] is DBNull ? null : Convert.ToString(reader.GetValue(0)),
                            reader[1] is DBNull ? null : Convert.ToString(reader.GetValue(1)),
                            reader[2] is DBNull ? null : Convert.ToString(reader.GetValue(2))
                        });
                    }
                }
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return retorno;
        }

        /// <summary>
        /// Expressão SQL que normaliza um documento de coluna para comparar com o valor
        /// já normalizado: remove pontuação/espaços e completa com zeros à esquerda.
        /// </summary>
        private static string ExprDocumentoNormalizado(string coluna, int tamanho)
        {
            // Builds SQL text, not a value. coluna and tamanho are concatenated straight into the
            // statement, so callers pass fixed column names and sizes. The inner part trims the
            // column and strips '.', '-' and spaces. Example for Cpf: " 123.456.789-09 " becomes
            // "12345678909".
            string limpa = "REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(" + coluna + ")), '.', ''), '-', ''), ' ', '')";
            // On the Oracle provider, LPAD('0', n, '0') yields n zeros, || concatenates, and
            // SUBSTR with a negative start keeps the last n characters. Example for Pis with n =
            // 12: "1234567890" becomes "000000000000" + "1234567890", and the last 12 characters
            // give "001234567890".
            if (ConexaoDao.getInstance().Provedor is Oracle)
                return "SUBSTR(LPAD('0', " + tamanho + ", '0') || " + limpa + ", -" + tamanho + ")";
            // Every other provider gets the SQL Server form: REPLICATE, + for concatenation, and
            // RIGHT. A value longer than tamanho is cut to its last tamanho characters, so
            // "123456789012345" with 11 compares as "456789012345"'s last 11, "56789012345".
            return "RIGHT(REPLICATE('0', " + tamanho + ") + " + limpa + ", " + tamanho + ")";
        }

        /// <summary>
        /// Returns true when another person in the same employer already has this CPF. The
        /// comparison is normalized on both sides, so a stored "123.456.789-09" matches an input of
        /// "12345678909". Rows are excluded by personid rather than EmpregadoId. A stored row with
        /// NULL personid is always a candidate.
        /// </summary>
        public bool CpfUtilizado(Ent.Empregado empregadoEnt)
        {
            DbDataReader reader = null;
            string cpfNorm = DocumentoUtil.NormalizarCpf(empregadoEnt.Cpf == null ? null : empregadoEnt.Cpf.ToString());
            // A CPF that normalizes to nothing is treated as not in use, and no query runs.
            if (cpfNorm.Length == 0)
                return false;
            string sqlCommand = "select Cpf\r\n"
                              + "            from Empregado\r\n"
                              + "           where EmpregadorId = @empregadorid\r\n"
                              + "             and (personid is null or personid <> @personid)\r\n"
                              + "             and " + ExprDocumentoNormalizado("Cpf", 11) + " = @Cpf";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    // The bound value is already normalized to 11 characters by NormalizarCpf, so
                    // it lines up with ExprDocumentoNormalizado("Cpf", 11) on the column side.
                    comando.Parameters.Add(this.ValidaString("@Cpf", cpfNorm, 11));
                    comando.Parameters.Add(ValidaObjeto("@personid", empregadoEnt.PersonId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    reader = this.ExecuteDataReader(comando);
                    // Any single matching row is enough. The return still passes through the
                    // finally block, which closes the reader.
                    return reader.Read();
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // Reached only when an exception was handled by the policy without rethrow, so a
            // swallowed error reports the CPF as free.
            return false;
        }

        /// <summary>
        /// PIS counterpart of CpfUtilizado. It uses NormalizarPis and a 12-character normalized
        /// comparison, excludes the same personid, and skips the query when the normalized PIS is
        /// empty.
        /// </summary>
        public bool PisUtilizado(Ent.Empregado empregadoEnt)
        {
            DbDataReader reader = null;
            string pisNorm = DocumentoUtil.NormalizarPis(empregadoEnt.Pis == null ? null : empregadoEnt.Pis.ToString());
            if (pisNorm.Length == 0)
                return false;
            string sqlCommand = "select Pis\r\n"
                              + "            from Empregado\r\n"
                              + "           where EmpregadorId = @empregadorid\r\n"
                              + "             and (personid is null or personid <> @personid)\r\n"
                              + "             and " + ExprDocumentoNormalizado("Pis", 12) + " = @pis";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    // The parameter size 12 matches the padding width passed to
                    // ExprDocumentoNormalizado for the Pis column.
                    comando.Parameters.Add(this.ValidaString("@pis", pisNorm, 12));
                    comando.Parameters.Add(ValidaObjeto("@personid", empregadoEnt.PersonId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    reader = this.ExecuteDataReader(comando);
                    return reader.Read();
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return false;
        }

        /// <summary>
        /// Returns true if any other employee of the same employer has, in any group row, the same
        /// main, proximity or barcode number. Each number is compared only with its own column.
        /// Example: Cartao 0, CartaoProx 5000, CartaoBarras 0 only tests numeroProx = 5000, since
        /// the zeros are filtered out. Other rows are excluded by EmpregadoId, not personid.
        /// </summary>
        public bool CartaoUtilizado(Ent.Empregado empregadoEnt)
        {
            DbDataReader reader = null;
            // AND binds tighter than OR, so each "= value AND <> 0" pair forms its own alternative
            // inside the parentheses before the employee and employer filters apply.
            string sqlCommand = "Select E.Pis \r\n"
                              + "                            FROM Empregado E Inner Join GrupoRepXusuario G\r\n"
                              + "                            On E.EmpregadoId = G.EmpregadoId\r\n"
                              + "                            Where (G.numero = @cartao AND G.numero <> 0 OR G.numeroProx = @cartaoProx AND G.numeroProx <> 0 or G.numeroBarras = @cartaoBarras AND G.numeroBarras <> 0) And \r\n"
                              + "                            E.EmpregadoId <> @EmpregadoId and E.EmpregadorId = @empregadorid";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(this.ValidaDecimal("@cartao", empregadoEnt.Cartao));
                    comando.Parameters.Add(this.ValidaDecimal("@cartaoProx", empregadoEnt.CartaoProx));
                    comando.Parameters.Add(this.ValidaDecimal("@cartaoBarras", empregadoEnt.CartaoBarras));
                    comando.Parameters.Add(ValidaObjeto("@EmpregadoId", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    reader = this.ExecuteDataReader(comando);
                    // One matching group row is enough to report the card as in use.
                    return reader.Read();
                }
            }
            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // Like the CPF and PIS checks, a swallowed error yields false.
            return false;
        }

        #endregion

        #region MetodoComRetornoDeListas
        /// <summary>
        /// Builds the status grid for one REP from LogEmpregados. Inclusions and changes ('I', 'A')
        /// appear only while the employee row still exists, because the LEFT JOIN leaves
        /// E.EmpregadoId NULL otherwise. Exclusions ('E') always appear, even with no employee row.
        /// Exclusions come first, then every row follows log id order.
        /// </summary>
        public SortableBindingList<StatusAtualizacao> PesquisarStatusAtualizacaoByRepSenior(int repId)
        {
            string sqlCommand = "";
            DbDataReader reader = null;
            SortableBindingList<StatusAtualizacao> lista = new SortableBindingList<StatusAtualizacao>();

            // The card columns come from GrupoRepXusuario only for the group the REP belongs to
            // (REP.GrupoRepID). An employee outside that group therefore shows 0 for numero,
            // numeroBarras and numeroProx. The nested parentheses around the joins are kept as
            // written.
            sqlCommand = "SELECT LOG.Nome, \r\n"
                       + "                              LOG.Pis, \r\n"
                       + "                              LOG.Status, \r\n"
                       + "                              Rep.Descricao,\r\n"
                       + "                              LOG.id, \r\n"
                       + "                              TipoAtualizacao, \r\n"
                       + "                              LOG.CPF,\r\n"
                       + "                              E.nomeExibicao, \r\n"
                       + "                              E.Teclado, \r\n"
                       + "                              G.numero, \r\n"
                       + "                              G.numeroBarras,\r\n"
                       + "                              G.numeroProx, \r\n"
                       + "                              E.duplaVerificacao, \r\n"
                       + "                              E.verificaBIO, \r\n"
                       + "                              E.empregadoID\r\n"
                       + "                  FROM ((LogEmpregados LOG\r\n"
                       + "                             LEFT JOIN Empregado E ON LOG.EmpregadoId = E.EmpregadoId)                             \r\n"
                       + "                             INNER JOIN REP ON REP.RepId = LOG.RepId)\r\n"
                       + "                             LEFT JOIN GrupoRepXusuario G On E.EmpregadoId = G.EmpregadoId \r\n"
                       + "                                   AND REP.GrupoRepID = G.GrupoRepID\r\n"
                       + "                       WHERE LOG.RepId = @RepId\r\n"
                       + "                         AND (\r\n"
                       + "                               (LOG.TipoAtualizacao IN ('I','A') AND E.EmpregadoId IS NOT NULL)\r\n"
                       + "                               OR\r\n"
                       + "                               (LOG.TipoAtualizacao = 'E')\r\n"
                       + "                             )\r\n"
                       + "                       ORDER BY CASE WHEN LOG.TipoAtualizacao = 'E' THEN 0 ELSE 1 END,\r\n"
                       + "                                LOG.id";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    comando.Parameters.Add(ValidaObjeto("@RepId", repId));
                    reader = this.ExecuteDataReader(comando);
                    while (reader.Read())
                    {
                        StatusAtualizacao s = new StatusAtualizacao();
                        // The first four columns are read by position. Text fields are
                        // upper-cased, except CPF below, which is kept as stored.
                        s.Nome = (reader[0] is DBNull) ? "" : reader.GetString(0).ToUpper();
                        s.Pis = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        s.Status = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                        s.Descricao = (reader[3] is DBNull) ? "" : reader.GetString(3).ToUpper();
                        // GetInt32 requires id and EmpregadoId to come back as 32-bit integers;
                        // another numeric type would throw into the general catch.
                        s.id = reader.GetValue(reader.GetOrdinal("id")) is DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("id"));
                        s.TipoAtualizacao = reader.GetValue(reader.GetOrdinal("TipoAtualizacao")) is DBNull ? "" : reader.GetString(reader.GetOrdinal("TipoAtualizacao")).ToUpper();
                        s.Cpf = reader.GetValue(reader.GetOrdinal("CPF")) is DBNull ? "" : reader.GetString(reader.GetOrdinal("CPF"));
                        s.NomeExibicao = reader.GetValue(reader.GetOrdinal("NomeExibicao")) is DBNull ? "" : reader.GetString(reader.GetOrdinal("NomeExibicao")).ToUpper();
                        // NULL becomes a boxed 0 before conversion. A negative stored number would
                        // make Convert.ToUInt64 throw OverflowException, which lands in the
                        // general catch and ends the loop, leaving the list partial.
                        s.Numero = Convert.ToUInt64(reader.GetValue(reader.GetOrdinal("numero")) is DBNull ? 0 : reader.GetValue(reader.GetOrdinal("numero")));
                        s.NumBarras = Convert.ToUInt64(reader.GetValue(reader.GetOrdinal("numeroBarras")) is DBNull ? 0 : reader.GetValue(reader.GetOrdinal("numeroBarras")));
                        s.NumProx = Convert.ToUInt64(reader.GetValue(reader.GetOrdinal("numeroProx")) is DBNull ? 0 : reader.GetValue(reader.GetOrdinal("numeroProx")));
                        s.Teclado = Convert.ToUInt64(reader.GetValue(reader.GetOrdinal("Teclado")) is DBNull ? 0 : reader.GetValue(reader.GetOrdinal("Teclado")));
                        // verificaBIO and duplaVerificacao default to false when NULL, for example
                        // on exclusion rows with no matching employee.
                        s.VerificacaoBio = (reader.GetValue(reader.GetOrdinal("verificaBIO")) is DBNull ? false : Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("verificaBIO"))));
                        s.duplaVerificacao = (reader.GetValue(reader.GetOrdinal("duplaVerificacao")) is DBNull ? false : Convert.ToBoolean(reader.GetValue(reader.GetOrdinal("duplaVerificacao"))));
                        s.EmpregadoId = reader.GetValue(reader.GetOrdinal("EmpregadoId")) is DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("EmpregadoId"));
                        lista.Add(s);
                    }
                }
            }

            catch (OleDbException db)
            {
                string MsgDB = Resources.errACONTECEU_ERRO_DB;
                db.Data.Add("mensagem", MsgDB);
                bool Reter = ExceptionPolicy.HandleException(db, "Politica Da");
                if (Reter)
                    throw;
            }
            catch (Exception e)
            {
                string MsgNotDB = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", MsgNotDB);
                bool Reter = ExceptionPolicy.HandleException(e, "Politica Da");
                if (Reter)
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return lista;
        }
        #endregion
        #region MetodosAlteracao

        /// <summary>
        /// Overwrites the listed columns of the row with this EmpregadoId and returns the
        /// affected-row count: 1 normally, 0 when no row has that id. Cpf and Pis are written as
        /// given, without normalization. CpfUtilizado and PisUtilizado normalize the stored column
        /// in SQL, so formatted values still compare correctly.
        /// </summary>
        public int AtualizarEmpregado(Ent.Empregado empregadoEnt)
        {
            int resultado = 0;
            string sqlCommand = "";

            sqlCommand = "UPDATE Empregado "
                       + "SET  nome = @nome, nomeExibicao = @nomeexibicao, pis = @pis, verificaBIO = @verificabio"
                       + ", personId = @personid, Teclado = @teclado, Matricula = @Matricula, duplaVerificacao = @duplaVerificacao"
                       + ", cpf = @cpf "
                       + "WHERE empregadoId = @empregadoid ";
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                {
                    // The sizes passed here are 100 for nome, 16 for nomeExibicao, 12 for pis and
                    // 23 for personid. Matricula and cpf use the overload without a size.
                    comando.Parameters.Add(this.ValidaString("@nome", empregadoEnt.Nome, 100));
                    comando.Parameters.Add(this.ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    comando.Parameters.Add(this.ValidaString("@pis", empregadoEnt.Pis, 12));
                    comando.Parameters.Add(this.ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    comando.Parameters.Add(this.ValidaString("@personid", empregadoEnt.PersonId, 23));
                    comando.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    comando.Parameters.Add(ValidaString("@Matricula", empregadoEnt.Matricula));
                    comando.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                    comando.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));
                    comando.Parameters.Add(this.ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));

                    // resultado keeps 0 unless ExecuteNonQuery completes, so callers see 0 after
                    // an error that is handled without rethrow.
                    resultado = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException db)
            {
                // Unlike the methods above, database errors here go to TratarOleExcepTion instead
                // of the inline policy call.
                this.TratarOleExcepTion(db);
            }
            catch (Exception e)
            {
                // Other errors are handed to TratarExceptionBase. If it returns normally, the
                // method returns 0.
                this.TratarExceptionBase(e);
            }
            return resultado;
        }

        #endregion
    }
}

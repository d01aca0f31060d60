/*
 * Deletes employees and their template rows, counts employees and repeated card, PIS and CPF
 * values, formats PIS and CPF strings, and loads an employee's biometric login data. Every
 * database method takes the same path: a constant SQL text, a command from the provider of
 * ConexaoDao.getInstance(), named parameters added through the Valida* helpers, then
 * ExecuteNonQuery, ExecuteDataReader or RetornarPrimeiroCampo. Any failure gets a resource message
 * under the "mensagem" key in ex.Data and goes to the "Politica Da" exception policy, which
 * decides whether it is rethrown. When it is not rethrown, the method returns whatever it had
 * computed so far. The composite deletes remove template rows before Empregado rows and return the
 * summed row counts.
 */
#region

using System;
using System.Data.OleDb;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Framework.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

#endregion

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe da Camada de Acesso a Dados de Empregado
    /// </summary>
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Deletes every TemplatesCama row of the given employer and returns the number of rows
        /// removed. ExcluirTodosEmpregadosPorEmpregador calls it before deleting the employees
        /// themselves.
        /// </summary>
        public int ExcluirTodosTemplatesCamaPorEmpregador(int empregadorId)
        {
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM TemplatesCama WHERE empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                // The resource text is put into ex.Data under "mensagem" before the policy runs,
                // so handlers configured for "Politica Da" can read it. Every catch block in this
                // class uses the same key.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                // A true result from HandleException means the policy wants the exception
                // rethrown, and the bare throw keeps the original stack trace. A false result
                // falls through to the return below with the default value.
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                // Any non-OleDb exception gets the unexpected-error message instead of the
                // database one. The OleDbException catch must come first because a more specific
                // catch has to precede Exception.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            // Reached both on success and when the policy declines to rethrow, so 0 can mean
            // either no matching rows or a swallowed error.
            return linhasAfetadas;
        }
        /// <summary>
        /// Deletes every TemplatesSagem row of the given employer and returns the row count. Its
        /// structure and error handling match the Cama version above.
        /// </summary>
        public int ExcluirTodosTemplatesSagemPorEmpregador(int empregadorId)
        {
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM TemplatesSagem WHERE empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return linhasAfetadas;
        }

        /// <summary>
        /// Método para Exclusão
        /// </summary>
        /// <returns></returns>
        public int ExcluirEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            // Deletes only the Empregado row whose id is empregadoEnt.EmpregadoId and touches no
            // template table, unlike ExcluirEmpregadoPorEmpregador. It returns 0 or the number of
            // rows removed.
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM Empregado WHERE empregadoId = @empregadoid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return linhasAfetadas;
        }

        /// <summary>
        /// Deletes one employee together with its templates. ExcluirTemplates, ExcluirTemplatesCama
        /// and ExcluirTemplatesSagem run first, then the Empregado row is deleted, and all the
        /// counts are added. For example, 2 template rows, 1 Cama row, 0 Sagem rows and the
        /// employee row give 4. The final DELETE filters by EmpregadoId alone, with no employer
        /// condition.
        /// </summary>
        public int ExcluirEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM Empregado WHERE empregadoId = @empregadoid";
            try
            {
                // If one of these calls lets an exception escape, the later deletions are skipped.
                // If the policy then swallows that exception, the partial sum gathered so far is
                // returned.
                linhasAfetadas += ExcluirTemplates(empregadoEnt);
                linhasAfetadas += ExcluirTemplatesCama(empregadoEnt);
                linhasAfetadas += ExcluirTemplatesSagem(empregadoEnt);
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return linhasAfetadas;
        }

        /// <summary>
        /// Removes all employees of one employer. The employer's Nitgen, Cama and Sagem templates
        /// are deleted first, then every Empregado row with that empregadorId, and the four counts
        /// are summed. The Cama and Sagem helpers shown above handle their own exceptions, so a
        /// swallowed failure there adds 0 and the remaining deletes still run.
        /// </summary>
        public int ExcluirTodosEmpregadosPorEmpregador(int EmpregadorId)
        {
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM Empregado WHERE empregadorId = @empregadorid";
            try
            {
                linhasAfetadas += ExcluirTodosTemplatesNitgenPorEmpregador(EmpregadorId);
                linhasAfetadas += ExcluirTodosTemplatesCamaPorEmpregador(EmpregadorId);
                linhasAfetadas += ExcluirTodosTemplatesSagemPorEmpregador(EmpregadorId);
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", EmpregadorId));

                    linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return linhasAfetadas;
        }

        /// <summary>
        /// Runs ExcluirTemplatesComTransacao and then deletes the Empregado row, adding both
        /// counts. The Cama and Sagem steps used by ExcluirEmpregadoPorEmpregador are not performed
        /// here.
        /// </summary>
        public int ExcluirEmpregadoComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            int linhasAfetadas = 0;
            const string sql = @"DELETE FROM Empregado WHERE empregadoId = @empregadoid";
            try
            {
                linhasAfetadas += ExcluirTemplatesComTransacao(empregadoEnt);
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    linhasAfetadas += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return linhasAfetadas;
        }

        /// <summary>
        /// Returns the number of rows in the whole Empregado table. The SQL has no WHERE clause, so
        /// the result is the same for any entity passed. It is 0 if the reader yields no row or a
        /// failure is swallowed.
        /// </summary>
        public int PesquisarQuantidadeEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            int linhasAfetadas = 0;
            // The reader is declared outside the try so the finally block can close it on success,
            // on a throw, and when the policy swallows the error.
            System.Data.Common.DbDataReader reader = null;
            const string sql = @"SELECT COUNT(empregadoId) FROM Empregado ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    reader = ExecuteDataReader(cmd);
                    // COUNT yields a single row, and Convert.ToInt32 turns whatever numeric type
                    // the provider returns for it into an int.
                    if (reader.Read())
                        linhasAfetadas = Convert.ToInt32(reader.GetValue(0));
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return linhasAfetadas;
        }

        /// <summary>
        /// Counts the employees of empregadoEnt.EmpregadorId and reads no other field of the
        /// entity. The reader handling is the same as in PesquisarQuantidadeEmpregado.
        /// </summary>
        public int PesquisarQuantidadeEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            int linhasAfetadas = 0;
            System.Data.Common.DbDataReader reader = null;
            const string sql = @"SELECT COUNT(empregadoId) FROM Empregado WHERE empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    reader = ExecuteDataReader(cmd);
                    if (reader.Read())
                        linhasAfetadas = Convert.ToInt32(reader.GetValue(0));
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return linhasAfetadas;
        }

        /// <summary>
        /// Formats a PIS as ####.#####.##-#. Blank or whitespace-only input gives an empty string.
        /// Otherwise the value is left-padded with zeros to 12 characters and passed to Formatar.
        /// Example: "12345678901" becomes "012345678901" and then "0123.45678.90-1". A null
        /// argument makes Trim throw, and the bare catch then returns the argument unchanged, that
        /// is, null.
        /// </summary>
        protected string FormatarPis(string pis)
        {
            try
            {
                // PadLeft counts every character, punctuation included, so an already punctuated
                // value gets less padding. Formatar keeps only the digits.
                return (pis.Trim().Equals("") ? "" : Formatar(pis.PadLeft(12, '0'), "####.#####.##-#"));
            }
            catch
            {
                return pis;
            }
        }
        /// <summary>
        /// Applies a mask aligned to the right. Non-digits in valor are dropped, then the mask is
        /// scanned backwards, using up one digit per '#', until either the digits or the mask run
        /// out. Output is written from that mask position to the end. With fewer digits than '#',
        /// the leading part of the mask is dropped, and with more digits, the leading digits are
        /// dropped. Example: digits 12345 with ###.###.###-## stop at mask index 8 and give
        /// "123-45".
        /// </summary>
        private string Formatar(string valor, string mascara)
        {
            var dado = new StringBuilder();
            foreach (char c in valor)
                if (Char.IsNumber(c)) dado.Append(c);

            int indiceMascara = mascara.Length;
            int indiceCampo = dado.Length;

            // After this loop, indiceMascara is where output starts and indiceCampo is the first
            // digit to use. The number of '#' from there to the end equals the number of digits
            // left, so the second loop never reads past the end of dado.
            for (; indiceCampo > 0 && indiceMascara > 0; )
                if (mascara[--indiceMascara] == '#') indiceCampo--;

            var saida = new StringBuilder();
            for (; indiceMascara < mascara.Length; indiceMascara++)
                saida.Append((mascara[indiceMascara] == '#') ? dado[indiceCampo++] : mascara[indiceMascara]);
            return saida.ToString();
        }
        /// <summary>
        /// Método que verifica se existe cartão cadastrado no sistema.
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int VerificarSeExisteCartaoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Counts GrupoRepXusuario rows whose numero equals empregadoEnt.Cartao and that belong
            // to another employee of the same employer. Excluding the entity's own EmpregadoId
            // means an existing employee being edited does not count its own card. A result above
            // 0 means another employee of that employer already has the number.
            int qtde = 0;
            const string sql = @"SELECT COUNT (G.numero) AS Qtde
                              FROM Empregado E INNER JOIN GrupoRepXusuario G
                                On E.EmpregadoId = G.EmpregadoId
                             WHERE G.numero = @numero AND E.empregadoId <> @empregadoid AND E.empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The three parameters are added in the same order as their placeholders in
                    // the SQL, which matters to providers that bind parameters by position.
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }

        /// <summary>
        /// Método que verifica se o pis existe
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int VerificarSeExistePisPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Same repeated-value check applied to the Pis column, limited to the employer and
            // excluding the employee itself. The PIS goes through ValidaString with 20 as its
            // length argument.
            int qtde = 0;
            const string sql = @"SELECT COUNT (Pis) AS Qtde FROM Empregado WHERE Pis = @pis AND empregadoId <> @empregadoid AND empregadorId = @empregadorid ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }

        /// <summary>
        /// Same repeated-value check applied to the Cpf column, with 14 as the length argument to
        /// ValidaString. A result above 0 means another employee of the same employer already has
        /// that CPF.
        /// </summary>
        public int VerificarSeExisteCPFPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtde = 0;
            const string sql = @"SELECT COUNT (Cpf) AS Qtde FROM Empregado WHERE Cpf = @cpf AND empregadoId <> @empregadoid AND empregadorId = @empregadorid ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf, 14));
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }

        /// <summary>
        /// Counts the employees of one employer whose CPF is either the empty string or NULL. The
        /// parentheses keep the OR inside the employer filter; without them, AND would bind only to
        /// the NULL test.
        /// </summary>
        public int VerificarSeExisteCpfEmBrancoPorEmpregador(int empregadorId)
        {
            int qtde = 0;
            const string sql = @"SELECT COUNT(EmpregadoId) AS Qtde FROM Empregado WHERE (cpf = '' or cpf is null) AND empregadorId = @empregadorid ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }

        /// <summary>
        /// Counts employees with exactly this PIS across all employers and excludes no employee,
        /// unlike VerificarSeExistePisPorEmpregador. The comparison uses the string as passed, so a
        /// formatted and an unformatted PIS do not match each other.
        /// </summary>
        public int VerificarSePisExiste(string pis)
        {
            int qtde = 0;
            const string sql = @"SELECT COUNT(EmpregadoId) AS Qtde FROM Empregado WHERE pis = @pis ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@pis", pis));
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }

        /// <summary>
        /// Método que verifica se o cpf esta em branco
        /// </summary>
        /// <returns></returns>
        public int VerificarSeExisteCPFEmBranco()
        {
            // Counts employees with an empty or NULL CPF over the whole table. Since the OR is the
            // only condition, no parentheses are needed here.
            int qtde = 0;
            const string sql = @"SELECT COUNT (EmpregadoId) AS Qtde FROM Empregado WHERE cpf = '' or cpf is null ";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            return qtde;
        }
        /// <summary>
        /// Formats a CPF as ###.###.###-## the same way FormatarPis works, padding to 11
        /// characters. Example: "1234567890" becomes "01234567890" and then "012.345.678-90". Blank
        /// input gives an empty string, and null is returned as it came through the catch.
        /// </summary>
        protected string FormatarCpf(string cpf)
        {
            try
            {
                return (cpf.Trim().Equals("") ? "" : FormataCpf(cpf.PadLeft(11, '0'), "###.###.###-##"));
            }
            catch
            {
                return cpf;
            }
        }

        /// <summary>
        /// Uses the same masking aligned to the right as Formatar. See that method for how extra or
        /// missing digits are handled.
        /// </summary>
        private string FormataCpf(string valor, string mascara)
        {
            var dado = new StringBuilder();
            foreach (char c in valor)
                if (Char.IsNumber(c)) dado.Append(c);

            int indiceMascara = mascara.Length;
            int indiceCampo = dado.Length;

            for (; indiceCampo > 0 && indiceMascara > 0; )
                if (mascara[--indiceMascara] == '#') indiceCampo--;

            var saida = new StringBuilder();
            for (; indiceMascara < mascara.Length; indiceMascara++)
                saida.Append((mascara[indiceMascara] == '#') ? dado[indiceCampo++] : mascara[indiceMascara]);
            return saida.ToString();
        }

        /// <summary>
        /// Builds a UsuarioBio for the employee with this id inside the given employer. The
        /// subquery takes MAX(senha) over the employee's GrupoRepXusuario rows, so one password
        /// comes back even when there are several rows, and NULL when there are none.
        /// </summary>
        public UsuarioBio AssociarEmpregadoBio(ulong idEmpregado, int empregadorId)
        {
            string sql = "";
            var result = new UsuarioBio();
            System.Data.Common.DbDataReader dr = null;
            sql = @"SELECT Empregado.empregadoId,nome,(SELECT MAX(G.senha) FROM GrupoRepXusuario G WHERE G.EmpregadoId = Empregado.empregadoId) AS senha,Empregado.Pis, Empregado.Cpf FROM Empregado  where Empregado.EmpregadoId = @empregadoid and Empregado.empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@empregadoid", (int)idEmpregado));
                    cmd.Parameters.Add(this.ValidaInteiro("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(cmd);
                    // When a row is found, the name is upper-cased and NULL columns become empty
                    // strings. EmpregadoId is read with GetInt32, which expects a non-NULL integer
                    // column.
                    if (dr.Read())
                    {
                        result.EmpregadoId = dr.GetInt32(0);
                        result.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        result.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        result.Pis = dr[3] is DBNull ? "" : dr.GetString(3);
                        result.Cpf = dr[4] is DBNull ? "" : dr.GetString(4);
                    }
                    else
                    {
                        // When no row is found, EmpregadoId 0 and the fixed name mark an unknown
                        // user. Senha, Pis and Cpf keep the values set by UsuarioBio's
                        // constructor.
                        result.EmpregadoId = 0;
                        result.Nome = "Não Cadastrado";
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            // If the policy swallows an exception, the object is returned with only the fields set
            // before the failure.
            return result;
        }

        public UsuarioBio AssociarEmpregadoBio(UsuarioBio usuarioBioEnt)
        {
            string sql = "";
            System.Data.Common.DbDataReader dr = null;
            // Because of the INNER JOIN, an employee without a GrupoRepXusuario row is never
            // found. When several rows match, only the first one read is used.
            sql = @"SELECT Empregado.empregadoId,nome,G.senha,Empregado.Pis FROM Empregado  INNER JOIN GrupoRepXusuario G ON Empregado.empregadoId = G.EmpregadoId where G.numero = @empregadoid and Empregado.empregadorId = @empregadorid";
            try
            {
                using (var cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@empregadoid", (int)usuarioBioEnt.IdBiometria));
                    cmd.Parameters.Add(this.ValidaInteiro("@empregadorid", usuarioBioEnt.EmpregadorID));
                    dr = ExecuteDataReader(cmd);
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        usuarioBioEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Pis = dr[3] is DBNull ? "" : dr.GetString(3);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
            return usuarioBioEnt;
        }
    }
}

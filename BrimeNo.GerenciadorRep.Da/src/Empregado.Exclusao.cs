/*
 * Deletes employees and their fingerprint template rows, clears card numbers, looks up a card's
 * current holder, and runs count and duplicate checks for the Empregado data-access class. Each
 * database method builds parameterised SQL, gets a DbCommand from the shared ConexaoDao instance's
 * Provedor, binds values through the inherited Valida* helpers, and runs it with ExecuteNonQuery,
 * ExecuteDataReader or RetornarPrimeiroCampo. The composite deletes call the single-table template
 * deletes first, then remove Empregado rows, and add the affected-row counts into one total.
 * Failures are tagged with a resource message under the key "mensagem" and passed to the "Politica
 * Da" exception policy, which decides whether to rethrow or let the method return its current
 * count. Only ExcluirTodosEmpregados commits or cancels a transaction itself.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Text;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Camada Da da Entidade Empregado - Classe que provê acesso ao banco de dados
    /// </summary>    
    public partial class Empregado : AcessoBanco
    {
        #region EXCLUIR

        /// <summary>
        /// Este metodo exclui um registro de TemplatesSagem oriundo
        /// da entidade Empregado
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirTemplatesSagem(Bi.Entidade.Empregado empregadoEnt)
        {
            // Returns the number of TemplatesSagem rows removed. It stays 0 both when nothing
            // matches and when the exception policy swallows a failure, so callers cannot tell
            // these cases apart from the result.
            int qtde = 0;

            // Both the employee id and the employer id must match, so a template row whose
            // employer differs from empregadoEnt.EmpregadorId is left in place.
            string SQLDELETE = "DELETE FROM TemplatesSagem WHERE empregadoId = @empregadoid AND " +
                               "EmpregadorId = @empregadorid ";

            // The two catch blocks follow one shape used throughout the class. An OleDbException
            // gets the database-error text, any other exception gets the unexpected-error text,
            // and both go to the "Politica Da" policy.
            try
            {
                // The using block disposes the command even when ExecuteNonQuery throws, before
                // control reaches the catch blocks.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                // The text is attached under Exception.Data key "mensagem" so that handlers
                // configured in the policy can read a user-facing message next to the original
                // exception.
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                // HandleException returns true when the configured policy wants the exception to
                // propagate. The bare throw below then keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            // Reached after success or after a swallowed exception; in the second case qtde still
            // holds its initial 0.
            return qtde;
        }

        /// <summary>
        /// Este metodo exclui um registro de Templates
        /// com base nos parametros passados
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirTemplatesComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            // No transaction is begun, committed or cancelled here. That lets
            // ExcluirEmpregadoComTransacao call this method as one step of its larger delete.
            int qtde = 0;

            // Only TemplatesNitgen is touched, and only by employee id; the employer is not part
            // of the filter.
            string SQLDELETE = "DELETE FROM TemplatesNitgen WHERE empregadoId = @empregadoid";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Excuir todos os templates realizados por empregador
        /// </summary>
        /// <param name="empregadorId"></param>
        /// <returns></returns>
        public int ExcluirTodosTemplatesNitgenPorEmpregador(int empregadorId)
        {
            int qtde = 0;

            // Removes every Nitgen template of the employer in one statement.
            // ExcluirTodosEmpregadosPorEmpregador calls this first.
            string SQLDELETE = "DELETE FROM TemplatesNitgen WHERE empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                
                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Excuir todos os templates realizados por empregador
        /// </summary>
        /// <param name="empregadorId"></param>
        /// <returns></returns>
        public int ExcluirTodosTemplatesCamaPorEmpregador(int empregadorId)
        {
            int qtde = 0;

            // Same bulk shape as the Nitgen version, applied to the TemplatesCama table.
            string SQLDELETE = "DELETE FROM TemplatesCama WHERE empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Excluir todos os templates Sagem por empregadorId
        /// </summary>
        /// <param name="empregadorId"></param>
        /// <returns></returns>
        public int ExcluirTodosTemplatesSagemPorEmpregador(int empregadorId)
        {
            int qtde = 0;

            // Same bulk shape for TemplatesSagem. Unlike ExcluirTemplatesSagem, this filters only
            // by employer, so the templates of all that employer's employees are removed.
            string SQLDELETE = "DELETE FROM TemplatesSagem WHERE empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }


        /// <summary>
        /// Este metodo exclui um registro de Empregado oriundo 
        /// da entidade  na Da
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            // Deletes only the Empregado row. No template table is cleared first, unlike
            // ExcluirEmpregadoPorEmpregador and ExcluirEmpregadoComTransacao.
            int qtde = 0;
            
            string SQLDELETE = "DELETE FROM Empregado WHERE empregadoId = @empregadoid";

            try
            {
                // Realiza a exclusão do empregado
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Excuta o comando
                    qtde += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Este metodo exclui um registro de Empregado oriundo da entidade Empregado na Da, 
        /// apenas apaga os empregados que estão zerados sem id do Senior (PersonalID)
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirEmpregadoZeradoSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            // Returns the number of rows removed. If several rows share the PersonId and all
            // qualify, each one is counted.
            int qtde = 0;

            // A row qualifies only when all three card fields are zero: numero is compared as the
            // text '0', while numeroBarras and numeroProx are compared as numbers. An employee who
            // still holds a card under any technology is kept. There is no employer filter, so
            // matching rows of every employer are deleted.
            string SQLDELETE = @"DELETE FROM Empregado 
                                    WHERE personId = @personId AND
                                       numero = '0' And numeroBarras = 0 and numeroProx = 0 ";


            try
            {
                // Realiza a exclusão do empregado, 
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Calls ExcluirTemplates, ExcluirTemplatesCama and ExcluirTemplatesSagem before deleting
        /// the Empregado row, and adds all four counts, e.g. 2 + 0 + 1 + 1 = 4. The final delete
        /// filters by employee id only. If one of the template calls rethrows, the Empregado delete
        /// is not reached and the exception goes through this method's own catch blocks.
        /// </summary>
        public int ExcluirEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtde = 0;

            string SQLDELETE = "DELETE FROM Empregado WHERE empregadoId = @empregadoid";

            try
            {
                qtde += ExcluirTemplates(empregadoEnt);
                qtde += ExcluirTemplatesCama(empregadoEnt);
                qtde += ExcluirTemplatesSagem(empregadoEnt);


                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Excuta o comando
                    qtde += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Executa o comando de exclusão do empregado do Rep Senior
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirEmpregadoDoRepSeniorSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int qtde = 0;

            StringBuilder SQLDELETE = new StringBuilder();
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE.ToString()))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Excuta o comando
                    qtde += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }




        /// <summary>
        /// Zera o cartao do empregado com tecnologia de cartao de acesso
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ZerarCartaoTecnologiaSenior(Bi.Entidade.Empregado empregadoEnt, string cartaoBaixado, int tecnologia)
        {
            // Returns the number of rows updated: 1 when the employee still holds cartaoBaixado in
            // the chosen field, and 0 when the employee does not or when the policy swallows a
            // failure.
            int qtde = 0;

            StringBuilder SQLUPDATE = new StringBuilder();
            SQLUPDATE.Append(" Update Empregado Set ");

            // tecnologia selects the card column. The value 3 selects Numero, 2 selects
            // NumeroProx, and every other value, including 0 or a negative number, falls to
            // NumeroBarras. PesquisarEmpregadoPorCartaoTecnologia uses the same mapping.
            switch (tecnologia)
            {
                case 3:
                    SQLUPDATE.Append(" Numero = 0 ");
                    // The update requires the current value to equal @Cartao, so a card that was
                    // already replaced is not wiped. For example, clearing card 123 on an employee
                    // who now holds 456 updates nothing.
                    SQLUPDATE.Append(" Where EmpregadoId = @empregadoid AND Numero = @Cartao ");
                    break;

                case 2:
                    SQLUPDATE.Append(" NumeroProx = 0 ");
                    SQLUPDATE.Append(" Where EmpregadoId = @empregadoid AND NumeroProx = @Cartao ");
                    break;

                default:
                    SQLUPDATE.Append(" NumeroBarras = 0 ");
                    SQLUPDATE.Append(" Where EmpregadoId = @empregadoid AND NumeroBarras = @Cartao ");
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLUPDATE.ToString()))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    // The card arrives as a string and is bound through ValidaObjeto without any
                    // conversion in this method.
                    cmd.Parameters.Add(ValidaObjeto("@Cartao", cartaoBaixado));

                    // Excuta o comando
                    qtde = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }


        /// <summary>
        /// Método para recuperar o funcionario para mostrar o cadastro na tela de eventos quando na duplicidade
        /// de cartao com outro funcionario.
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorCartaoTecnologia(Bi.Entidade.Empregado empregadoEnt, string cartao, int tecnologia)
        {
            // Finds a different employee of the same employer who already holds the given card
            // under the chosen technology, for display when a duplicate card is found. If there is
            // no such employee, a freshly constructed entity is returned rather than null, so
            // callers must inspect its fields to detect that no match was found.
            DbDataReader dr = null;

            Bi.Entidade.Empregado EmpregadoEnt = new Bi.Entidade.Empregado();

            // The column order here fixes the ordinals read below, from 0 for empregadoId to 7 for
            // PersonId. Adding or moving a column means renumbering every reader access that
            // follows.
            string SQLSELECT = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId FROM Empregado";

            switch (tecnologia)
            {
                case 3:
                    // EmpregadoId <> @empregadoid excludes the employee being searched from, so
                    // only another holder of the card is treated as a duplicate.
                    SQLSELECT += " Where EmpregadoId <> @empregadoid AND Numero = @Cartao AND empregadorId = @empregadorid ";
                    break;

                case 2:
                    SQLSELECT += " Where EmpregadoId <> @empregadoid AND NumeroProx = @Cartao AND empregadorId = @empregadorid ";
                    break;

                default:
                    SQLSELECT += " Where EmpregadoId <> @empregadoid AND NumeroBarras = @Cartao AND empregadorId = @empregadorid ";
                    break;
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLSELECT.ToString()))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@Cartao", cartao));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorId", empregadoEnt.EmpregadorId));

                    // Only the first row is read. If several employees share the card, which one
                    // comes back depends on the order in which the database returns rows.
                    dr = ExecuteDataReader(cmd);
                    if (dr.Read())
                    {
                        EmpregadoEnt.EmpregadoId = dr.GetInt32(0);
                        // Text columns fall back to "" on NULL, and the names are upper-cased.
                        EmpregadoEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        EmpregadoEnt.Pis = this.FormatarPis(dr[2] is DBNull ? "" : dr.GetString(2));
                        EmpregadoEnt.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // numero is read as a decimal and converted to UInt64, with NULL mapped to
                        // 0.
                        EmpregadoEnt.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        EmpregadoEnt.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        EmpregadoEnt.VerificaBiometria = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        EmpregadoEnt.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        // The employer id is not selected, so it is copied from the input. The
                        // WHERE clause means it equals the found row's employer.
                        EmpregadoEnt.EmpregadorId = empregadoEnt.EmpregadorId;
                    }
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // The reader is declared outside the using block so that this finally can close it
                // on success and on failure alike.
                if (dr != null)
                    dr.Close();
            }



            return EmpregadoEnt;
        }

        /// <summary>
        /// Este metodo exclui todas as empregados oriundo da Lista de empregados da entidade Empregado na Da
        /// </summary>
        /// <returns></returns>
        public int ExcluirTodosEmpregados(SortableBindingList<Bi.Entidade.Empregado> Empregados)
        {
            // Deletes each listed employee through ExcluirEmpregadoComTransacao and commits once
            // after the loop. Any exception that escapes cancels the transaction, resets the count
            // and is rethrown unchanged, without passing through the "Politica Da" policy used
            // elsewhere.
            int qtde = 0;

                try
                {
                    foreach (Bi.Entidade.Empregado lista in Empregados)
                    {
                        // An exception that ExcluirEmpregadoComTransacao's policy swallows never
                        // reaches the catch below, so the loop continues and the commit still
                        // runs.
                        qtde = ExcluirEmpregadoComTransacao(lista);
                    }
                    ComitarTransacao();
                }
                catch (Exception)
                {
                    // CancelarTransacao is called before the rethrow, so none of the loop's
                    // deletes are committed by this method once an exception escapes.
                    CancelarTransacao();
                    qtde = 0;
                    throw;
                }

            return qtde;
        }

        /// <summary>
        /// Este metodo exclui todas as empregados oriundo da Lista de empregados da entidade Empregado na Da
        /// </summary>
        /// <returns></returns>
        public int ExcluirTodosEmpregadosPorEmpregador(int EmpregadorId)
        {
            // Bulk counterpart of ExcluirEmpregadoPorEmpregador. All three template tables are
            // cleared for the employer before its Empregado rows, and the four counts are added,
            // e.g. 3 Nitgen + 0 Cama + 2 Sagem + 5 Empregado = 10.
            int qtde = 0;

            string SQLDELETE = "DELETE FROM Empregado WHERE empregadorId = @empregadorid";
            
            try
            {
                // If one of these calls rethrows, the tables after it are not touched. This method
                // commits and cancels nothing, so it does not undo the deletes that already ran.
                qtde += ExcluirTodosTemplatesNitgenPorEmpregador(EmpregadorId);
                qtde += ExcluirTodosTemplatesCamaPorEmpregador(EmpregadorId);
                qtde += ExcluirTodosTemplatesSagemPorEmpregador(EmpregadorId);

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", EmpregadorId));
                    qtde += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Este metodo exclui um registro de Empregado oriundo 
        /// da entidade  na Da com transação
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirEmpregadoComTransacao(Bi.Entidade.Empregado empregadoEnt)
        {
            // Removes one employee's Nitgen templates and then the Empregado row, returning the
            // sum of both counts. It is the per-item step of ExcluirTodosEmpregados, which owns
            // the commit and the cancel.
            int qtde = 0;
            string SQLDELETE = "DELETE FROM Empregado WHERE empregadoId = @empregadoid";

            try
            {
                // Realiza a exclusão do empregado, se exitir fotos dele exclui as mesmas primeiro
                qtde += ExcluirTemplatesComTransacao(empregadoEnt);

                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLDELETE))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    // Excuta o comando
                    qtde += ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            return qtde; 
        }

        #endregion

        #region PESQUISAS

        /// <summary>
        ///  Este metodo pesqui a quantidade de Empregado 
        ///  na Da
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int PesquisarQuantidadeEmpregado(Bi.Entidade.Empregado empregadoEnt)
        {
            // Counts every row in Empregado; the SQL text has no filter.
            int qtde = 0;

            DbDataReader dr = null;

            string SQLSELECT = "SELECT COUNT(empregadoId) FROM Empregado ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLSELECT))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));

                    dr = ExecuteDataReader(cmd);

                    if (dr.Read())
                    {
                        // Convert.ToInt32 accepts whatever numeric type the provider returns for
                        // COUNT, whereas GetInt32 requires an exact Int32. If no row is read, qtde
                        // stays 0.
                        qtde = Convert.ToInt32(dr.GetValue(0));
                    }

                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // Closing the reader here also covers the case where Read or the conversion
                // throws.
                if (dr != null)
                    dr.Close();
            }
            return qtde;
        }

        /// <summary>
        ///  Este metodo pesqui a quantidade de Empregado 
        ///  na Da
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int PesquisarQuantidadeEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Same count restricted to one employer. Only empregadoEnt.EmpregadorId is used from
            // the entity.
            int qtde = 0;

            DbDataReader dr = null;

            string SQLSELECT = "SELECT COUNT(empregadoId) FROM Empregado WHERE empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLSELECT))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    dr = ExecuteDataReader(cmd);

                    if (dr.Read())
                    {
                        qtde = Convert.ToInt32(dr.GetValue(0));
                    }

                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return qtde;
        }
        #endregion

        #region Rotinas para validar os cartoes dos empregados

        /// <summary>
        /// Formatar pis no formato 999.99999.99-9
        /// </summary>
        /// <param name="pis"></param>
        /// <returns></returns>
        protected string FormatarPis(string pis)
        {
            // Returns "" for blank input. Otherwise it left-pads the value with zeros to 12
            // characters and applies a 12-digit mask, e.g. "12345678901" becomes "012345678901"
            // and then "0123.45678.90-1". A null pis makes Trim throw, and the catch then returns
            // the input unchanged, as it does for any other failure.
            try
            {
                return (pis.Trim().Equals("") ? "" : Formatar(pis.PadLeft(12, '0'), "####.#####.##-#"));
            }
            catch
            {
                return pis;
            }
        }

        /// <summary>
        /// Keeps only the digits of valor, then fills the mask's '#' slots from the right, so the
        /// last digit lands in the last slot. Surplus leading digits are dropped. With too few
        /// digits, the output starts at the leftmost filled slot. For example, digits "123" with
        /// mask "####.#####.##-#" walk back three '#' slots to index 11, giving "12-3". Thirteen
        /// digits fill all 12 slots and the first digit is dropped.
        /// </summary>
        private string Formatar(string valor, string mascara)
        {
            StringBuilder ret = new StringBuilder();
            // char.IsNumber accepts any Unicode numeric character, not only 0 to 9.
            foreach (char c in valor)
                if (char.IsNumber(c)) ret.Append(c);
            // Walks back from the end of the mask, counting down one digit per '#'. When it stops,
            // i is where the output starts and j is the index of the digit that feeds the first
            // slot.
            int i = mascara.Length;
            int j = ret.Length;
            while (j > 0 && i > 0)
                if (mascara[--i] == '#') --j;
            StringBuilder temp = new StringBuilder();
            // From position i on, each '#' takes the next digit and each other mask character is
            // copied literally. Separators to the left of i are dropped.
            for (; i < mascara.Length; i++)
                temp.Append(mascara[i] == '#' ? ret[j++] : mascara[i]);
            return temp.ToString();
        }

        /// <summary>
        /// Verificar se ja existe o cartao informado cadastrado no banco de dados.
        /// </summary>
        /// <returns>quantidade de registros encontrados</returns>
        public int VerificarSeExisteCartaoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Counts other employees of the same employer whose numero equals the entity's Cartao,
            // so a result above zero means the card is already taken. Excluding the entity's own
            // id lets an edit that keeps the same card pass. Only the numero column is checked,
            // not NumeroProx or NumeroBarras.
            int qtde = 0;

            string SQLSELECT = "SELECT COUNT (numero) AS Qtde " +
                               " FROM Empregado" +
                               " WHERE numero = @numero AND empregadoId <> @empregadoid AND " +
                               "empregadorId = @empregadorid";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLSELECT))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            return qtde;
        }

        /// <summary>
        /// Verificar se ja existe o pis informado cadastrado no banco de dados.
        /// </summary>
        /// <returns>quantidade de registros encontrados</returns>
        public int VerificarSeExistePisPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Applies the same duplicate rule to PIS. It counts other employees of the same
            // employer with an equal Pis, excluding the entity itself, and a result above zero
            // means a clash.
            int qtde = 0;

            string SQLSELECT = "SELECT COUNT (Pis) AS Qtde " +
                               "FROM Empregado " +
                               "WHERE Pis = @pis AND empregadoId <> @empregadoid AND empregadorId = @empregadorid ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLSELECT))
                {
                    // Setar paramentros
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                    cmd.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_DB;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception erro)
            {
                string newtext = Resources.errACONTECEU_ERRO_INESPERADO;
                erro.Data.Add("mensagem", newtext);
                bool rethrow = ExceptionPolicy.HandleException(erro, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }

            return qtde;
        }

        #endregion

    }
}

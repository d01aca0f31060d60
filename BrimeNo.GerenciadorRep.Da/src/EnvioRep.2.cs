/*
 * Reads and writes three tables that drive sending biometric templates and other records to time
 * clocks: EnvioRep holds jobs per clock and record type, TemplatesEnvioREP lists per-employee
 * template actions ('I', 'E', 'R') for a clock, and TemplatesREPAtualizado records which employees
 * a clock already holds. A job's state lives only in its flag columns. InserirEnvioRep adds a job,
 * AtualizarEnvioRepIniciado marks a clock's jobs started, AtualizarEnvioRep and
 * AtualizarEnvioRepSenior write the outcome, CancelarEnvioRep raises the cancel flag, and the
 * Excluir methods remove finished rows. Template rows go the same way: they are inserted pending,
 * read through joins with the Nitgen, Cama or Sagem template table chosen by a technology number,
 * marked sent by AtualizarTemplatesEnvioRepProcessado, then deleted. Every method builds its own
 * command from the ConexaoDao singleton's provider and keeps nothing between calls, so call order
 * matters only through what each call leaves in those columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;


namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Data access for the clock job queue (EnvioRep), the per-clock template work list
    /// (TemplatesEnvioREP) and the record of what each clock holds (TemplatesREPAtualizado). Most
    /// methods pass exceptions to TratarOleExcepTion or TratarExceptionBase and, once these return,
    /// fall through to a default: 0, false, an empty list or a blank entity.
    /// </summary>
    public class EnvioRep : AcessoBanco
    {
        #region Construtor
        /// <summary>
        /// The constructor does no setup. Each method fetches its command from ConexaoDao at call
        /// time, so one instance keeps no per-call state and can serve any number of calls in
        /// sequence.
        /// </summary>
        public EnvioRep()
        {
        }
        #endregion

        #region Métodos
        /// <summary>
        /// True when a TemplatesEnvioREp row exists for this clock, employee and action. Only the
        /// first row, the one with the highest id, is read.
        /// </summary>
        public bool TemplateEnvioRepExiste(EnvioTemplatesRep envioRep)
        {
            string sql = "";
            DbDataReader dr = null;

            Empregado empregado = new Empregado();

            // ORDER BY id DESC puts the newest matching row first. Only that row is read below, so
            // when several rows match, the newest one alone decides the result.
            sql = "Select Acao from TemplatesEnvioREp " +
                    " WHERE Rep = @Rep and EmpregadoId = @EmpregadoId and Acao = @Acao order by id desc ";


            try
            {
                // The using block disposes the command. The reader is declared outside the block
                // so the finally clause can close it even when an exception or an early return
                // leaves the method.
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    // The parameters are added in placeholder order, @Rep then @EmpregadoId then
                    // @Acao, and that order has to be kept if the WHERE clause is ever rearranged.
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    // Acao is bound with a length of 1, so only the first character is compared.
                    dbCmd.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 1));

                    // ExecuteDataReader is inherited from AcessoBanco. The reader stays open until
                    // the finally block closes it, and that also happens on the early returns
                    // further down.
                    dr = ExecuteDataReader(dbCmd);

                    // Read moves to the first row. False means no row matched, so the else branch
                    // returns false without comparing anything.
                    if (dr.Read())
                    {
                        // The WHERE clause already filters on Acao, so this is normally true. A
                        // value that matches in SQL but differs in case or padding makes the
                        // method return false.
                        if (dr.GetString(0) == envioRep.Acao)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (OleDbException ex)
            {
                // Once the handler returns, control continues past the try to the final return
                // false, so a database error cannot be told apart from a missing row.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                // dr is still null when the command failed before ExecuteDataReader returned, so
                // without this check the finally block would throw a NullReferenceException and
                // hide the first error.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // Reached after a handled exception, or when the first row's Acao differs from the
            // argument in a way the SQL comparison ignored.
            return false;
        }
        /// <summary>
        /// Same check as TemplateEnvioRepExiste without the employee filter: any row of this action
        /// on the clock counts.
        /// </summary>
        public bool TemplateEnvioRepExisteAuto(EnvioTemplatesRep envioRep)
        {

            string sql = "";
            DbDataReader dr = null;

            Empregado empregado = new Empregado();

            // With no EmpregadoId in the filter, a row of this action for any employee on the
            // clock makes the result true. For example, one pending 'E' row for employee 7 makes
            // the check true for every employee.
            sql = "Select Acao from TemplatesEnvioREp " +
                    " WHERE Rep = @Rep and Acao = @Acao order by id desc ";


            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 1));

                    dr = ExecuteDataReader(dbCmd);

                    // The flow matches TemplateEnvioRepExiste: no row gives false at once, and a
                    // first row whose Acao differs from the argument falls through to the final
                    // false.
                    if (dr.Read())
                    {
                        if (dr.GetString(0) == envioRep.Acao)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (OleDbException ex)
            {
                // After either handler returns, the method ends with false, just as when no row
                // exists.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                // Closing the reader here covers the early return true as well, because finally
                // runs before the value reaches the caller.
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return false;
        }
        /// <summary>
        /// True when the employee already has exactly this Template1/Template2 pair stored. suprema
        /// reads TemplatesSagem, cama reads TemplatesCama, and any other type reads
        /// TemplatesNItgen.
        /// </summary>
        public bool TemplateExisteNoRepSenior(EnvioTemplatesRep envioRep)
        {
            string sql = "";

            Empregado empregado = new Empregado();

            DbDataReader dr = null;

            // Only the table name differs between the three SQL texts. The column list and the
            // placeholders are identical, so the single parameter block below serves every branch.
            if (envioRep.TipoTemplate == (int)EnumTipoTerminalBio.suprema)
            {
                sql = "Select empregadorId from TemplatesSagem " +
                        " WHERE empregadorId = @empregadorId " +
                        " and EmpregadoId = @EmpregadoId " +
                        " and  Template1 = @Template1 " +
                        " And  Template2 = @Template2 ";
            }
            else if (envioRep.TipoTemplate == (int)EnumTipoTerminalBio.cama)
            {
                sql = "Select empregadorId from TemplatesCama " +
                        " WHERE empregadorId = @empregadorId " +
                        " and EmpregadoId = @EmpregadoId " +
                        " and  Template1 = @Template1 " +
                        " And  Template2 = @Template2 ";
            }
            else
            {
                sql = "Select empregadorId from TemplatesNItgen " +
                        " WHERE empregadorId = @empregadorId " +
                        " and EmpregadoId = @EmpregadoId " +
                        " and  Template1 = @Template1 " +
                        " And  Template2 = @Template2 ";
            }


            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    // OleDb binds these by position, not by name, so the add order must match the
                    // placeholder order in the SQL. The case difference between @empregadorID and
                    // @empregadorId therefore has no effect.
                    dbCmd.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)envioRep.empregadoID));
                    // The two templates are compared with plain SQL equality, so a stored template
                    // that differs in any character, including trailing spaces where the database
                    // keeps them, counts as not stored.
                    dbCmd.Parameters.Add(ValidaObjeto("@Template1", envioRep.Template1));
                    dbCmd.Parameters.Add(ValidaObjeto("@Template2", envioRep.Template2));

                    dr = ExecuteDataReader(dbCmd);

                    // One matching row is enough. The empregadorId value in the row is never read;
                    // only the presence of a row matters.
                    return dr.Read();
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }

            }

            // Reached only after a handled exception, so an error reads as 'template not present'.
            return false;
        }
        /// <summary>
        /// Writes the outcome of one job back by its Id: the Enviado flag, the error text and
        /// ChavePublicaRepPlus. The return value is the count from ExecuteNonQuery, so 1 means the
        /// job was found and updated, and 0 means the Id does not exist or an error was handled.
        /// </summary>
        public int AtualizarEnvioRep(Bi.Entidade.EnvioRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // There is no Iniciado condition here, unlike AtualizarEnvioRepSenior, so the job is
            // updated whether or not it was ever marked started.
            sql = "UPDATE EnvioRep " +
                    " SET Enviado = @Enviado," +
                    " Erro =@Erro," +
                    " ChavePublicaRepPlus = @ChavePublicaRepPlus" +
                    " where Id=@Id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    // Erro and the key are bound with a length of 255. The four parameters are
                    // added in SQL order: @Enviado, @Erro, @ChavePublicaRepPlus, @Id.
                    dbCmd.Parameters.Add(ValidaString("@Erro", envioRep.Erro, 255));
                    dbCmd.Parameters.Add(ValidaString("@ChavePublicaRepPlus", envioRep.Chave_publica_rep_plus, 255));
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.ID));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // retorno keeps its initial 0 when ExecuteNonQuery threw, because the assignment never
            // ran.
            return retorno;
        }
        /// <summary>
        /// This matches only a job already marked Iniciado = 1, so it returns 0 for a job that has
        /// not started yet.
        /// </summary>
        public int AtualizarEnvioRepSenior(Bi.Entidade.EnvioRep envioRep)
        {

            int retorno = 0;

            string sql = "UPDATE EnvioRep " +
                    " SET Enviado = @Enviado," +
                    " Erro =@Erro," +
                    " ChavePublicaRepPlus = @ChavePublicaRepPlus" +
                    " where Id=@Id And Iniciado = 1";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The parameters follow the SQL order @Enviado, @Erro, @ChavePublicaRepPlus,
                    // @Id. The Iniciado = 1 test is a literal and needs no parameter.
                    dbCmd.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    dbCmd.Parameters.Add(ValidaString("@Erro", envioRep.Erro, 255));
                    dbCmd.Parameters.Add(ValidaString("@ChavePublicaRepPlus", envioRep.Chave_publica_rep_plus, 255));
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.ID));

                    // A result of 0 can mean three things: the Id is unknown, the job was never
                    // marked by AtualizarEnvioRepIniciado, or an error was handled. The caller
                    // cannot tell these apart from the return value.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// This is keyed by Rep, not by Id, so every job of the clock gets the same ModeloFim.
        /// </summary>
        public int AtualizarEnvioRepModeloFim(Bi.Entidade.EnvioRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // The placeholder is named @Id but receives envioRep.Rep, the clock number, not the
            // job ID.
            sql = "UPDATE EnvioRep SET ModeloFIM = @ModeloFim where Rep=@Id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ModeloFim is added first because its placeholder comes first in the SQL
                    // text, before the Rep value in the WHERE clause.
                    dbCmd.Parameters.Add(ValidaInteiro("@ModeloFim", envioRep.ModeloFim));
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));

                    // The count is the number of the clock's jobs touched. For example, three
                    // queued jobs for clock 5 give 3, and a clock with no jobs gives 0.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// This is keyed by Rep, so every job of the clock is updated.
        /// </summary>
        public int AtualizarEnvioREPModeloTemplate(Bi.Entidade.EnvioRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // As in AtualizarEnvioRepModeloFim, @Id carries the Rep number, so the value lands on
            // every job of the clock, sent or pending.
            sql = "UPDATE EnvioRep SET ModeloTemplate = @ModeloTemplate where Rep=@Id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@ModeloTemplate", envioRep.ModeloTemplate));
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));

                    // Returns the number of jobs changed. It is 0 when the clock has no jobs or
                    // when an error was handled.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Marks every job of the clock as started. Once started, jobs are skipped by
        /// ExisteEnvioRep and PesquisarEnvioREPPorRepNaoIniciadoSenior, and are removed by
        /// ExcluirEnvioRepEnviadosSenior.
        /// </summary>
        public int AtualizarEnvioRepIniciado(Bi.Entidade.EnvioRep envioRep)
        {
            int retorno = 0;

            // Iniciado is set to the literal 1 on every row of the clock, including rows already
            // sent or cancelled. Only the Rep number is bound.
            string sql = "UPDATE EnvioRep SET Iniciado = 1 where Rep=@Id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));

                    // The return value counts the jobs touched. For example, two pending jobs and
                    // one sent job of the clock give 3.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Marks the employee's template rows on this clock as sent. Returns the number of rows
        /// changed, or 0 when none match or on error.
        /// </summary>
        public int AtualizarTemplatesEnvioRepProcessado(int idEmpregado, int repID)
        {
            int retorno = 0;
            // There is no Acao filter, so the employee's 'I', 'E' and 'R' rows on this clock are
            // all marked sent by one call.
            string sql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND EmpregadoId = @idEmpregado";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The three values are added in SQL order: @enviado, @RepID, @idEmpregado.
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));
                    dbCmd.Parameters.Add(ValidaInteiro("@RepID", repID));
                    dbCmd.Parameters.Add(ValidaInteiro("@idEmpregado", idEmpregado));

                    // For example, an employee with one 'I' and one 'E' row pending on the clock
                    // gives 2. Rows already marked sent are counted again, because Enviado is not
                    // part of the filter.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Returns every sent template row of the clock to pending, so a later pass sends them
        /// again.
        /// </summary>
        public int AtualizarTemplatesEnvioRepDesfazerProcessado(int repID)
        {
            int retorno = 0;
            // The Enviado = 1 filter limits the update to rows that actually change, so the count
            // returned is exactly the number of rows put back to pending.
            string sql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND Enviado = 1";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // @enviado is bound to false for the SET clause, while the 1 in the WHERE
                    // clause is a literal, so only two parameters are needed.
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", false));
                    dbCmd.Parameters.Add(ValidaInteiro("@RepID", repID));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Flags every job of the clock for cancellation. These jobs are then returned by
        /// PesquisarCancelarEnvioREP.
        /// </summary>
        public int CancelarEnvioRep(Bi.Entidade.EnvioRep envioRep)
        {

            int retorno = 0;

            // Only the flag is set. The jobs are neither deleted nor marked sent, so they still
            // appear in the lookups that filter only on Enviado, such as
            // PesquisarEnvioREPPorRepNaoEnviados.
            string sql = "UPDATE EnvioRep SET CancelarOperacao = @Cancelar where Rep=@Id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The flag value comes first because @Cancelar comes before @Id in the SQL
                    // text. @Id carries the clock number, not a job ID.
                    dbCmd.Parameters.Add(ValidaBIT("@Cancelar", true));
                    dbCmd.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Queues a new job. Columns not listed here, such as Iniciado, Erro, ModeloFim and
        /// CancelarOperacao, take their table defaults. AcaoTemplate is bound with a length of 10
        /// and CPF with 20.
        /// </summary>
        public int InserirEnvioRep(Bi.Entidade.EnvioRep envioRep)
        {
            int retorno = 0;

            // Nine columns and nine placeholders. The parameters below are added in the same order
            // as the VALUES list.
            string sql = "INSERT INTO EnvioRep (empregadorID,Rep,TipoRegistro,Enviado,RepClient,AcaoTemplate,CpfResponsavel,ModeloTemplate,ChamadaClient) VALUES (@empregadorID,@Rep,@TipoRegistro,@Enviado,@RepClient,@AcaoTemplate,@CpfResponsavel,@ModeloTemplate,@ChamadaClient)";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The casts of empregadorID and Rep to int are unchecked, so both values are
                    // assumed to fit in an int.
                    dbCmd.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                    dbCmd.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    dbCmd.Parameters.Add(ValidaBIT("@RepClient", envioRep.RepClient));
                    dbCmd.Parameters.Add(ValidaString("@AcaoTemplate", envioRep.AcaoTemplate, 10));
                    dbCmd.Parameters.Add(ValidaString("@CpfResponsavel", envioRep.Cpf_responsavel, 20));
                    dbCmd.Parameters.Add(ValidaInteiro("@ModeloTemplate", envioRep.ModeloTemplate));
                    dbCmd.Parameters.Add(ValidaBIT("@ChamadaClient", envioRep.ChamadaClient));
                    

                    // Returns 1 for one inserted row and 0 when an error was handled. The new Id
                    // is not read back, so a caller finds the job again through the
                    // PesquisarEnvioREP lookups.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// True when a job with the same clock, type and template action is waiting: not sent and
        /// Iniciado = 0. A null Iniciado does not match this test.
        /// </summary>
        public bool ExisteEnvioRep(Bi.Entidade.EnvioRep envioRepEnt)
        {
            DbDataReader dr = null;


            // Only existence is tested, so no ORDER BY is needed, and the selected Id is never
            // read.
            string sql = "Select Id " +
                        "From EnvioRep  Where Rep = @Rep " +
                        " AND TipoRegistro = @TipoRegistro " +
                        " AND AcaoTemplate = @AcaoTemplate " +
                        " AND enviado = @enviado " +
                        " AND Iniciado = 0 ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", (int)envioRepEnt.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRepEnt.TipoRegistro));
                    // AcaoTemplate is bound with length 10, the same length InserirEnvioRep uses,
                    // so a value queued there is bound the same way here.
                    dbCmd.Parameters.Add(ValidaString("@AcaoTemplate", envioRepEnt.AcaoTemplate, 10));
                    // The Enviado test uses a bound false, while Iniciado = 0 is written as a
                    // literal in the SQL text.
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", false));

                    dr = ExecuteDataReader(dbCmd);

                    if (dr.Read())
                    {
                        // The finally block closes the reader before this true reaches the caller.
                        return true;
                    }

                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            // Reached when no waiting job matched or when an error was handled. Callers cannot
            // tell these two cases apart.
            return false;
        }
        /// <summary>
        /// Records that an employee's template is on the clock with the given Status.
        /// </summary>
        public int InserirTemplatesREPAtualizado(EnvioTemplatesRep envioRep)
        {
            string sql = "";
            int retorno = 0;

            // Empregado is the business-side lookup that supplies the name and other details for
            // the employee and employer below.
            Empregado empregadoBll = new Empregado();

            sql = "INSERT INTO TemplatesREPAtualizado (Rep,EmpregadoId,Status,TipoTemplate,CartaoSemEmpregado) VALUES (@Rep,@EmpregadoId,@Status,@TipoTemplate,@CartaoSemEmpregado)";

            // AssociarEmpregadoBio and the Convert calls below run before the try, so their
            // exceptions reach the caller. Cartao must convert to ulong.
            UsuarioBio ent = empregadoBll.AssociarEmpregadoBio(Convert.ToUInt64(envioRep.empregadoID), int.Parse(envioRep.empregadorID.ToString()));

            // A blank Nome from the lookup is replaced by the resource text for an unregistered
            // name.
            if (ent.Nome == "")
            {
                ent.Nome = Properties.Resources.msgNOME_NAO_CADASTRADO;
            }

            ent.EmpregadoId = envioRep.empregadoID;
            ent.IdBiometria = Convert.ToUInt64(envioRep.Cartao);
            ent.Senha = envioRep.Senha;
            ent.Template1 = envioRep.Template1;
            ent.Template2 = envioRep.Template2;
            ent.TipoTemplate = envioRep.TipoTemplate;
            ent.EmpregadorID = int.Parse(envioRep.empregadorID.ToString());

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Rep, EmpregadoId, Status and TipoTemplate are added in their SQL order.
                    // CartaoSemEmpregado, the fifth placeholder, is added by the branch below.
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    dbCmd.Parameters.Add(ValidaInteiro("@Status", envioRep.Status));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoTemplate", envioRep.TipoTemplate));

                    // EmpregadoId 0 marks a card with no employee, and only then is the card
                    // number stored. Every other row stores 0, which PesquisarTemplatesNoRepPlus
                    // relies on when it filters CartaoSemEmpregado <> 0.
                    if (envioRep.empregadoID == 0)
                    {
                        dbCmd.Parameters.Add(ValidaDecimal("@CartaoSemEmpregado", envioRep.Cartao));
                    }
                    else
                    {
                        dbCmd.Parameters.Add(ValidaDecimal("@CartaoSemEmpregado", 0));
                    }

                    // Returns 1 for the inserted row. No existence check is made here, so a
                    // duplicate for the same Rep and EmpregadoId is accepted or rejected only by
                    // the table's own constraints.
                    retorno = ExecuteNonQuery(dbCmd);

                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Returns the first TemplatesId found for the employee. Returns 0 when there is no row,
        /// the value is null, or any exception occurs; exceptions are only written to the console.
        /// </summary>
        private int BuscarTemplateId(int Empregado, int Tipo)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            string sql = "";

            // Tipo selects the table the same way TemplateExisteNoRepSenior does. The query has
            // neither an employer filter nor an ORDER BY, so when there are several rows the first
            // one the database returns is used.
            if (Tipo == (int)EnumTipoTerminalBio.suprema)
            {
                sql = "Select TemplatesId from TemplatesSagem Where EmpregadoID = @EmpregadoID";
            }
            else if (Tipo == (int)EnumTipoTerminalBio.cama)
            {
                sql = "Select TemplatesId from TemplatesCama Where EmpregadoID = @EmpregadoID";
            }
            else
            {
                sql = "Select TemplatesId from TemplatesNitgen Where EmpregadoID = @EmpregadoID";
            }

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoID", Empregado));

                    Dr = ExecuteDataReader(dbCmd);

                    // The body returns on the first row, so the loop never runs a second time.
                    while (Dr.Read())
                    {
                        return Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                    }
                }

                // Reached when the query returned no rows.
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
            finally
            {
                // This finally closes the reader on every path out of the method, including both
                // returns inside the try and the one in the catch.
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
        }
        /// <summary>
        /// Adds a pending template row whose templatesId is looked up here. It is 0 when the lookup
        /// finds nothing or fails.
        /// </summary>
        public int InserirTemplatesEnvioREPSenior(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;

            Empregado empregado = new Empregado();

            // Six columns and six placeholders. The parameter order below follows the column list.
            string sql = "INSERT INTO TemplatesEnvioREP(templatesId,Rep," +
                        "EmpregadoId,TipoTemplate,Enviado,Acao)" +
                        " VALUES (@templatesId,@Rep,@EmpregadoId,@TipoTemplate,@Enviado,@Acao)";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // BuscarTemplateId runs its own query and closes its reader while this
                    // parameter is being built, before this insert runs. A failed lookup gives 0
                    // rather than an exception.
                    dbCmd.Parameters.Add(ValidaInteiro("@templatesId", BuscarTemplateId(envioRep.empregadoID, envioRep.TipoTemplate)));
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoTemplate", envioRep.TipoTemplate));
                    // Enviado comes from the caller, so a row can be queued already marked as
                    // sent.
                    dbCmd.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    // Acao is bound with length 10 here, while the existence checks bind it with
                    // length 1.
                    dbCmd.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 10));

                    // Returns 1 for the new row. The row is added even when templatesId came back
                    // as 0.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Same as InserirTemplatesEnvioREPSenior, but templatesId comes from the caller.
        /// </summary>
        public int InserirTemplatesEnvioREP(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;

            Empregado empregado = new Empregado();

            string  sql = "INSERT INTO TemplatesEnvioREP(templatesId,Rep," +
                        "EmpregadoId,TipoTemplate,Enviado,Acao)" +
                        " VALUES (@templatesId,@Rep,@EmpregadoId,@TipoTemplate,@Enviado,@Acao)";

            // The lookup and the Convert and int.Parse calls run before the try, so their failures
            // reach the caller. For example, an empregadoID of -1 makes Convert.ToUInt64 throw
            // OverflowException.
            UsuarioBio ent = empregado.AssociarEmpregadoBio(Convert.ToUInt64(envioRep.empregadoID), int.Parse(envioRep.empregadorID.ToString()));
            
            if (ent.Nome == "")
            {
                ent.Nome = Properties.Resources.msgNOME_NAO_CADASTRADO;
            }

            ent.EmpregadoId = envioRep.empregadoID;
            // Convert.ToUInt64 throws when Cartao is negative or, as text, is not a plain number.
            ent.IdBiometria = Convert.ToUInt64(envioRep.Cartao);
            ent.Senha = envioRep.Senha;
            ent.Template1 = envioRep.Template1;
            ent.Template2 = envioRep.Template2;
            ent.TipoTemplate = envioRep.TipoTemplate;
            ent.EmpregadorID = int.Parse(envioRep.empregadorID.ToString());

            try
            {


                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // templatesId is used as the caller gives it. EmpregadoId and TipoTemplate are
                    // then read from ent, which were just copied from envioRep, so they carry the
                    // same values.
                    dbCmd.Parameters.Add(ValidaInteiro("@templatesId", envioRep.TemplatesId));
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", ent.EmpregadoId));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoTemplate", ent.TipoTemplate));
                    dbCmd.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    dbCmd.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 10));

                    // Returns 1 for the inserted row, or 0 when an error was handled inside the
                    // try.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// This method has no try/catch, so database errors propagate to the caller instead of
        /// going to the handlers. Only jobs already marked as sent are deleted.
        /// </summary>
        public int ExcluirEnvioRep(Bi.Entidade.EnvioRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // Four filters apply: employer, sent flag, type and clock. A job that is still
            // pending, or only started, is kept.
            sql = "DELETE FROM EnvioRep WHERE empregadorID = @empregadorID and enviado = @enviado and TipoRegistro = @TipoRegistro and Rep = @repID";


            using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                // The parameters are added in SQL order: @empregadorID, @enviado, @TipoRegistro,
                // @repID.
                dbCmd.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                dbCmd.Parameters.Add(ValidaBIT("@enviado", true));
                dbCmd.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                dbCmd.Parameters.Add(ValidaInteiro("@repID", (int)envioRep.Rep));

                // Without a catch, an exception from ExecuteNonQuery leaves through the using
                // block, which still disposes the command.
                retorno = ExecuteNonQuery(dbCmd);
            }
            return retorno;
        }
        /// <summary>
        /// Deletes every job of the clock, whatever its state.
        /// </summary>
        public int ExcluirEnvioRepPorREP(int RepID)
        {

            string sql = "";
            int retorno = 0;

            // Removes only EnvioRep jobs. The clock's TemplatesEnvioREP rows are left untouched;
            // ExcluirTemplatesEnviados removes those.
            sql = "DELETE FROM EnvioRep WHERE Rep=@RepID";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@RepID", RepID));

                    // Returns how many jobs were removed. It is 0 for an unknown clock or after a
                    // handled error.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Removes template work rows that can no longer be processed. 'I' rows of type 0 are
        /// checked against TemplatesNItgen, type 1 against TemplatesCama, and other clauses against
        /// Empregado and type 2. Returns the number of rows deleted.
        /// </summary>
        public int ExcluirTemplatesEnvioInvalidos(int RepID)
        {
            int atualizado = 0;
            // AND binds tighter than OR, so the condition has four alternatives. An 'I' row of
            // type 0 with no TemplatesNItgen row, or of type 1 with no TemplatesCama row. An 'E'
            // row whose employee is not in Empregado. A type 2 row of any action with no
            // TemplatesNItgen row. Or any row whose employee is not in Empregado. If a subquery
            // returns a null EmpregadoID, NOT IN against it is never true, and that alternative
            // deletes nothing.
            string strTemplates = "DELETE from TemplatesEnvioRep " +
                         " Where (ACAO = 'I' and ((EmpregadoId not in (select EmpregadoID from TemplatesNItgen) And TipoTemplate = 0)  OR " +
                         " (EmpregadoId not in (select EmpregadoID from TemplatesCama) And TipoTemplate = 1)))  OR " +
                         " (ACAO = 'E' and (EmpregadoId not in (select EmpregadoID from Empregado))  OR EmpregadoId not in (select EmpregadoID from TemplatesNItgen) And TipoTemplate = 2)  OR EmpregadoId not in (select EmpregadoID from Empregado)";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(strTemplates))
                {
                    // The SQL text has no placeholders, so no parameters are added. The count
                    // returned covers every alternative together.
                    atualizado = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return atualizado;
        }
        /// <summary>
        /// Clears the clock's whole record of stored templates.
        /// </summary>
        public int ExcluirTemplatesREP(EnvioTemplatesRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // Every TemplatesREPAtualizado row of the clock is removed, whatever its Status,
            // including card-only rows with EmpregadoId 0.
            sql = "DELETE FROM TemplatesREPAtualizado WHERE Rep = @Rep";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));

                    // Returns the number of records removed. It is 0 for a clock with no record or
                    // after a handled error.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Deletes every template work row of the clock, sent or not.
        /// </summary>
        public int ExcluirTemplatesEnviados(Bi.Entidade.EnvioRep envioRep)
        {

            string sql = "";
            int retorno = 0;

            // The only filter is the clock, so pending 'I', 'E' and 'R' rows go along with the
            // sent ones.
            sql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));

                    // Rep is cast to int with an unchecked cast before binding.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Deletes one employee's rows for one action on the clock.
        /// </summary>
        public int ExcluirTemplatesEnviadosAcao(EnvioTemplatesRep envioRepEnt)
        {

            string sql = "";
            int retorno = 0;

            // All three conditions must hold, so the employee's other actions on the clock stay
            // queued.
            sql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep and EmpregadoId = @empregadoId " +
                            "and Acao = @acaoTemplate";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRepEnt.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@empregadoId", envioRepEnt.empregadoID));
                    // This ValidaString call has no length argument, unlike the other Acao
                    // bindings in this class, which pass 1 or 10.
                    dbCmd.Parameters.Add(ValidaString("@acaoTemplate", envioRepEnt.Acao));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Returns the number of TemplatesEnvioREP rows removed for envioRep.Rep. Pending rows of
        /// any action stay in place.
        /// </summary>
        public int ExcluirTemplatesEnviadosSenior(Bi.Entidade.EnvioRep envioRep)
        {

            int retorno = 0;

            // Removes only sent 'I' and 'E' rows. Sent 'R' rows are left for
            // ExcluirTemplatesRecebidosSenior.
            string sql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep And Enviado = @enviado AND (Acao = 'I' or Acao = 'E')";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // @Rep comes before @enviado in the SQL text, and the action values are
                    // literals, so only these two parameters are bound.
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Counterpart of ExcluirTemplatesEnviadosSenior for 'R' rows. It removes only the clock's
        /// 'R' rows already marked sent and leaves pending ones in place.
        /// </summary>
        public int ExcluirTemplatesRecebidosSenior(Bi.Entidade.EnvioRep envioRep)
        {

            int retorno = 0;

            // The action is the literal 'R', so only two values are bound: @Rep, then @enviado.
            string sql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep And Acao = 'R' And Enviado = @enviado";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Every matching row overwrites the same object, so the last row read wins. When nothing
        /// matches, ID is 0 and the strings are empty.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarRetornoEnvioREP(Bi.Entidade.EnvioRep envioRep)
        {
            string sql = "";
            Bi.Entidade.EnvioRep retorno = new Bi.Entidade.EnvioRep();
            DbDataReader Dr = null;

            // The filter uses employer, type and clock but not the job ID. When several jobs
            // match, the returned job can differ from envioRep.ID.
            sql = "Select id,Enviado,Erro,ModeloFim,ChavePublicaRepPlus,ModeloTemplate " +
                    "FROM EnvioRep WHERE empregadorID = @empregadorID and TipoRegistro = @TipoRegistro " +
                    "and Rep = @RepId";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters follow the placeholder order in the SQL: @empregadorID,
                    // @TipoRegistro, @RepId.
                    dbCmd.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                    dbCmd.Parameters.Add(ValidaInteiro("@RepId", (int)envioRep.Rep));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        retorno.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        // Convert.ToBoolean accepts both a bit column and a numeric one. For
                        // example, 0 gives false, while 1 or -1 give true.
                        retorno.Enviado = Dr[1] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(1));
                        // Null text becomes an empty string, so callers can test Erro against ""
                        // without a null check.
                        retorno.Erro = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        retorno.ModeloFim = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        retorno.Chave_publica_rep_plus = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        retorno.ModeloTemplate = Dr[5] is DBNull ? 0 : Dr.GetInt32(5);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }

            // On a handled error this is whatever the loop had filled in before the failure, or
            // the blank entity if it failed first.
            return retorno;
        }
        /// <summary>
        /// Lists every job of every clock, in whatever order the database returns them, with one
        /// new entity per row. ModeloFim and ChamadaClient are not selected, so those fields keep
        /// the entity's defaults.
        /// </summary>
        public List<Bi.Entidade.EnvioRep> PesquisarEnvioREPGeral()
        {
            string sql = "";
            DbDataReader Dr = null;

            List<Bi.Entidade.EnvioRep> retorno = new List<Bi.Entidade.EnvioRep>();

            // Eleven columns are read by index 0 to 10. Changing this list means renumbering every
            // reader call in the loop.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate" +
                    ",CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        // A fresh entity per row keeps rows from sharing fields, unlike the
                        // single-entity lookups further down.
                        Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.Cpf_responsavel = Dr[8] is DBNull ? "" : Dr.GetString(8);
                        envioRepBase.Chave_publica_rep_plus = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.ModeloTemplate = Dr[10] is DBNull ? 0 : Dr.GetInt32(10);
                        retorno.Add(envioRepBase);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }

            // After a handled error the list holds only the rows read before the failure.
            return retorno;
        }
        /// <summary>
        /// Returns every job of every clock whose Enviado is false, whether started or not.
        /// ChamadaClient is not selected and keeps the entity default.
        /// </summary>
        public List<Bi.Entidade.EnvioRep> PesquisarEnvioREPNaoEnviados()
        {
            DbDataReader Dr = null;
            List<Bi.Entidade.EnvioRep> retorno = new List<Bi.Entidade.EnvioRep>();

            // Twelve columns. ModeloFim sits at index 8 here, which moves CpfResponsavel and the
            // later columns one index further than in PesquisarEnvioREPGeral.
            string sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where enviado = @enviado ";
            try
            {

                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Enviado is bound as false rather than written as a literal 0.
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", false));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        retorno.Add(envioRepBase);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            // After a handled error the list keeps the jobs already read.
            return retorno;
        }
        /// <summary>
        /// Jobs with CancelarOperacao = 1, which CancelarEnvioRep sets per clock.
        /// </summary>
        public List<Bi.Entidade.EnvioRep> PesquisarCancelarEnvioREP()
        {
            string sql = "";
            DbDataReader Dr = null;

            List<Bi.Entidade.EnvioRep> retorno = new List<Bi.Entidade.EnvioRep>();

            // Nine columns. ModeloFim, CpfResponsavel and ChavePublicaRepPlus are not read, so
            // those fields keep their defaults. Jobs of every clock are returned; the overload
            // below narrows the list to one clock.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloTemplate from EnvioRep where CancelarOperacao=1 ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloTemplate = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        retorno.Add(envioRepBase);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            // An empty list means no job is flagged, or that an error was handled.
            return retorno;
        }
        /// <summary>
        /// Same as the parameterless overload, limited to one clock through the extra Rep filter.
        /// </summary>
        public List<Bi.Entidade.EnvioRep> PesquisarCancelarEnvioREP(int repId)
        {
            string sql = "";
            DbDataReader Dr = null;

            List<Bi.Entidade.EnvioRep> retorno = new List<Bi.Entidade.EnvioRep>();

            // The column list and indexes match the parameterless overload, so the reader loop is
            // the same.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloTemplate from EnvioRep where CancelarOperacao=1 and Rep = @RepID  ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only one value is bound, the clock number for the Rep filter.
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", repId));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloTemplate = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        retorno.Add(envioRepBase);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// ORDER BY ID with a break after the first row returns the oldest pending job of the
        /// clock. ID stays 0 when none is pending.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarEnvioREPPorRepNaoEnviados(int RepID)
        {
            string sql = "";
            DbDataReader Dr = null;

            Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();

            // enviado = 0 is a literal and Iniciado is not tested, so a started job is still
            // returned until it is marked sent.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro," +
                    "AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate," +
                    "ChamadaClient " +
                    "from EnvioRep " +
                    "where Rep = @RepID and enviado = 0 Order by ID";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        // ChavePublicaRepPlus and ChamadaClient are read here. Among the job
                        // lookups, only this one and PesquisarEnvioREPPorRepNaoIniciadoSenior read
                        // ChamadaClient.
                        envioRepBase.ChamadaClient = Dr[12] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(12));
                        break;
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            // With no pending job, every field keeps the entity default, and callers can test ID
            // against 0.
            return envioRepBase;
        }
        /// <summary>
        /// There is no ORDER BY and no break, so the fields come from the last row the reader
        /// returns. A null Iniciado counts as not started. ID stays 0 when nothing matches.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarEnvioREPPorRepNaoIniciadoSenior(int RepID)
        {
            DbDataReader Dr = null;

            Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();

            // Enviado is not tested, so a job already sent but never marked started is still
            // returned.
            string sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro," +
                    "AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate,ChamadaClient " +
                    "from EnvioRep " +
                    "where Rep = @RepID and (iniciado = 0 or Iniciado is null)";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    // Each row overwrites every field, so the result never mixes values from two
                    // rows.
                    while (Dr.Read())
                    {
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        // ChamadaClient is index 12, the last selected column. Nulls become false.
                        envioRepBase.ChamadaClient = Dr[12] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(12));
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            // The blank entity, with ID 0, comes back when no row matched or an error was handled
            // before the first row.
            return envioRepBase;
        }
        /// <summary>
        /// There is no catch here, so database errors reach the caller, unlike most methods in this
        /// class. The first row wins, with no ordering.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarEnvioREPPorRep(int RepID)
        {
            string sql = "";
            DbDataReader Dr = null;

            Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();

            // There is no filter on Enviado, Iniciado or CancelarOperacao, so a sent, started or
            // cancelled job of the clock can be the one returned.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where Rep = @RepID";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only the clock number is bound.
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        break;
                    }
                }
            }
            finally
            {
                // Even without a catch, finally closes the reader before an exception leaves the
                // method.
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return envioRepBase;
        }
        /// <summary>
        /// The first pending job of the clock with this type, with no ordering. ID is 0 when there
        /// is none.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarEnvioREPPorRegistro(int RepID, int tipoRegistro)
        {
            string sql = "";
            DbDataReader Dr = null;

            Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();

            // Enviado = 0 is a literal. Only @RepID and @TipoRegistro are bound, in that order.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where Rep = @RepID and TipoRegistro = @TipoRegistro  AND Enviado = 0 ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoRegistro", tipoRegistro));


                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        // break stops after one row. Without ORDER BY, which pending job comes
                        // first is up to the database.
                        break;
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return envioRepBase;
        }
        /// <summary>
        /// The first pending job of the clock with this template action. ID is 0 when there is
        /// none.
        /// </summary>
        public Bi.Entidade.EnvioRep PesquisarEnvioREPPorRegistroTemplate(int RepID, string acaoTemplate)
        {
            string sql = "";
            DbDataReader Dr = null;

            Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();

            // Enviado is bound here as false, instead of the literal 0 used by
            // PesquisarEnvioREPPorRegistro.
            sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where Rep = @RepID and AcaoTemplate = @acaoTemplate AND Enviado = @enviado ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    // acaoTemplate has no length argument here, unlike the length-10 binding in
                    // ExisteEnvioRep and InserirEnvioRep.
                    dbCmd.Parameters.Add(ValidaString("@acaoTemplate", acaoTemplate));
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", false));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        // The first matching row fills the entity and the loop ends.
                        break;
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return envioRepBase;
        }
        /// <summary>
        /// True when any clock with StatusOnline = 2 has a pending 'E' (exclusion) row.
        /// </summary>
        public bool PesquisarTemplatesEnvioRepExclusaoExisteSenior()
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // The join links TemplatesEnvioRep.Rep to Rep.RepId. The Enviado column is not tested,
            // so an 'E' row already marked sent also counts while it stays in the table.
            string sql = "Select Rep FROM TemplatesEnvioRep Inner Join Rep on Rep = RepId " +
                        "WHERE ACAO = 'E' AND StatusOnline = 2";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Dr = ExecuteDataReader(dbCmd);
                    // The first row returns true, and finally still closes the reader before the
                    // caller gets the value.
                    while (Dr.Read())
                    {
                        return true;
                    }
                }

                // No rows means no clock in that state has an 'E' row.
                return false;
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            // Reached only after a handled error, so an error reads as 'nothing to exclude'.
            return false;
        }
        /// <summary>
        /// The template columns come through a LEFT JOIN on TemplatesId, so rows with no matching
        /// TemplatesNitgen entry still appear, with empty templates and an empty Senha.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRep(int RepID, string Acao)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Numero at index 3 becomes IdBiometria. Senha comes from TemplatesNitgen and
            // TipoTemplate from the work row.
            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha,Empregado.Numero,Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId from ";
            // The parentheses around the first join follow the Access join syntax. The INNER JOIN
            // drops work rows whose employee is missing from Empregado.
            sql = sql + " (TemplatesEnvioREP INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId) ";
            sql = sql + " LEFT JOIN TemplatesNitgen ON TemplatesNitgen.TemplatesId = TemplatesEnvioREP.TemplatesId ";
            sql = sql + " where Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    // Acao is bound with length 10. @repID is added first because Rep comes first
                    // in the WHERE clause.
                    dbCmd.Parameters.Add(ValidaString("@Acao", Acao, 10));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // Convert.ToUInt64 on a decimal rounds to the nearest whole number with
                        // ties to even, so 12.5 gives 12 and 13.5 gives 14. A negative Numero
                        // throws OverflowException, and the generic handler then ends the list
                        // early.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        // int.MinValue marks a missing template type, because 0 is itself a valid
                        // type.
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        // Every row of a send list starts selected.
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// The join is on EmpregadoId, not TemplatesId. 'I' rows appear only when Template1 exists,
        /// while 'E' rows appear even without a template.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesCamaREPPorRepSenior(int RepID)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // TemplatesCAMA is joined by EmpregadoID, so an employee with several Cama rows yields
            // several output rows for one work row. The sort on the work row's Templatesid keeps
            // the order the same across calls.
            string sql = @"SELECT Empregado.empregadorID,Empregado.Nome,TemplatesCAMA.Senha,Numero,Template1,Template2,TemplatesCAMA.TipoTemplate, Acao,Empregado.EmpregadoId from TemplatesEnvioREP 
                                             Left JOIN TemplatesCAMA ON TemplatesCAMA.EmpregadoID = TemplatesEnvioREP.EmpregadoID 
                                             INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId 
                                             where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') order by TemplatesEnvioREP.Templatesid ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        // TipoTemplate comes from TemplatesCAMA, not from the work row, so an 'E'
                        // row without a Cama template gets int.MinValue.
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        // Acao is read because this list mixes 'I' and 'E' rows.
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Sagem counterpart of PesquisarEnvioTemplatesCamaREPPorRepSenior: the same columns,
        /// filter and order, with Senha, templates and TipoTemplate taken from TemplatesSagem.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepSenior(int RepID)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            string sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesSagem.Senha,Numero,Template1,Template2,TemplatesSagem.TipoTemplate, Acao,Empregado.EmpregadoId from TemplatesEnvioREP ";
            sql += " Left JOIN TemplatesSagem ON TemplatesSagem.EmpregadoID = TemplatesEnvioREP.EmpregadoID ";
            sql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            // An 'I' row needs a non-null Template1 from the left-joined Sagem row. An inclusion
            // for an employee with no Sagem template is therefore left out, while 'E' rows stay
            // in.
            sql += " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') order by TemplatesEnvioREP.Templatesid ";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // Numero at index 3 becomes IdBiometria, and a null gives 0. The decimal
                        // conversion rounds a fractional value to the nearest whole number.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Nitgen list for one clock with the same 'I'/'E' filter as the Cama and Sagem versions.
        /// tipoTerminal then decides which employee number ends up in IdBiometria.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepSenior(int RepID, int tipoTerminal)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // NumeroProx (index 9) and NumeroBarras (index 10) are selected only for the
            // technology switch below. The first nine columns match the Cama and Sagem queries.
            string sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha,Numero,Template1,Template2,TemplatesNitgen.TipoTemplate, Acao,Empregado.EmpregadoId, Empregado.NumeroProx, Empregado.NumeroBarras from TemplatesEnvioREP ";
            sql += " Left JOIN TemplatesNitgen ON TemplatesNitgen.EmpregadoID = TemplatesEnvioREP.EmpregadoID ";
            sql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            sql += " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') order by TemplatesEnvioREP.Templatesid ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only the clock number is bound. tipoTerminal is used in code, not in SQL.
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);

                        // The terminal technology decides which number identifies the person on
                        // the device. EBioNP and EBioNPLF use NumeroBarras (column 10), EBioLeitor
                        // uses NumeroProx (column 9), and any other value keeps Numero from column
                        // 3.
                        switch (tipoTerminal)
                        {
                            case (int)EnumTipoTecnologiaBio.EBioNP:
                            case (int)EnumTipoTecnologiaBio.EBioNPLF:
                                // GetValue with Convert.ToUInt64 accepts a text or numeric column.
                                // For example "00123" gives 123, while text with letters throws
                                // FormatException, and the handler then ends the list.
                                ent.IdBiometria = Dr[10] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(10));
                                break;
                            case (int)EnumTipoTecnologiaBio.EBioLeitor:
                                ent.IdBiometria = Dr[9] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(9));
                                break;
                        }
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// The second half of the union lists card-only rows (EmpregadoId = 0) under a fixed name,
        /// with the card number in place of Numero. The inner join with Empregado keeps those rows
        /// out of the first half.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRep(int RepID, int status)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Only employees present in Empregado appear in this half, since the join is INNER.
            // The caller's status picks which set of the clock's records is listed.
            sql = "SELECT empregadorID,Nome,Empregado.Numero,TipoTemplate,Empregado.EmpregadoId from TemplatesREPAtualizado ";
            sql = sql + " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
            sql = sql + "where Rep = @RepID and status=@status";

            // UNION ALL keeps duplicates, so an employee recorded twice with this status on the
            // clock appears twice.
            sql += " UNION ALL ";

            // The card-only half takes EmpregadorID from the Rep table, since these rows have no
            // employee. Its Numero column is CartaoSemEmpregado, which
            // InserirTemplatesREPAtualizado stores for EmpregadoId 0.
            sql += " SELECT Rep.EmpregadorID,'Nome não Cadastrado' as Nome, CartaoSemEmpregado as Numero,TipoTemplate,EmpregadoId FROM TemplatesREPAtualizado INNER JOIN Rep ON TemplatesREPAtualizado.REP = Rep.RepId where Rep = @RepID and status = @status and EMPREGADOID = 0";



            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    // The status value is added after the clock number, in the order the two
                    // placeholders first appear in the SQL text.
                    dbCmd.Parameters.Add(ValidaInteiro("@status", status));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.IdBiometria = Dr[2] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(2));
                        ent.TipoTemplate = Dr[3] is DBNull ? int.MinValue : Dr.GetInt32(3);
                        // Convert.ToInt32 is used because the two union halves may return this
                        // column with different types.
                        ent.EmpregadoId = Convert.ToInt32(Dr[4] is DBNull ? 0 : Dr.GetValue(4));
                        // Rows read from a clock's record start unselected, unlike the send lists,
                        // which start selected.
                        ent.Selecionado = false;
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Lists what a clock holds with Pis and Cpf: employees whose record has the given status,
        /// plus card-only rows with Status 1. IdBiometria is parsed from the Cpf when utilizaCpf is
        /// true and from the Pis otherwise.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlus(int RepID, int status, bool utilizaCpf)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Access needs CStr and explicit AS aliases, and other SQL databases need CAST. Both
            // branches must return the same six columns in the same order, because the reader loop
            // below reads them by position.
            if (ConexaoDao.getInstance().Provedor is Access)
            {
                sql = "SELECT empregadorID,Nome,Empregado.Pis,TipoTemplate,Empregado.EmpregadoId, Empregado.Cpf from TemplatesREPAtualizado ";

                sql = sql + " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
                sql = sql + " Where Rep = @RepID and status=@status ";
                // UNION, not UNION ALL, so duplicate rows from the two halves collapse into one.
                sql = sql + " Union ";
                // The second half returns 0 for empregadorID and EmpregadoId, and the card number
                // as text for both Pis and Cpf. IdBiometria below therefore equals the card number
                // whatever utilizaCpf is, e.g. card 4711 gives 4711.
                sql = sql + " Select 0 AS empregadorID,'Não Cadastrado' AS Nome, CStr(CartaoSemEmpregado) AS Pis, TipoTemplate, 0 AS EmpregadoId,CStr(CartaoSemEmpregado) AS Cpf ";
                // The union's second half filters on a fixed Status = 1 rather than @status. It
                // also needs its own @RepIdAtualiza placeholder, because OleDb binds parameters by
                // position, and every placeholder occurrence needs its own value in order.
                sql += "     from TemplatesREPAtualizado Where Rep = @RepIdAtualiza and CartaoSemEmpregado <> 0 and Status = 1 ";
            }
            else
            {
                sql = "   SELECT empregadorID,Nome,Empregado.Pis,TipoTemplate,Empregado.EmpregadoId, Empregado.Cpf  from TemplatesREPAtualizado ";
                sql = sql + "  INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
                sql = sql + " Where Rep = @RepID and status=@status";
                sql += "     Union ";
                sql += " Select 0 empregadorID,'Não Cadastrado' Nome, CAST(CartaoSemEmpregado as varchar(20)) Pis, TipoTemplate, 0 EmpregadoId, CAST(CartaoSemEmpregado as varchar(20)) Cpf  ";
                sql += "     from TemplatesREPAtualizado Where Rep = @RepIdAtualiza and CartaoSemEmpregado <> 0 and Status = 1 ";
            }
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The order here must follow the placeholder order in the SQL text: @RepID,
                    // @status, then @RepIdAtualiza. The same RepID value is bound twice.
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaInteiro("@status", status));
                    dbCmd.Parameters.Add(ValidaInteiro("@RepIdAtualiza", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        // GetValue().ToString() is used because the first half returns Pis in its
                        // stored type while the second half returns text.
                        ent.Pis = Dr[2] is DBNull ? "" : Dr.GetValue(2).ToString();
                        ent.TipoTemplate = Dr[3] is DBNull ? int.MinValue : Dr.GetInt32(3);
                        ent.EmpregadoId = Dr[4] is DBNull ? 0 : Dr.GetInt32(4);
                        ent.Cpf = Dr[5] is DBNull ? "" : Dr.GetValue(5).ToString();

                        // Convert.ToUInt64 needs plain digits. For example, "12345678901" becomes
                        // 12345678901, and an empty string gives 0, but "123.456.789-00" throws
                        // FormatException. The generic handler then ends the loop, and the list
                        // keeps only the rows read so far.
                        ent.IdBiometria = string.IsNullOrEmpty(utilizaCpf ? ent.Cpf : ent.Pis) ? 0 : Convert.ToUInt64(utilizaCpf ? ent.Cpf : ent.Pis);
                        ent.Selecionado = false;
                        // Rows are added as they are read, so a conversion failure stops the loop
                        // with the earlier rows already in the list.
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// The PIS string becomes both IdBiometria and Pis. It must contain digits only or the
        /// conversion throws.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepPlus(int RepID, string Acao)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Pis at index 3 is read twice, once for IdBiometria and once for Pis. Cpf at index 8
            // is read as a string.
            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesSagem.Senha,Empregado.Pis,";
            sql = sql + " Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId,Empregado.Cpf from ";
            sql = sql + " (TemplatesEnvioREP  INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId) ";
            // The join is on TemplatesId, so the template comes from the Sagem row the work row
            // points to. A work row with templatesId 0 finds a match only if a Sagem row has
            // TemplatesId 0; otherwise its templates come back empty.
            sql = sql + " LEFT JOIN TemplatesSagem ON TemplatesSagem.TemplatesId = TemplatesEnvioREP.TemplatesId ";
            sql = sql + " where Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaString("@Acao", Acao, 10));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // GetString requires Pis to be stored as text. For example "12345678901"
                        // becomes 12345678901.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetString(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        ent.Cpf = Dr[8] is DBNull ? "" : Dr.GetString(8);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Cama counterpart of PesquisarEnvioTemplatesSagemREPPorRepPlus: the same columns, filter
        /// and indexes, with Senha and templates taken from TemplatesCama by TemplatesId.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesCamaREPPorRepPlus(int RepID, string Acao)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesCama.Senha,Empregado.Pis,";
            sql = sql + " Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId,Empregado.Cpf from ";
            sql = sql + " (TemplatesEnvioREP INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId )";
            sql = sql + " LEFT JOIN TemplatesCama ON TemplatesCama.TemplatesId = TemplatesEnvioREP.TemplatesId ";
            sql = sql + " where Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaString("@Acao", Acao, 10));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // A Pis with punctuation throws FormatException here. The handler then
                        // returns the rows collected before it.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetString(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        ent.Cpf = Dr[8] is DBNull ? "" : Dr.GetString(8);

                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Nitgen counterpart of the Sagem and Cama REP Plus lists: the work rows of one action on
        /// one clock, with Senha and templates from TemplatesNitgen joined by TemplatesId.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepPlus(int RepID, string Acao)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha,Empregado.Pis,";
            sql = sql + " Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId,Empregado.Cpf from ";
            sql = sql + " (TemplatesEnvioREP INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId) ";
            sql = sql + " LEFT JOIN TemplatesNitgen ON TemplatesNitgen.TemplatesId = TemplatesEnvioREP.TemplatesId ";
            sql = sql + " where Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaString("@Acao", Acao, 10));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // A Pis above 18446744073709551615, the largest ulong, throws
                        // OverflowException, which the generic handler catches.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetString(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        ent.Cpf = Dr[8] is DBNull ? "" : Dr.GetString(8);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Cama list for one clock with Pis and Cpf returned as text. IdBiometria is never set
        /// here, so it keeps the entity default.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesCamaREPPorRepPlusSenior(int RepID)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesCama.Senha,Empregado.Pis,Template1,Template2,TemplatesEnvioREP.TipoTemplate, Acao,Empregado.EmpregadoId, empregado.cpf from TemplatesEnvioREP ";
            sql = sql + " Left JOIN TemplatesCama ON TemplatesCama.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            sql = sql + " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            // TipoTemplate comes from the work row here, unlike
            // PesquisarEnvioTemplatesCamaREPPorRepSenior, which reads it from TemplatesCAMA.
            sql = sql + " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') Order By id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        // Cpf at index 9 is read as a string, and a null gives "".
                        ent.Cpf = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Sagem counterpart of PesquisarEnvioTemplatesCamaREPPorRepPlusSenior: the same columns
        /// and filter, with Senha and templates from TemplatesSagem joined by EmpregadoId.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepPlusSenior(int RepID)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesSagem.Senha,Empregado.Pis,Template1,Template2,TemplatesEnvioREP.TipoTemplate, Acao,Empregado.EmpregadoId, empregado.cpf from TemplatesEnvioREP ";
            sql += " Left JOIN TemplatesSagem ON TemplatesSagem.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            sql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            // An 'I' row is kept only when the left-joined Sagem row supplies a Template1; 'E'
            // rows are kept either way.
            sql += " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') Order By id";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.Selecionado = true;
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        ent.Cpf = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Nitgen counterpart of the REP Plus Senior lists: 'I' rows with a Nitgen template and all
        /// 'E' rows of the clock, with Pis and Cpf as text and IdBiometria left at its default.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepPlusSenior(int RepID)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha,Empregado.Pis,Template1,Template2,TemplatesEnvioREP.TipoTemplate, Acao,Empregado.EmpregadoId, Empregado.cpf from TemplatesEnvioREP ";
            sql = sql + " Left JOIN TemplatesNitgen ON TemplatesNitgen.empregadoId = TemplatesEnvioREP.empregadoId ";
            sql = sql + " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            // Joining TemplatesNitgen by EmpregadoId means an employee with two Nitgen rows gives
            // two output rows for one work row.
            sql = sql + " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') Order By id";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        ent.Pis = Dr[3] is DBNull ? "" : Dr.GetString(3).ToString();
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.Acao = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        ent.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        ent.Cpf = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        // Every row starts selected; Selecionado is set last here, with the same
                        // value as in the other send lists.
                        ent.Selecionado = true;
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Employees recorded on the clock with this status who have no TemplatesNitgen row (LEFT
        /// JOIN with IS NULL). Senha and the templates are therefore always empty.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepNaoEnviados(int RepID, int status)
        {
            string sql = "";
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            sql = sql + " SELECT Empregado.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Numero, ";
            sql = sql + " TemplatesNitgen.Template1,TemplatesNitgen.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ";
            // Record rows are matched to TemplatesNitgen by EmpregadoId. Only rows with no match
            // pass the IS NULL test.
            sql = sql + " FROM TemplatesRepAtualizado usuarios left Join TemplatesNitgen ";
            sql = sql + " On  usuarios.EmpregadoId = TemplatesNitgen.EmpregadoId  ";
            // The INNER JOIN with Empregado drops card-only records, whose EmpregadoId is 0,
            // unless an employee has that id.
            sql = sql + " INNER JOIN Empregado ON Empregado.EmpregadoId = usuarios.EmpregadoId ";
            sql = sql + " WHERE usuarios.Rep = @RepID and usuarios.status = @status and TemplatesNitgen.EmpregadoId is null ";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaInteiro("@status", status));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // IdBiometria comes from Numero, the employee number, since no template
                        // data is available for these rows.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        ent.Selecionado = false;
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Same as PesquisarTemplatesNoRepNaoEnviados, but the template table is chosen by
        /// technology: suprema uses Sagem, cama uses Cama, and anything else uses Nitgen.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlusNaoEnviados(int RepID, int status, int tipoBiometria)
        {
            StringBuilder sql = new StringBuilder();
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // The three branches differ only in the template table. Their columns and placeholders
            // match, so one parameter block serves all of them.
            if (tipoBiometria == (int)EnumTipoTerminalBio.suprema)
            {
                sql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesSagem.Senha,Empregado.Pis, ");
                sql.Append("    TemplatesSagem.Template1,TemplatesSagem.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ");
                sql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado  ");
                sql.Append("    On Empregado.EmpregadoID = usuarios.EmpregadoID ");
                sql.Append(" LEFT Join TemplatesSagem ");
                sql.Append("    On  Empregado.EmpregadoId = TemplatesSagem.EmpregadoId ");
                sql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesSagem.EmpregadoId is null ");
            }
            else if (tipoBiometria == (int)EnumTipoTerminalBio.cama)
            {
                sql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesCama.Senha,Empregado.Pis, ");
                sql.Append("    TemplatesCama.Template1,TemplatesCama.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ");
                sql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado  ");
                sql.Append("    On Empregado.EmpregadoID = usuarios.EmpregadoID ");
                sql.Append(" LEFT Join TemplatesCama ");
                sql.Append("    On  Empregado.EmpregadoId = TemplatesCama.EmpregadoId ");
                sql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesCama.EmpregadoId is null ");
            }
            else
            {
                sql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Pis, ");
                sql.Append(" TemplatesNitgen.Template1,TemplatesNitgen.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId  ");
                sql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado      ");
                sql.Append(" On Empregado.EmpregadoID = usuarios.EmpregadoID  LEFT Join TemplatesNitgen      ");
                sql.Append(" On  Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId  ");
                sql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesNitgen.EmpregadoId is null ");
            }


            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dbCmd.Parameters.Add(ValidaInteiro("@status", status));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio ent = new UsuarioBio();
                        ent.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        ent.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        ent.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        // GetValue is used for Pis, so a text Pis converts from its digits. For
                        // example "12345678901" gives 12345678901, and any other character throws.
                        ent.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(3));
                        ent.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        ent.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        ent.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        // EmpregadoId is at index 7, the last column. The rows start unselected.
                        ent.EmpregadoId = Dr[7] is DBNull ? 0 : Dr.GetInt32(7);
                        ent.Selecionado = false;
                        retorno.Add(ent);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Employer employees with a TemplatesNitgen row but no record on this clock. The clock
        /// filter sits in the ON clause, so a record on another clock does not exclude them.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepNaoRecebidos(RepBase entBase)
        {
            StringBuilder Texto = new StringBuilder();
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Nome is a fixed text with a trailing space. Column 2 is Numero, the default
            // IdBiometria before the technology switch.
            Texto.Append("SELECT TemplatesNitgen.empregadorID, 'Não Cadastrado ' as Nome, ");
            Texto.Append("       Empregado.Numero, TemplatesNitgen.Senha, Empregado.PIS,\t ");
            Texto.Append(" \t  TemplatesNitgen.Template1,TemplatesNitgen.Template2, ");
            Texto.Append(" \t  TemplatesNitgen.TipoTemplate,Empregado.EmpregadoId, Empregado.NumeroProx, Empregado.NumeroBarras ");
            // The RIGHT JOIN keeps every TemplatesNitgen row. usuarios.EmpregadoId is null exactly
            // when the employee has no record on this clock.
            Texto.Append(" FROM TemplatesRepAtualizado usuarios right Join TemplatesNitgen ");
            // @repID appears first in the text, inside the ON clause, so it is added before
            // @EmpregadorID.
            Texto.Append("     On  usuarios.EmpregadoId = TemplatesNitgen.EmpregadoId And usuarios.Rep = @repID   ");
            Texto.Append(" Inner Join   ");
            Texto.Append(" Empregado On Empregado.EmpregadoID = TemplatesNitgen.Empregadoid   ");
            Texto.Append("  WHERE ");
            // The employer filter is on TemplatesNitgen.EMPREGADORID, not on Empregado.
            Texto.Append("  usuarios.EmpregadoId is null AND TemplatesNitgen.EMPREGADORID = @EmpregadorID ");

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(Texto.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", entBase.RepId));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", entBase.EmpregadorId));

                    Dr = ExecuteDataReader(dbCmd);

                    while (Dr.Read())
                    {
                        UsuarioBio usuario = new UsuarioBio();

                        usuario.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        usuario.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        // With a technology that is not in the switch below, this Numero value
                        // stays as IdBiometria.
                        usuario.IdBiometria = Dr[2] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(2));
                        usuario.Senha = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        usuario.Pis = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        usuario.Template1 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        usuario.Template2 = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        usuario.TipoTemplate = Dr[7] is DBNull ? int.MinValue : Dr.GetInt32(7);
                        usuario.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);

                        // The same technology switch as in PesquisarEnvioTemplatesREPPorRepSenior:
                        // NumeroBarras for EBioNP and EBioNPLF, NumeroProx for EBioLeitor,
                        // otherwise Numero.
                        switch (entBase.TerminalId)
                        {
                            case (int)EnumTipoTecnologiaBio.EBioNP:
                            case (int)EnumTipoTecnologiaBio.EBioNPLF:
                                usuario.IdBiometria = Dr[10] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(10));
                                break;
                            case (int)EnumTipoTecnologiaBio.EBioLeitor:
                                usuario.IdBiometria = Dr[9] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(9));
                                break;
                        }

                        // Rows found here start unselected.
                        usuario.Selecionado = false;
                        retorno.Add(usuario);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Only employees in a group linked to this clock through GrupoRepXusuario are listed. Each
        /// one is returned as a pending inclusion ('I').
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlusNaoRecebidos(RepBase entRep, int tecnologiaBio)
        {
            StringBuilder Texto = new StringBuilder();
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            if (tecnologiaBio == (int)EnumTipoTerminalBio.suprema)
            {
                // Rep.GrupoRepID links the clock to its group and GrupoRepXusuario links the group
                // to its employees. The left join on TemplatesRepAtualizado with IS NULL then
                // keeps only those not yet recorded on the clock.
                Texto.Append(" SELECT TemplatesSagem.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesSagem.Senha,  ");
                Texto.Append(" Empregado.Pis,TemplatesSagem.Template1,TemplatesSagem.Template2,TemplatesSagem.TipoTemplate,Empregado.EmpregadoId   ");
                Texto.Append(" FROM Empregado ");
                Texto.Append(" Inner Join TemplatesSagem on TemplatesSagem.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                Texto.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                Texto.Append(" Left join TemplatesRepAtualizado usuarios ");
                Texto.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                // @EmpregadorId comes before @repID in the WHERE text, so the parameters below are
                // added in that order.
                Texto.Append(" WHERE usuarios.EmpregadoId is null  And TemplatesSagem.EmpregadorId = @EmpregadorId and Rep.repId = @repID ");
            }
            else if (tecnologiaBio == (int)EnumTipoTerminalBio.cama)
            {
                Texto.Append(" SELECT TemplatesCama.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesCama.Senha,  ");
                Texto.Append(" Empregado.Pis,TemplatesCama.Template1,TemplatesCama.Template2,TemplatesCama.TipoTemplate,Empregado.EmpregadoId   ");
                Texto.Append(" FROM Empregado ");
                Texto.Append(" Inner Join TemplatesCama on TemplatesCama.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                Texto.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                Texto.Append(" Left join TemplatesRepAtualizado usuarios ");
                Texto.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                Texto.Append(" WHERE usuarios.EmpregadoId is null  And TemplatesCama.EmpregadorId = @EmpregadorId and Rep.repId = @repID ");
            }
            else
            {
                Texto.Append(" SELECT TemplatesNitgen.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesNitgen.Senha,  ");
                Texto.Append(" Empregado.Pis,TemplatesNitgen.Template1,TemplatesNitgen.Template2,TemplatesNitgen.TipoTemplate,Empregado.EmpregadoId   ");
                Texto.Append(" FROM Empregado ");
                Texto.Append(" Inner Join TemplatesNitgen on TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                Texto.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                Texto.Append(" Left join TemplatesRepAtualizado usuarios ");
                Texto.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                Texto.Append(" WHERE usuarios.EmpregadoId is null  And TemplatesNitgen.EmpregadorId = @EmpregadorId and Rep.repId = @repID ");
            }

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(Texto.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorId", entRep.EmpregadorId));
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", entRep.RepId));

                    Dr = ExecuteDataReader(dbCmd);

                    while (Dr.Read())
                    {
                        UsuarioBio usuario = new UsuarioBio();
                        usuario.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        usuario.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        // IdBiometria comes from Numero. Unlike
                        // PesquisarTemplatesNoRepNaoRecebidos, there is no technology switch here.
                        usuario.IdBiometria = Dr[2] is DBNull ? 0 : Convert.ToUInt64(Dr.GetValue(2));
                        usuario.Senha = Dr[3] is DBNull ? "" : Dr.GetString(3);
                        usuario.Pis = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        usuario.Template1 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        usuario.Template2 = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        usuario.TipoTemplate = Dr[7] is DBNull ? int.MinValue : Dr.GetInt32(7);
                        usuario.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        usuario.Acao = "I";
                        usuario.Selecionado = false;
                        retorno.Add(usuario);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// A row appears only when the employee has a pending entry, a TemplatesNitgen row, and a
        /// TemplatesREPAtualizado record for the same clock. Id receives the templatesId.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesParaEnvio(RepBase rep)
        {
            StringBuilder Texto = new StringBuilder();
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // TipoTemplate comes from TemplatesREPAtualizado, the clock's record, rather than from
            // the work row or the template table.
            Texto.Append(" Select TemplatesNitgen.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Numero, ");
            Texto.Append(" TemplatesNitgen.Template1,TemplatesNitgen.Template2,TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesNitgen.templatesId   ");
            Texto.Append(" from Empregado ");
            Texto.Append(" Inner Join TemplatesEnvioREP ");
            Texto.Append(" On TemplatesEnvioREP.EmpregadoId = Empregado.EmpregadoId ");
            // TemplatesNitgen is joined by EmpregadoId, so an employee with several Nitgen rows
            // appears once per row.
            Texto.Append(" Inner Join TemplatesNitgen on TemplatesNitgen.EmpregadoId = TemplatesEnvioREP.EmpregadoId  ");
            Texto.Append(" inner join TemplatesREPAtualizado on       ");
            Texto.Append("     TemplatesEnvioREP.EmpregadoId = TemplatesREPAtualizado.EmpregadoId and      ");
            Texto.Append("     TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep ");
            // @RepID comes before @EmpregadorID in the text, matching the add order below.
            Texto.Append(" WHERE TemplatesEnvioREP.Rep = @RepID AND TemplatesNitgen.EmpregadorID = @EmpregadorID");

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(Texto.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", rep.RepId));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", rep.EmpregadorId));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio usuario = new UsuarioBio();
                        usuario.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        usuario.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        usuario.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        usuario.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        usuario.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        usuario.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        usuario.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        usuario.Pis = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        usuario.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        usuario.Id = Dr[9] is DBNull ? 0 : Dr.GetInt32(9);
                        // Rows returned here start selected, as in the other send lists.
                        usuario.Selecionado = true;
                        retorno.Add(usuario);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Same three-way match as PesquisarEnvioTemplatesParaEnvio, with the template table chosen
        /// by technology and the CPF added.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesParaEnvioRepPlus(RepBase rep, int tecnologia)
        {
            StringBuilder Texto = new StringBuilder();
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // As in the other technology switches, suprema selects Sagem, cama selects Cama, and
            // any other value selects Nitgen. Only the table name changes between the branches.
            if (tecnologia == (int)EnumTipoTerminalBio.suprema)
            {
                Texto.Append("Select TemplatesSagem.empregadorID, Empregado.Nome,TemplatesSagem.Senha, ");
                Texto.Append(" Empregado.Numero,TemplatesSagem.Template1,TemplatesSagem.Template2, ");
                Texto.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesSagem.templatesId, empregado.cpf   ");
                Texto.Append("From Empregado ");
                Texto.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  \t= TemplatesEnvioREP.EmpregadoId  ");
                // The template table joins Empregado directly, which gives the same rows as
                // joining the work row, because the previous join already makes both EmpregadoId
                // values equal.
                Texto.Append(" Inner Join TemplatesSagem on TemplatesSagem.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" inner join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                Texto.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                Texto.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesSagem.EmpregadorID = @EmpregadorID ");
            }
            else if (tecnologia == (int)EnumTipoTerminalBio.cama)
            {
                Texto.Append("Select TemplatesCama.empregadorID, Empregado.Nome,TemplatesCama.Senha, ");
                Texto.Append(" Empregado.Numero,TemplatesCama.Template1,TemplatesCama.Template2, ");
                Texto.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesCama.templatesId, empregado.cpf   ");
                Texto.Append("From Empregado ");
                Texto.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  \t= TemplatesEnvioREP.EmpregadoId  ");
                Texto.Append(" Inner Join TemplatesCama on TemplatesCama.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" inner join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                Texto.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                Texto.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesCama.EmpregadorID = @EmpregadorID ");
            }
            else
            {
                Texto.Append(" Select TemplatesNitgen.empregadorID, Empregado.Nome,TemplatesNitgen.Senha, ");
                Texto.Append(" Empregado.Numero,TemplatesNitgen.Template1,TemplatesNitgen.Template2, ");
                Texto.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesNitgen.templatesId, empregado.cpf   ");
                Texto.Append(" From Empregado ");
                Texto.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  \t= TemplatesEnvioREP.EmpregadoId  ");
                Texto.Append(" Inner Join TemplatesNitgen on TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId ");
                Texto.Append(" inner join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                Texto.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                Texto.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesNitgen.EmpregadorID = @EmpregadorID ");
            }

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(Texto.ToString()))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@repID", rep.RepId));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorID", rep.EmpregadorId));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        UsuarioBio usuario = new UsuarioBio();
                        usuario.EmpregadorID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        usuario.Nome = Dr[1] is DBNull ? "" : Dr.GetString(1);
                        usuario.Senha = Dr[2] is DBNull ? "" : Dr.GetString(2);
                        usuario.IdBiometria = Dr[3] is DBNull ? 0 : Convert.ToUInt64(Dr.GetDecimal(3));
                        usuario.Template1 = Dr[4] is DBNull ? "" : Dr.GetString(4);
                        usuario.Template2 = Dr[5] is DBNull ? "" : Dr.GetString(5);
                        usuario.TipoTemplate = Dr[6] is DBNull ? int.MinValue : Dr.GetInt32(6);
                        usuario.Pis = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        usuario.EmpregadoId = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        usuario.Id = Dr[9] is DBNull ? 0 : Dr.GetInt32(9);
                        // Cpf at index 10 is the only column this method adds to
                        // PesquisarEnvioTemplatesParaEnvio.
                        usuario.Cpf = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        usuario.Selecionado = true;

                        retorno.Add(usuario);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Returns the EmpregadoId values found in Templates for the employer. A null becomes 0.
        /// </summary>
        public SortableBindingList<int> PesquisarTemplatesCadastrados(int empregadorId)
        {
            SortableBindingList<int> retorno = new SortableBindingList<int>();

            TemplatesBio tEnt = new TemplatesBio();
            DbDataReader Dr = null;
            // This reads the Templates table, not the Nitgen, Cama or Sagem tables used elsewhere
            // in this class.
            string sql = "select EmpregadoId from Templates Where empregadorId = @empregadorId";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    dbCmd.Parameters.Add(ValidaInteiro("@empregadorID", empregadorId));

                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        // Duplicates are kept, so an employee with two Templates rows appears
                        // twice in the list.
                        retorno.Add(Dr[0] is DBNull ? 0 : Dr.GetInt32(0));
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }

            }
            return retorno;
        }
        /// <summary>
        /// Removes every TemplatesREPAtualizado row of the clock, whatever its status. Returns the
        /// number deleted, or 0 after a handled error.
        /// </summary>
        public int ExcluirTemplatesREPAtualizado(int repId, string acao)
        {
            string sql = "";
            int retorno = 0;

            sql = "DELETE FROM TemplatesREPAtualizado WHERE Rep = @Rep";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", repId));
                    // The count includes card-only rows with EmpregadoId 0.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Returns the number of clocks updated, which is 0 when RepId does not exist.
        /// </summary>
        public int AtualizarEstadoTemplate(RepBase rep)
        {
            string sql = "";
            int retorno = 0;

            // This writes the Rep table itself, not the job queue. Only EstadoEnvioTemplate
            // changes.
            sql = "Update Rep Set EstadoEnvioTemplate = @EstadoEnvioTemplate WHERE RepId = @Rep";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The state value is added first because its placeholder comes before the
                    // RepId test.
                    dbCmd.Parameters.Add(ValidaInteiro("@EstadoEnvioTemplate", rep.EstadoEnvioTemplate));
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", rep.RepId));
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// The cast to int is unchecked, so 2147483648 becomes -2147483648. The table is chosen by
        /// technology: cama uses TEmplatesCama, suprema uses TemplatesSagem, and any other value
        /// uses TEmplatesNitgen.
        /// </summary>
        public int ExcluirTemplatesSeniorRepUsuario(long empregadoId, int tecnologiaBio)
        {
            string sql = "";
            int retorno = 0;

            // Only EmpregadoId is filtered, so the employee's templates are deleted for every
            // employer.
            if (tecnologiaBio == (int)EnumTipoTerminalBio.cama)
            {
                sql = "Delete From TEmplatesCama " +
                        " Where EmpregadoId = @EmpregadoId";
            }
            else if (tecnologiaBio == (int)EnumTipoTerminalBio.suprema)
            {
                sql = "Delete From TemplatesSagem " +
                            " Where EmpregadoId = @EmpregadoId";
            }
            else
            {
                sql = "Delete From TEmplatesNitgen " +
                        " Where EmpregadoId = @EmpregadoId";
            }

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)empregadoId));
                    // Returns the number of template rows deleted, which can exceed 1 when the
                    // employee has several.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Removes every finished job of every clock.
        /// </summary>
        public int ExcluirEnvioRepEnviados()
        {
            int retorno = 0;

            // There is no clock filter here. Pending and started-but-unsent jobs stay.
            string strTemplates = "DELETE FROM EnvioRep WHERE enviado = @enviado";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(strTemplates))
                {
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));
                    // For example, five sent jobs spread over three clocks give 5.
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Removes jobs that are finished or merely started, across all clocks.
        /// </summary>
        public int ExcluirEnvioRepEnviadosSenior()
        {
            int retorno = 0;

            // Either flag is enough. A job started but not yet sent is deleted too, and so is one
            // sent but never started.
            string strTemplates = "DELETE FROM EnvioRep WHERE enviado = @enviado OR Iniciado = @iniciado";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(strTemplates))
                {
                    // Both flags are bound as true, in the order they appear in the SQL text.
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));
                    dbCmd.Parameters.Add(ValidaBIT("@iniciado", true));
                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Empties the whole template work list for every clock.
        /// </summary>
        public int ExcluirTemplatesEnvioREP()
        {
            int retorno = 0;

            // Returns the number of rows deleted. Pending rows are removed as well, so nothing
            // queued survives this call.
            string strTemplates = "DELETE FROM TemplatesEnvioREP";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(strTemplates))
                {

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// There is no catch block, so exceptions propagate to the caller. The reader is still
        /// closed by finally.
        /// </summary>
        public List<Bi.Entidade.EnvioRep> PesquisarEnvioREPEnviados()
        {
            DbDataReader Dr = null;
            List<Bi.Entidade.EnvioRep> retorno = new List<Bi.Entidade.EnvioRep>();

            // The mirror of PesquisarEnvioREPNaoEnviados with enviado = 1 as a literal: the same
            // twelve columns and indexes.
            string sql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where enviado = 1 ";
            try
            {

                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    Dr = ExecuteDataReader(dbCmd);
                    while (Dr.Read())
                    {
                        Bi.Entidade.EnvioRep envioRepBase = new Bi.Entidade.EnvioRep();
                        envioRepBase.ID = Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                        envioRepBase.Rep = Dr[1] is DBNull ? 0 : Dr.GetInt32(1);
                        envioRepBase.empregadorID = Dr[2] is DBNull ? 0 : Dr.GetInt32(2);
                        envioRepBase.TipoRegistro = Dr[3] is DBNull ? 0 : Dr.GetInt32(3);
                        envioRepBase.Enviado = Dr[4] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(4));
                        envioRepBase.RepClient = Dr[5] is DBNull ? false : Convert.ToBoolean(Dr.GetValue(5));
                        envioRepBase.Erro = Dr[6] is DBNull ? "" : Dr.GetString(6);
                        envioRepBase.AcaoTemplate = Dr[7] is DBNull ? "" : Dr.GetString(7);
                        envioRepBase.ModeloFim = Dr[8] is DBNull ? 0 : Dr.GetInt32(8);
                        envioRepBase.Cpf_responsavel = Dr[9] is DBNull ? "" : Dr.GetString(9);
                        envioRepBase.Chave_publica_rep_plus = Dr[10] is DBNull ? "" : Dr.GetString(10);
                        envioRepBase.ModeloTemplate = Dr[11] is DBNull ? 0 : Dr.GetInt32(11);
                        // After an exception the caller gets no partial list, because the
                        // exception leaves the method before the return.
                        retorno.Add(envioRepBase);
                    }
                }
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// The cast to int is unchecked, so 4294967297 becomes 1.
        /// </summary>
        public int AtualizarTemplatesEnvioRepProcessado(ulong empregadoId, int repID)
        {
            int retorno = 0;
            // The same update as the int overload, except that the employee parameter is named
            // @EmpregadoId here.
            string sql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND EmpregadoId = @EmpregadoId";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbCmd.Parameters.Add(ValidaBIT("@enviado", true));
                    dbCmd.Parameters.Add(ValidaInteiro("@RepID", repID));
                    // The three values are added in SQL order: @enviado, @RepID, @EmpregadoId.
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)empregadoId));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// CartaoSemEmpregado is not set here, so the table default applies.
        /// </summary>
        public int InserirTemplatesREPAtualizadoSenior(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;

            // No employee lookup runs here, unlike InserirTemplatesREPAtualizado, so nothing runs
            // before the try that could throw.
            string sql = "INSERT INTO TemplatesREPAtualizado (Rep,EmpregadoID,TipoTemplate,Status) VALUES (@Rep,@EmpregadoID,@TipoTemplate,@Status)";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The add order follows the column list: Rep, EmpregadoID, TipoTemplate, then
                    // Status, which comes last here, unlike in InserirTemplatesREPAtualizado.
                    dbCmd.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadoID", envioRep.empregadoID));
                    dbCmd.Parameters.Add(ValidaInteiro("@TipoTemplate", envioRep.TipoTemplate));
                    dbCmd.Parameters.Add(ValidaInteiro("@Status", envioRep.Status));

                    retorno = ExecuteNonQuery(dbCmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return retorno;
        }
        /// <summary>
        /// Matches the card against Numero, NumeroProx or NumeroBarras. Returns the first
        /// EmpregadoId found, or 0 when there is no match or an error is handled.
        /// </summary>
        private int PesquisarEmpregadoCartaoSenior(string Cartao, int EmpregadorId)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // The card is compared as text of up to 20 characters against all three numbers.
            // Without ORDER BY, when two employees match, the first row the database returns wins.
            string sql = " Select EmpregadoID From Empregado  Where EmpregadorId = @EmpregadorId And (Numero = @Cartao OR " +
                        "  NumeroProx = @Cartao OR  NumeroBarras = @Cartao) ";

            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    dbCmd.Parameters.Add(ValidaInteiro("@EmpregadorId", EmpregadorId));
                    dbCmd.Parameters.Add(ValidaString("@Cartao", Cartao, 20));


                    Dr = ExecuteDataReader(dbCmd);
                    if (Dr.Read())
                    {
                        // A null EmpregadoID gives 0, the same value as 'no match'.
                        return Dr[0] is DBNull ? 0 : Dr.GetInt32(0);
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (Dr != null)
                {
                    Dr.Close();
                }

            }
            // Reached when no employee matched or when an error was handled.
            return 0;
        }

        #endregion
    }

}

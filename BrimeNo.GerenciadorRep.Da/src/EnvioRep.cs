/*
 * Drives the per-device send workflow through the database. An EnvioRep job is checked with
 * ExisteEnvioRep, inserted, flagged Iniciado, closed through Enviado and then purged.
 * TemplatesEnvioREP rows carry per-employee template actions ('I', 'E', 'R') that are selected,
 * marked sent, retried through Tentativas and deleted. Template data sits in three technology
 * tables picked by a 5/4/other code (Sagem, Cama, Nitgen), and TemplatesREPAtualizado records what
 * each device holds so the NaoEnviados and NaoRecebidos queries can compare the two sides. The
 * instance holds no state: every method builds and disposes its own command from
 * ConexaoDao.getInstance().Provedor, and the two AFD methods must share one date window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using EnvioRepEntidade = BrimeNo.GerenciadorRep.Bi.Entidade.EnvioRep;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Data access for the EnvioRep job queue, the TemplatesEnvioREP template queue, and
    /// TemplatesREPAtualizado, which lists the templates each device holds. Most methods pass
    /// database errors to TratarOleExcepTion or TratarExceptionBase. When those return, the method
    /// returns its default: 0 rows, false, an empty list, or an entity with default values. Readers
    /// are closed in finally.
    /// </summary>
    public class EnvioRep : AcessoBanco
    {
        /// <summary>
        /// The class has no fields and every method gets its command from the ConexaoDao singleton,
        /// so an instance carries nothing between calls and can be created per use.
        /// </summary>
        public EnvioRep() { }

        /// <summary>
        /// Tells whether this employee already has a pending row (Enviado 0 or NULL) with the same
        /// action on this rep.
        /// </summary>
        public bool TemplateEnvioRepExiste(EnvioTemplatesRep envioRep)
        {
            string strSql = "";
            DbDataReader lcrDados = null;
            Empregado emp = new Empregado();
            // A row counts as pending when Enviado is 0 or NULL. A queue row inserted without a
            // value for Enviado therefore blocks a duplicate just as an explicit false would. A
            // sent row (Enviado 1) is ignored, so re-queuing the same action after delivery is
            // allowed.
            strSql = "Select Acao from TemplatesEnvioREp  WHERE Rep = @Rep and EmpregadoId = @EmpregadoId and Acao = @Acao and (Enviado = 0 or Enviado is null) order by id desc ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    // Parameters are added in the order their placeholders appear in the SQL (Rep,
                    // EmpregadoId, Acao). A positional provider such as OleDb binds by that order,
                    // not by name, so new conditions must keep the two in step.
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    objCommand.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 1));
                    lcrDados = ExecuteDataReader(objCommand);
                    // Only the newest row (highest id) is examined. No row, or a handled error,
                    // gives false.
                    if (lcrDados.Read())
                    {
                        // The C# comparison is ordinal and case-sensitive. If the database matched
                        // a row whose Acao differs from envioRep.Acao only in case or padding,
                        // this test fails and control falls through to the final return false.
                        if (lcrDados.GetString(0) == envioRep.Acao)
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
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (lcrDados != null) lcrDados.Close(); }

            // Reached when the newest row's Acao failed the ordinal comparison, or after
            // TratarOleExcepTion or TratarExceptionBase returned. The finally block has already
            // closed the reader by the time this value is returned.
            return false;
        }

        /// <summary>
        /// Unlike TemplateEnvioRepExiste, neither the employee nor Enviado is filtered. Any row of
        /// this action on the rep, sent or pending, gives true.
        /// </summary>
        public bool TemplateEnvioRepExisteAuto(EnvioTemplatesRep envioRep)
        {
            string strSql = "";
            DbDataReader lcrDados = null;
            Empregado emp = new Empregado();

            // Without the employee and Enviado filters, one queue row of this action for any
            // employee, even one delivered long ago, keeps this method true until a delete such as
            // ExcluirTemplatesEnviados or ExcluirTemplatesEnvioREP removes it.
            strSql = "Select Acao from TemplatesEnvioREp  WHERE Rep = @Rep and Acao = @Acao order by id desc ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaString("@Acao", envioRep.Acao, 1));
                    lcrDados = ExecuteDataReader(objCommand);
                    // An empty result returns false at once. A row that fails the Acao check below
                    // leaves the using block and ends at the final return false.
                    if (lcrDados.Read())
                    {
                        if (lcrDados.GetString(0) == envioRep.Acao)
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
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (lcrDados != null) lcrDados.Close(); }

            return false;
        }

        /// <summary>
        /// Tells whether the employee's template pair in the table chosen by TipoTemplate still
        /// equals the pair in envioRep, within the same employer. A true result means the stored
        /// templates are exactly what is being sent.
        /// </summary>
        public bool TemplateExisteNoRepSenior(EnvioTemplatesRep envioRep)
        {
            string strSql = "";
            Empregado emp = new Empregado();
            DbDataReader lcrDados = null;


            // TipoTemplate 5 reads TemplatesSagem, 4 reads TemplatesCama and any other value reads
            // TemplatesNItgen. BuscarTemplateId and the other technology switches in this class
            // use the same 5/4/other split.
            if (envioRep.TipoTemplate == 5)
            {
                strSql = "Select empregadorId from TemplatesSagem  WHERE empregadorId = @empregadorId and EmpregadoId = @EmpregadoId and  Template1 = @Template1 And  Template2 = @Template2 ";
            }
            else if (envioRep.TipoTemplate == 4)
            {
                strSql = "Select empregadorId from TemplatesCama  WHERE empregadorId = @empregadorId and EmpregadoId = @EmpregadoId and  Template1 = @Template1 And  Template2 = @Template2 ";
            }
            else
            {
                strSql = "Select empregadorId from TemplatesNItgen  WHERE empregadorId = @empregadorId and EmpregadoId = @EmpregadoId and  Template1 = @Template1 And  Template2 = @Template2 ";
            }


            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    // The three conditions are employer, employee and the two templates, and the
                    // parameters follow that order in the WHERE clause. Reordering either side
                    // would pair values with the wrong column under positional binding.
                    objCommand.Parameters.Add(ValidaInteiro("@empregadorID", envioRep.empregadorID));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));                    
                    // The templates are bound as objects rather than strings, so the database
                    // compares them in whatever type the columns hold. The readers further down
                    // fetch the same columns with GetString.
                    objCommand.Parameters.Add(ValidaObjeto("@Template1", envioRep.Template1));
                    objCommand.Parameters.Add(ValidaObjeto("@Template2", envioRep.Template2));
                    lcrDados = ExecuteDataReader(objCommand);
                    // Both templates must match exactly, so a re-captured template with different
                    // data gives false. Any matching row gives true without its values being read.
                    return lcrDados.Read();

                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (lcrDados != null) lcrDados.Close(); }

            return false;
        }

        /// <summary>
        /// Writes the outcome of one job: Enviado, Erro and ChavePublicaRepPlus go to the row whose
        /// Id is envioRep.ID. The return value is the ExecuteNonQuery count, 0 when no row has that
        /// Id or after a handled error. Iniciado is neither read nor changed here.
        /// </summary>
        public int AtualizarEnvioRep(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            int retorno = 0;

            // Updates one job by its Id, whatever its Iniciado state.
            strSql = "UPDATE EnvioRep SET Enviado = @Enviado,Erro =@Erro,ChavePublicaRepPlus = @ChavePublicaRepPlus where Id=@Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    objCommand.Parameters.Add(ValidaString("@Erro", envioRep.Erro, 255));
                    objCommand.Parameters.Add(ValidaString("@ChavePublicaRepPlus", envioRep.Chave_publica_rep_plus, 255));
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.ID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// The result cannot tell a missing Id from a job not yet started, since both give 0.
        /// Callers that must know which case applies have to read the row, for example through
        /// PesquisarEnvioREPPorRepNaoIniciadoSenior.
        /// </summary>
        public int AtualizarEnvioRepSenior(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Only rows the device has flagged as started (Iniciado = 1, set by
            // AtualizarEnvioRepIniciado) are updated. For a job not yet started this returns 0 and
            // changes nothing, which callers can test.
            string strSql = "UPDATE EnvioRep SET Enviado = @Enviado,Erro =@Erro,ChavePublicaRepPlus = @ChavePublicaRepPlus where Id=@Id And Iniciado = 1";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    objCommand.Parameters.Add(ValidaString("@Erro", envioRep.Erro, 255));
                    objCommand.Parameters.Add(ValidaString("@ChavePublicaRepPlus", envioRep.Chave_publica_rep_plus, 255));
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.ID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// The row is picked by UsuarioBio.TemplatesId, which readers such as
        /// PesquisarTemplatesParaEnvioSenior and the Plus Senior queries fill from the technology
        /// table's templatesId. A UsuarioBio taken from a reader that leaves TemplatesId at 0
        /// updates no row and returns 0.
        /// </summary>
        public int AtualizarTemplateEnvioSeniorCAMA(UsuarioBio usuarioBioEnvio)
        {
            int retorno = 0;
            // Flags the template row so the EnviadoSenior = 0 filters in
            // PesquisarEnvioTemplatesParaEnvio and PesquisarTemplatesParaEnvioSenior stop
            // returning it. The flag sits on the template, not on a device, so the template is
            // hidden from every rep.
            string strSql = "UPDATE TemplatesCAMA SET EnviadoSenior = 1 where templatesId = @templateId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@EnviadoSenior", true));
                    objCommand.Parameters.Add(ValidaInteiro("@templateId", usuarioBioEnvio.TemplatesId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int AtualizarTemplateEnvioSeniorSAGEM(UsuarioBio usuarioBioEnvio)
        {
            int retorno = 0;
            // Same as the CAMA variant, for TemplatesSAGEM.
            string strSql = "UPDATE TemplatesSAGEM SET EnviadoSenior = 1 where templatesId = @templateId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@EnviadoSenior", true));
                    objCommand.Parameters.Add(ValidaInteiro("@templateId", usuarioBioEnvio.TemplatesId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int AtualizarTemplateEnvioSeniorNitgen(UsuarioBio usuarioBioEnvio)
        {
            int retorno = 0;
            // Same as the CAMA variant, for TemplatesNitgen.
            string strSql = "UPDATE TemplatesNitgen SET EnviadoSenior = 1 where templatesId = @templateId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", true));
                    objCommand.Parameters.Add(ValidaInteiro("@templateId", usuarioBioEnvio.TemplatesId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Stores envioRep.ModeloFim on the device's job rows. PesquisarRetornoEnvioREP and the
        /// PorRep readers read it back from the ModeloFim column. Returns the number of jobs
        /// changed, 0 when the device has none queued.
        /// </summary>
        public int AtualizarEnvioRepModeloFim(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            int retorno = 0;


            // The parameter is named @Id but is bound to envioRep.Rep. Every EnvioRep row of that
            // device is updated, not one job.
            strSql = "UPDATE EnvioRep SET ModeloFIM = @ModeloFim where Rep=@Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@ModeloFim", envioRep.ModeloFim));
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// InserirEnvioRep already writes ModeloTemplate when a job is created. This call
        /// overwrites it later on every job of the device, including jobs inserted with a different
        /// value. Returns the number of rows changed.
        /// </summary>
        public int AtualizarEnvioREPModeloTemplate(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            int retorno = 0;


            // Same as AtualizarEnvioRepModeloFim: @Id carries the Rep, so every job of the device
            // gets the new ModeloTemplate.
            strSql = "UPDATE EnvioRep SET ModeloTemplate = @ModeloTemplate where Rep=@Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@ModeloTemplate", envioRep.ModeloTemplate));
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Only envioRep.Rep is read. A job inserted after this call starts from the table default
        /// for Iniciado and stays not started until the method runs again for the device.
        /// </summary>
        public int AtualizarEnvioRepIniciado(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Sets Iniciado on every job of the device, sent or not. AtualizarEnvioRepSenior,
            // ExisteEnvioRep, PesquisarEnvioREPPorRepNaoIniciadoSenior and
            // ExcluirEnvioRepEnviadosSenior all depend on this flag.
            string strSql = "UPDATE EnvioRep SET Iniciado = 1 where Rep=@Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));
                    // The count covers every job of the device, so a nonzero result does not mean
                    // any particular job was waiting to start.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }


        /// <summary>
        /// Returns the number of rows marked, 0 when the employee has nothing queued on this rep.
        /// An overload that takes a ulong employee id runs the same update.
        /// </summary>
        public int AtualizarTemplatesEnvioRepProcessado(int idEmpregado, int repID)
        {
            int retorno = 0;
            // Marks every queue row of this employee on this rep as sent, whatever its Acao. To
            // mark a single row, use AtualizarTemplatesEnvioRepProcessadoPorId.
            string strSql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND EmpregadoId = @idEmpregado";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    objCommand.Parameters.Add(ValidaInteiro("@idEmpregado", idEmpregado));
                    // Once these rows hold Enviado 1, TemplateEnvioRepExiste no longer finds them
                    // and a new row with the same action may be queued.
                    // ExcluirTemplatesEnvioREP(envioRep) and ExcluirTemplatesEnviadosSenior can
                    // now delete them.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Marca um item de envio de template como enviado.
        /// </summary>
        public int AtualizarTemplatesEnvioRepProcessadoPorId(int idEnvioTemplate, int repID)
        {
            int retorno = 0;
            // Rep is part of the filter, so an id that belongs to another device's row matches
            // nothing and the call returns 0.
            string strSql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Id = @Id AND Rep = @RepID";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // With Enviado true the row drops out of PesquisarEnvioTemplatesREPPorRepPlus,
                    // which requires Enviado <> 1. It still appears in the Plus Senior readers,
                    // which do not test Enviado, until a delete such as
                    // ExcluirTemplatesEnviadosIDSenior removes it.
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    objCommand.Parameters.Add(ValidaInteiro("@Id", idEnvioTemplate));
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Remove a inclusão de template quando o limite de tentativas de envio foi atingido.
        /// </summary>
        public int ExcluirTemplatesEnvioRepTentativasEsgotadas(int idEnvioTemplate)
        {
            int retorno = 0;
            // Deletes only an inclusion ('I') row whose attempt count has reached 3. A NULL count
            // is read as 0, so a row that was never retried is kept and the call returns 0. Rows
            // with Acao 'E' or 'R', or with fewer attempts, are left alone whatever the id.
            string strSql = "DELETE FROM TemplatesEnvioREP WHERE Id = @Id AND Acao = 'I' AND COALESCE(Tentativas, 0) >= " + 3;

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Id", idEnvioTemplate));
                    // The result is nonzero only when the row existed, was an inclusion and had
                    // reached the limit. A caller can read 0 as kept or absent and retry later.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Builds the attempt filter shared by the queue queries. With prefixo "TER." it yields "
        /// COALESCE(TER.Tentativas, 0) &lt; 3 ". The prefix must carry its trailing dot. The
        /// leading space is needed because callers append the result straight after "AND". The
        /// limit 3 must stay equal to the one in ExcluirTemplatesEnvioRepTentativasEsgotadas, so
        /// that a row drops out of the 'I' selections at the same count at which it becomes
        /// deletable.
        /// </summary>
        private static string FiltroTentativasEnvio(string prefixo)
        {
            return " COALESCE(" + prefixo + "Tentativas, 0) < " + 3 + " ";
        }

        /// <summary>
        /// Adds one attempt to a single queue row. COALESCE starts a NULL count at 0, so the first
        /// call stores 1 and the third stores 3. From then on FiltroTentativasEnvio keeps the row
        /// out of the 'I' selections, and ExcluirTemplatesEnvioRepTentativasEsgotadas may remove
        /// it. Returns 0 when no row has that id.
        /// </summary>
        public int IncrementarTentativasTemplatesEnvioRep(int idEnvioTemplate)
        {
            int retorno = 0;
            // The increment is computed by the database in one statement from the stored value. It
            // does not rely on a count read earlier, so two increments of the same row cannot
            // overwrite each other with a stale value.
            string strSql = "UPDATE TemplatesEnvioRep SET Tentativas = COALESCE(Tentativas, 0) + 1 where Id = @Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Id", idEnvioTemplate));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Every employee and action on the rep is reset. Tentativas is left as it is, so an 'I'
        /// row that already reached 3 attempts stays outside the FiltroTentativasEnvio selections
        /// even after it is pending again.
        /// </summary>
        public int AtualizarTemplatesEnvioRepDesfazerProcessado(int repID)
        {
            int retorno = 0;
            // Puts rows already sent back into the pending state, so queries that filter on
            // Enviado pick them up again. Rows with Enviado NULL or 0 are not touched.
            string strSql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND Enviado = 1";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The rows get false rather than NULL. A filter written as Enviado <> 1, as in
                    // PesquisarEnvioTemplatesREPPorRepPlus, therefore matches them again, which a
                    // NULL would not.
                    objCommand.Parameters.Add(ValidaBIT("@enviado", false));
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int CancelarEnvioRep(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Flags every job of the device for cancellation. PesquisarCancelarEnvioREP later
            // finds them through CancelarOperacao = 1.
            string strSql = "UPDATE EnvioRep SET CancelarOperacao = @Cancelar where Rep=@Id";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@Cancelar", true));
                    // Only Rep is read from envioRep. No method in this class sets
                    // CancelarOperacao back, so the flag stays on those rows until they are
                    // deleted, for example by ExcluirEnvioRepPorREP.
                    objCommand.Parameters.Add(ValidaInteiro("@Id", (int)envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Iniciado and CancelarOperacao are not written here and take the table defaults.
        /// ExisteEnvioRep only finds the new row while Iniciado reads 0.
        /// </summary>
        public int InserirEnvioRep(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Returns the rows inserted, normally 1, and 0 after a handled error. The new Id is
            // not returned, so a caller finds the job again through a query such as
            // PesquisarEnvioREPPorRepNaoEnviados.
            string strSql = "INSERT INTO EnvioRep (empregadorID,Rep,TipoRegistro,Enviado,RepClient,AcaoTemplate,CpfResponsavel,ModeloTemplate,ChamadaClient) VALUES (@empregadorID,@Rep,@TipoRegistro,@Enviado,@RepClient,@AcaoTemplate,@CpfResponsavel,@ModeloTemplate,@ChamadaClient)";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    objCommand.Parameters.Add(ValidaBIT("@RepClient", envioRep.RepClient));
                    // AcaoTemplate is the value ExisteEnvioRep compares, including its both-NULL
                    // case. Callers that check for a duplicate before inserting must pass the same
                    // value to both methods.
                    objCommand.Parameters.Add(ValidaString("@AcaoTemplate", envioRep.AcaoTemplate, 10));
                    objCommand.Parameters.Add(ValidaString("@CpfResponsavel", envioRep.Cpf_responsavel, 20));
                    objCommand.Parameters.Add(ValidaInteiro("@ModeloTemplate", envioRep.ModeloTemplate));
                    objCommand.Parameters.Add(ValidaBIT("@ChamadaClient", envioRep.ChamadaClient));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Returns true when an equivalent job for the same rep, record type and template action is
        /// still waiting: not sent, and Iniciado exactly 0. A row with Iniciado 1 or NULL does not
        /// count, so a job the device has started does not block a new one. Returns false when
        /// nothing matches or after a handled error.
        /// </summary>
        public bool ExisteEnvioRep(EnvioRepEntidade envioRepEnt)
        {
            DbDataReader rs = null;

            // Plain equality never matches NULL. The extra IS NULL pair lets a job stored without
            // a template action match a check made without one. Rep, TipoRegistro, the action, a
            // false Enviado and Iniciado 0 must all agree for a row to count.
            string strSql = "Select Id From EnvioRep " +
                " Where Rep = @Rep " +
                " AND TipoRegistro = @TipoRegistro " +
                " AND ((AcaoTemplate = @AcaoTemplate) OR " +
                "     (AcaoTemplate IS NULL AND @AcaoTemplate IS NULL)) " +
                " AND enviado = @enviado " +
                " AND Iniciado = 0 ";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRepEnt.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRepEnt.TipoRegistro));
                    objCommand.Parameters.Add(ValidaString("@AcaoTemplate", envioRepEnt.AcaoTemplate, 10));
                    objCommand.Parameters.Add(ValidaBIT("@enviado", false));
                    rs = ExecuteDataReader(objCommand);
                    if (rs.Read())
                    {
                        return true;
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (rs != null) rs.Close(); }

            return false;
        }

        /// <summary>
        /// Atualiza os templates que for informados no envioRep para o rep de destino, quando o rep já foi atualizado
        /// será atualizado na tabela sem nescessidade de envio para o rep
        /// </summary>
        /// <param name="envioRep">usuários que terão seus templates atualzados no rep</param>
        public int InserirTemplatesREPAtualizado(EnvioTemplatesRep envioRep)
        {
            string strSql = "";
            int retorno = 0;
            Empregado emp = new Empregado();

            strSql = "INSERT INTO TemplatesREPAtualizado (Rep,EmpregadoId,Status,TipoTemplate,CartaoSemEmpregado) VALUES (@Rep,@EmpregadoId,@Status,@TipoTemplate,@CartaoSemEmpregado)";
            // These lines run before the try. An exception here, such as Convert.ToUInt64 on a
            // negative empregadoID or Cartao, or int.Parse on an empregadorID outside int range,
            // reaches the caller rather than the handlers.
            UsuarioBio usb = emp.AssociarEmpregadoBio(Convert.ToUInt64(envioRep.empregadoID), int.Parse(envioRep.empregadorID.ToString()));
            if (usb.Nome == "")
                usb.Nome = Resources.msgNOME_NAO_CADASTRADO;
            usb.EmpregadoId = envioRep.empregadoID;
            usb.IdBiometria = Convert.ToUInt64(envioRep.Cartao);
            usb.Senha = envioRep.Senha;
            usb.Template1 = envioRep.Template1;
            usb.Template2 = envioRep.Template2;
            usb.TipoTemplate = envioRep.TipoTemplate;
            usb.EmpregadorID = int.Parse(envioRep.empregadorID.ToString());

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Rep, EmpregadoId, Status and TipoTemplate come straight from envioRep. No
                    // duplicate check is made, so calling twice for the same employee and device
                    // adds two list entries.
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    objCommand.Parameters.Add(ValidaInteiro("@Status", envioRep.Status));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoTemplate", envioRep.TipoTemplate));
                    // CartaoSemEmpregado keeps the card number only when there is no employee
                    // (empregadoID 0) and stores 0 otherwise. PesquisarTemplatesNoRepPlus relies
                    // on "<> 0" in this column to pick out unlinked cards.
                    if (envioRep.empregadoID == 0)
                        objCommand.Parameters.Add(ValidaDecimal("@CartaoSemEmpregado", envioRep.Cartao));
                    else
                        objCommand.Parameters.Add(ValidaDecimal("@CartaoSemEmpregado", 0));
                    
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Busca o templateId de um empregado dependendo do tipo do Template que foi passado
        /// </summary>
        private int BuscarTemplateId(int Empregado, int Tipo)
        {
            // Used only by InserirTemplatesEnvioREPSenior to fill the queue row's templatesId from
            // the technology table that matches Tipo.
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            string strSql = "";

            if (Tipo == 5)
            { 
                strSql = "Select TemplatesId from TemplatesSagem Where EmpregadoID = @EmpregadoID";
            }
            else if (Tipo == 4)
            {
                strSql = "Select TemplatesId from TemplatesCama Where EmpregadoID = @EmpregadoID";
            }
            else
            {
                strSql = "Select TemplatesId from TemplatesNitgen Where EmpregadoID = @EmpregadoID";
            }

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoID", Empregado));
                    DBR = ExecuteDataReader(objCommand);
                    // The loop returns on its first row. When the employee has several rows in
                    // that table, the first the database returns wins, since there is no ORDER BY.
                    // An empty result reaches return 0.
                    while (DBR.Read())
                    {                        
                       return DBR[0] is DBNull ? 0 : DBR.GetInt32(0); 
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // This method catches every exception itself and only prints the message, so
                // TratarExceptionBase is not called. The insert that asked for the id then goes on
                // with 0.
                Console.WriteLine(ex.Message);
                return 0;
            }
            finally { if (DBR != null)DBR.Close(); }
            
        }

        /// <summary>
        /// Queues one template action for one employee on one rep, with Acao and Enviado taken from
        /// envioRep. No duplicate check is made here. TemplateEnvioRepExiste and
        /// TemplateEnvioRepRecuperarExiste are the checks this class offers for that.
        /// </summary>
        public int InserirTemplatesEnvioREPSenior(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;
            Empregado emp = new Empregado();
            string strSql =
            "INSERT INTO TemplatesEnvioREP(templatesId,Rep,EmpregadoId,TipoTemplate,Enviado,Acao) VALUES (@templatesId,@Rep,@EmpregadoId,@TipoTemplate,@Enviado,@Acao)";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The template id is looked up here rather than taken from envioRep. An
                    // employee with no template in the chosen table therefore gets templatesId 0.
                    objCommand.Parameters.Add(ValidaInteiro("@templatesId", BuscarTemplateId(envioRep.empregadoID, envioRep.TipoTemplate)));
                    // The lookup call above runs while parameters are being built, inside the try.
                    // Its own error handling means a failed lookup still produces an insert, with
                    // templatesId 0.
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", envioRep.empregadoID));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoTemplate",envioRep.TipoTemplate));
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    objCommand.Parameters.Add(ValidaString("@Acao", envioRep.Acao,10));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Same INSERT as the Senior variant. EmpregadoId and TipoTemplate are bound from usb,
        /// which was assigned from envioRep just above, so the stored values equal envioRep's.
        /// </summary>
        public int InserirTemplatesEnvioREP(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;
            Empregado emp = new Empregado();
            string strSql =
            "INSERT INTO TemplatesEnvioREP(templatesId,Rep,EmpregadoId,TipoTemplate,Enviado,Acao) VALUES (@templatesId,@Rep,@EmpregadoId,@TipoTemplate,@Enviado,@Acao)";
            // As in InserirTemplatesREPAtualizado, this lookup and the conversions after it run
            // before the try, so a conversion or lookup failure reaches the caller.
            UsuarioBio usb = emp.AssociarEmpregadoBio(Convert.ToUInt64(envioRep.empregadoID), int.Parse(envioRep.empregadorID.ToString()));
            if (usb.Nome == "")
                usb.Nome = Resources.msgNOME_NAO_CADASTRADO;
            usb.EmpregadoId = envioRep.empregadoID;
            usb.IdBiometria = Convert.ToUInt64(envioRep.Cartao);
            usb.Senha = envioRep.Senha;
            usb.Template1 = envioRep.Template1;
            usb.Template2 = envioRep.Template2;
            usb.TipoTemplate = envioRep.TipoTemplate;
            usb.EmpregadorID = int.Parse(envioRep.empregadorID.ToString());
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // This variant writes envioRep.TemplatesId as given, with no lookup.
                    objCommand.Parameters.Add(ValidaInteiro("@templatesId", envioRep.TemplatesId));
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", usb.EmpregadoId));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoTemplate", usb.TipoTemplate));
                    objCommand.Parameters.Add(ValidaBIT("@Enviado", envioRep.Enviado));
                    objCommand.Parameters.Add(ValidaString("@Acao", envioRep.Acao,10));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Returns the rows deleted. Pending jobs of the same employer, type and rep survive, so
        /// ExisteEnvioRep can still find them after this call.
        /// </summary>
        public int ExcluirEnvioRep(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            int retorno = 0;

            strSql = "DELETE FROM EnvioRep WHERE empregadorID = @empregadorID and enviado = @enviado and TipoRegistro = @TipoRegistro and Rep = @repID";

            // This method has no catch, so a database error reaches the caller instead of the
            // handlers. Only jobs already sent, matching employer, record type and rep, are
            // removed.
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
            {
                objCommand.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                // Enviado is fixed to true whatever envioRep.Enviado holds. The filter therefore
                // never deletes unsent jobs through this method.
                objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                objCommand.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                objCommand.Parameters.Add(ValidaInteiro("@repID", (int)envioRep.Rep));
                retorno = ExecuteNonQuery(objCommand);
            }
            return retorno;
        }

        /// <summary>
        /// Deletes every job of the device in every state: pending, started, sent and cancelled.
        /// TemplatesEnvioREP and TemplatesREPAtualizado are not touched.
        /// </summary>
        public int ExcluirEnvioRepPorREP(int RepID)
        {
            string strSql = "";
            int retorno = 0;


            strSql = "DELETE FROM EnvioRep WHERE Rep=@RepID";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", RepID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int ExcluirTemplatesEnvioInvalidos()
        {
            int retorno = 0;
            // AND binds tighter than OR. The last clause on its own therefore deletes any queue
            // row whose employee is gone from Empregado, whatever its Acao. Rows are removed for
            // every device at once.
            string strSql = "DELETE from TemplatesEnvioRep " +
                             "Where (ACAO = 'I' and ((EmpregadoId not in (select EmpregadoID from TemplatesNItgen) And TipoTemplate = 0) " +
                             "OR (EmpregadoId not in (select EmpregadoID from TemplatesCama) And TipoTemplate = 1))) " +
                             "OR (ACAO = 'E' and (EmpregadoId not in (select EmpregadoID from Empregado)) " +
                             "OR EmpregadoId not in (select EmpregadoID from TemplatesNItgen) And TipoTemplate = 2) " +
                             "OR EmpregadoId not in (select EmpregadoID from Empregado)";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Traced through the grouping, an 'I' row of TipoTemplate 0 goes when the
                    // employee has no TemplatesNitgen row, and an 'I' row of type 1 when there is
                    // no TemplatesCama row. A row of type 2 with any Acao, 'R' included, goes when
                    // there is no TemplatesNitgen row. A type 4 or 5 row goes only through the
                    // missing-employee clause. If a subquery returns a NULL EmpregadoID, NOT IN is
                    // never true for it, and that clause deletes nothing.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;

        }

        public int ExcluirTemplatesREP(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;
            string strSql = "";
            // Clears the device's whole list of held templates, for every employee and status, so
            // the list can be rebuilt.
            strSql = "DELETE FROM TemplatesREPAtualizado WHERE Rep = @Rep";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;

        }

        /// <summary>
        /// Deletes the device's whole TemplatesREPAtualizado list, the same rows
        /// ExcluirTemplatesREP removes. The overload that takes an employee id narrows the delete
        /// to one employee.
        /// </summary>
        public int ExcluirTemplatesREPAtualizado(int repId, string acao)
        {
            int retorno = 0;
            string strSql = "DELETE FROM TemplatesREPAtualizado WHERE Rep = @Rep";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", repId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int ExcluirTemplatesEnvioREP(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            int retorno = 0;
            // Removes only sent rows. Pending rows for this rep stay queued.
            strSql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep AND Enviado = 1";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // A row whose Enviado is NULL is not equal to 1 and stays, like one holding 0.
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Deletes every template work row of the clock, sent or not.
        /// </summary>
        public int ExcluirTemplatesEnviados(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Unlike ExcluirTemplatesEnvioREP(envioRep), pending rows go as well. Actions never
            // delivered to the device are dropped, and the Existe checks return false for them
            // afterwards.
            string strSql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int ExcluirTemplatesEnviadosAcao(EnvioTemplatesRep envioRepEnt)
        {
            string strSql = "";
            int retorno = 0;

            // Deletes the employee's rows of this action on this rep, sent or not.
            strSql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep and EmpregadoId = @empregadoId and Acao = @acaoTemplate";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRepEnt.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@empregadoId", envioRepEnt.empregadoID));
                    objCommand.Parameters.Add(ValidaString("@acaoTemplate", envioRepEnt.Acao));
                    // Returns the rows deleted. Afterwards TemplateEnvioRepExiste for the same
                    // employee and action returns false, so the action can be queued again.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int ExcluirTemplatesEnviadosSenior(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Removes sent 'I' and 'E' rows and leaves 'R' rows. ExcluirTemplatesRecebidosSenior
            // removes the sent 'R' ones.
            string strSql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep And Enviado = @enviado AND (Acao = 'I' or Acao = 'E')";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    // Enviado is fixed to true. Pending 'I' and 'E' rows stay queued, and
                    // PesquisarTemplatesEnvioRepExclusaoExisteSenior keeps seeing pending 'E'
                    // rows.
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public int ExcluirTemplatesEnviadosIDSenior(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            // Only a sent inclusion row with this id on this rep is removed. 'E' and 'R' rows are
            // never removed here.
            string strSql = @"DELETE FROM TemplatesEnvioREP 
                                WHERE Rep = @Rep And Enviado = @enviado 
                                AND id = @id
                                AND (Acao = 'I')";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    // The id is bound through ValidaObjeto rather than ValidaInteiro, so it
                    // reaches the database with whatever type envioRep.ID has and is compared with
                    // TemplatesEnvioREP.id.
                    objCommand.Parameters.Add(ValidaObjeto("@id", envioRep.ID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Counterpart of ExcluirTemplatesEnviadosSenior for 'R' rows. Pending 'R' rows are kept,
        /// and TemplateEnvioRepRecuperarExiste keeps returning true for them.
        /// </summary>
        public int ExcluirTemplatesRecebidosSenior(EnvioRepEntidade envioRep)
        {
            int retorno = 0;
            string strSql = "DELETE FROM TemplatesEnvioREP WHERE Rep = @Rep And Acao = 'R' And Enviado = @enviado";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", (int)envioRep.Rep));
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        public EnvioRepEntidade PesquisarRetornoEnvioREP(EnvioRepEntidade envioRep)
        {
            string strSql = "";
            EnvioRepEntidade rep = new EnvioRepEntidade();
            DbDataReader DBR = null;

            // Enviado and Iniciado are not filtered, so a job already sent still matches. The
            // fields read here are the ones AtualizarEnvioRep, AtualizarEnvioRepModeloFim and
            // AtualizarEnvioREPModeloTemplate write.
            strSql = "Select id,Enviado,Erro,ModeloFim,ChavePublicaRepPlus,ModeloTemplate " +
                     " FROM EnvioRep WHERE empregadorID = @empregadorID and TipoRegistro = @TipoRegistro and Rep = @RepId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@empregadorID", (int)envioRep.empregadorID));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoRegistro", envioRep.TipoRegistro));
                    objCommand.Parameters.Add(ValidaInteiro("@RepId", (int)envioRep.Rep));
                    DBR = ExecuteDataReader(objCommand);

                    // Each row overwrites the previous one, and there is no ORDER BY. With several
                    // matches, the row kept depends on the order the database returns. With none,
                    // the entity keeps its defaults, ID 0 among them.
                    while (DBR.Read())
                    {
                        // Each column is tested for DBNull before its typed getter, because
                        // GetInt32 and GetString throw on NULL. NULL becomes 0, false or the empty
                        // string.
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        // Convert.ToBoolean over GetValue accepts a boolean column as well as a
                        // numeric one, where any nonzero value is true. The read therefore does
                        // not depend on how the provider types the bit column.
                        rep.Enviado = DBR[1] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(1));
                        rep.Erro = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        rep.ModeloFim = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Chave_publica_rep_plus = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        rep.ModeloTemplate = DBR[5] is DBNull ? 0 : DBR.GetInt32(5);
                    }
                    
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            // With no match the entity comes back as constructed, so ID 0 is how a caller tells
            // that no job was found.
            return rep;
        }

        /// <summary>
        /// Returns every job of every device in any state. ModeloFim is not read, so it stays at
        /// its default.
        /// </summary>
        public List<EnvioRepEntidade> PesquisarEnvioREPGeral()
        {
            string strSql = "";
            DbDataReader DBR = null;
            List<EnvioRepEntidade> retorno = new List<EnvioRepEntidade>();

            // There is no WHERE and no ORDER BY. The list holds every row in the order the
            // database returns, and it grows with the table until a purge method such as
            // ExcluirEnvioRepEnviados runs.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    DBR = ExecuteDataReader(objCommand);

                    while (DBR.Read())
                    {
                        EnvioRepEntidade rep = new EnvioRepEntidade();
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        rep.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        rep.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        rep.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        rep.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        rep.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        rep.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        rep.Cpf_responsavel = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        rep.Chave_publica_rep_plus = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        rep.ModeloTemplate = DBR[10] is DBNull ? 0 : DBR.GetInt32(10);
                        retorno.Add(rep);
                    }
                    
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            return retorno;
        }

        /// <summary>
        /// All unsent jobs of all devices. Iniciado is not considered, so started jobs are
        /// included.
        /// </summary>
        public List<EnvioRepEntidade> PesquisarEnvioREPNaoEnviados()
        {
            string strSql = "";
            DbDataReader DBR = null;
            List<EnvioRepEntidade> retorno = new List<EnvioRepEntidade>();
            // A NULL Enviado is not equal to false, so a job whose Enviado is NULL is left out of
            // this list.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where enviado = @enviado ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@enviado", false));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        EnvioRepEntidade rep = new EnvioRepEntidade();
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        rep.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        rep.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        rep.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        rep.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        rep.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        rep.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        rep.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        rep.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        rep.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        rep.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        retorno.Add(rep);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            return retorno;
        }

        /// <summary>
        /// Jobs flagged by CancelarEnvioRep on any device. ModeloFim, CpfResponsavel and
        /// ChavePublicaRepPlus are not read.
        /// </summary>
        public List<EnvioRepEntidade> PesquisarCancelarEnvioREP()
        {
            string strSql = "";
            DbDataReader DBR = null;
            List<EnvioRepEntidade> retorno = new List<EnvioRepEntidade>();
            // The flag is tested as the literal 1, and Enviado is not filtered, so jobs already
            // sent are listed too once CancelarEnvioRep has flagged their device.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloTemplate from EnvioRep where CancelarOperacao=1 ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {                    
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        EnvioRepEntidade rep = new EnvioRepEntidade();
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        rep.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        rep.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        rep.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        rep.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        rep.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        rep.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        rep.ModeloTemplate = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retorno.Add(rep);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            return retorno;
        }

        /// <summary>
        /// Same columns and mapping as the parameterless overload, limited to one device.
        /// ModeloFim, CpfResponsavel and ChavePublicaRepPlus keep their defaults here too.
        /// </summary>
        public List<EnvioRepEntidade> PesquisarCancelarEnvioREP(int repId)
        {
            string strSql = "";
            DbDataReader DBR = null;
            List<EnvioRepEntidade> retorno = new List<EnvioRepEntidade>();
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloTemplate from EnvioRep where CancelarOperacao=1 and Rep = @RepID  ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", repId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        EnvioRepEntidade rep = new EnvioRepEntidade();
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        rep.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        rep.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        rep.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        rep.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        rep.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        rep.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        rep.ModeloTemplate = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retorno.Add(rep);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            return retorno;
        }

        public EnvioRepEntidade PesquisarEnvioREPPorRepNaoEnviados(int RepID)
        {
            string strSql = "";
            DbDataReader DBR = null;
            EnvioRepEntidade retornoEnvio = new EnvioRepEntidade();
            // ORDER BY ID together with the break returns the oldest pending job of the device.
            // When there is none, ID stays 0.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate,ChamadaClient from EnvioRep where Rep = @RepID and enviado = 0 Order by ID";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The filter enviado = 0 is a literal, so a job whose Enviado is NULL never
                    // comes back from this method.
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {                        
                        retornoEnvio.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        retornoEnvio.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        retornoEnvio.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        retornoEnvio.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        retornoEnvio.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        retornoEnvio.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        retornoEnvio.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        retornoEnvio.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        retornoEnvio.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retornoEnvio.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        retornoEnvio.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        retornoEnvio.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        // ChamadaClient is read here and in
                        // PesquisarEnvioREPPorRepNaoIniciadoSenior only. Every other reader in
                        // this class leaves it at false.
                        retornoEnvio.ChamadaClient = DBR[12] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(12));
                        break;
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }

            return retornoEnvio;
        }

        public EnvioRepEntidade PesquisarEnvioREPPorRepNaoIniciadoSenior(int RepID)
        {
            DbDataReader DBR = null;
            EnvioRepEntidade retornoEnvio = new EnvioRepEntidade();
            // Enviado is not tested, so a job already sent but never flagged as started is still
            // returned. ExisteEnvioRep needs Iniciado exactly 0, whereas NULL counts here. A row
            // with NULL Iniciado is therefore returned here, yet it does not block a new insert.
            string strSql = @"SELECT ID,Rep,empregadorID,TipoRegistro,
                                Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,
                                CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate,ChamadaClient 
                            FROM EnvioRep where Rep = @RepID and 
                                (iniciado = 0 or Iniciado is null) ORDER BY ID";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    // There is no break, so each row overwrites the previous one and the
                    // highest-ID job not yet started is returned. A NULL Iniciado counts as not
                    // started.
                    while (DBR.Read())
                    {
                        retornoEnvio.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        retornoEnvio.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        retornoEnvio.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        retornoEnvio.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        retornoEnvio.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        retornoEnvio.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        retornoEnvio.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        retornoEnvio.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        retornoEnvio.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retornoEnvio.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        retornoEnvio.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        retornoEnvio.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        retornoEnvio.ChamadaClient = DBR[12] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(12));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            // With no match the entity keeps its defaults, ID 0 among them.
            return retornoEnvio;
        }

        public EnvioRepEntidade PesquisarEnvioREPPorRep(int RepID)
        {
            string strSql = "";
            DbDataReader DBR = null;
            EnvioRepEntidade retornoEnvio = new EnvioRepEntidade();
            strSql = @"SELECT ID,
                              Rep,
                              empregadorID,
                              TipoRegistro,
                              Enviado,
                              RepClient,
                              Erro,
                              AcaoTemplate,
                              ModeloFim,
                              CpfResponsavel,
                              ChavePublicaRepPlus,
                              ModeloTemplate 
                     from EnvioRep where Rep = @RepID ORDER BY ID";

            // There is no catch here, so errors reach the caller. ORDER BY ID and the break give
            // the oldest job of the device, in any state.
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        retornoEnvio.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        retornoEnvio.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        retornoEnvio.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        retornoEnvio.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        retornoEnvio.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        retornoEnvio.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        retornoEnvio.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        retornoEnvio.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        retornoEnvio.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retornoEnvio.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        retornoEnvio.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        retornoEnvio.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        break;
                    }
                }
            }
            finally { if (DBR != null)DBR.Close(); }

            // With no row for the device, every field stays at its default and ID is 0.
            // ChamadaClient is not selected, so it stays false even when a row is found.
            return retornoEnvio;
        }

        public EnvioRepEntidade PesquisarEnvioREPPorRegistro(int RepID, int tipoRegistro)
        {
            string strSql = "";
            DbDataReader DBR = null;
            EnvioRepEntidade retorno = new EnvioRepEntidade();
            // Enviado = 0 is a literal, so a job with NULL Enviado is not found. Iniciado is not
            // tested, so a started but unsent job can be returned.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where Rep = @RepID and TipoRegistro = @TipoRegistro  AND Enviado = 0 ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoRegistro", tipoRegistro));
                    DBR = ExecuteDataReader(objCommand);
                    // The break keeps the first row the database returns. There is no ORDER BY, so
                    // with several pending jobs of this type which one comes back is not fixed.
                    while (DBR.Read())
                    {
                        retorno.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        retorno.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        retorno.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        retorno.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        retorno.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        retorno.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        retorno.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        retorno.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        retorno.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retorno.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        retorno.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        retorno.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        break;
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public EnvioRepEntidade PesquisarEnvioREPPorRegistroTemplate(int RepID, string acaoTemplate)
        {
            string strSql = "";
            DbDataReader DBR = null;
            EnvioRepEntidade retorno = new EnvioRepEntidade();
            // AcaoTemplate = @acaoTemplate never matches NULL. Unlike ExisteEnvioRep, this method
            // therefore cannot find a job that was stored without a template action.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where Rep = @RepID and AcaoTemplate = @acaoTemplate AND Enviado = @enviado ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@acaoTemplate", acaoTemplate));
                    objCommand.Parameters.Add(ValidaBIT("@enviado", false));
                    DBR = ExecuteDataReader(objCommand);
                    // Same as PesquisarEnvioREPPorRegistro: without ORDER BY, the break keeps
                    // whichever matching pending job comes first.
                    while (DBR.Read())
                    {
                        retorno.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        retorno.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        retorno.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        retorno.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        retorno.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        retorno.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        retorno.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        retorno.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        retorno.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        retorno.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        retorno.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        retorno.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        break;
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public bool PesquisarTemplatesEnvioRepExclusaoExisteSenior()
        {
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Looks at pending exclusion ('E') rows across all devices, counting only devices
            // whose StatusOnline is 2. Returns true as soon as one exists.
            string strSql = "Select Rep FROM TemplatesEnvioRep Inner Join Rep on Rep = RepId WHERE ACAO = 'E' AND StatusOnline = 2";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Enviado is not filtered, so 'E' rows already sent keep this true until
                    // ExcluirTemplatesEnviadosSenior or another delete removes them.
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return false;
        }

        /// <summary>
        /// TemplatesNitgen is joined by TemplatesId, so Senha and the templates come only from the
        /// exact template the queue row points to. A row with templatesId 0 gets empty templates.
        /// Only employees in the rep's group appear.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRep(int RepID, string Acao)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Enviado is not filtered, so rows already marked sent keep coming back until a delete
            // removes them. The rep-group subquery and TemplatesEnvioREP.Rep both take the same
            // rep id.
            strSql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha, Numero,Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId,TemplatesEnvioREP.Id from" +
                        "\n (TemplatesEnvioREP " +
                        "\n INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId)" +
                        "\n INNER JOIN GrupoRepXusuario ON Empregado.EmpregadoId = GrupoRepXusuario.EmpregadoId" +
                        "\n LEFT JOIN TemplatesNitgen ON TemplatesNitgen.TemplatesId = TemplatesEnvioREP.TemplatesId" +
                        "\n WHERE GrupoRepId IN (SELECT GrupoRepId FROM Rep  WHERE repId = @repId) and TemplatesEnvioREP.Rep = @repId and Acao = @Acao";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@Acao", Acao, 10));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // Numero is read with GetValue and Convert.ToUInt64, so a numeric column
                        // and numeric text both work. A negative or non-numeric value throws and
                        // ends the loop in the handlers, which return only the rows added so far.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        // int.MinValue marks a NULL TipoTemplate so it cannot be taken for a real
                        // type 0. The other readers in this class use the same sentinel.
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        // IdEnvioTemplate carries TemplatesEnvioREP.Id.
                        // AtualizarTemplatesEnvioRepProcessadoPorId,
                        // IncrementarTentativasTemplatesEnvioRep and
                        // ExcluirTemplatesEnvioRepTentativasEsgotadas need it to target a single
                        // row.
                        usb.IdEnvioTemplate = DBR[8] is DBNull ? 0 : Convert.ToInt32(DBR.GetValue(8));
                        retorno.Add(usb);
                    }
                    
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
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

            // Because the LEFT JOIN is on EmpregadoID, an employee with two CAMA rows yields two
            // rows for each queue entry. Enviado is not tested, so sent rows are listed again
            // until deleted.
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
                        // Numero is read with GetDecimal here, so the column must come back as a
                        // decimal. The Nitgen reader PesquisarEnvioTemplatesREPPorRep uses
                        // GetValue instead.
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

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepSenior(int RepID)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Same query and mapping as the CAMA variant, against TemplatesSagem. TipoTemplate
            // comes from the Sagem row, so an 'E' row for an employee with no Sagem template reads
            // int.MinValue.
            string sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesSagem.Senha,Numero,Template1,Template2,TemplatesSagem.TipoTemplate, Acao,Empregado.EmpregadoId from TemplatesEnvioREP ";
            sql += " Left JOIN TemplatesSagem ON TemplatesSagem.EmpregadoID = TemplatesEnvioREP.EmpregadoID ";
            sql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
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
        /// Pesquisa com base no tipo de terminal passado retornando os templates compatíveis.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepSenior(int RepID, int tipoTerminal)
        {
            DbDataReader Dr = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Columns 9 and 10 are read only by the switch below. Every column is read by index,
            // so new columns belong after them, or every index must be shifted.
            string sql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesNitgen.Senha,Numero,Template1,Template2,TemplatesNitgen.TipoTemplate, Acao,Empregado.EmpregadoId, Empregado.NumeroProx, Empregado.NumeroBarras from TemplatesEnvioREP ";
            sql += " Left JOIN TemplatesNitgen ON TemplatesNitgen.EmpregadoID = TemplatesEnvioREP.EmpregadoID ";
            sql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            sql += " where Rep = @RepID AND ((Acao = 'I' and not template1 is null) OR Acao = 'E') order by TemplatesEnvioREP.Templatesid ";
            try
            {
                using (DbCommand dbCmd = ConexaoDao.getInstance().Provedor.Comando(sql))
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
                                // GetValue with Convert.ToUInt64 also accepts numeric text. A
                                // negative or non-numeric NumeroBarras or NumeroProx throws and
                                // stops the read in the handlers, leaving only the rows added
                                // before it.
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
        /// Lists what TemplatesREPAtualizado records as held by the device under one status. Linked
        /// employees come from the first SELECT and card-only entries from the second.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRep(int RepID, int status)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // The first half joins Empregado on EmpregadoId, so an entry stored with EmpregadoId 0
            // appears there only if Empregado holds an employee 0. It is the second half that
            // supplies those entries.
            strSql = "SELECT empregadorID,Nome,Empregado.Numero,TipoTemplate,Empregado.EmpregadoId from TemplatesREPAtualizado ";
            strSql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
            strSql += "where Rep = @RepID and status=@status";
            strSql += " UNION ALL ";
            // The second half lists cards with no employee (EMPREGADOID = 0), taking the card from
            // CartaoSemEmpregado. Column 2 is read with GetDecimal, so both halves must return a
            // decimal in that position.
            strSql += " SELECT Rep.EmpregadorID,'Nome não Cadastrado' as Nome, CartaoSemEmpregado as Numero,TipoTemplate,EmpregadoId FROM TemplatesREPAtualizado INNER JOIN Rep ON TemplatesREPAtualizado.REP = Rep.RepId where Rep = @RepID and status = @status and EMPREGADOID = 0";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@status", status));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.IdBiometria = DBR[2] is DBNull ? 0 : Convert.ToUInt64(DBR.GetDecimal(2));
                        usb.TipoTemplate = DBR[3] is DBNull ? int.MinValue : DBR.GetInt32(3);
                        usb.EmpregadoId = Convert.ToInt32(DBR[4] is DBNull ? 0 : DBR.GetValue(4));
                        // Entries the device already holds start unticked, while the queue readers
                        // set Selecionado to true.
                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        /// <summary>
        /// Pesquisa utilizando o Cartão onde o mesmo está como Pis e como CPF - Retornando os que são diferentes de 0
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlus(int RepID, int status, bool utilizaCpf)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Access takes its own dialect here, with CStr and AS aliases. Every other provider
            // takes the branch below.
            if (ConexaoDao.getInstance().Provedor is Access)
            {
                strSql = "SELECT empregadorID,Nome,Empregado.Pis,TipoTemplate,Empregado.EmpregadoId, Empregado.Cpf from TemplatesREPAtualizado ";
                strSql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
                strSql += " Where Rep = @RepID and status=@status ";
                strSql += " Union ";
                // The second half lists cards stored with no employee (CartaoSemEmpregado <> 0,
                // written by InserirTemplatesREPAtualizado). It filters on Status = 1 whatever
                // @status holds. CStr turns the card into text so both halves give strings for Pis
                // and Cpf. UNION, unlike UNION ALL, drops duplicate rows.
                strSql += " Select 0 AS empregadorID,'Não Cadastrado' AS Nome, CStr(CartaoSemEmpregado) AS Pis, TipoTemplate, 0 AS EmpregadoId,CStr(CartaoSemEmpregado) AS Cpf ";
                strSql += "     from TemplatesREPAtualizado Where Rep = @RepIdAtualiza and CartaoSemEmpregado <> 0 and Status = 1 ";

            }
            else
            {
                strSql = "   SELECT empregadorID,Nome,Empregado.Pis,TipoTemplate,Empregado.EmpregadoId, Empregado.Cpf  from TemplatesREPAtualizado ";
                strSql += "  INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesREPAtualizado.EmpregadoId ";
                strSql += " Where Rep = @RepID and status=@status";
                strSql += "     Union ";
                // Same query for the other providers, with CAST to varchar(20) doing the job of
                // Access's CStr. Both branches must return the same columns in the same order,
                // since the reader below reads them by index.
                strSql += " Select 0 empregadorID,'Não Cadastrado' Nome, CAST(CartaoSemEmpregado as varchar(20)) Pis, TipoTemplate, 0 EmpregadoId, CAST(CartaoSemEmpregado as varchar(20)) Cpf  ";
                strSql += "     from TemplatesREPAtualizado Where Rep = @RepIdAtualiza and CartaoSemEmpregado <> 0 and Status = 1 ";
            }

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@status", status));
                    // Added in placeholder order: @RepID and @status for the first half of the
                    // UNION, @RepIdAtualiza for the second.
                    objCommand.Parameters.Add(ValidaInteiro("@RepIdAtualiza", RepID));

                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        // Pis and Cpf go through GetValue().ToString() because the second half
                        // yields text from CStr or CAST, while the first returns the employee
                        // columns in their stored type.
                        usb.Pis = DBR[2] is DBNull ? "" : DBR.GetValue(2).ToString();
                        usb.TipoTemplate = DBR[3] is DBNull ? int.MinValue : DBR.GetInt32(3);
                        usb.EmpregadoId = DBR[4] is DBNull ? 0 : DBR.GetInt32(4);
                        usb.Cpf = DBR[5] is DBNull ? "" : DBR.GetValue(5).ToString();
                        // Convert.ToUInt64 throws on an empty or non-numeric string, and on values
                        // beyond ulong's range. A row whose chosen PIS or CPF is NULL (read as "")
                        // or empty gets 0 instead. A non-numeric value still ends the loop in the
                        // catch handlers. If those return, only the rows read so far are returned.
                        usb.IdBiometria = string.IsNullOrEmpty(utilizaCpf ? usb.Cpf : usb.Pis) ? 0 : Convert.ToUInt64(utilizaCpf ? usb.Cpf : usb.Pis);
                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        /// <summary>
        /// Joins TemplatesSagem by TemplatesId, so the templates come from the exact row the queue
        /// points to, and only employees in the rep's group are kept. Enviado is not filtered.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepPlus(int RepID, string Acao)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            strSql = @"SELECT  Empregado.empregadorID,
		                        Empregado.Nome,
		                        TemplatesSagem.Senha,
		                        Empregado.Pis,
                                Template1,
		                        Template2,
		                        TemplatesEnvioREP.TipoTemplate,
		                        Empregado.EmpregadoId,
		                        Empregado.Cpf 
                        FROM 
                                (TemplatesEnvioREP  INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId) 
                                 LEFT JOIN TemplatesSagem ON TemplatesSagem.TemplatesId = TemplatesEnvioREP.TemplatesId 
                                 INNER JOIN GrupoRepXusuario G ON G.EmpregadoId = Empregado.EmpregadoId 							
                        WHERE   G.GrupoRepId in (Select GrupoRepId from Rep Where rep.repId = @RepIDGrupo) AND
                                Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    // @RepIDGrupo is added first because its placeholder comes first, in the group
                    // subquery, ahead of Rep = @RepID. Both carry the same RepID.
                    objCommand.Parameters.Add(ValidaInteiro("@RepIDGrupo", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@Acao", Acao, 10));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // Column 3 (PIS) feeds both IdBiometria and Pis. Convert.ToUInt64 throws
                        // on an empty or non-numeric PIS, which ends the read in the handlers.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetString(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        // Cpf is read with GetString, so the column must be text. A numeric Cpf
                        // column would throw and end the read in the handlers.
                        usb.Cpf = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        retorno.Add(usb);
                    }
                    
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesCamaREPPorRepPlus(int RepID, string Acao)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Unlike the SAGEM variant, no group filter is applied. Any queue row for the rep with
            // this action is returned.
            strSql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesCama.Senha,Empregado.Pis,";
            strSql += " Template1,Template2,TemplatesEnvioREP.TipoTemplate,Empregado.EmpregadoId,Empregado.Cpf from ";
            strSql += " (TemplatesEnvioREP INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId )";
            // Joined by TemplatesId, so a queue row with templatesId 0, as
            // InserirTemplatesEnvioREPSenior stores when no template was found, gets empty Senha
            // and templates.
            strSql += " LEFT JOIN TemplatesCama ON TemplatesCama.TemplatesId = TemplatesEnvioREP.TemplatesId ";
            strSql += " where Rep = @RepID and Acao = @Acao";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@Acao", Acao, 10));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetString(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Cpf = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        /// <summary>
        /// Pesquisa os templates que serão enviados para o rep no momento do envio de templates plus.
        /// </summary>
        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepPlusSenior(int RepID, string tabela, string Acao)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // The table name is concatenated into the SQL because an identifier cannot be passed
            // as a parameter. Only letters, digits and underscores are therefore accepted. An
            // empty or any other name returns the empty list without touching the database.
            if (string.IsNullOrEmpty(tabela) || !tabela.All(c => char.IsLetterOrDigit(c) || c == '_'))
                return retorno;
            // TN is joined by EmpregadoId rather than TemplatesId, and Enviado is not tested.
            // Every queued row of this action comes back with the employee's current template,
            // ordered by queue id. Any Acao value is accepted, 'R' included.
            strSql = @"SELECT E.empregadorID,
                               E.Nome,
                               TN.Senha AS Senha,
                               E.PIS, 
                               TN.Template1,
                               TN.Template2,
                               TER.TipoTemplate,
                               E.EmpregadoId,
                               E.Cpf, 
                               TN.templatesId,
                               TER.acao,
                               TER.Id
                        FROM TemplatesEnvioREP TER
                        INNER JOIN Empregado E
                            ON E.EmpregadoId = TER.EmpregadoId
                        LEFT JOIN " + tabela + @" TN
                            ON TN.EmpregadoId = TER.EmpregadoId 
                        INNER JOIN GrupoRepXusuario G 
                            ON G.EmpregadoId = E.EmpregadoId
                        WHERE G.GrupoRepId IN (
                                SELECT GrupoRepId 
                                FROM Rep 
                                WHERE Rep.RepId = @RepIDGrupo
                              )
                          AND TER.Rep = @RepID
                          AND TER.Acao = @Acao
                        ORDER BY TER.Id";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@RepIDGrupo", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@Acao", Acao, 10));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // IdBiometria comes from PIS through GetValue and Convert.ToUInt64. A NULL
                        // PIS gives 0, while an empty or non-numeric one throws and ends the loop.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Cpf = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        // TemplatesId is the technology row's id, the key
                        // AtualizarTemplateEnvioSeniorCAMA, AtualizarTemplateEnvioSeniorSAGEM and
                        // AtualizarTemplateEnvioSeniorNitgen use to flag the template.
                        usb.TemplatesId = DBR[9] is DBNull ? 0 : DBR.GetInt32(9);
                        // Index 11 is TER.Id, the queue row itself, which the per-row methods
                        // target. Index 10 sits between it and TemplatesId.
                        usb.IdEnvioTemplate = DBR[11] is DBNull ? 0 : Convert.ToInt32(DBR.GetValue(11)); 
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepPlus(int RepID, string Acao)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // "TER.Enviado <> 1" is never true for NULL, so a row with Enviado NULL is left out
            // along with the sent ones.
            strSql = @"SELECT  E.empregadorID,
                               E.Nome,
                               TN.Senha AS Senha, 
                               E.Pis, 
                               TN.Template1,
                               TN.Template2,
                               TER.TipoTemplate,
                               E.EmpregadoId,
                               E.Cpf, 
                               TN.templatesId,
                               TER.acao 
                        FROM TemplatesEnvioREP TER 
                        INNER JOIN Empregado E 
                            ON E.EmpregadoId = TER.EmpregadoId 
                        LEFT JOIN TemplatesNitgen TN 
                            ON TN.EmpregadoId = TER.EmpregadoId 
                        INNER JOIN GrupoRepXusuario G 
                            ON G.EmpregadoId = E.EmpregadoId
                        WHERE G.GrupoRepId IN (
                                SELECT GrupoRepId 
                                FROM Rep 
                                WHERE Rep.RepId = @RepIDGrupo
                              )
                          AND TER.Rep = @RepID
                          AND TER.Acao = @Acao
                          AND TER.Enviado <> 1
                        ORDER BY TER.Id ";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@RepIDGrupo", RepID));
                    // Same parameter order as the other group-filtered queries: the subquery
                    // placeholder first, then TER.Rep, then Acao.
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaString("@Acao", Acao, 10));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Cpf = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        // This list carries no IdEnvioTemplate, since TER.Id is not selected. The
                        // Senior overload that takes tabela does carry it.
                        usb.TemplatesId = DBR[9] is DBNull ? 0 : DBR.GetInt32(9);

                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }


        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesCamaREPPorRepPlusSenior(int RepID)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // There is no group filter and no 'R' rows here, and Enviado is not checked.
            // Inclusions with a template and fewer than 3 attempts, and all exclusions, are
            // returned, oldest queue row first.
            strSql = @"SELECT E.empregadorID,
                               E.Nome,
                               TC.Senha,
                               E.Pis,
                               TC.Template1,
                               TC.Template2,
                               TER.TipoTemplate,
                               TER.Acao,
                               E.EmpregadoId,
                               E.Cpf,
                               TER.Id
                        FROM TemplatesEnvioREP TER
                        LEFT JOIN TemplatesCama TC
                            ON TC.EmpregadoId = TER.EmpregadoId
                        INNER JOIN Empregado E
                            ON E.EmpregadoId = TER.EmpregadoId
                        WHERE TER.Rep = @RepID
                          AND (
                                (TER.Acao = 'I' AND TC.Template1 IS NOT NULL AND" + FiltroTentativasEnvio("TER.") + @")
                                OR TER.Acao = 'E'
                              )
                        ORDER BY TER.Id";
            // Worked example: a queue row at Tentativas 2 is still listed. After one more
            // IncrementarTentativasTemplatesEnvioRep it holds 3, the test 3 < 3 fails, and the
            // next call leaves it out, while 'E' rows keep appearing whatever their count.
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // IdBiometria is not set in the Cama, Sagem and Nitgen Plus Senior
                        // readers. Pis and Cpf are the identifiers they carry.
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Acao = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        usb.Cpf = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        usb.IdEnvioTemplate = DBR[10] is DBNull ? 0 : Convert.ToInt32(DBR.GetValue(10));
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesSagemREPPorRepPlusSenior(int RepID)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Like the CAMA variant: no group filter, no 'R' rows, no Enviado check. 'I' rows need
            // a template and fewer than 3 attempts.
            strSql = "SELECT Empregado.empregadorID,Empregado.Nome,TemplatesSagem.Senha,Empregado.Pis,Template1,Template2,TemplatesEnvioREP.TipoTemplate, Acao,Empregado.EmpregadoId, empregado.cpf, TemplatesSagem.templatesId, TemplatesEnvioREP.Id from TemplatesEnvioREP ";
            strSql += " Left JOIN TemplatesSagem ON TemplatesSagem.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            strSql += " INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId ";
            // Rep, Acao, template1, Tentativas and id are unqualified or partly qualified here.
            // Each must remain a column name unique across the three joined tables, or the
            // database rejects the query as ambiguous.
            strSql += " where Rep = @RepID AND ((Acao = 'I' and not template1 is null AND" + FiltroTentativasEnvio("TemplatesEnvioREP.") + ") OR Acao = 'E') Order By id";
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Acao = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        usb.Selecionado = true;
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        usb.Cpf = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        // TemplatesId comes from TemplatesSagem, the key
                        // AtualizarTemplateEnvioSeniorSAGEM uses. The CAMA and Nitgen Plus Senior
                        // variants do not select it.
                        usb.TemplatesId = DBR[10] is DBNull ? 0 : DBR.GetInt32(10);
                        usb.IdEnvioTemplate = DBR[11] is DBNull ? 0 : Convert.ToInt32(DBR.GetValue(11));
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesREPPorRepPlusSenior(int RepID)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Like the CAMA and SAGEM variants: no group filter, no 'R' rows, no Enviado check,
            // ordered by queue id.
            strSql = @"SELECT Empregado.empregadorID,
	                   Empregado.Nome,
	                   TemplatesNitgen.Senha,
	                   Empregado.Pis,
	                   Template1,
	                   Template2,
	                   TemplatesEnvioREP.TipoTemplate, 
	                   Acao,
	                   Empregado.EmpregadoId,
	                   Empregado.CPF,
	                   TemplatesEnvioREP.Id
                FROM TemplatesEnvioREP
                LEFT JOIN TemplatesNitgen ON TemplatesNitgen.empregadoId = TemplatesEnvioREP.empregadoId 
                INNER JOIN Empregado ON Empregado.EmpregadoId = TemplatesEnvioREP.EmpregadoId 
                WHERE Rep = @RepID AND ((Acao = 'I' and not template1 is null AND" + FiltroTentativasEnvio("TemplatesEnvioREP.") + ") OR Acao = 'E') Order By id";
            // Same one-parameter shape as the CAMA and SAGEM variants: only @RepID is bound, and
            // the attempt limit is part of the SQL text.
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3).ToString();
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Acao = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        usb.Cpf = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        usb.IdEnvioTemplate = DBR[10] is DBNull ? 0 : Convert.ToInt32(DBR.GetValue(10));
                        usb.Selecionado = true;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepNaoEnviados(int RepID, int status)
        {
            string strSql = "";
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Lists employees recorded for the device under the given status who lack a
            // TemplatesNitgen row. IdBiometria comes from Empregado.Numero.
            strSql += " SELECT Empregado.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Numero, ";
            strSql += " TemplatesNitgen.Template1,TemplatesNitgen.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ";
            strSql += " FROM TemplatesRepAtualizado usuarios left Join TemplatesNitgen ";
            strSql += " On  usuarios.EmpregadoId = TemplatesNitgen.EmpregadoId  ";
            strSql += " INNER JOIN Empregado ON Empregado.EmpregadoId = usuarios.EmpregadoId ";
            // The LEFT JOIN plus "EmpregadoId is null" keeps only employees listed for the device
            // who have no Nitgen template at all. Senha and both templates therefore always come
            // back empty.
            strSql += " WHERE usuarios.Rep = @RepID and usuarios.status = @status and TemplatesNitgen.EmpregadoId is null ";
            
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@status", status));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // TipoTemplate is taken from the device list (usuarios), not from a
                        // template table, so it reflects what was recorded for the device.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlusNaoEnviados(int RepID, int status, int tipoBiometria)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // tipoBiometria 5 uses TemplatesSagem, 4 TemplatesCama, any other value
            // TemplatesNitgen. Each branch keeps only employees listed for the device who have no
            // row in that table.
            if (tipoBiometria == 5)
            {
                strSql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesSagem.Senha,Empregado.Pis, ");
                strSql.Append("    TemplatesSagem.Template1,TemplatesSagem.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ");
                strSql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado  ");
                strSql.Append("    On Empregado.EmpregadoID = usuarios.EmpregadoID ");
                strSql.Append(" LEFT Join TemplatesSagem ");
                strSql.Append("    On  Empregado.EmpregadoId = TemplatesSagem.EmpregadoId ");
                strSql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesSagem.EmpregadoId is null ");
            }
            else if (tipoBiometria == 4)
            {
                strSql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesCama.Senha,Empregado.Pis, ");
                strSql.Append("    TemplatesCama.Template1,TemplatesCama.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId ");
                strSql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado  ");
                strSql.Append("    On Empregado.EmpregadoID = usuarios.EmpregadoID ");
                strSql.Append(" LEFT Join TemplatesCama ");
                strSql.Append("    On  Empregado.EmpregadoId = TemplatesCama.EmpregadoId ");
                strSql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesCama.EmpregadoId is null ");
            }
            else
            {
                strSql.Append(" SELECT  Empregado.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Pis, ");
                strSql.Append(" TemplatesNitgen.Template1,TemplatesNitgen.Template2,usuarios.TipoTemplate,Empregado.EmpregadoId  ");
                strSql.Append(" FROM TemplatesRepAtualizado usuarios Inner Join Empregado      ");
                strSql.Append(" On Empregado.EmpregadoID = usuarios.EmpregadoID  LEFT Join TemplatesNitgen      ");
                strSql.Append(" On  Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId  ");
                strSql.Append(" WHERE usuarios.rep = @repID and usuarios.status = @status and TemplatesNitgen.EmpregadoId is null ");
            }
            
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", RepID));
                    objCommand.Parameters.Add(ValidaInteiro("@status", status));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // Column 3 is Pis here, so IdBiometria holds the PIS number. NULL gives 0,
                        // while an empty or non-numeric PIS throws and ends the loop in the
                        // handlers.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepNaoRecebidos(Bi.Entidade.RepBase entBase)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Lists the employer's Nitgen templates that TemplatesREPAtualizado does not record
            // for this device. An entry for the employee on this rep in any status hides the
            // template, since status is not part of the join.
            strSql.Append("SELECT TemplatesNitgen.empregadorID, 'Não Cadastrado ' as Nome, ");
            strSql.Append("       Empregado.Numero, TemplatesNitgen.Senha, Empregado.PIS,	 ");
            strSql.Append(" 	  TemplatesNitgen.Template1,TemplatesNitgen.Template2, ");
            strSql.Append(" 	  TemplatesNitgen.TipoTemplate,Empregado.EmpregadoId, Empregado.NumeroProx, Empregado.NumeroBarras ");
            strSql.Append(" FROM TemplatesRepAtualizado usuarios right Join TemplatesNitgen ");
            // The rep condition sits in the ON clause, so templates held only by other devices
            // still come through as unmatched. Moved to WHERE, together with "usuarios.EmpregadoId
            // is null" it would return nothing.
            strSql.Append("     On  usuarios.EmpregadoId = TemplatesNitgen.EmpregadoId And usuarios.Rep = @repID   ");
            strSql.Append(" Inner Join   ");
            strSql.Append(" Empregado On Empregado.EmpregadoID = TemplatesNitgen.Empregadoid   ");
            strSql.Append("  WHERE ");
            strSql.Append("  usuarios.EmpregadoId is null AND TemplatesNitgen.EMPREGADORID = @EmpregadorID ");
            
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", entBase.RepId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorID", entBase.EmpregadorId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        // EmpregadorID comes from the template row, the same column the WHERE
                        // clause filters on, so every row returned carries the requested employer.
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.IdBiometria = DBR[2] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(2));
                        usb.Senha = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Pis = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template1 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.Template2 = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        usb.TipoTemplate = DBR[7] is DBNull ? int.MinValue : DBR.GetInt32(7);
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);

                        // Same terminal mapping on the Empregado columns: 1 and 6 take
                        // NumeroBarras (index 10), 7 takes NumeroProx (index 9), and any other
                        // terminal keeps Numero from index 2.
                        switch (entBase.TerminalId)
                        {
                            case 1:
                            case 6:
                                usb.IdBiometria = DBR[10] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(10));
                                break;
                            case 7:
                                usb.IdBiometria = DBR[9] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(9));
                                break;

                        }

                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarTemplatesNoRepPlusNaoRecebidos(Bi.Entidade.RepBase entRep, int tecnologiaBio)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // tecnologiaBio 5 uses TemplatesSagem, 4 TemplatesCama, any other value
            // TemplatesNitgen. Only employees in the rep's group whose template belongs to the
            // given employer are listed.
            if (tecnologiaBio == 5)
            {
                strSql.Append(" SELECT TemplatesSagem.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesSagem.Senha,  ");
                strSql.Append(" Empregado.Pis,TemplatesSagem.Template1,TemplatesSagem.Template2,TemplatesSagem.TipoTemplate,Empregado.EmpregadoId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" Inner Join TemplatesSagem on TemplatesSagem.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                strSql.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                strSql.Append(" LEFT join TemplatesRepAtualizado usuarios ");
                // The rep condition sits in ON here too, so an entry for the employee on another
                // rep does not hide the template. The WHERE clause limits the result to the asked
                // rep.
                strSql.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                strSql.Append(" WHERE TemplatesSagem.EmpregadorId = @EmpregadorId and Rep.repId = @repID and usuarios.EmpregadoId is null ");
            }
            else if (tecnologiaBio == 4)
            {
                strSql.Append(" SELECT TemplatesCama.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesCama.Senha,  ");
                strSql.Append(" Empregado.Pis,TemplatesCama.Template1,TemplatesCama.Template2,TemplatesCama.TipoTemplate,Empregado.EmpregadoId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" Inner Join TemplatesCama on TemplatesCama.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                strSql.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                strSql.Append(" LEFT join TemplatesRepAtualizado usuarios ");
                strSql.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                strSql.Append(" WHERE TemplatesCama.EmpregadorId = @EmpregadorId and Rep.repId = @repID and usuarios.EmpregadoId is null ");
            }
            else
            {
                strSql.Append(" SELECT TemplatesNitgen.empregadorID, 'Não Cadastrado ' as Nome, Empregado.Numero, TemplatesNitgen.Senha,  ");
                strSql.Append(" Empregado.Pis,TemplatesNitgen.Template1,TemplatesNitgen.Template2,TemplatesNitgen.TipoTemplate,Empregado.EmpregadoId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" Inner Join TemplatesNitgen on TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" Inner Join GrupoRepXusuario on GrupoRepXusuario.EmpregadoId =  Empregado.EmpregadoId ");
                strSql.Append(" Inner Join Rep on Rep.GrupoRepID = GrupoRepXusuario.GrupoRepId ");
                strSql.Append(" LEFT join TemplatesRepAtualizado usuarios ");
                strSql.Append(" On  usuarios.EmpregadoId = Empregado.EmpregadoId And usuarios.Rep = Rep.repId ");
                strSql.Append(" WHERE TemplatesNitgen.EmpregadorId = @EmpregadorId and Rep.repId = @repID and usuarios.EmpregadoId is null ");
            }
            
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    // The WHERE clause tests @EmpregadorId before @repID, and the parameters
                    // follow that order.
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorId", entRep.EmpregadorId));
                    objCommand.Parameters.Add(ValidaInteiro("@repID", entRep.RepId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        // IdBiometria is Empregado.Numero here, not PIS, even though Pis is read
                        // as well. No terminal-based switch is applied in this method.
                        usb.IdBiometria = DBR[2] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(2));
                        usb.Senha = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Pis = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template1 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.Template2 = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        usb.TipoTemplate = DBR[7] is DBNull ? int.MinValue : DBR.GetInt32(7);
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        // Every template found is offered as an inclusion.
                        usb.Acao = "I";
                        usb.Selecionado = false;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesParaEnvio(Bi.Entidade.RepBase rep, int tecnologia)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // tecnologia 5 uses TemplatesSagem, 4 TemplatesCama, any other value TemplatesNitgen.
            if (tecnologia == 5)
            {
                // The three branches differ only in the technology table. All three keep the same
                // column order, which the reader below depends on.
                strSql.Append(" SELECT TemplatesSagem.empregadorID, Empregado.Nome,TemplatesSagem.Senha,Empregado.Numero, ");
                strSql.Append(" TemplatesSagem.Template1,TemplatesSagem.Template2,TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesSagem.templatesId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" INNER JOIN TemplatesEnvioREP ");
                strSql.Append(" On TemplatesEnvioREP.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" LEFT JOIN TemplatesSagem ON TemplatesSagem.EmpregadoId = TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" INNER JOIN TemplatesREPAtualizado ON       ");
                strSql.Append("     TemplatesEnvioREP.EmpregadoId = TemplatesREPAtualizado.EmpregadoId AND      ");
                strSql.Append("     TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep ");
                // Testing TemplatesSagem columns in WHERE drops employees without a Sagem row
                // despite the LEFT JOIN. EnviadoSenior = 0 leaves out templates already flagged by
                // AtualizarTemplateEnvioSeniorSAGEM. The INNER JOIN on TemplatesREPAtualizado
                // keeps only employees already listed for this device.
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID AND TemplatesSagem.EmpregadorID = @EmpregadorID AND TemplatesSagem.EnviadoSenior = 0");
            }
            else if (tecnologia == 4)
            {
                strSql.Append(" SELECT TemplatesCama.empregadorID, Empregado.Nome,TemplatesCama.Senha,Empregado.Numero, ");
                strSql.Append(" TemplatesCama.Template1,TemplatesCama.Template2,TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesCama.templatesId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" INNER JOIN TemplatesEnvioREP ");
                strSql.Append(" On TemplatesEnvioREP.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" LEFT JOIN TemplatesCama ON TemplatesCama.EmpregadoId = TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" INNER JOIN TemplatesREPAtualizado ON       ");
                strSql.Append("     TemplatesEnvioREP.EmpregadoId = TemplatesREPAtualizado.EmpregadoId AND      ");
                strSql.Append("     TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep ");
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID AND TemplatesCama.EmpregadorID = @EmpregadorID AND TemplatesCama.EnviadoSenior = 0");
            }
            else
            {
                strSql.Append(" SELECT TemplatesNitgen.empregadorID, Empregado.Nome,TemplatesNitgen.Senha,Empregado.Numero, ");
                strSql.Append(" TemplatesNitgen.Template1,TemplatesNitgen.Template2,TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesNitgen.templatesId   ");
                strSql.Append(" FROM Empregado ");
                strSql.Append(" INNER JOIN TemplatesEnvioREP ");
                strSql.Append(" On TemplatesEnvioREP.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" LEFT JOIN TemplatesNitgen ON TemplatesNitgen.EmpregadoId = TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" INNER JOIN TemplatesREPAtualizado ON       ");
                strSql.Append("     TemplatesEnvioREP.EmpregadoId = TemplatesREPAtualizado.EmpregadoId AND      ");
                strSql.Append("     TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep ");
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID AND TemplatesNitgen.EmpregadorID = @EmpregadorID AND TemplatesNitgen.EnviadoSenior = 0");
            }
            
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    // @RepID comes before @EmpregadorID because the WHERE clause tests them in
                    // that order.
                    objCommand.Parameters.Add(ValidaInteiro("@repID", rep.RepId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorID", rep.EmpregadorId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        // IdBiometria is Empregado.Numero (column 3). PIS is read separately into
                        // Pis from column 7.
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        // Id receives the technology table's templatesId, not the queue row id.
                        usb.Id = DBR[9] is DBNull ? 0 : DBR.GetInt32(9);
                        usb.Selecionado = true;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarTemplatesParaEnvioSenior(int repId, int empregadorId, int tecnologia)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            if (tecnologia == 5)
            {
                // tecnologia is an int written into the SQL as a literal column. A value of 4
                // gives "4 TipoTemplate", so every row carries the requested technology. DISTINCT
                // folds an employee's several queue rows on the rep into one row per template.
                strSql.Append(@"SELECT DISTINCT T.empregadorID, E.Nome, T.Senha, E.Pis, 
                                T.Template1, T.Template2, " + tecnologia + @"  TipoTemplate, E.EmpregadoId, E.Cpf, T.templatesId 
                                FROM  Empregado E 
                                INNER JOIN TemplatesSagem T ON T.EmpregadoId = E.EmpregadoId
                                INNER JOIN TemplatesEnvioREP TER ON TER.EmpregadoId = E.EmpregadoId
                                WHERE TER.Rep = @RepID AND T.EmpregadorID = @EmpregadorID AND T.EnviadoSenior = 0");
            }
            else if (tecnologia == 4)
            {
                strSql.Append(@"SELECT DISTINCT T.empregadorID, E.Nome, T.Senha, E.Pis, 
                                T.Template1, T.Template2, " + tecnologia + @" TipoTemplate, E.EmpregadoId, E.Cpf, T.templatesId 
                                FROM  Empregado E 
                                INNER JOIN TemplatesCama T ON T.EmpregadoId = E.EmpregadoId
                                INNER JOIN TemplatesEnvioREP TER ON TER.EmpregadoId = E.EmpregadoId
                                WHERE TER.Rep = @RepID AND T.EmpregadorID = @EmpregadorID AND T.EnviadoSenior = 0");
            }
            else
            {
                strSql.Append(@"SELECT DISTINCT T.empregadorID, E.Nome, T.Senha, E.Pis, 
                                T.Template1, T.Template2, " + tecnologia + @" TipoTemplate, E.EmpregadoId, E.Cpf, T.templatesId 
                                FROM  Empregado E 
                                INNER JOIN TemplatesNitgen T ON T.EmpregadoId = E.EmpregadoId
                                INNER JOIN TemplatesEnvioREP TER ON TER.EmpregadoId = E.EmpregadoId
                                WHERE TER.Rep = @RepID AND T.EmpregadorID = @EmpregadorID AND T.EnviadoSenior = 0");
            }

            // Unlike PesquisarEnvioTemplatesParaEnvio, there is no TemplatesREPAtualizado join, so
            // employees not yet listed for the device are included. Acao and Enviado of the queue
            // rows are not tested, so an employee with only an 'E' row still appears.
            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", repId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorID", empregadorId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.Pis = DBR[3] is DBNull ? "" : DBR.GetString(3);
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        // A NULL here would give 0 rather than the int.MinValue sentinel, but the
                        // column is the literal technology number and never NULL.
                        usb.TipoTemplate = DBR[6] is DBNull ? 0 : DBR.GetInt32(6);
                        usb.EmpregadoId = DBR[7] is DBNull ? 0 : DBR.GetInt32(7);
                        usb.Cpf = DBR[8] is DBNull ? "" : DBR.GetString(8);
                        usb.TemplatesId = DBR[9] is DBNull ? 0 : DBR.GetInt32(9);
                        // An empty PIS gives 0 instead of reaching Convert.ToUInt64, which would
                        // throw on "".
                        usb.IdBiometria = string.IsNullOrEmpty(usb.Pis) ? 0 : Convert.ToUInt64(usb.Pis);//Usuario com cartão Pis.
                        usb.Selecionado = true;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        public SortableBindingList<UsuarioBio> PesquisarEnvioTemplatesParaEnvioRepPlus(Bi.Entidade.RepBase rep, int tecnologia)
        {
            StringBuilder strSql = new StringBuilder();
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();

            // Unlike PesquisarEnvioTemplatesParaEnvio, the technology table is inner-joined and
            // EnviadoSenior is not tested. Templates already flagged by the
            // AtualizarTemplateEnvioSenior methods are still listed, and DISTINCT folds repeated
            // queue rows into one.
            if (tecnologia == 5)
            {
                strSql.Append("Select DISTINCT TemplatesSagem.empregadorID, Empregado.Nome,TemplatesSagem.Senha, ");
                strSql.Append(" Empregado.Numero,TemplatesSagem.Template1,TemplatesSagem.Template2, ");
                strSql.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesSagem.templatesId, empregado.cpf   ");
                strSql.Append("From Empregado ");
                strSql.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  	= TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" Inner Join TemplatesSagem on TemplatesSagem.EmpregadoId = Empregado.EmpregadoId ");
                // The LEFT JOIN keeps employees not yet listed for the device. Their TipoTemplate
                // is NULL and reads as int.MinValue.
                strSql.Append(" LEFT join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                strSql.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesSagem.EmpregadorID = @EmpregadorID ");
            }
            else if (tecnologia == 4)
            {
                strSql.Append("Select DISTINCT TemplatesCama.empregadorID, Empregado.Nome,TemplatesCama.Senha, ");
                strSql.Append(" Empregado.Numero,TemplatesCama.Template1,TemplatesCama.Template2, ");
                strSql.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesCama.templatesId, empregado.cpf   ");
                strSql.Append("From Empregado ");
                strSql.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  	= TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" Inner Join TemplatesCama on TemplatesCama.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" LEFT join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                strSql.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesCama.EmpregadorID = @EmpregadorID ");
            }
            else
            {
                strSql.Append(" Select DISTINCT TemplatesNitgen.empregadorID, Empregado.Nome,TemplatesNitgen.Senha, ");
                strSql.Append(" Empregado.Numero,TemplatesNitgen.Template1,TemplatesNitgen.Template2, ");
                strSql.Append(" TemplatesREPAtualizado.TipoTemplate, Empregado.Pis,Empregado.EmpregadoId,TemplatesNitgen.templatesId, empregado.cpf   ");
                strSql.Append(" From Empregado ");
                strSql.Append(" Inner Join TemplatesEnvioREP On Empregado.EmpregadoId  	= TemplatesEnvioREP.EmpregadoId  ");
                strSql.Append(" Inner Join TemplatesNitgen on TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId ");
                strSql.Append(" LEFT join TemplatesREPAtualizado on  TemplatesEnvioREP.Empregadoid = TemplatesREPAtualizado.EmpregadoId and ");
                strSql.Append(" TemplatesEnvioREP.rep = TemplatesREPAtualizado.rep   ");
                strSql.Append(" WHERE TemplatesEnvioREP.Rep = @RepID And TemplatesNitgen.EmpregadorID = @EmpregadorID ");
            }

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql.ToString()))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@repID", rep.RepId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorID", rep.EmpregadorId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        UsuarioBio usb = new UsuarioBio();
                        usb.EmpregadorID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        usb.Nome = DBR[1] is DBNull ? "" : DBR.GetString(1);
                        usb.Senha = DBR[2] is DBNull ? "" : DBR.GetString(2);
                        usb.IdBiometria = DBR[3] is DBNull ? 0 : Convert.ToUInt64(DBR.GetValue(3));
                        usb.Template1 = DBR[4] is DBNull ? "" : DBR.GetString(4);
                        usb.Template2 = DBR[5] is DBNull ? "" : DBR.GetString(5);
                        usb.TipoTemplate = DBR[6] is DBNull ? int.MinValue : DBR.GetInt32(6);
                        usb.Pis = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        usb.EmpregadoId = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        // Id receives the technology table's templatesId, as in
                        // PesquisarEnvioTemplatesParaEnvio, not a queue row id.
                        usb.Id = DBR[9] is DBNull ? 0 : DBR.GetInt32(9);
                        usb.Cpf = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        usb.Selecionado = true;
                        retorno.Add(usb);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        /// <summary>
        /// Reads the Templates table, not one of the three technology tables used elsewhere. It
        /// returns employee ids only, and an employee with several rows appears once per row.
        /// </summary>
        public SortableBindingList<int> PesquisarTemplatesCadastrados(int empregadorId)
        {
            SortableBindingList<int> retorno = new SortableBindingList<int>();
            TemplatesBio lista = new TemplatesBio();
            DbDataReader DBR = null;

            string strSql = "select EmpregadoId from Templates Where empregadorId = @empregadorId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@empregadorID", empregadorId));
                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        // A NULL EmpregadoId is listed as 0.
                        retorno.Add(DBR[0] is DBNull ? 0 : DBR.GetInt32(0));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return retorno;
        }

        /// <summary>
        /// Removes one employee's entry from the device list. Afterwards the NaoRecebidos queries
        /// offer that employee's template again, since they list templates with no entry for the
        /// rep.
        /// </summary>
        public int ExcluirTemplatesREPAtualizado(int repId, int empregadoID)
        {
            string strSql = "";
            int retorno = 0;


            strSql = "DELETE FROM TemplatesREPAtualizado WHERE Rep = @Rep AND EmpregadoId = @EmpregadoId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", repId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", empregadoID));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Writes the Rep table, not a queue table, with EstadoEnvioTemplate taken straight from
        /// the entity. Returns 0 when no Rep has that RepId.
        /// </summary>
        public int AtualizarEstadoTemplate(Bi.Entidade.RepBase rep)
        {
            string strSql = "";
            int retorno = 0;

            strSql = "Update Rep Set EstadoEnvioTemplate = @EstadoEnvioTemplate WHERE RepId = @Rep";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EstadoEnvioTemplate", rep.EstadoEnvioTemplate));
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", rep.RepId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Exclui todos os Templates do senior e do REP de um determinado tipo.
        /// </summary>
        public int ExcluirTemplatesSeniorRepUsuario(long empregadoId, int tecnologiaBio)
        {
            // Worked case: tecnologiaBio 4 deletes from TemplatesCama, 5 from TemplatesSagem, and
            // 0 or 7 both delete from TemplatesNitgen.
            string strSql = "";
            int retorno = 0;

            // Any tecnologiaBio other than 4 or 5 falls through to Nitgen, so an unrecognised
            // value deletes Nitgen templates. All of the employee's rows in the chosen table go.
            // Queue rows in TemplatesEnvioREP are left as they are.
            if (tecnologiaBio == 4)//EXCLUI CAMA
            {
                strSql = "Delete From TEmplatesCama  Where EmpregadoId = @EmpregadoId";
            }
            else if (tecnologiaBio == 5)//EXCLUI SAGEM
            {
                strSql = "Delete From TemplatesSagem  Where EmpregadoId = @EmpregadoId";
            }
            else//EXCLUI NITGEN
            {
                strSql = "Delete From TEmplatesNitgen  Where EmpregadoId = @EmpregadoId";
            }

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The long is cast to int. In an unchecked context 2147483648 becomes
                    // -2147483648 and 4294967297 becomes 1, so only ids within int range reach the
                    // intended rows.
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)empregadoId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Exclui todos os itens da tabela de envio que já foram enviados.
        /// </summary>
        public int ExcluirEnvioRepEnviados()
        {
            int retorno = 0;
            // Only sent jobs are removed, for all devices. Pending jobs and jobs started but
            // unsent remain.
            string strSql = "DELETE FROM EnvioRep WHERE enviado = @enviado";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Método utilizado para excluir os envios de dados que foram enviados ou iniciados.
        /// </summary>
        /// <returns>Número de linhas afetadas na tabela EnvioRep</returns>
        public int ExcluirEnvioRepEnviadosSenior()
        {
            int retorno = 0;
            // Also removes jobs that were started but never confirmed as sent.
            string strSql = "DELETE FROM EnvioRep WHERE enviado = @enviado OR Iniciado = @iniciado";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    // Example: a job with Enviado 0 and Iniciado 1 is deleted, while one with
                    // Enviado 0 and Iniciado 0 or NULL stays.
                    objCommand.Parameters.Add(ValidaBIT("@iniciado", true));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Exclui todos os itens da tabela TemplatesEnvioREP
        /// </summary>
        public int ExcluirTemplatesEnvioREP()
        {
            int retorno = 0;
            // Empties the queue for every device and employee, sent or pending.
            string strSql = "DELETE FROM TemplatesEnvioREP";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Pesquisa todos os envios de tabelas do rep que foi enviado.
        /// </summary>
        public List<EnvioRepEntidade> PesquisarEnvioREPEnviados()
        {
            string strSql = "";
            DbDataReader DBR = null;
            List<EnvioRepEntidade> retorno = new List<EnvioRepEntidade>();

            // No catch here, so errors reach the caller.
            strSql = "SELECT ID,Rep,empregadorID,TipoRegistro,Enviado,RepClient,Erro,AcaoTemplate,ModeloFim,CpfResponsavel,ChavePublicaRepPlus,ModeloTemplate from EnvioRep where enviado = 1 ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Rows appear here once AtualizarEnvioRep has set Enviado, and leave after
                    // ExcluirEnvioRepEnviados or ExcluirEnvioRepEnviadosSenior.
                    DBR = ExecuteDataReader(objCommand);

                    while (DBR.Read())
                    {
                        EnvioRepEntidade rep = new EnvioRepEntidade();
                        rep.ID = DBR[0] is DBNull ? 0 : DBR.GetInt32(0);
                        rep.Rep = DBR[1] is DBNull ? 0 : DBR.GetInt32(1);
                        rep.empregadorID = DBR[2] is DBNull ? 0 : DBR.GetInt32(2);
                        rep.TipoRegistro = DBR[3] is DBNull ? 0 : DBR.GetInt32(3);
                        rep.Enviado = DBR[4] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(4));
                        rep.RepClient = DBR[5] is DBNull ? false : Convert.ToBoolean(DBR.GetValue(5));
                        rep.Erro = DBR[6] is DBNull ? "" : DBR.GetString(6);
                        rep.AcaoTemplate = DBR[7] is DBNull ? "" : DBR.GetString(7);
                        rep.ModeloFim = DBR[8] is DBNull ? 0 : DBR.GetInt32(8);
                        rep.Cpf_responsavel = DBR[9] is DBNull ? "" : DBR.GetString(9);
                        rep.Chave_publica_rep_plus = DBR[10] is DBNull ? "" : DBR.GetString(10);
                        rep.ModeloTemplate = DBR[11] is DBNull ? 0 : DBR.GetInt32(11);
                        retorno.Add(rep);
                    }
                    
                }
            }
            finally { if (DBR != null)DBR.Close(); }

            return retorno;
        }

        /// <summary>
        /// Atualiza os templates de registro em TemplatesEnvioRep que foram processados pelo rep
        /// </summary>
        /// <param name="empregadoId">Empregado ao qual oo template pertence</param>
        /// <param name="repID">ID do REP que fez o processamento dos templates</param>
        public int AtualizarTemplatesEnvioRepProcessado(ulong empregadoId, int repID)
        {
            // Same update as the int overload. Only the type of the employee id differs, and it is
            // narrowed to int when bound.
            int retorno = 0;
            string strSql = "UPDATE TemplatesEnvioRep SET Enviado = @enviado where Rep = @RepID AND EmpregadoId = @EmpregadoId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaBIT("@enviado", true));
                    objCommand.Parameters.Add(ValidaInteiro("@RepID", repID));
                    // In an unchecked context the cast keeps only the low 32 bits. 4294967297
                    // becomes 1 and 2147483648 becomes -2147483648, so ids above int.MaxValue
                    // filter on a different EmpregadoId.
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)empregadoId));
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        /// <summary>
        /// Inseri um template na tabela de Templates REPAtualizados para que eles sejam processados posteriormente
        /// </summary>
        public int InserirTemplatesREPAtualizadoSenior(EnvioTemplatesRep envioRep)
        {
            int retorno = 0;

            // Unlike InserirTemplatesREPAtualizado, no employee lookup is made and
            // CartaoSemEmpregado is not written, so it takes its table default.
            // PesquisarTemplatesNoRepPlus picks out card-only entries only through
            // CartaoSemEmpregado <> 0.
            string strSql = "INSERT INTO TemplatesREPAtualizado (Rep,EmpregadoID,TipoTemplate,Status) VALUES (@Rep,@EmpregadoID,@TipoTemplate,@Status)";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", envioRep.Rep));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoID", envioRep.empregadoID));
                    objCommand.Parameters.Add(ValidaInteiro("@TipoTemplate", envioRep.TipoTemplate));
                    objCommand.Parameters.Add(ValidaInteiro("@Status", envioRep.Status));
                    // No duplicate check is made, so each call adds one more entry for the
                    // employee on the device.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }

        private int PesquisarEmpregadoCartaoSenior(string Cartao, int EmpregadorId)
        {
            DbDataReader DBR = null;
            SortableBindingList<UsuarioBio> retorno = new SortableBindingList<UsuarioBio>();
            // Matches the card against Numero, NumeroProx and NumeroBarras. The first employee
            // returned wins; none gives 0.
            string strSql = " Select EmpregadoID From Empregado " +
                            " Where EmpregadorId = @EmpregadorId And (Numero = @Cartao OR " +
                            "  NumeroProx = @Cartao OR " +
                            " NumeroBarras = @Cartao) ";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorId", EmpregadorId));
                    objCommand.Parameters.Add(ValidaString("@Cartao", Cartao, 20));
                    DBR = ExecuteDataReader(objCommand);
                    if (DBR.Read())
                    {
                        // A NULL EmpregadoID also yields 0, so 0 cannot tell a missing match from
                        // a NULL id.
                        return (DBR[0] is DBNull ? 0 : DBR.GetInt32(0));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return 0;
        }
        /// <summary>
        /// Pesquisa os registros do AFD que ainda não foram processados.
        /// </summary>
        /// <param name="repId"></param>
        public List<string> PesquisarRegistrosAFDPendentes(int repId)
        {
            List<string> registros = new List<string>();
            DbDataReader DBR = null;
            // The AFD table name is "AFD_" followed by the rep id left-padded to four digits. Rep
            // 7 gives "AFD_0007", while 12345 gives "AFD_12345" because PadLeft never truncates.
            // The name is built from an int only. Its existence is checked first because a SELECT
            // on a missing table would fail.
            string strSql = "AFD_" + repId.ToString().PadLeft(4, '0');

            if (!TabelaExiste(strSql))
            {
                return registros; // Tabela não existe, retornar lista vazia
            }

            // The filters are type 5 rows, processado 0 or NULL, and a date at or after the
            // cutoff. Every condition here must stay equal to the UPDATE in
            // MarcarRegistrosAFDComoProcessados.
            strSql = "SELECT dadosRegistro FROM " + strSql + 
                     " WHERE tipoRegistro = 5 " +
                     " AND (processado = 0 OR processado IS NULL) " +
                     " AND dataRegistro >= @DataLimite";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Apenas registros dos últimos 3 meses
                    DateTime dataLimite = DateTime.Now.AddMonths(-3);
                    // The cutoff is a ten-character yyMMddHHmm string compared as text. ">="
                    // therefore orders by time only when dataRegistro holds the same form with the
                    // two-digit year first. The same three-month window and format are repeated in
                    // MarcarRegistrosAFDComoProcessados, and the two must change together or rows
                    // will be read and never marked, or marked without being read.
                    string dataLimiteStr = dataLimite.ToString("yyMMddHHmm");
                    objCommand.Parameters.Add(ValidaString("@DataLimite", dataLimiteStr));

                    DBR = ExecuteDataReader(objCommand);
                    while (DBR.Read())
                    {
                        // A NULL dadosRegistro reads as empty and is skipped.
                        string linha = DBR[0] is DBNull ? "" : DBR.GetString(0);
                        if (!string.IsNullOrEmpty(linha))
                        {
                            // Considera a linha quando, a partir da posição 20, um 'A' aparece antes de qualquer 'I' ou 'E'
                            bool isCadastroBiometria = false;
                            // Lines of 20 characters or fewer are never taken. The scan starts at
                            // index 20 and stops at the first 'A', 'I' or 'E'. A line with 'A' at
                            // 25 and none of the three before it is kept. A line with 'I' at 22
                            // and 'A' at 25 is not.
                            if (linha.Length > 20)
                            {
                                for (int i = 20; i < linha.Length; i++)
                                {
                                    if (linha[i] == 'A')
                                    {
                                        isCadastroBiometria = true;
                                        break;
                                    }
                                    if (linha[i] == 'I' || linha[i] == 'E')
                                    {
                                        break;
                                    }
                                }
                            }
                            
                            if (isCadastroBiometria)
                            {
                                registros.Add(linha);
                            }
                        }
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            // Lines come back in database order, and only those that passed the scan are in the
            // list. Nothing is marked processed here; that is MarcarRegistrosAFDComoProcessados's
            // job.
            return registros;
        }

        /// <summary>
        /// Verifica se uma tabela existe no banco de dados
        /// </summary>
        /// <param name="nomeTabela">Nome da tabela a verificar</param>
        /// <returns>True se a tabela existe, False caso contrário</returns>
        private bool TabelaExiste(string nomeTabela)
        {
            DbDataReader DBR = null;
            // Every exception is swallowed in this method without TratarExceptionBase, so a
            // connection failure also reads as no table and the AFD methods quietly do nothing.
            try
            {
                // TABLE_NAME is matched without a schema, so a table of that name in any schema
                // counts. Where the engine offers no INFORMATION_SCHEMA view, the query fails and
                // both AFD methods do nothing for every rep.
                string strSql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @NomeTabela";
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaString("@NomeTabela", nomeTabela));
                    DBR = ExecuteDataReader(objCommand);
                    if (DBR.Read())
                    {
                        // COUNT(*) always yields one row, so Read normally succeeds.
                        // Convert.ToInt32 accepts whatever integer type the provider returns for
                        // the count.
                        return Convert.ToInt32(DBR[0]) > 0;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Se houver erro na query, assumir que a tabela não existe
                return false;
            }
            finally { if (DBR != null) DBR.Close(); }
        }

        /// <summary>
        /// Busca empregado por CPF
        /// </summary>
        /// <param name="cpf">CPF do empregado</param>
        /// <param name="empregadorId">ID do empregador</param>
        /// <returns>EmpregadoId ou 0 se não encontrado</returns>
        public int PesquisarEmpregadoPorCpf(string cpf, int empregadorId)
        {
            DbDataReader DBR = null;
            // If several employees share the CPF, the first returned wins. No match or a handled
            // error gives 0.
            string strSql = "SELECT EmpregadoId FROM Empregado " +
                           " WHERE EmpregadorId = @EmpregadorId " +
                           " AND Cpf = @Cpf";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));
                    // The CPF is compared exactly as given, with no formatting removed, so the
                    // caller must pass it in the same form as it is stored.
                    objCommand.Parameters.Add(ValidaString("@Cpf", cpf, 20));
                    DBR = ExecuteDataReader(objCommand);
                    if (DBR.Read())
                    {
                        return (DBR[0] is DBNull ? 0 : DBR.GetInt32(0));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return 0;
        }

        /// <summary>
        /// Busca empregado por PIS
        /// </summary>
        /// <param name="pis">PIS do empregado</param>
        /// <param name="empregadorId">ID do empregador</param>
        /// <returns>EmpregadoId ou 0 se não encontrado</returns>
        public int PesquisarEmpregadoPorPis(string pis, int empregadorId)
        {
            DbDataReader DBR = null;
            // If several employees share the PIS, the first returned wins. No match or a handled
            // error gives 0.
            string strSql = "SELECT EmpregadoId FROM Empregado " +
                           " WHERE EmpregadorId = @EmpregadorId " +
                           " AND Pis = @Pis";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));
                    // Same as the CPF lookup: the PIS is compared exactly as given, so the caller
                    // must pass it in the stored form.
                    objCommand.Parameters.Add(ValidaString("@Pis", pis, 20));
                    DBR = ExecuteDataReader(objCommand);
                    if (DBR.Read())
                    {
                        return (DBR[0] is DBNull ? 0 : DBR.GetInt32(0));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return 0;
        }

        /// <summary>
        /// Busca a data de cadastro de um template para um empregado
        /// </summary>
        /// <param name="empregadoId">ID do empregado</param>
        /// <param name="tecnologiaBio">Tipo de biometria (4=CAMA, 5=SAGEM, outros=NITGEN)</param>
        /// <returns>DateTime ou DateTime.MinValue se não encontrado</returns>
        public DateTime PesquisarDataCadastroTemplate(int empregadoId, int tecnologiaBio)
        {
            DbDataReader DBR = null;
            string strSql = "";

            if (tecnologiaBio == 5)
            {
                strSql = "SELECT DataHoraCadastroTemplate FROM TemplatesSagem WHERE EmpregadoId = @EmpregadoId";
            }
            else if (tecnologiaBio == 4)
            {
                strSql = "SELECT DataHoraCadastroTemplate FROM TemplatesCama WHERE EmpregadoId = @EmpregadoId";
            }
            else
            {
                strSql = "SELECT DataHoraCadastroTemplate FROM TemplatesNitgen WHERE EmpregadoId = @EmpregadoId";
            }

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", empregadoId));
                    DBR = ExecuteDataReader(objCommand);
                    // With several rows for the employee, the first one returned gives the date,
                    // since there is no ORDER BY.
                    if (DBR.Read())
                    {
                        // A NULL date, no row or a handled error all give DateTime.MinValue.
                        return (DBR[0] is DBNull ? DateTime.MinValue : DBR.GetDateTime(0));
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Verifica se um template de REPRECUPERAR já existe em TemplatesEnvioRep
        /// </summary>
        /// <param name="repId">ID do REP</param>
        /// <param name="empregadoId">ID do empregado</param>
        /// <returns>True se já existe</returns>
        public bool TemplateEnvioRepRecuperarExiste(int repId, int empregadoId)
        {
            DbDataReader DBR = null;
            // Any 'R' row for the employee on this rep counts, sent or pending.
            string strSql = "SELECT Id FROM TemplatesEnvioRep " +
                           " WHERE Rep = @Rep AND EmpregadoId = @EmpregadoId AND Acao = 'R'";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", repId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", empregadoId));
                    DBR = ExecuteDataReader(objCommand);
                    // The value of Read is the answer. The finally closes the reader after that
                    // value is taken and before it returns.
                    return DBR.Read();
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return false;
        }

        /// <summary>
        /// Verifica se o empregado pertence ao grupo do rep
        /// </summary>
        /// <param name="repId">ID do rep</param>
        /// <param name="empregadoId">ID do empregado</param>
        /// <returns>True se pertence ao grupo</returns>
        public bool EmpregadoNoGrupoDoRep(int repId, int empregadoId)
        {
            DbDataReader DBR = null;
            // True as soon as one membership row links the employee to the rep's group.
            string strSql = "SELECT G.EmpregadoID FROM GrupoRepXusuario G " +
                           " INNER JOIN Rep R ON R.GrupoRepId = G.GrupoRepId " +
                           " WHERE R.RepId = @Rep AND G.EmpregadoID = @EmpregadoId";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    objCommand.Parameters.Add(ValidaInteiro("@Rep", repId));
                    objCommand.Parameters.Add(ValidaInteiro("@EmpregadoId", empregadoId));
                    DBR = ExecuteDataReader(objCommand);
                    return DBR.Read();
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (DBR != null)DBR.Close(); }
            return false;
        }

        /// <summary>
        /// Marca registros do AFD como processados
        /// </summary>
        /// <param name="repId">ID do REP</param>
        public int MarcarRegistrosAFDComoProcessados(int repId)
        {
            int retorno = 0;
            // Same name rule as in PesquisarRegistrosAFDPendentes: rep 7 targets "AFD_0007". A
            // missing table returns 0 before any UPDATE is built.
            string strSql = "AFD_" + repId.ToString().PadLeft(4, '0');

            // Verificar se tabela existe antes de atualizar
            if (!TabelaExiste(strSql))
            {
                return 0; // Tabela não existe, retornar 0
            }

            // Marks every unprocessed type 5 row inside the window, including those the 'A' scan
            // in PesquisarRegistrosAFDPendentes rejected, so they are not offered again. Each
            // method takes its own cutoff from DateTime.Now. A row that crosses the three-month
            // boundary between the two calls is therefore read but stays unmarked.
            strSql = "UPDATE " + strSql + " SET processado = 1 WHERE tipoRegistro = 5 AND (processado = 0 OR processado IS NULL) AND dataRegistro >= @DataLimite";

            try
            {
                using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Apenas registros dos últimos 3 meses
                    DateTime dataLimite = DateTime.Now.AddMonths(-3);
                    string dataLimiteStr = dataLimite.ToString("yyMMddHHmm");
                    objCommand.Parameters.Add(ValidaString("@DataLimite", dataLimiteStr));
                    // Returns the number of rows marked. A missing table or a handled error also
                    // gives 0.
                    retorno = ExecuteNonQuery(objCommand);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            return retorno;
        }
    }
}

/*
 * Reads the paper status of a REP Plus's two printers. CriarConsulta supplies the query message,
 * and TratarEnvelope handles only the REP Plus test-group paper-status response. It casts bytes 2
 * and 3 to printer statuses and stamps the result with the clock's id, description and local time.
 * It raises the status event and finishes the task.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Asks the paper status of the two printers of a REP Plus. The status event comes before the
    /// final notification.
    /// </summary>
    public class GerenciadorStatusImpressorasREPRepPlus : TarefaConsultaRepPlus
    {
        public event EventHandler<NotificarStatusImpressoraRepPlusEventArgs> OnNotificarStatusImpressora;

        public static GerenciadorStatusImpressorasREPRepPlus getInstance(RepBase rep)
        {
            return new GerenciadorStatusImpressorasREPRepPlus(rep);
        }

        public GerenciadorStatusImpressorasREPRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoStatusPapelREPRepPlus();
        }

        /// <summary>
        /// Bytes 2 and 3 of the reply hold printer 1 and 2 as the codes of
        /// Constantes.STATUS_IMPRESSORA_REP_PLUS (0 no paper ... 7 paper ... 13 undefined).
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            // Replies from another group or command are skipped without ending the task.
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICITA_STATUS_PAPEL)
            {
                return;
            }
            ResultadoStatusImpressora resultado = new ResultadoStatusImpressora();
            resultado.RepID = _rep.RepId;
            resultado.Rep_desc = _rep.Desc;
            // The check time comes from the local machine when the reply arrives, not from the
            // clock.
            resultado.HorarioVerificacao = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            resultado.Comunicacao = Constantes.STATUS_COMUNICACAO.COMUNICACAO_OK;
            // The byte is cast without checking, unlike the older clock's mapping. A code with no
            // named member, such as 200, stays a plain numeric enum value and is not turned into
            // undefined.
            resultado.StatusImpressoraRepPlus1 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)envelope.MsgAplicacaoEmBytes[2];
            resultado.StatusImpressoraRepPlus2 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)envelope.MsgAplicacaoEmBytes[3];
            resultado.StatusProcesso = Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA._SUCESSO;
            EventHandler<NotificarStatusImpressoraRepPlusEventArgs> handler = OnNotificarStatusImpressora;
            if (handler != null)
            {
                handler(this, new NotificarStatusImpressoraRepPlusEventArgs(resultado));
            }
            FinalizarComSucesso("Status das impressoras recebido.");
        }
    }
}

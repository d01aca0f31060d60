/*
 * Reads the paper status of the clock's two printers. IniciarProcesso only opens the connection.
 * The request goes out from the connection notification, and only when that notification reports
 * success. TratarEnvelope then takes the paper-status reply, maps bytes 2 and 3 through Status and
 * fills a result with the clock's id, description and the local check time. It raises the status
 * event and ends the task.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Asks the paper status of the clock's two printers. The status event comes before the final
    /// notification.
    /// </summary>
    public class GerenciadorStatusImpressorasREP : TarefaAbstrata
    {
        /// <summary>
        /// The clock given to the constructor. It is the connection target and supplies the id and
        /// description written into each result.
        /// </summary>
        private RepBase _rep;

        public event EventHandler<NotificarStatusImpressoraEventArgs> OnNotificarStatusImpressora;

        public static GerenciadorStatusImpressorasREP getInstance(RepBase rep)
        {
            return new GerenciadorStatusImpressorasREP(rep);
        }

        public GerenciadorStatusImpressorasREP(RepBase rep)
        {
            _rep = rep;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            // Any other connection state sends nothing, so no reply, status event or final
            // notification comes from this class.
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarMensagem(new MsgTCPAplicacaoStatusPapelREP());
            }
        }

        /// <summary>
        /// Bytes 2 and 3 of the reply hold printer 1 and 2: 0 no paper, 1 paper, 2 not installed.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            // Envelopes from another group or command are ignored, and the task keeps waiting for
            // the paper-status reply.
            if (envelope.Grp != GrupoCMDConst.GRP_CMDS_TESTE || envelope.Cmd != CMDConst.CMD_RESP_SOLICITA_STATUS_PAPEL)
            {
                return;
            }
            ResultadoStatusImpressora resultado = new ResultadoStatusImpressora();
            resultado.RepID = _rep.RepId;
            resultado.Rep_desc = _rep.Desc;
            // This is the local machine's time when the reply is handled, not a time read from the
            // clock.
            resultado.HorarioVerificacao = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            resultado.Comunicacao = Constantes.STATUS_COMUNICACAO.COMUNICACAO_OK;
            resultado.StatusImpressora1 = Status(envelope.MsgAplicacaoEmBytes[2]);
            resultado.StatusImpressora2 = Status(envelope.MsgAplicacaoEmBytes[3]);
            resultado.StatusProcesso = Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA._SUCESSO;
            EventHandler<NotificarStatusImpressoraEventArgs> handler = OnNotificarStatusImpressora;
            if (handler != null)
            {
                handler(this, new NotificarStatusImpressoraEventArgs(resultado));
            }
            FinalizarComSucesso("Status das impressoras recebido.");
        }

        /// <summary>
        /// Maps one reply byte to a printer status, for example 1 → COM_PAPEL and 2 →
        /// NAO_INSTALADA.
        /// </summary>
        private static Constantes.STATUS_IMPRESSORA Status(byte valor)
        {
            switch (valor)
            {
                case 0:
                    return Constantes.STATUS_IMPRESSORA.SEM_PAPEL;
                case 1:
                    return Constantes.STATUS_IMPRESSORA.COM_PAPEL;
                case 2:
                    return Constantes.STATUS_IMPRESSORA.NAO_INSTALADA;
                // Any byte from 3 to 255 gives INDEFINIDO instead of an error, so a code this
                // mapping does not know still yields a result.
                default:
                    return Constantes.STATUS_IMPRESSORA.INDEFINIDO;
            }
        }
    }
}

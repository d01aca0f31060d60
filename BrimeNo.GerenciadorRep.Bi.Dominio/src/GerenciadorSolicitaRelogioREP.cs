/*
 * Connects to the clock and sends the date-time request once connected. On the matching reply it
 * formats bytes 2 to 7 as text, raises OnNotificarRelogio with it, then finishes with success.
 * Envelopes of other groups or commands are ignored, so the task waits for the right reply.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the clock's date and time.
    /// </summary>
    public class GerenciadorSolicitaRelogioREP : TarefaAbstrata
    {
        private RepBase _rep;

        public event EventHandler<NotificarRelogioEventArgs> OnNotificarRelogio;

        public static GerenciadorSolicitaRelogioREP getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorSolicitaRelogioREP gerenciador = new GerenciadorSolicitaRelogioREP(rep);
            // ChamadaSDK is set before the instance is returned, so before IniciarProcesso runs.
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorSolicitaRelogioREP(RepBase rep)
        {
            _rep = rep;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                // Nothing is sent if the connection failed.
                EnviarMensagem(new MsgTCPAplicacaoSolicitaRelogioREP());
            }
        }

        /// <summary>
        /// Bytes 2 to 7 of the reply: day, month, two-digit year, hour, minute, second, as in the
        /// message that sets the clock.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConst.GRP_CMDS_TESTE || envelope.Cmd != CMDConst.CMD_RESP_SOLICITA_RELOGIO)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            // Each byte is printed as at least two decimal digits in day/month/year order. Day 5,
            // month 3, year 31, 9:07:02 gives "05/03/31 09:07:02". The values aren't checked as a
            // date, so any byte passes through as text.
            string relogio = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", d[2], d[3], d[4], d[5], d[6], d[7]);
            EventHandler<NotificarRelogioEventArgs> handler = OnNotificarRelogio;
            if (handler != null)
            {
                // The handler is copied to a local before the null check, so an unsubscribe in
                // between can't leave it null.
                handler(this, new NotificarRelogioEventArgs(relogio));
            }
            // Success is reported whether or not anyone subscribed to the event.
            FinalizarComSucesso("Relógio recebido.");
        }
    }
}

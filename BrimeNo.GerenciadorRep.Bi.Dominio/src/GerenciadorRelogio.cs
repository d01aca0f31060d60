/*
 * Connects to the clock and, once connected, sends the local date and time, shifted by
 * _incrementoHora hours, as six byte fields. The reply handler waits for the configuration
 * acknowledgement of the clock command and finishes with success on status 0, failure otherwise.
 */
using System;
using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sets the clock to this computer's time, moved by incrementoHora hours.
    /// </summary>
    public class GerenciadorRelogio : TarefaAbstrata
    {
        private RepBase _rep;
        private int _incrementoHora;

        /// <summary>
        /// An increment of 0 sends the unshifted local time.
        /// </summary>
        public GerenciadorRelogio(RepBase rep) : this(rep, 0)
        {
        }

        public GerenciadorRelogio(RepBase rep, int incrementoHora)
        {
            _rep = rep;
            _incrementoHora = incrementoHora;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao != EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                // If the connection failed, nothing is sent.
                return;
            }
            // The time is read at connection, not at construction. AddHours carries across days:
            // 23:30 on 31 December plus 1 hour gives 00:30 on 1 January of the next year.
            DateTime agora = DateTime.Now.AddHours(_incrementoHora);
            MsgTcpAplicacaoRelogio msg = new MsgTcpAplicacaoRelogio();
            msg.Dia = (byte)agora.Day;
            msg.Mes = (byte)agora.Month;
            // Only two year digits are sent: 2031 gives 31.
            msg.Ano = (byte)(agora.Year % 100);
            msg.Hora = (byte)agora.Hour;
            msg.Minuto = (byte)agora.Minute;
            msg.Segundo = (byte)agora.Second;
            EnviarMensagem(msg);
        }

        /// <summary>
        /// The clock answers group 3 command 0 with the command it applied in byte 2 and 0 (done)
        /// in byte 3.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] dados = envelope.MsgAplicacaoEmBytes;
            // dados[2] is read only after group and command match.
            if (envelope.Grp != GrupoCMDConst.GRP_CONFIGURACAO || envelope.Cmd != CMDConst.CMD_RESP_ENVIO_CONFIG
                || dados[2] != CMDConst.CMD_CONFIG_RELOGIO)
            {
                return;
            }
            if (dados[3] == 0)
            {
                FinalizarComSucesso("Relógio atualizado.");
            }
            else
            {
                FinalizarComFalha("O relógio recusou a data e hora.");
            }
        }
    }
}

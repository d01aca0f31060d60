using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the date and time of a REP Plus.
    /// </summary>
    public class GerenciadorSolicitaRelogioREPPlus : TarefaConsultaRepPlus
    {
        public event EventHandler<NotificarRelogioRepPlusEventArgs> OnNotificarRelogio;

        public static GerenciadorSolicitaRelogioREPPlus getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorSolicitaRelogioREPPlus gerenciador = new GerenciadorSolicitaRelogioREPPlus(rep);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorSolicitaRelogioREPPlus(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoSolicitaRelogioREPPlus();
        }

        /// <summary>
        /// Bytes 2 to 7 of the reply: day, month, two-digit year, hour, minute and second in packed
        /// decimal, as in the message that sets the clock.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICITA_RELOGIO)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            string relogio = string.Format("{0:X2}/{1:X2}/{2:X2} {3:X2}:{4:X2}:{5:X2}", d[2], d[3], d[4], d[5], d[6], d[7]);
            EventHandler<NotificarRelogioRepPlusEventArgs> handler = OnNotificarRelogio;
            if (handler != null)
            {
                handler(this, new NotificarRelogioRepPlusEventArgs(relogio));
            }
            FinalizarComSucesso("Relógio recebido.");
        }
    }
}

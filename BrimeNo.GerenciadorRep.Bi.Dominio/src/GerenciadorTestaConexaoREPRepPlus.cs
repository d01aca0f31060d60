using System;
using System.Text;
using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Asks a REP Plus who it is: serial number, status, biometric model and firmware version. The
    /// information event comes before the final notification.
    /// </summary>
    public class GerenciadorTestaConexaoREPRepPlus : TarefaConsultaRepPlus
    {
        private const int TAMANHO_SERIAL = 17;

        public event EventHandler<NotificarSolicitacaoInfoRep> OnNotificarInfoRep;

        public static GerenciadorTestaConexaoREPRepPlus getInstance(RepBase rep)
        {
            return new GerenciadorTestaConexaoREPRepPlus(rep);
        }

        public GerenciadorTestaConexaoREPRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTcpAplicacaoSolicitaConfigInfoRepPlus();
        }

        /// <summary>
        /// Reply 2/1: the 17-character serial from byte 2, the status (Constantes.STATUS_REP) in
        /// byte 19, the biometric model (Constantes.MODELO_BIOMETRICO, 0xFF for none) in byte 20,
        /// then the firmware version as text.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GPR_GERENCIAMENTO || envelope.Cmd != CMDConstRepPlus.CMD_RESP_IDENTIFICACAO)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            string serial = Encoding.ASCII.GetString(d, 2, TAMANHO_SERIAL).Trim('\0', ' ');
            string versao = Encoding.ASCII.GetString(d, 21, d.Length - 21).Trim('\0', ' ');
            EventHandler<NotificarSolicitacaoInfoRep> handler = OnNotificarInfoRep;
            if (handler != null)
            {
                handler(this, new NotificarSolicitacaoInfoRep(d[20], serial, d[19], versao));
            }
            FinalizarComSucesso("Informações do relógio recebidas.");
        }
    }
}

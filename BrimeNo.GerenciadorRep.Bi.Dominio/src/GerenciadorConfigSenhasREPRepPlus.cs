/*
 * Queues one message carrying the three passwords of the RepBase for the base REP Plus send task.
 * The constructor only hands the RepBase to the base, and the passwords are read when the messages
 * are loaded.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the communication, biometric and pen-drive passwords to a REP Plus.
    /// </summary>
    public class GerenciadorConfigSenhasREPRepPlus : TarefaEnvioRepPlus
    {
        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase rep)
        {
            return new GerenciadorConfigSenhasREPRepPlus(rep);
        }

        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSenhasREPRepPlus gerenciador = new GerenciadorConfigSenhasREPRepPlus(rep);
            // ChamadaSDK is set before the instance is returned, so before the task starts.
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSenhasREPRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override void CarregarMensagens()
        {
            // The order here is communication, biometric, clock. GerenciadorConfigGeraisREP passes
            // clock, biometric, communication to its own message, so follow each constructor's
            // order.
            AdicionarMensagem(new MsgTCPAplicacaoConfigSenhasREP(_rep.SenhaComunic, _rep.SenhaBio, _rep.SenhaRelogio),
                GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_CONFIG_GERAL_SENHAS);
        }
    }
}

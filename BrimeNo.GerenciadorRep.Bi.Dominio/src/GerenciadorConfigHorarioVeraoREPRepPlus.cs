/*
 * Queues one daylight-saving message for the base REP Plus send task, built from the start and end
 * in _relogio and tagged with the configuration group and the daylight-saving command.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the start and end of daylight saving time to a REP Plus.
    /// </summary>
    public class GerenciadorConfigHorarioVeraoREPRepPlus : TarefaEnvioRepPlus
    {
        private Relogio _relogio;

        public static GerenciadorConfigHorarioVeraoREPRepPlus getInstance(RepBase rep, Relogio relogio)
        {
            return new GerenciadorConfigHorarioVeraoREPRepPlus(rep, relogio);
        }

        public GerenciadorConfigHorarioVeraoREPRepPlus(RepBase rep, Relogio relogio) : base(rep)
        {
            _relogio = relogio;
        }

        protected override void CarregarMensagens()
        {
            // Only the two daylight-saving fields of _relogio are read here. The passwords and
            // card format are not sent by this task.
            AdicionarMensagem(new MsgTCPAplicacaoConfigHorarioVeraoREP(_relogio.InicioHorVerao, _relogio.FimHorVerao),
                GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_CONFIG_GERAL_HORARIO_VERAO);
        }
    }
}

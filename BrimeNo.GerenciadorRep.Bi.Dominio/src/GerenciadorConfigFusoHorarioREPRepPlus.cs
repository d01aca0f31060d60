/*
 * Builds the one message that sets the REP Plus time zone from the offset given at construction
 * and queues it through the base send task.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the time zone (hours from UTC) to a REP Plus.
    /// </summary>
    public class GerenciadorConfigFusoHorarioREPRepPlus : TarefaEnvioRepPlus
    {
        private int _utc;

        public GerenciadorConfigFusoHorarioREPRepPlus(RepBase rep, int utc) : base(rep)
        {
            _utc = utc;
        }

        protected override void CarregarMensagens()
        {
            // The cast keeps only the low 8 bits, so in an unchecked context an offset of -3 goes
            // out as 253.
            AdicionarMensagem(new MsgTcpAplicacaoFusoHorario((byte)_utc), GrupoCMDConstRepPlus.GRP_CONFIGURACAO,
                CMDConstRepPlus.CMD_CONF_FUSO_HORARIO);
        }
    }
}

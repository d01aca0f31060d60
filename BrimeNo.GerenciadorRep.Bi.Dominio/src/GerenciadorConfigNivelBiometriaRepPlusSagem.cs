/*
 * Fills one LM biometric configuration message from the AjusteBiometrico and queues it for the
 * base REP Plus send task.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the LM (Sagem) biometric reader settings to a REP Plus.
    /// </summary>
    public class GerenciadorConfigNivelBiometriaRepPlusSagem : TarefaEnvioRepPlus
    {
        private AjusteBiometrico _ajuste;

        public GerenciadorConfigNivelBiometriaRepPlusSagem(RepBase rep, AjusteBiometrico ajuste) : base(rep)
        {
            _ajuste = ajuste;
        }

        protected override void CarregarMensagens()
        {
            MsgTcpAplicacaoConfigBioSagem msg = new MsgTcpAplicacaoConfigBioSagem();
            // Group and command are set on the message itself and passed again to
            // AdicionarMensagem with the same values. Keep both places equal when changing either.
            msg.Grupo = GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES_SAGEM;
            msg.Comando = CMDConstRepPlus.CMD_ENVIA_CONFIG_BIO;
            // Each setting is narrowed by a byte cast that keeps only the low byte, so 300 would
            // arrive as 44. Keep the values within 0 to 255.
            msg.Leitor = (byte)_ajuste.BioLeitor;
            msg.SegIdent = (byte)_ajuste.IdentSagem;
            msg.SegVerif = (byte)_ajuste.VerifSagem;
            msg.Filtro = (byte)_ajuste.BioFiltro;
            msg.AdvancedMadchine = _ajuste.AdvancedMadchine;
            msg.TimeOut = (byte)_ajuste.TimeoutSagem;
            msg.DedoDuplicado = (byte)_ajuste.DedoDuplicadoSagem;
            msg.FFD = (byte)_ajuste.FFD;
            AdicionarMensagem(msg, GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES_SAGEM, CMDConstRepPlus.CMD_ENVIA_CONFIG_BIO);
        }
    }
}

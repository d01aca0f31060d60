using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the biometric reader settings to a REP Plus: the LC reader's when an LC
    /// identification level is set, the Nitgen reader's otherwise.
    /// </summary>
    public class GerenciadorConfigNivelBiometriaRepPlus : TarefaEnvioRepPlus
    {
        private AjusteBiometrico _ajuste;

        public GerenciadorConfigNivelBiometriaRepPlus(RepBase rep, AjusteBiometrico ajuste) : base(rep)
        {
            _ajuste = ajuste;
        }

        protected override void CarregarMensagens()
        {
            if (_ajuste.BioIdentCama != 0)
            {
                AdicionarMensagem(new MsgTcpAplicacaoConfigBioCAMA((byte)_ajuste.BioLeitor, (byte)_ajuste.BioIdentCama,
                    (byte)_ajuste.BioTimeOutCama, _ajuste.BioDedoDuplicado), GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES_CAMA, CMDConstRepPlus.CMD_ENVIA_CONFIG_BIO);
            }
            else
            {
                // Any firmware but 2.24 takes the 9-byte form (command 4) with time-out and LFD.
                MsgTcpAplicacaoConfigBio msg = new MsgTcpAplicacaoConfigBio((byte)_ajuste.BioLeitor, (byte)_ajuste.BioCaptura,
                    (byte)_ajuste.BioFiltro, (byte)_ajuste.BioVerif, (byte)_ajuste.BioIdent, (byte)_ajuste.BioTimeOut,
                    (byte)_ajuste.BioLFD, 0, 0, 0);
                AdicionarMensagem(msg, GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES, CMDConstRepPlus.CMD_ENVIA_CONFIG_BIO_V3);
            }
        }
    }
}

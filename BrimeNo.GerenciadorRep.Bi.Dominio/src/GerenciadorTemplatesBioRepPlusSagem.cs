using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp;
using UsuarioBio = BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Biometric users of a REP Plus with an LM (Sagem) reader: the same requests in group 21, with
    /// 256-byte templates; an inclusion carries the first template.
    /// </summary>
    public class GerenciadorTemplatesBioRepPlusSagem : GerenciadorTemplatesBioRepPlus
    {
        public GerenciadorTemplatesBioRepPlusSagem(RepBase rep, int modeloBio) : base(rep, modeloBio)
        {
        }

        protected override byte Grupo
        {
            get { return GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES_SAGEM; }
        }

        protected override int TamanhoTemplate
        {
            get { return 256; }
        }

        protected override MsgTcpAplicacaoBase CriarInclusao(UsuarioBio usuario)
        {
            MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus msg = new MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus(Grupo,
                CMDConstRepPlus.CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO);
            msg.NumUsuario = Numero(usuario);
            msg.Template1 = Template(usuario, usuario.Template1);
            return msg;
        }

        /// <summary>
        /// The LM reply (MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus): number of templates, then
        /// one or two 256-byte templates.
        /// </summary>
        protected override void LerTemplates(byte[] d, UsuarioBio usuario)
        {
            MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus resposta = new MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus(d);
            usuario.Template1 = Texto(resposta.Template1);
            usuario.Template2 = Texto(resposta.Template2);
        }
    }
}

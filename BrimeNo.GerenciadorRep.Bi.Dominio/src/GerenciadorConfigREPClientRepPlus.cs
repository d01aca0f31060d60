using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends to a REP Plus the settings with which it opens the connection itself (REP client),
    /// then the server's name and DNS, then the clock's name when one is set.
    /// </summary>
    public class GerenciadorConfigREPClientRepPlus : TarefaEnvioRepPlus
    {
        public static GerenciadorConfigREPClientRepPlus getInstance(RepBase rep)
        {
            return new GerenciadorConfigREPClientRepPlus(rep);
        }

        public GerenciadorConfigREPClientRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override void CarregarMensagens()
        {
            AdicionarMensagem(new MsgTCPAplicacaoConfigRepClientRepPlus(_rep.repClient, _rep.portaVariavel, _rep.ipServidor,
                (short)_rep.portaServidor, _rep.mascaraRede, _rep.Gateway, (byte)_rep.intervaloConexao),
                GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_BUFFER_CFG_REP_CLIENT);
            AdicionarMensagem(new MsgTCPAplicacaoConfigRepClientRepPlusDNS(_rep.nomeServidor ?? string.Empty, _rep.DNS ?? string.Empty,
                _rep.TipoConexaoDNS), GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_BUFFER_CFG_REP_CLIENT_DNS);
            if (!string.IsNullOrEmpty(_rep.NomeRep))
            {
                AdicionarMensagem(new MsgTCPAplicacaoConfigRepPlusNomeRep(_rep.NomeRep), GrupoCMDConstRepPlus.GRP_CONFIGURACAO,
                    CMDConstRepPlus.CMD_BUFFER_CFG_REP_NOME_REP);
            }
        }
    }
}

using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads single records by NSR from a REP Plus, as GerenciadorColetaSdk does: the last NSR is
    /// 15/7 (reply 15/107) and the memory is read with its byte address through 16/0 (reply
    /// 16/100), or 16/3 (reply 16/103) on a V5.
    /// </summary>
    public class GerenciadorColetaRepPlusSdk : GerenciadorColetaSdk
    {
        public static new GerenciadorColetaRepPlusSdk getInstance(RepBase rep)
        {
            return new GerenciadorColetaRepPlusSdk(rep);
        }

        public GerenciadorColetaRepPlusSdk(RepBase rep) : base(rep)
        {
        }

        public bool EquipamentoV5 { get; set; }

        protected override byte Produto
        {
            get { return (byte)EnumProdutos_EnvelopeTCP.RepPlus; }
        }

        protected override MsgTcpAplicacaoBase CriarMsgSerial()
        {
            return new MsgTcpAplicacaoSolicitaConfigInfoRepPlus();
        }

        protected override MsgTcpAplicacaoBase CriarMsgUltimoNsr()
        {
            return new MsgTCPAplicacaoSolicUltimoNSRRepPlus();
        }

        protected override MsgTcpAplicacaoBase CriarMsgBloco(RepAFD posicao)
        {
            if (EquipamentoV5)
            {
                return new MsgTCPAplicacaoSolicDadosAFDV5(posicao.GetPosicaoParaPesquisaRepPlus());
            }
            return new MsgTCPAplicacaoSolicDadosAFDPequenoRepPlus(posicao.GetPosicaoParaPesquisaRepPlus());
        }

        protected override bool RespostaUltimoNsr(Envelope envelope)
        {
            return envelope.Grp == GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS && envelope.Cmd == CMDConstRepPlus.CMD_RESP_SOLICITA_ULTIMO_NSR;
        }

        protected override bool RespostaBloco(Envelope envelope)
        {
            return envelope.Grp == GrupoCMDConstRepPlus.GRP_CMDS_DUMP
                && envelope.Cmd == (EquipamentoV5 ? CMDConstRepPlus.CMD_RESP_SOLICITA_DUMPV5 : CMDConstRepPlus.CMD_RESP_SOLICITA_DUMP);
        }

        /// <summary>
        /// An NSR past the last record is not found on a REP Plus (read so by InnerRepPlusSDK and
        /// its callers), the end of the file on a V5.
        /// </summary>
        protected override REPAFD.ResultadoBuscaRegistroNsr AlemDoUltimo
        {
            get { return EquipamentoV5 ? REPAFD.ResultadoBuscaRegistroNsr.FIM_ARQUIVO : REPAFD.ResultadoBuscaRegistroNsr.NSR_NAO_ENCONTRADO; }
        }
    }
}

/*
 * Builds the card-format messages for a REP Plus send task in a fixed order: the bar-code and
 * proximity formats, then the TLM CFG buffer decoded from hex text, then the three special
 * bar-code tables. The two getInstance overloads decide what is sent. The one taking barras20
 * sends the formats and the tables. The one taking somenteTlm never sends the tables, and with the
 * flag set it also drops the formats. The CFG buffer is sent in every case whenever its text is
 * present.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the bar-code and proximity card formats to a REP Plus, then the CFG buffer of the TLM
    /// file when one was given and the three special bar-code tables when given. With somenteTlm
    /// only the CFG buffer is sent.
    /// </summary>
    public class GerenciadorConfigFormatoCartaoREPRepPlus : TarefaEnvioRepPlus
    {
        private FormatoCartao _formatoBarras;
        private FormatoCartao _formatoProx;
        private ArquivoCFGEntity _arquivoCFG;
        private ConfiguracaoBarras20 _barras20;
        private bool _somenteTlm;

        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase rep, FormatoCartao formatoBarras,
            FormatoCartao formatoProx, ArquivoCFGEntity arquivoCFG, ConfiguracaoBarras20 barras20)
        {
            GerenciadorConfigFormatoCartaoREPRepPlus gerenciador = new GerenciadorConfigFormatoCartaoREPRepPlus(rep, formatoBarras, formatoProx, arquivoCFG);
            gerenciador._barras20 = barras20;
            return gerenciador;
        }

        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase rep, FormatoCartao formatoBarras,
            FormatoCartao formatoProx, ArquivoCFGEntity arquivoCFG, bool somenteTlm)
        {
            GerenciadorConfigFormatoCartaoREPRepPlus gerenciador = new GerenciadorConfigFormatoCartaoREPRepPlus(rep, formatoBarras, formatoProx, arquivoCFG);
            gerenciador._somenteTlm = somenteTlm;
            return gerenciador;
        }

        public GerenciadorConfigFormatoCartaoREPRepPlus(RepBase rep, FormatoCartao formatoBarras, FormatoCartao formatoProx,
            ArquivoCFGEntity arquivoCFG) : base(rep)
        {
            _formatoBarras = formatoBarras;
            _formatoProx = formatoProx;
            _arquivoCFG = arquivoCFG;
        }

        protected override void CarregarMensagens()
        {
            // Both formats must be non-null here. The message takes the bar-code format, the
            // proximity format, the bar-code fixed digits and both format IDs.
            if (!_somenteTlm)
            {
                AdicionarMensagem(new MsgTCPAplicacaoConfigFormatoCartaoREPRepPlus(_formatoBarras.formatoCartao, _formatoProx.formatoCartao,
                    _formatoBarras.numDigitosFixos, _formatoBarras.formatoCartaoID, _formatoProx.formatoCartaoID),
                    GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_CONFIG_GERAL_FORMATO_CARTAO);
            }
            if (_arquivoCFG != null && !string.IsNullOrEmpty(_arquivoCFG.CFG))
            {
                string hex = _arquivoCFG.CFG;
                // Each pair of hex characters becomes one byte, so "0A1F" gives 0x0A and 0x1F. An
                // odd trailing character is dropped by the integer division, and a pair that is
                // not hex makes Convert.ToByte throw.
                byte[] dados = new byte[hex.Length / 2];
                for (int i = 0; i < dados.Length; i++)
                {
                    dados[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                }
                AdicionarMensagem(new MsgTcpAplicacaoBufferCFGTlmRepPlus(dados), GrupoCMDConstRepPlus.GRP_CONFIGURACAO,
                    CMDConstRepPlus.CMD_BUFFER_CFG_TLM);
            }
            if (_barras20 != null && !_somenteTlm)
            {
                MsgTCPFormatoBarras20 msg = new MsgTCPFormatoBarras20();
                // Each of the three tables gets its digit count, its 16 digit positions, and its
                // card type mapped to the clock's code by tipoPadraoRep.
                msg.IgnorarFormato = (byte)(_barras20.ignorarFormatoPrincipal ? 1 : 0);
                msg.QtdDigitosTabela1 = (byte)_barras20.tab1QtdDigitos;
                msg.digitosTabela1 = Digitos(_barras20.tab1DigitosLidos);
                msg.TipoCartaoTabela1 = (byte)_barras20.tipoPadraoRep(_barras20.tab1TipoCartao);
                msg.QtdDigitosTabela2 = (byte)_barras20.tab2QtdDigitos;
                msg.digitosTabela2 = Digitos(_barras20.tab2DigitosLidos);
                msg.TipoCartaoTabela2 = (byte)_barras20.tipoPadraoRep(_barras20.tab2TipoCartao);
                msg.QtdDigitosTabela3 = (byte)_barras20.tab3QtdDigitos;
                msg.digitosTabela3 = Digitos(_barras20.tab3DigitosLidos);
                msg.TipoCartaoTabela3 = (byte)_barras20.tipoPadraoRep(_barras20.tab3TipoCartao);
                // The table message is sent under the reply command less 100. This is the same
                // offset that separates each request from its reply elsewhere here, as with 15/7
                // and 15/107.
                AdicionarMensagem(msg, GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_RESP_ENVIO_CONFIG_BARRAS20_REPPLUS - 100);
            }
        }

        /// <summary>
        /// "01 02 ... 16": the 16 digit positions of a table, one byte each.
        /// </summary>
        private static byte[] Digitos(string texto)
        {
            byte[] digitos = new byte[16];
            // Parts are split on spaces, with empty entries dropped, and read as decimal: "01 02
            // 03" gives 1, 2, 3 and thirteen zeros. Parts beyond 16 are ignored, and null text
            // yields all zeros. A part that is not a number from 0 to 255 makes Convert.ToByte
            // throw.
            string[] partes = (texto ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < partes.Length && i < digitos.Length; i++)
            {
                digitos[i] = Convert.ToByte(partes[i]);
            }
            return digitos;
        }
    }
}

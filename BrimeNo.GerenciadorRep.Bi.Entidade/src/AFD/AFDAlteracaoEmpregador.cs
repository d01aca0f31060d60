/*
 * Parses one fixed-width employer-change line into fields and writes it back in another
 * fixed-width layout, using nsr, tipo, gmt, cpfResponsavel and helpers inherited from AFDAbstract.
 * formarObjeto must run before formarAFD671, which reads the fields it fills.
 */
using System;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDAlteracaoEmpregador : AFDAbstract
    {
        public DateTime dataHoraGravacao { get; set; }
        public string tipoIdentificacao { get; set; }
        public string identificacao { get; set; }
        public string CEI { get; set; }
        public string razaoSocial { get; set; }
        public string localPrestacaoServico { get; set; }

        public override void formarObjeto(string linha)
        {
            // Offsets are zero-based: date and time take 12 characters at 10, and the last field
            // ends at 299, so a shorter line makes Substring throw.
            dataHoraGravacao = extrairDataHora(linha.Substring(10, 12));
            tipoIdentificacao = linha.Substring(22, 1);
            identificacao = linha.Substring(23, 14);
            CEI = linha.Substring(37, 12);
            razaoSocial = linha.Substring(49, 150);
            localPrestacaoServico = linha.Substring(199, 100);
        }

        public override string formarAFD671()
        {
            StringBuilder sbRetorno = new StringBuilder();
            sbRetorno.Append(nsr);
            sbRetorno.Append(tipo.ToString());
            sbRetorno.Append(dataHoraGravacao.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            sbRetorno.Append(cpfResponsavel);
            sbRetorno.Append("   ");
            sbRetorno.Append(tipoIdentificacao);
            // Type "1" keeps the 14-character identifier as read. Any other type pads
            // RetiraZeroEsquerda's result to 11 with zeros, then to 14 with spaces, so a result of
            // 1234567890 becomes 01234567890 plus three spaces.
            sbRetorno.Append(tipoIdentificacao == "1" ? identificacao : RetiraZeroEsquerda(identificacao).PadLeft(11, '0').PadRight(14,' '));
            sbRetorno.Append(RetiraZeroEsquerda(CEI).PadRight(14, ' '));
            sbRetorno.Append(razaoSocial);
            sbRetorno.Append(localPrestacaoServico);
            // CRC16 covers all the text appended so far, so this append must stay last.
            sbRetorno.Append(CRC16(sbRetorno.ToString()));
            return sbRetorno.ToString();
        }

    }
}

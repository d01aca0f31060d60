/*
 * Reads five 9-character counts from a trailer line and writes a trailer of the fixed 999999999,
 * six zero-padded 9-digit counts and a final 9, with no CRC.
 */
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDRodape : AFDAbstract
    {
        public string numero { get; set; }
        public string quantidadeTipo2 { get; set; }
        public string quandidadeTipo3 { get; set; }
        public string quandidadeTipo4 { get; set; }
        public string quandidadeTipo5 { get; set; }
        public string quandidadeTipo6 { get; set; }
        public string quandidadeTipo7 { get; set; }

        public override void formarObjeto(string linha)
        {
            numero = linha.Substring(0, 9);
            quantidadeTipo2 = linha.Substring(9, 9);
            quandidadeTipo3 = linha.Substring(18, 9);
            quandidadeTipo4 = linha.Substring(27, 9);
            quandidadeTipo5 = linha.Substring(36, 9);
        }

        public override string formarAFD671()
        {
            StringBuilder sbRetorno = new StringBuilder();
            sbRetorno.Append("999999999");
            // Each count is left-padded with zeros to nine digits, so "12" becomes 000000012. A
            // longer value is not cut.
            sbRetorno.Append(quantidadeTipo2.PadLeft(9, '0'));
            sbRetorno.Append(quandidadeTipo3.PadLeft(9, '0'));
            sbRetorno.Append(quandidadeTipo4.PadLeft(9, '0'));
            sbRetorno.Append(quandidadeTipo5.PadLeft(9, '0'));
            // formarObjeto does not fill quandidadeTipo6 or quandidadeTipo7, so both must be set
            // before this call or PadLeft throws on null.
            sbRetorno.Append(quandidadeTipo6.PadLeft(9, '0'));
            sbRetorno.Append(quandidadeTipo7.PadLeft(9, '0'));
            sbRetorno.Append("9");
            return sbRetorno.ToString();
        }

    }
}

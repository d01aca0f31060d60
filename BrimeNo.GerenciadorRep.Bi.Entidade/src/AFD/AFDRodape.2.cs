/*
 * Reads and writes the AFD trailer record, which holds one 9-digit count per record type.
 * formarObjeto fills only numero and the counts for types 2 to 5 from a parsed line.
 * quandidadeTipo6 and quandidadeTipo7 must be set by other means before formarAFD671 is called,
 * because it pads every count.
 */
using System.Linq;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD {
    public class AFDRodape : AFDAbstract {

        public string numero { get; set; }
        public string quantidadeTipo2 { get; set; }
        public string quandidadeTipo3 { get; set; }
        public string quandidadeTipo4 { get; set; }
        public string quandidadeTipo5 { get; set; }
        public string quandidadeTipo6 { get; set; }
        public string quandidadeTipo7 { get; set; }
             
        public override void formarObjeto(string linha) {
                // Five 9-character fields are read back to back at offsets 0, 9, 18, 27 and 36, so
                // the line needs at least 45 characters.
                numero = linha.Substring(0, 9);
                quantidadeTipo2 = linha.Substring(9, 9);
                quandidadeTipo3 = linha.Substring(18, 9);
                quandidadeTipo4 = linha.Substring(27, 9);
                quandidadeTipo5 = linha.Substring(36, 9);
        }
        public override string formarAFD671() {
            StringBuilder linha = new StringBuilder();
            // The line always starts with nine 9s, whatever numero holds.
            linha.Append("999999999");
            // Each count is left-padded with zeros to 9 digits; for example "12" becomes
            // "000000012".
            linha.Append(quantidadeTipo2.PadLeft(9, '0'));
            linha.Append(quandidadeTipo3.PadLeft(9, '0'));
            linha.Append(quandidadeTipo4.PadLeft(9, '0'));
            linha.Append(quandidadeTipo5.PadLeft(9, '0'));
            linha.Append(quandidadeTipo6.PadLeft(9, '0'));
            linha.Append(quandidadeTipo7.PadLeft(9, '0'));
            // A single 9 closes the trailer after the six counts.
            linha.Append("9");
            return linha.ToString();
        }
    }
}

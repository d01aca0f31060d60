/*
 * Reads a fixed-width header line into typed fields and rebuilds a header line from them, with a
 * CRC16 checksum at the end. formarObjeto fills the properties from fixed character positions.
 * formarAFD671 then reads those properties back, together with base-class helpers and the gmt
 * value. The properties are the only state the two methods share, so they must be set, by
 * formarObjeto or by the caller, before formarAFD671 runs.
 */
using System;
using System.Linq;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDCabecalho : AFDAbstract
    {
        public string tipoIdentificador { get; set; }
        public string identificador { get; set; }
        public string cei { get; set; }
        public string razaoSocial { get; set; }
        public string convencaoColetiva { get; set; }
        public string NumeroRep { get; set; }
        public DateTime dataInicial { get; set; }
        public DateTime dataFinal { get; set; }
        public DateTime dataHoraGeracaoArquivo { get; set; }

        public override void formarObjeto(string linha)
        {
            // Offsets are zero-based and the fields run from index 10 through 231, so linha needs
            // at least 232 characters or Substring throws ArgumentOutOfRangeException.
            tipoIdentificador = linha.Substring(10, 1);
            identificador = linha.Substring(11, 14);
            cei = linha.Substring(25, 12);
            razaoSocial = linha.Substring(37, 150);
            NumeroRep = linha.Substring(187, 17);
            dataInicial = extrairSomenteData(linha.Substring(204, 8));
            dataFinal = extrairSomenteData(linha.Substring(212, 8));
            dataHoraGeracaoArquivo = extrairDataHora(linha.Substring(220, 12));
        }

        public override string formarAFD671()
        {
            StringBuilder strC = new StringBuilder();
            ////formação do Cabeçalho 
            strC.Append("000000000");
            strC.Append("1");
            strC.Append(tipoIdentificador);
            // PadLeft and PadRight only add characters and never truncate, so a longer value
            // widens the line instead of being cut to 14.
            strC.Append(tipoIdentificador == "1" ? identificador : RetiraZeroEsquerda(identificador).PadLeft(11, '0').PadRight(14, ' '));
            strC.Append(RetiraZeroEsquerda(cei).PadRight(14, ' '));
            strC.Append(razaoSocial.PadRight(150, ' '));
            strC.Append(RetiraZeroEsquerda(convencaoColetiva).PadRight(17, ' '));
            strC.Append(dataInicial.ToString("yyyy-MM-dd"));
            strC.Append((dataFinal.ToString("yyyy-MM-dd")));
            // The generation time is taken from the clock with seconds forced to 00, not from the
            // parsed dataHoraGeracaoArquivo.
            strC.Append(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            strC.Append("003");
            strC.Append("1");
            strC.Append("72041049000101");
            strC.Append(" ".PadRight(30, ' '));
            // The checksum covers everything appended before it, so any field appended after this
            // line would fall outside it.
            strC.Append(CRC16(strC.ToString()));

            return strC.ToString();
        }


    }
}

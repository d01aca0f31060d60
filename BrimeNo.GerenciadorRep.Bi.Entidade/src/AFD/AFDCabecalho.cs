/*
 * Parses one fixed-width AFD header line into typed fields, and rebuilds a header line that ends
 * with a CRC16 over all the text before it. formarObjeto and formarAFD671 share only the
 * properties, and use helpers of AFDAbstract for zero stripping, dates, the gmt suffix and the
 * checksum.
 */
using System;
using System.Text;

using System.Data.SqlClient;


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

        /// <summary>
        /// Every field is cut at a fixed offset, so the line must be at least 232 characters long
        /// or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public override void formarObjeto(string linha)
        {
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
            StringBuilder sb = new StringBuilder();
            
            sb.Append("000000000");
            sb.Append("1");

            sb.Append(tipoIdentificador);
            //confere se tipo não for CNPJ retira zeros da esquerda e preenche até 11 posições.	
            sb.Append(tipoIdentificador == "1" ? identificador : RetiraZeroEsquerda(identificador).PadLeft(11, '0').PadRight(14, ' '));
            sb.Append(RetiraZeroEsquerda(cei).PadRight(14,' '));//preenchido com espaço a direita para casos de não informado.
            sb.Append(razaoSocial.PadRight(150, ' '));
            sb.Append(RetiraZeroEsquerda(convencaoColetiva).PadRight(17, ' '));//preenchido com espaço a direita para casos de não informado.
            sb.Append(dataInicial.ToString("yyyy-MM-dd"));
            sb.Append(dataFinal.ToString("yyyy-MM-dd"));
            // The generation time comes from the clock with seconds forced to 00, not from
            // dataHoraGeracaoArquivo.
            sb.Append(System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            sb.Append("003");
            sb.Append("1");
            sb.Append("72041049000101");
            sb.Append(" ".PadRight(30, ' '));
            // The checksum covers only what was appended before it, so any field added after this
            // call is outside it.
            sb.Append(CRC16(sb.ToString()));
                        
            return sb.ToString();
        }
    }
}

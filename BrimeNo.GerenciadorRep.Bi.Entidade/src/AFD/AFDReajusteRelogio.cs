/*
 * Reads two 12-character date-times from fixed positions of a line. It writes them back as a
 * record made of the sequence number, the type, both times with seconds set to 00 plus the offset,
 * and the zero-padded CPF, followed by a CRC16.
 */
using System;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDReajusteRelogio : AFDAbstract
    {
        public DateTime dataAnterior { get; set; }
        public DateTime dataAtual { get; set; }

        public override void formarObjeto(string linha)
        {
            dataAnterior = extrairDataHora(linha.Substring(10, 12));
            dataAtual = extrairDataHora(linha.Substring(22, 12));
        }

        public override string formarAFD671()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(nsr);
            sb.Append(tipo.ToString());
            sb.Append(dataAnterior.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            sb.Append(dataAtual.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            sb.Append(cpfResponsavel.PadLeft(11, '0'));
            // The CRC16 covers every field appended before it, so it must stay the last Append.
            sb.Append(CRC16(sb.ToString()));
            return sb.ToString();
        }

    }

}

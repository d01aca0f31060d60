/*
 * Parses a clock-adjustment record from a fixed-width line into two date-times, and writes it back
 * as a 671 line made of the NSR, type, both times, responsible CPF and a closing CRC16.
 */
using System;
using System.Linq;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD {
    public class AFDReajusteRelogio : AFDAbstract {

        public DateTime dataAnterior { get; set; }
        public DateTime dataAtual { get; set; }

        public override void formarObjeto(string linha) {
            // Characters 10–21 hold the time before the adjustment and 22–33 the time after it, 12
            // characters each.
            dataAnterior = extrairDataHora(linha.Substring(10, 12));
            dataAtual = extrairDataHora(linha.Substring(22, 12));
        }

        public override string formarAFD671() {
            StringBuilder linha = new StringBuilder();
            linha.Append(nsr);
            linha.Append(tipo.ToString());
            // Seconds are always written as 00, and the gmt offset is appended right after each
            // time.
            linha.Append(dataAnterior.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            linha.Append(dataAtual.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            linha.Append(cpfResponsavel.PadLeft(11, '0'));
            // The CRC16 covers every character appended before it, so it must stay the last field.
            linha.Append(CRC16(linha.ToString()));
            return linha.ToString();
        }
    }
}

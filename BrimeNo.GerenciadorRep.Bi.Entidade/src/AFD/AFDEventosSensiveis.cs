/*
 * Reads one fixed-width text line into a recording timestamp and a two-character event code, then
 * rebuilds a record string from the inherited nsr and tipo, that timestamp with seconds forced to
 * 00 plus gmt, and the code.
 */
using System;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDEventosSensiveis : AFDAbstract
    {
        public DateTime dataHoraGravacao
        {
            get;
            set;
        }
        public string tipoEvento
        {
            get;
            set;
        }
        public override void formarObjeto(string linha)
        {
            // Characters 10 to 21 hold the timestamp and 22 to 23 the code, so a line shorter than
            // 24 characters throws.
            this.dataHoraGravacao = this.extrairDataHora(linha.Substring(10, 12));
            this.tipoEvento = linha.Substring(22, 2);
        }
        public override string formarAFD671()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.nsr);
            sb.Append(this.tipo.ToString());
            sb.Append(this.dataHoraGravacao.ToString("yyyy-MM-ddTHH:mm:00") + this.gmt);
            sb.Append(this.tipoEvento);
            return sb.ToString();
        }
    }
}

/*
 * Groups one record's fields: byte-array Nsr and PIS, plus date and time as single bytes.
 */
namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public struct BilheteRep
    {
        public byte[] Nsr;
        public byte Dia;
        public byte Mes;
        public byte Ano;
        public byte Hora;
        public byte Minuto;
        public byte[] PIS;
    }
}

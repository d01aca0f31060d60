// Stand-in for the REP time clock (device side of the link): the REP Plus frame. Written from
// what the PC side (Framework.Comunicacao Envelope, ClienteAssincrono) sends and accepts, not from the device.
using System;
using System.Security.Cryptography;

namespace Stubs.RelogioRep
{
    /// <summary>
    /// REP Plus frame: marker 37 59 90 E9, scrambling with 24826/43283, and a 20-byte HMAC-SHA1 of
    /// header and body as trailer, keyed with the AES key and IV (16 bytes each), zero while the
    /// link is not encrypted.
    /// </summary>
    public class EnquadramentoRepPlus : Enquadramento
    {
        public static readonly EnquadramentoRepPlus RepPlus = new EnquadramentoRepPlus();

        public EnquadramentoRepPlus() : base(new byte[] { 0x37, 0x59, 0x90, 0xE9 }, 24826, 43283)
        {
            ChaveAES = new byte[16];
            IV = new byte[16];
        }

        public byte[] ChaveAES { get; set; }
        public byte[] IV { get; set; }

        public override int TamanhoTrailer
        {
            get { return 20; }
        }

        public override byte[] Trailer(byte[] quadro, int n)
        {
            byte[] chave = new byte[32];
            Array.Copy(ChaveAES, chave, 16);
            Array.Copy(IV, 0, chave, 16, 16);
            using (HMACSHA1 hmac = new HMACSHA1(chave))
            {
                return hmac.ComputeHash(quadro, 0, n);
            }
        }
    }
}

// Stand-in for the REP time clock (device side of the link): framing of one product. This is not
// the device's firmware; it is written from what the PC side (Framework.Comunicacao ClienteAssincrono, Envelope,
// ServicoEnvelope) sends and accepts.
using System;

namespace Stubs.RelogioRep
{
    /// <summary>
    /// One product's frame: 4-byte start marker, 13-byte header (marker, terminal, NSU sw, NSU tx,
    /// NSU rx, scrambling seed, body length), the scrambled body, then a trailer. The REP trailer is
    /// the 16-bit sum of header and body; a product with another trailer overrides Trailer and
    /// TamanhoTrailer.
    /// </summary>
    public class Enquadramento
    {
        public static readonly Enquadramento Rep = new Enquadramento(new byte[] { 0x90, 0xA9, 0xC4, 0xE1 }, 29972, 63703);

        public Enquadramento(byte[] marcador, int gerador, int primo)
        {
            Marcador = marcador;
            Gerador = gerador;
            Primo = primo;
        }

        public byte[] Marcador { get; private set; }
        public int Gerador { get; private set; }
        public int Primo { get; private set; }

        public virtual int TamanhoTrailer
        {
            get { return 2; }
        }

        /// <summary>
        /// Trailer over the first n bytes of the frame (header and body).
        /// </summary>
        public virtual byte[] Trailer(byte[] quadro, int n)
        {
            int soma = 0;
            for (int i = 0; i < n; i++)
            {
                soma += quadro[i];
            }
            return new byte[] { (byte)((soma >> 8) & 0xFF), (byte)(soma & 0xFF) };
        }

        /// <summary>
        /// XOR of each byte with both bytes of the seed, the seed moving to seed*G mod P after each
        /// byte; the same call scrambles and unscrambles. Seed 0 leaves the body as it is.
        /// </summary>
        public byte[] Embaralhar(byte[] corpo, int semente)
        {
            byte[] saida = new byte[corpo.Length];
            for (int i = 0; i < corpo.Length; i++)
            {
                saida[i] = (byte)(corpo[i] ^ (semente >> 8) ^ (semente & 0xFF));
                semente = (int)((long)semente * Gerador % Primo);
            }
            return saida;
        }

        public byte[] MontarQuadro(byte[] terminal, byte nsuTx, byte nsuRx, byte[] corpo)
        {
            byte[] quadro = new byte[13 + corpo.Length + TamanhoTrailer];
            Array.Copy(Marcador, quadro, 4);
            quadro[4] = terminal[0];
            quadro[5] = terminal[1];
            quadro[7] = nsuTx;
            quadro[8] = nsuRx;
            quadro[11] = (byte)(corpo.Length >> 8);
            quadro[12] = (byte)corpo.Length;
            Array.Copy(corpo, 0, quadro, 13, corpo.Length);
            byte[] trailer = Trailer(quadro, 13 + corpo.Length);
            Array.Copy(trailer, 0, quadro, 13 + corpo.Length, trailer.Length);
            return quadro;
        }
    }
}

/*
 * Tracks a REP's memory position in posMem as text of four decimal bytes, most significant first,
 * alongside NSR counters. Each position method parses that text into an int, adjusts it and
 * formats it back the same way. The two AtualizaPosicao overloads write the result back to posMem,
 * while the two GetPosicao methods return it and leave posMem unchanged. ultimoNSR is written only
 * by AtualizaUltimoNSR, and no method touches envioNSR.
 */
using System;
using System.Linq;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepAFD
    {
        private int _RepAFDid;
        private int _repID;
        private string _nomeTabela;
        /// <summary>
        /// The default is position 0; for comparison, 512 is written "000 000 002 000".
        /// </summary>
        private string _posMem = "000 000 000 000";
        private int _ultimoNSR;
        private int _envioNSR;
        /// <summary>
        /// Both constants are used only by the three-argument AtualizaPosicao, which adds 512 to
        /// the position for each further step of 50 NSRs.
        /// </summary>
        private const int NumeroMinimoNSRs = 50;
        private const int TamanhoDeUmPacote = 512;

        public int RepAFDId
        {
            get { return _RepAFDid; }
            set { _RepAFDid = value; }
        }

        public int repID
        {
            get { return _repID; }
            set { _repID = value; }
        }

        public string nomeTabela
        {
            get { return _nomeTabela; }
            set { _nomeTabela = value; }
        }

        public string posMem
        {
            get { return _posMem; }
            set { _posMem = value; }
        }

        public int ultimoNSR
        {
            get
            {
                return _ultimoNSR;
            }
            set
            {
                _ultimoNSR = value;
            }
        }

        public int envioNSR
        {
            get
            {
                return _envioNSR;
            }
            set
            {
                _envioNSR = value;
            }
        }

        /// <summary>
        /// Starts from posMem plus posicaoUltimoNSr - 1, clamped at 0, then jumps whole packets
        /// toward nsrSolicitado. Example from "000 000 000 000" with ultimoNsrDoBloco 10,
        /// nsrSolicitado 120, posicaoUltimoNSr 1: start 0; 60 &lt; 120 gives 512; 110 &lt; 120
        /// gives 1024; 160 stops, so posMem becomes "000 000 004 000".
        /// </summary>
        public void AtualizaPosicao(int ultimoNsrDoBloco, int nsrSolicitado, int posicaoUltimoNSr)
        {
            int tmpPosicao = int.MinValue;

            string[] splitPosMem = posMem.Split(' ');
            byte[] VetorBytePosicao = new byte[4];
            StringBuilder sbPosicao = new StringBuilder();

            // The text is most significant first, so it is reversed before BitConverter.ToInt32,
            // which on a little-endian machine reads the least significant byte first;
            // Convert.ToByte throws on any part outside 0–255.
            Array.Reverse(splitPosMem);

            for (int i = 0; i < splitPosMem.Length; i++)
            {
                VetorBytePosicao[i] = Convert.ToByte(splitPosMem[i]);
            }

            tmpPosicao = BitConverter.ToInt32(VetorBytePosicao, 0) + (posicaoUltimoNSr -1);
            tmpPosicao = tmpPosicao < 0 ? 0 : tmpPosicao;

            while (ultimoNsrDoBloco + NumeroMinimoNSRs < nsrSolicitado)
            {
                ultimoNsrDoBloco += NumeroMinimoNSRs;
                tmpPosicao += TamanhoDeUmPacote;
            }

            VetorBytePosicao = BitConverter.GetBytes(tmpPosicao);

            // Reversed back so the stored text keeps the most-significant-first order.
            Array.Reverse(VetorBytePosicao);

            for (int i = 0; i < VetorBytePosicao.Length; i++)
            {
                sbPosicao.Append(VetorBytePosicao[i].ToString().PadLeft(3, '0') + " ");
            }

            posMem = sbPosicao.ToString().Trim();
        }


        /// <summary>
        /// Adds tamanhoRegistro to the stored position with no clamp, e.g. 512 + 32 gives "000 000
        /// 002 032".
        /// </summary>
        public void AtualizaPosicao(int tamanhoRegistro)
        {
            int tmpPosicao = int.MinValue;

            string[] splitPosMem = posMem.Split(' ');
            byte[] VetorBytePosicao = new byte[4];
            StringBuilder sbPosicao = new StringBuilder();

            Array.Reverse(splitPosMem);

            for (int i = 0; i < splitPosMem.Length; i++)
            {
                VetorBytePosicao[i] = Convert.ToByte(splitPosMem[i]);
            }

            tmpPosicao = BitConverter.ToInt32(VetorBytePosicao, 0);

            tmpPosicao += tamanhoRegistro;

            VetorBytePosicao = BitConverter.GetBytes(tmpPosicao);

            Array.Reverse(VetorBytePosicao);

            for (int i = 0; i < VetorBytePosicao.Length; i++)
            {
                sbPosicao.Append(VetorBytePosicao[i].ToString().PadLeft(3, '0') + " ");
            }

            posMem = sbPosicao.ToString().Trim();
        }

        /// <summary>
        /// Returns half the position using integer division, e.g. 1025 becomes 512 ("000 000 002
        /// 000"); zero and negative values come back unchanged, and posMem is not modified.
        /// </summary>
        public string GetPosicaoParaPesquisa()
        {
            int tmpPosicao = int.MinValue;

            string[] splitPosMem = posMem.Split(' ');
            byte[] VetorBytePosicao = new byte[4];
            StringBuilder sbPosicao = new StringBuilder();

            Array.Reverse(splitPosMem);

            for (int i = 0; i < splitPosMem.Length; i++)
            {
                VetorBytePosicao[i] = Convert.ToByte(splitPosMem[i]);
            }

            tmpPosicao = BitConverter.ToInt32(VetorBytePosicao, 0);

            if (tmpPosicao > 0)
            {
                tmpPosicao /= 2;
            }

            VetorBytePosicao = BitConverter.GetBytes(tmpPosicao);

            Array.Reverse(VetorBytePosicao);

            for (int i = 0; i < VetorBytePosicao.Length; i++)
            {
                sbPosicao.Append(VetorBytePosicao[i].ToString().PadLeft(3, '0') + " ");
            }

            return sbPosicao.ToString().Trim();
        }

        /// <summary>
        /// Returns the position without halving; the round trip still normalises the text, e.g. "0
        /// 0 2 0" comes back as "000 000 002 000".
        /// </summary>
        public string GetPosicaoParaPesquisaRepPlus()
        {
            int tmpPosicao = int.MinValue;

            string[] splitPosMem = posMem.Split(' ');
            byte[] VetorBytePosicao = new byte[4];
            StringBuilder sbPosicao = new StringBuilder();

            Array.Reverse(splitPosMem);

            for (int i = 0; i < splitPosMem.Length; i++)
            {
                VetorBytePosicao[i] = Convert.ToByte(splitPosMem[i]);
            }

            tmpPosicao = BitConverter.ToInt32(VetorBytePosicao, 0);

            VetorBytePosicao = BitConverter.GetBytes(tmpPosicao);

            Array.Reverse(VetorBytePosicao);

            for (int i = 0; i < VetorBytePosicao.Length; i++)
            {
                sbPosicao.Append(VetorBytePosicao[i].ToString().PadLeft(3, '0') + " ");
            }

            return sbPosicao.ToString().Trim();
        }

        /// <summary>
        /// Only sets ultimoNSR; posMem and envioNSR are left as they are.
        /// </summary>
        public void AtualizaUltimoNSR(int ultimoNSRProcessado)
        {
            this.ultimoNSR = ultimoNSRProcessado;
        }

    }
}

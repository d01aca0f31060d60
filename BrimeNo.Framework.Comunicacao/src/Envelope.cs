/*
 * Builds the byte frame for a TCP exchange with a terminal. The frame holds four start bytes, the
 * terminal number, three NSU counters, a random two-byte sequence and the payload length, followed
 * by the payload bytes enumerated from MsgAplicacao. Callers construct an Envelope, assign
 * MsgAplicacao, then call GetArrayBytes and GetArrayBytesComCheckSum with the same repPlus flag.
 * Without Rep+ the second call writes a 16-bit additive checksum into two bytes reserved after the
 * payload. With Rep+ it appends a 20-byte HMAC-SHA1 keyed with ChaveAES followed by IV.
 */
using System;
using System.Text;

namespace BrimeNo.Framework.Comunicacao
{
    [Serializable]
    public class Envelope
    {
        /// <summary>
        /// Together with _IV this forms the HMAC key in GerarHMAC; both start as 16-byte arrays,
        /// and the properties replace them without any length check.
        /// </summary>
        private byte[] _chaveAES = new byte[16]; 
        private byte[] _IV = new byte[16];

        /// <summary>
        /// Frame start bytes, set by the constructors; the product-based constructor leaves all
        /// four at 0 for a product code it does not match.
        /// </summary>
        public byte StartEnvelope1;
        public byte StartEnvelope2;
        public byte StartEnvelope3;
        public byte StartEnvelope4;

        public byte NsuSw;
        public byte NsuTerminal;
        public byte NsuRx;

        /// <summary>
        /// Two bytes from a UInt16, reversed after BitConverter so that on a little-endian machine
        /// the high byte comes first: 0x0102 gives {0x01, 0x02}.
        /// </summary>
        public byte[] Term;

        /// <summary>
        /// Filled with random bytes on every GetArrayBytes call, so the constructor value never
        /// reaches the frame; it must already be an array of at least two bytes, which the
        /// parameterless constructor does not provide.
        /// </summary>
        public byte[] SeqCripto;

        public byte Grp;
        public byte Cmd;

        public byte[] MsgAplicacaoEmBytes;

        public MsgTcpAplicacaoBase MsgAplicacao;

        /// <summary>
        /// Both are overwritten as side effects: Chk by the checksum branch of
        /// GetArrayBytesComCheckSum, TamanhoMsg by GetArrayBytes.
        /// </summary>
        public byte[] Chk;
        public byte[] TamanhoMsg;

        public EnumEstadoEnvelope ResultadoEstadoEnvelope;

        private byte _produto;

        public byte[] ChaveAES
        {
            get { return _chaveAES; }
            set { _chaveAES = value; }
        }

        public byte[] IV
        {
            get { return _IV; }
            set { _IV = value; }
        }


        public Envelope()
        {

        }

        public Envelope(byte nsuSw, byte nsuTerminal, byte nsuRx, UInt16 numTerminal, UInt16 seqCripto)
        {            
            this.NsuSw = nsuSw;
            this.NsuTerminal = nsuTerminal;
            this.NsuRx = nsuRx;
            Term = System.BitConverter.GetBytes(numTerminal);
            System.Array.Reverse(Term);
            SeqCripto = System.BitConverter.GetBytes(seqCripto);
            System.Array.Reverse(SeqCripto);

            StartEnvelope1 = 0x90;
            StartEnvelope2 = 0xA9;
            StartEnvelope3 = 0xC4;
            StartEnvelope4 = 0xE1;            
       
        }

        public Envelope(byte nsuSw, byte nsuTerminal, byte nsuRx, UInt16 numTerminal, UInt16 seqCripto, byte produto)
        {
            this.NsuSw = nsuSw;
            this.NsuTerminal = nsuTerminal;
            this.NsuRx = nsuRx;
            Term = System.BitConverter.GetBytes(numTerminal);
            System.Array.Reverse(Term);
            SeqCripto = System.BitConverter.GetBytes(seqCripto);
            System.Array.Reverse(SeqCripto);

            this._produto = produto;

            // Only the two known product codes set start bytes; the default case leaves them zero.
            switch( produto )
            {            
                case (byte)EnumProdutos_EnvelopeTCP.RepNaoPlus:
                    StartEnvelope1 = 0x90;
                    StartEnvelope2 = 0xA9;
                    StartEnvelope3 = 0xC4;
                    StartEnvelope4 = 0xE1;
                    break;

                case (byte)EnumProdutos_EnvelopeTCP.RepPlus:
                    StartEnvelope1 = 0x37;
                    StartEnvelope2 = 0x59;
                    StartEnvelope3 = 0x90;
                    StartEnvelope4 = 0xE9;
                    break;               
                default:
                    break;
            }

        }
        
        /// <summary>
        /// The header is 13 bytes; without Rep+ two more bytes are reserved after the payload for
        /// the checksum, so a 4-byte payload gives 19 bytes without Rep+ and 17 with it.
        /// </summary>
        public byte[] GetArrayBytes(bool repPlus)
        {
            int tam = 0;
            int count = 0;
            
            if(repPlus)
                tam = 13;            
            else
                tam = 15;

            tam += this.MsgAplicacao.TamanhoMsg;

            using (System.Security.Cryptography.RNGCryptoServiceProvider rand = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rand.GetBytes(this.SeqCripto);
            }

            byte[] dados = new byte[tam];

            dados[0] = this.StartEnvelope1;
            dados[1] = this.StartEnvelope2;
            dados[2] = this.StartEnvelope3;
            dados[3] = this.StartEnvelope4;

            dados[4] = this.Term[0];
            dados[5] = this.Term[1];

            dados[6] = this.NsuSw;
            dados[7] = this.NsuTerminal;
            dados[8] = this.NsuRx;

            dados[9] = this.SeqCripto[1];
            dados[10] = this.SeqCripto[0];

            this.TamanhoMsg = System.BitConverter.GetBytes(this.MsgAplicacao.TamanhoMsg);
            System.Array.Reverse(this.TamanhoMsg);

            dados[11] = this.TamanhoMsg[0];
            dados[12] = this.TamanhoMsg[1];

            try
            {
                // Each item the message yields must be a byte or the cast throws; yielding more
                // than TamanhoMsg items runs into the checksum slots without Rep+ or past the
                // array with it, and yielding fewer leaves zeros.
                foreach (Byte b in this.MsgAplicacao)
                {
                    dados[13 + count] = b;
                    count++;
                }
            }
            catch( Exception )
            {
                throw;
            }

            return dados;
        }

        /// <summary>
        /// Without Rep+ the checksum is written into the given array and that same array is
        /// returned; with Rep+ a new array 20 bytes longer is returned and the input is left
        /// unchanged. msgAppCripto is read only in the checksum branch.
        /// </summary>
        public byte[] GetArrayBytesComCheckSum(byte[] EnvelopeEmBytes, byte[] msgAppCripto, bool repPlus)
        {
            if (!repPlus)
            {
                int count = 0;
                UInt16 chk = 0;
                // The sum covers the 13 header bytes and then each byte of msgAppCripto, not the
                // payload bytes already in the frame; a null msgAppCripto gives a header-only sum.
                count += EnvelopeEmBytes[0];
                count += EnvelopeEmBytes[1];
                count += EnvelopeEmBytes[2];
                count += EnvelopeEmBytes[3];
                count += EnvelopeEmBytes[4];
                count += EnvelopeEmBytes[5];
                count += EnvelopeEmBytes[6];
                count += EnvelopeEmBytes[7];
                count += EnvelopeEmBytes[8];
                count += EnvelopeEmBytes[9];
                count += EnvelopeEmBytes[10];
                count += EnvelopeEmBytes[11];
                count += EnvelopeEmBytes[12];

                if (msgAppCripto != null)
                {

                    try
                    {
                        foreach (Byte b in msgAppCripto)
                        {
                            count += b;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                // Keeps the low 16 bits: a sum of 70000 becomes 4464 (0x1170), stored as 0x11 then
                // 0x70 after the reversal on a little-endian machine.
                chk = System.Convert.ToUInt16(count % 65536);
                this.Chk = System.BitConverter.GetBytes(chk);
                System.Array.Reverse(this.Chk);

                // 14 + (T - 1) and 15 + (T - 1) are the two bytes right after the payload, 13 + T
                // and 14 + T, which GetArrayBytes reserves only when repPlus is false.
                EnvelopeEmBytes[14 + (this.MsgAplicacao.TamanhoMsg - 1)] = this.Chk[0];
                EnvelopeEmBytes[15 + (this.MsgAplicacao.TamanhoMsg - 1)] = this.Chk[1];
            }
            else
            {
                //Gerar HMAC-SHA-1
                byte[] buff_hmac = this.GerarHMAC(EnvelopeEmBytes);

                //Concatenar Envelope e HMAC 
                byte[] buffer_em_hmac = new byte[EnvelopeEmBytes.Length + 20];
                Array.Copy(EnvelopeEmBytes, 0, buffer_em_hmac, 0, EnvelopeEmBytes.Length);
                Array.Copy(buff_hmac, 0, buffer_em_hmac, EnvelopeEmBytes.Length, buff_hmac.Length);

                EnvelopeEmBytes = buffer_em_hmac;

            }

            return EnvelopeEmBytes;
        }

        /// <summary>
        /// Método que gera um HMAC (SHA-1) para uma dada informação (array de bytes)
        /// </summary>
        /// <param name="buffer">Informação para gerar o HMAC</param>
        /// <returns>Array de bytes de 20 bytes (SHA-1)</returns>
        private byte[] GerarHMAC( byte[] buffer)
        {
            // The key is the first 16 bytes of _chaveAES followed by the first 16 bytes of _IV;
            // either array being shorter makes Array.Copy throw.
            byte[] huge_key = new byte[32];


            Array.Copy(_chaveAES, 0, huge_key, 0, 16);
            Array.Copy(_IV, 0, huge_key, 16, 16);


            // HMAC-SHA1 output is 20 bytes, which matches the 20 bytes the caller adds to the
            // frame length.
            System.Security.Cryptography.HMACSHA1 hmac1 = new System.Security.Cryptography.HMACSHA1(huge_key, true);

            return hmac1.ComputeHash(buffer);
        }

    }
}

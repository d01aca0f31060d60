using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Mensagem que sera transmitida ao PrintPoint que conterá o comando que define o sistema de criptografia e
    /// respectivas chaves que serao utilizadas para endereçar a mensagens de leitura da Credencial
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("25711EAA-56A6-4648-AA6B-B27E49EFC889")]
    class GenericCardEncryption : AbstractMessage
    {
        /// <summary>
        /// 1 type byte, 5 bytes for Vector1, 5 for the first CSN part, 2 for the rest of the CSN,
        /// and 2 check bytes.
        /// </summary>
        public const int PARTIAL_MESSAGE_SIZE = 15;

        private EGenericEncryptionType _encryptionType;

        private long _vector1;

        private long _vector2;

        private int _verify1;

        private int _verify2;

        public EGenericEncryptionType EncryptionType
        {
            get { return _encryptionType; }
            set { _encryptionType = value; }
        }

        public long Vector1
        {
            get { return _vector1; }
            set { _vector1 = value; }
        }

        public long Vector2
        {
            get { return _vector2; }
            set { _vector2 = value; }
        }

        public int Verify1
        {
            get { return _verify1; }
            set { _verify1 = value; }
        }

        public int Verify2
        {
            get { return _verify2; }
            set { _verify2 = value; }
        }

        public override byte[] GetData()
        {
            int i = 1;
            string dig = "99";
            // The "99" prefix plus 10 digits makes 12 digits. Only the last 5 BCD bytes (10
            // digits) are taken, so the prefix is dropped. Values over 10 digits lose their high
            // digits.
            string tmpVec1 = dig + this.Vector1.ToString().PadLeft(10, char.Parse("0"));

            // se o campo Vector2 for menor que 14 digitos insere 0 a esquerda
            string csnTemp = this.Vector2.ToString().PadLeft(14, char.Parse("0"));

            // transforma a CSN (agora como vector2) em 2 numeros long
            string sdtTemp = dig + csnTemp.ToString().Substring(0, 10).PadLeft(10, char.Parse("0"));

            // The last 4 of the 14 CSN digits, with "99" in front. Only 2 BCD bytes are written,
            // so just these 4 digits are kept. Example: CSN 12345678901234 sends 1234567890 and
            // then 1234.
            string tmpVec2 = dig + csnTemp.ToString().Substring(10).PadLeft(2, char.Parse("0"));

            // buffer com tamanho total = 15
            byte[] buffer = new byte[PARTIAL_MESSAGE_SIZE];

            // converte EncryptionType para byte
            buffer[0] = Util.Int64ToBCD((int)this.EncryptionType)[0];

            byte[] bufferCPF = new byte[5];

            // v2 - Posiciona representação de long em um vetor de 5 bytes BCD
            bufferCPF[0] = Util.Int64ToBCD(long.Parse(tmpVec1.ToString()))[4];
            bufferCPF[1] = Util.Int64ToBCD(long.Parse(tmpVec1.ToString()))[3];
            bufferCPF[2] = Util.Int64ToBCD(long.Parse(tmpVec1.ToString()))[2];
            bufferCPF[3] = Util.Int64ToBCD(long.Parse(tmpVec1.ToString()))[1];
            bufferCPF[4] = Util.Int64ToBCD(long.Parse(tmpVec1.ToString()))[0];


            for (int ix = 0; ix < bufferCPF.Length; ix++)
            {
                buffer[i++] = bufferCPF[ix];
            }

            // v2 - Posiciona representação de long em um vetor de 5 bytes BCD
            // e range com 5 bytes da matrix buff buffer
            bufferCPF = new byte[5];
            bufferCPF[0] = Util.Int64ToBCD(long.Parse(sdtTemp.ToString()))[4];
            bufferCPF[1] = Util.Int64ToBCD(long.Parse(sdtTemp.ToString()))[3];
            bufferCPF[2] = Util.Int64ToBCD(long.Parse(sdtTemp.ToString()))[2];
            bufferCPF[3] = Util.Int64ToBCD(long.Parse(sdtTemp.ToString()))[1];
            bufferCPF[4] = Util.Int64ToBCD(long.Parse(sdtTemp.ToString()))[0];

            for (int ix = 0; ix < bufferCPF.Length; ix++)
            {
                buffer[i++] = bufferCPF[ix];
            }

            // v2 - Posiciona representação de long em um vetor de 2 bytes BCD
            // e range com 2 bytes da matrix buff buffer
            bufferCPF = new byte[2];
            bufferCPF[0] = Util.Int64ToBCD(long.Parse(tmpVec2.ToString()))[1];
            bufferCPF[1] = Util.Int64ToBCD(long.Parse(tmpVec2.ToString()))[0];

            for (int ix = 0; ix < bufferCPF.Length; ix++)
            {
                buffer[i++] = bufferCPF[ix];
            }

            // Each check value takes one BCD byte, so only values 0–99 are sent in full.
            buffer[i++] = Util.Int64ToBCD(this.Verify1)[0];
            buffer[i++] = Util.Int64ToBCD(this.Verify2)[0];

            return buffer;
        }
    }
}

/*
 * Builds the message with group 10 and command 3 whose 12-byte payload is taken from a received
 * configuration block. setBufferCFGTlm decodes that block and fills _bufferCFGTlm. GetEnumerator
 * then yields the group, the command, those 12 bytes and any DummyBytes, which gives the 14 bytes
 * set in _tamanhoMsg.
 */
using System;
using System.Collections;
using System.Text;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoBufferCFGTlmRepPlus : MsgTcpAplicacaoBase
    {

        #region Const
        private const byte GRP = 10;
        private const byte CMD = 3;

        private byte[] _bufferCFGTlm = new byte[12];

        #endregion

        #region Construtores

        public MsgTcpAplicacaoBufferCFGTlmRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 14;
        }

        #endregion

        public MsgTcpAplicacaoBufferCFGTlmRepPlus(byte[] dadosCFG)
        {
            _grp = GRP;
            _cmd = CMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 14;
            setBufferCFGTlm(dadosCFG);
        }

        #region Propriedades
        public byte[] BufferCFGTlm
        {
            get { return _bufferCFGTlm; }
            set { _bufferCFGTlm = value; }
        }

        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        #endregion

        #region Métodos

        public bool setBufferCFGTlm(byte[] dadosCFG)
        {
            // dadosCFG must hold at least 109 bytes. Bytes 1 to 108 are XORed with 0x69, and index
            // 0 is never copied, so it stays zero.
            byte[] dados = new byte[109];
            StringBuilder x = new StringBuilder();
            for (int i = 1; i < 109; i++)
            {
                dados[i] = (byte)(dadosCFG[i] ^ 0x69);
            }
            // This collects dados[59..108] as 50 characters. Offset n in x corresponds to
            // dados[59+n].
            for (int i = 59; i < dados.Length; i++)
            {
                x.Append((char)dados[i]);
            }

            // The ten bytes are read from dados[84], dados[86] and so on up to dados[102], each
            // converted from an ASCII digit to its value. For example, '7' (55) becomes 7. A byte
            // below '0' gives a negative value, and Convert.ToByte then throws OverflowException.
            for (int i = 0; i < 10; i++)
            {
                _bufferCFGTlm[i] = (Convert.ToByte((dados[i * 2 + 84] - 48)));
            }

            // Offset 46 holds dados[105..106] and offset 44 holds dados[103..104], so the two hex
            // bytes are stored in reverse order of their position in the block.
            _bufferCFGTlm[10] = byte.Parse(x.ToString().Substring(46, 2), System.Globalization.NumberStyles.HexNumber);
            _bufferCFGTlm[11] = byte.Parse(x.ToString().Substring(44, 2), System.Globalization.NumberStyles.HexNumber);

            // The method only returns true. A malformed block surfaces as an exception.
            return true;
        }
        public override IEnumerator GetEnumerator()
        {
            #region Enumerator

            yield return _grp;

            yield return _cmd;

            foreach (byte b in _bufferCFGTlm)
            {
                yield return b;
            }

            foreach (byte b in dummyBytes)
            {
                yield return b;
            }

            #endregion
        }
        #endregion

    }
}

/*
 * Builds the request to delete a biometric user (group 6, command 21) as this byte sequence:
 * group, command, reader, an 8-byte user number, one zero byte, then DummyBytes.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRep : MsgTcpAplicacaoBase
    {
        #region Variaveis

        private const byte GRP = 6;
        private const byte CMD = 21;

        #endregion

        #region Membros

        private byte _leitor;
        private string _numUsuario;
        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        #endregion

        #region Construtor

        public MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRep()
        {
            _grp = GRP;
            _cmd = CMD;

            dummyBytes = new byte[0];

            // This evaluates to 13 with the empty array and is not recomputed when DummyBytes is
            // set later.
            _tamanhoMsg = (ushort)(3 + 1 + 9 + dummyBytes.Length);
        }

        #endregion

        #region Propriedades

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        #endregion

        #region Funcoes

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;

            for (int i = 0; i < 8; i++)
            {
                // Only the first 16 characters of NumUsuario are read, two hex digits per byte, so
                // "0000000000001234" yields 00 00 00 00 00 00 12 34. Fewer characters, null or
                // non-hex text throw while enumerating, after the earlier bytes were already
                // yielded.
                string bytesStr = _numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(bytesStr, NumberStyles.HexNumber);
            }

            yield return (byte)0;

            foreach (byte b in dummyBytes)
            {
                yield return b;
            }
        }

        #endregion
    }
}

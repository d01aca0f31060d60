/*
 * Builds a request with group 0x0C and command 0x15 that carries a reader number and a user
 * number. Set Leitor and NumUsuario before enumerating, because GetEnumerator reads them only
 * then. It writes the group, the command, the reader byte and eight bytes decoded from NumUsuario.
 * Pis and DummyBytes are stored but are not part of the output.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRepRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0C;
        private const byte CMD = 0x15;
        private byte _leitor;
        private byte[] _pis;
        private string _numUsuario;
        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRepRepPlus()
        {
            _grp = 0x0C;
            _cmd = 0x15;
            dummyBytes = new byte[0];
            _tamanhoMsg = 0x0D;
            Pis = new byte[6];
        }
        public byte[] Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }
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
        /// <summary>
        /// NumUsuario needs at least 16 hex characters, two per byte: "00000000000004D2" gives 00
        /// 00 00 00 00 00 04 D2. Shorter text throws when the missing pair is reached, and non-hex
        /// text throws FormatException.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            for (int i = 0; i < 8; i++)
            {
                string valor = _numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(valor, NumberStyles.HexNumber);
            }
            yield break;
        }
    }
}

/*
 * Builds the request with group 0x06 and command 0x14 that asks for one biometric user. It sends
 * the reader, NumUsuario as raw characters, a zero terminator and then DummyBytes. _tamanhoMsg of
 * 13 equals 2+1+9+1, so it fits a nine-character number.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaUsuarioBio : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x06;
        private const byte CMD = 0x14;

        private byte _leitor;
        private string _numUsuario;
        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaUsuarioBio()
        {
            _grp = 0x06;
            _cmd = 0x14;
            dummyBytes = new byte[0];
            _tamanhoMsg = 13;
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

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            yield return _leitor;

            // Unlike the inclusion request, the number is not hex-parsed: each char's low byte
            // goes out as is, so "123" yields 0x31 0x32 0x33.
            foreach (char temp in _numUsuario)
                yield return (byte)temp;

            yield return (byte)0;

            foreach (byte temp in dummyBytes)
                yield return temp;
        }
    }
}

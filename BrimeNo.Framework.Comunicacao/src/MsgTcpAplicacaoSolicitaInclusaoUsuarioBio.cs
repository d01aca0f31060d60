/*
 * Builds the request that adds a biometric user. GetEnumerator streams the header, the reader, the
 * user type, the user number as null-terminated single-byte characters, a 16-byte password and two
 * 400-byte templates, in that order. The default buffers are allocated at their wire sizes. Arrays
 * replaced through the setters are emitted at whatever length they have.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBio : MsgTcpAplicacaoBase
    {
        private const byte GRP = 6;
        private const byte CMD = 22;
        private byte _leitor;
        private byte _tipoUsuario;
        private string _numUsuario;
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[400];
        private byte[] _template2 = new byte[400];

        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBio()
            : base()
        {
            _grp = GRP;
            _cmd = CMD;
            // Fixed bytes total 821 (4 header and flag bytes, 1 terminator, 16, 400 and 400), so
            // 830 matches a NumUsuario of exactly 9 characters.
            _tamanhoMsg = 830;
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }
        public byte TipoUsuario
        {
            get { return _tipoUsuario; }
            set { _tipoUsuario = value; }
        }
        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        public byte[] SenhaUsuario
        {
            get { return _senhaUsuario; }
            set { _senhaUsuario = value; }
        }

        public byte[] Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }

        public byte[] Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;//1
            yield return _cmd;//2
            yield return _leitor;//3
            yield return _tipoUsuario;//4
            // Each char is cast to byte, which keeps only its low 8 bits, so the user number must
            // be plain single-byte text.
            foreach (char c in _numUsuario)
                yield return (byte)c;//5
            // The zero byte marks the end of the variable-length user number.
            yield return (byte)0;//6
            foreach (byte b in _senhaUsuario)
                yield return b;//17
            foreach (byte b in _template1)
                yield return b;//417
            foreach (byte b in _template2)
                yield return b;//817
        }
    }
}

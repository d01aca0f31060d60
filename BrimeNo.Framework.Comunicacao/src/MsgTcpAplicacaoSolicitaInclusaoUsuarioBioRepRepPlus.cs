/*
 * Builds the request with group 0x0C and command 0x16 that includes a biometric user. It carries
 * the reader, the user type, the user number packed as 8 hex bytes, a zero byte, a 16-byte
 * password, two 400-byte templates and a final zero byte. _tamanhoMsg of 830 equals
 * 2+1+1+8+1+16+400+400+1 with the default array sizes.
 */
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0C;
        private const byte CMD = 0x16;

        private byte _leitor;
        private byte _tipoUsuario;
        private string _numUsuario;
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[400];
        private byte[] _template2 = new byte[400];


        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepRepPlus()
        {
            _grp = 0x0C;
            _cmd = 0x16;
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

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            yield return _leitor;
            yield return _tipoUsuario;

            // Reads the first 16 characters of NumUsuario as hex pairs, so "0000000000001234"
            // gives 00 00 00 00 00 00 12 34. Fewer than 16 characters throws
            // ArgumentOutOfRangeException, non-hex throws FormatException, and any extra
            // characters are ignored.
            for (int i = 0; i < 8; i++)
            {
                string temp = _numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(temp, System.Globalization.NumberStyles.HexNumber);
            }

            yield return (byte)0;

            // Arrays are sent at their current length, so a replaced array of another size changes
            // the byte count away from 830.
            foreach (byte temp in _senhaUsuario)
                yield return temp;

            foreach (byte temp in _template1)
                yield return temp;

            foreach (byte temp in _template2)
                yield return temp;

            yield return (byte)0;
        }
    }
}

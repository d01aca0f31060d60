/*
 * Serializes the enrollment request by streaming every field in wire order from GetEnumerator:
 * group, command, reader, user type, the user number packed from hex text, two zero bytes, the
 * password and two templates. The length is a constant set in the constructor, so it only matches
 * the stream while the three arrays keep their default sizes.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Request to enroll a biometric user on the clock, group 6 command 22. The body is a fixed 830
    /// bytes: 3+1+1+9+16+400+400.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRep : MsgTcpAplicacaoBase
    {
        #region Variaveis

        private const byte GRP = 6;
        private const byte CMD = 22;

        #endregion

        #region Membros

        private byte _leitor;
        private byte _tipoUsuario;
        private string _numUsuario;
        /// <summary>
        /// The default sizes add up to the fixed body length. The setters accept arrays of any
        /// length and GetEnumerator writes them as they are, while _tamanhoMsg stays 830.
        /// </summary>
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[400];
        private byte[] _template2 = new byte[400];

        #endregion

        #region Construtor

        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRep()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 3 + 1 + 1 + 9 + 16 + 400 + 400;
        }

        #endregion

        #region Propriedades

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

        #endregion

        #region Funcoes

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            yield return _tipoUsuario;

            for (int i = 0; i < 8; i++)
            {
                // Reads the first 16 characters of NumUsuario as 8 hex pairs; for example,
                // "00000000000000AB" ends with 0x00, 0xAB. Shorter, null or non-hex input throws
                // partway through enumeration.
                string bytesStr = _numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(bytesStr, NumberStyles.HexNumber);
            }

            // Two zero bytes follow the user number, so the password starts at byte 14.
            yield return (byte)0;
            yield return (byte)0;

            // Each array is copied byte for byte. An array set to null through its property throws
            // NullReferenceException here.
            foreach (byte b in _senhaUsuario)
            {
                yield return b;
            }

            foreach (byte b in _template1)
            {
                yield return b;
            }

            foreach (byte b in _template2)
            {
                yield return b;
            }
        }

        #endregion
    }
}

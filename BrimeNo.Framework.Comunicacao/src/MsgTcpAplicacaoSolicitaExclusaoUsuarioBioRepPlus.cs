/*
 * Builds a request to delete a user from a reader under group 12, command 0x15. Enumeration yields
 * the group, command and reader bytes, then eight bytes decoded from the hex user number, and
 * nothing follows them.
 */
namespace BrimeNo.Framework.Comunicacao
{
    using System.Collections;
    using System.Globalization;

    public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRepPlus : MsgTcpAplicacaoBase
    {
        private byte _leitor;
        private byte[] _pis;
        private string _numUsuario;
        private const byte GRP = 0x0c;
        private const byte CMD = 0x15;
        private byte[] dummyBytes;

        public MsgTcpAplicacaoSolicitaExclusaoUsuarioBioRepPlus() : base()
        {
            base._grp = 12;
            base._cmd = 0x15;
            this.dummyBytes = new byte[0];
            base._tamanhoMsg = 13;
            // Pis starts as six zero bytes rather than null.
            this.Pis = new byte[6];
        }

        public override IEnumerator GetEnumerator()
        {
            yield return base._grp;
            yield return base._cmd;
            // This is zero when Leitor is never set.
            yield return this._leitor;
            // Reads the first 16 characters of NumUsuario as eight two-digit hex pairs, so
            // "0000000000000A1B" ends with 0x0A, 0x1B. A null or shorter value, or a non-hex pair,
            // throws lazily when the enumerator reaches this point.
            for (int i = 0; i < 8; i++)
            {
                string str = this._numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(str, NumberStyles.HexNumber);
            }
        }

        public byte[] DummyBytes
        {
            get
            {
                return this.dummyBytes;
            }
            set
            {
                this.dummyBytes = value;
            }
        }

        public byte Leitor
        {
            get
            {
                return this._leitor;
            }
            set
            {
                this._leitor = value;
            }
        }

        public byte[] Pis
        {
            get
            {
                return this._pis;
            }
            set
            {
                this._pis = value;
            }
        }

        public string NumUsuario
        {
            get
            {
                return this._numUsuario;
            }
            set
            {
                this._numUsuario = value;
            }
        }
    }
}

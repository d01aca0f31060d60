/*
 * Builds a request to delete a user from a reader under group 7, command 0x15. Enumeration yields
 * the group, command and reader bytes, then eight bytes decoded from the hex user number, then two
 * zero bytes, then every byte of DummyBytes.
 */
namespace BrimeNo.Framework.Comunicacao
{
    using System.Collections;
    using System.Globalization;

    public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4K : MsgTcpAplicacaoBase
    {
        private byte _leitor;
        private string _numUsuario;
        private const byte GRP = 0x07;
        private const byte CMD = 0x15;
        private byte[] dummyBytes;

        public MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4K() : base()
        {
            base._grp = 7;
            base._cmd = 0x15;
            // Starts empty, so nothing follows the two zero bytes unless DummyBytes is assigned.
            this.dummyBytes = new byte[0];
            base._tamanhoMsg = 14;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;
            yield return this._leitor;
            // NumUsuario must hold at least 16 hex digits, and each pair gives one byte in order;
            // for example "00000000000004D2" yields six 0x00 bytes and then 0x04, 0xD2. A shorter
            // or null string, or a non-hex pair, throws only when enumeration reaches this loop.
            for (int i = 0; i < 8; i++)
            {
                string str = this._numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(str, NumberStyles.HexNumber);
            }
            yield return (byte) 0;
            yield return (byte) 0;
            foreach (byte num3 in this.dummyBytes)
            {
                yield return num3;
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

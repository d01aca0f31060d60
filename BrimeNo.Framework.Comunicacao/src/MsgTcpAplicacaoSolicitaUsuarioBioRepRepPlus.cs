/*
 * Builds a request with group 0x0C and command 0x14 by default, carrying a reader number and a
 * 16-hex-digit user number. Unlike the deletion request, the header bytes come from the settable
 * GRP and CMD properties, so changing them before enumeration changes what is sent. GetEnumerator
 * writes the group, the command and the reader byte, then eight bytes decoded from NumUsuario; Pis
 * and DummyBytes are not part of the output.
 */
using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaUsuarioBioRepRepPlus : MsgTcpAplicacaoBase
    {
        private byte gRP = 0x0C;
        private byte cMD = 0x14;
        private byte _leitor;
        private byte[] _pis;
        private string _numUsuario;
        private byte[] dummyBytes;

        public byte GRP
        {
            get { return gRP; }
            set { gRP = value; }
        }

        public byte CMD
        {
            get { return cMD; }
            set { cMD = value; }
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

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaUsuarioBioRepRepPlus()
        {
            GRP = gRP;
            CMD = cMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 14;
            Pis = new byte[6];
        }

        public override IEnumerator GetEnumerator()
        {
            yield return GRP;
            yield return CMD;
            yield return _leitor;
            // Each pair of hex characters becomes one byte. If NumUsuario has fewer than 16
            // characters or contains non-hex characters, an exception is thrown partway through
            // enumeration, after the earlier bytes have already been yielded.
            for (int i = 0; i < 8; i++)
            {
                string valor = _numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(valor, NumberStyles.HexNumber);
            }
            yield break;
        }

    }
}

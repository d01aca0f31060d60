/*
 * Requests one packet of a biometric user's data. It yields the group, command, reader and packet
 * number, followed by any DummyBytes.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_Grande : MsgTcpAplicacaoBase
    {
        private const byte GRP = 7;
        private const byte CMD = 10;
        private byte _leitor;
        private byte _numPac;
        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_Grande()
            : base()
        {
            _grp = GRP;
            _cmd = CMD;
            // An empty array keeps the stream at the four bytes counted by _tamanhoMsg. Bytes
            // assigned later are appended after the packet number, and _tamanhoMsg still counts
            // only those four.
            dummyBytes = new byte[0];
            _tamanhoMsg = 4;
        }
        public byte NumPac
        {
            get { return _numPac; }
            set { _numPac = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            yield return _numPac;
            foreach (byte item in dummyBytes)
            {
                yield return item;
            }
        }
    }
}

/*
 * Builds a request with group 0x06 and command 0x00, followed by Info, then Leitor, then
 * DummyBytes padding. The enumeration puts Info before Leitor, although the properties are
 * declared in the other order.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaInformacaoBio : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x06;
        private const byte CMD = 0x00;
        private byte _info;
        private byte _leitor;
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            // Null makes enumeration throw at the padding loop.
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaInformacaoBio()
        {
            _grp = GRP;
            _cmd = CMD;
            DummyBytes = new byte[0];
            // Four counts group, command, Info and Leitor; padding adds nothing to it.
            _tamanhoMsg = 4;
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte Info
        {
            get { return _info; }
            set { _info = value; }
        }

        public override IEnumerator GetEnumerator()
        {

            yield return _grp;
            yield return _cmd;
            yield return _info;
            yield return _leitor;

            //Dummy bytes
            foreach (byte b in DummyBytes)
            {
                yield return b;
            }
        }
    }
}

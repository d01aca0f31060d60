/*
 * Builds a configuration-info request whose enumeration yields group 0x02, command 0x00, the Info
 * byte, then any DummyBytes padding. The constructor sets the inherited group, command and length
 * fields and starts with empty padding.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaConfigInfo : MsgTcpAplicacaoBase
    {

        private const byte GRP = 0x02;
        private const byte CMD = 0x00;

        private byte _info;
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            // Null makes the padding loop in GetEnumerator throw.
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaConfigInfo()
        {
            _grp = GRP;
            _cmd = CMD;

            DummyBytes = new byte[0];

            // Three matches the fixed bytes yielded before padding; padding is not counted.
            _tamanhoMsg = 3;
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

            //Dummy bytes
            foreach (byte b in DummyBytes)
            {
                yield return b;
            }
        }
    }
}

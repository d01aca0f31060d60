/*
 * Builds the same layout as MsgTcpAplicacaoSolicitaConfigInfo, with group 0x02 and command 0x00:
 * enumeration yields group, command, the Info byte, then DummyBytes. The values are read during
 * enumeration, so Info may be set at any time before the message is enumerated.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaConfigInfoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x02;
        private const byte CMD = 0x00;

        private byte _info;
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            // Null here makes the padding loop in GetEnumerator throw.
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaConfigInfoRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;

            DummyBytes = new byte[0];
            
            // Three covers group, command and Info; padding is not counted.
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

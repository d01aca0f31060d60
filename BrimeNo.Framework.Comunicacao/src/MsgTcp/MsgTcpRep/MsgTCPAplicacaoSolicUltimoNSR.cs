/*
 * Builds a request message whose enumeration yields the group byte 0xFA, the command byte 0x05,
 * then any DummyBytes as padding. The constructor calls the init helper, which sets the inherited
 * group, command and length fields and starts with empty padding.
 */
using System.Collections.Generic;
using System.Collections;
using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicUltimoNSR : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0xFA;
        private const byte CMD = 0x05;

        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            // A null value is accepted here but makes GetEnumerator throw when it reaches the
            // padding loop.
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Contrutor
        /// </summary>
        public MsgTCPAplicacaoSolicUltimoNSR()
            : base()
        {
            InitConfigSolicUltimoNSR();
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            //Dummy bytes
            foreach (byte b in DummyBytes)
            {
                yield return b;
            }
        }

        private void InitConfigSolicUltimoNSR()
        {
            _grp = GRP;
            _cmd = CMD;

            DummyBytes = new byte[0];

            // Two counts only group and command; padding bytes are not added to it.
            _tamanhoMsg = 2;
        }
    }
}

/*
 * Builds a two-byte request with group 0x0F and command 0x0E. The enumerator yields only those
 * header bytes, which is what the length of 2 set in InitSolicMac counts; DummyBytes is not
 * written into the stream.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicitaConfigMACREPPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0F;
        private const byte CMD = 0x0E;

        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicitaConfigMACREPPlus()
        {
            InitSolicMac();
            this.dummyBytes = new byte[0];
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }

        private void InitSolicMac()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 2;
        }
    }
}

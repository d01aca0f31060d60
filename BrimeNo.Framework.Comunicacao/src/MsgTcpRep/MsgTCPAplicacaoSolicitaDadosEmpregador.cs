/*
 * Builds a request, group 4 and command 6, asking the device for employer data. GetEnumerator
 * emits the two identifiers followed by DummyBytes, which is empty by default, so the stream is
 * just the two header bytes.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicitaDadosEmpregador : MsgTcpAplicacaoBase
    {
        private const byte GRP = 4;
        private const byte CMD = 6;
        private byte[] dummyBytes;
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicitaDadosEmpregador()
        {
            InitConfigSolicitaDadosEmpresa();
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte b in dummyBytes)
                yield return b;
        }

        private void InitConfigSolicitaDadosEmpresa()
        {
            _grp = GRP;
            _cmd = CMD;

            //Dummy bytes.
            dummyBytes = new byte[0];

            // The size covers only the two header bytes, which matches the empty DummyBytes set
            // above.
            _tamanhoMsg = 2;
        }
    }

}

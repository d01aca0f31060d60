/*
 * Builds an atomic-operation request with group 0x04 and command 0x03 whose third byte is the
 * operation type. Both constructors run the same setup, and the byte-taking one then sets the
 * type. GetEnumerator yields the group, command and type, followed by any bytes stored in
 * DummyBytes.
 */
using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoOperacaoAtomica:MsgTcpAplicacaoBase
    {
        private const byte GRP=0x04;
        private const byte CMD=0x03;
        private byte _tipo;
        private byte[] dummyBytes;

        public byte Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoOperacaoAtomica()
        {
            InitConfigOperacaoAtomica();
        }

        public MsgTCPAplicacaoOperacaoAtomica(byte operacao)
        {
            InitConfigOperacaoAtomica();
            this._tipo = operacao;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;//byte 0
            yield return _cmd;//byte 1
            yield return _tipo;//byte 2
            foreach (byte b in dummyBytes) //dummy
                yield return b;
        }

        private void InitConfigOperacaoAtomica()
        {
            _grp = MsgTCPAplicacaoOperacaoAtomica.GRP;
            _cmd = MsgTCPAplicacaoOperacaoAtomica.CMD;
            _tipo = 0;
            dummyBytes = new byte[0];
            // Three covers the group, command and type bytes, which is everything yielded while
            // dummyBytes stays empty.
            _tamanhoMsg = 3;

        }
    }
}

/*
 * Builds the request with group 0x01 and command 0x00, carrying ChaveComunicacao and then any
 * DummyBytes. _tamanhoMsg is 0x12 (18), which equals 2 plus a 16-character key.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoAutenticacao : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x01;
        private const byte CMD = 0x00;

        private string _chaveComunicacao;
        private byte[] dummyBytes;
         
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        public MsgTcpAplicacaoAutenticacao()
        {
            _grp = 0x01;
            _cmd = 0x00;
            _tamanhoMsg = 0x12;

            dummyBytes = new byte[0];
        }

        public string ChaveComunicacao
        {
            get { return _chaveComunicacao; }
            set { _chaveComunicacao = value; }
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

             
            // Each char is cast to byte, so only its low 8 bits are sent. A null key throws when
            // the sequence is enumerated, not when the object is built.
            foreach (char temp in _chaveComunicacao)
                yield return (byte)temp;

            foreach (byte temp in dummyBytes)
                yield return temp;
        }
    }
}

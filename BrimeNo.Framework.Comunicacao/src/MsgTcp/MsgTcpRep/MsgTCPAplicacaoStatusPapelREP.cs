/*
 * Builds the request with group 0xFA and command 0x01. Enumerating it yields those two bytes
 * followed by DummyBytes, which starts empty.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoStatusPapelREP : MsgTcpAplicacaoBase
    {

        //GRUPO

        private const byte GRP = 0xFA;

        //COMANDO

        private const byte CMD = 0x01;

        private byte[] dummyBytes;
         
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoStatusPapelREP()
        {
            InitSolicStatusPapelREP();
            dummyBytes = new byte[0];

        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
       
            foreach (byte temp in dummyBytes)
                yield return temp;
        }

        private void InitSolicStatusPapelREP()
        {
            _grp = 0xFA;
            _cmd = 0x01;
            // _tamanhoMsg counts only group and command, and it stays 2 whatever DummyBytes is
            // later set to.
            _tamanhoMsg = 0x02;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Mensagem que retorna o relógio do REP PLUS
    /// </summary>
    public class MsgTCPAplicacaoSolicitaRelogioREPPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 15;
        private const byte CMD = 02;

        private Byte[] dummyBytes;


        public Byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicitaRelogioREPPlus()
        {
            InitSolicRelogioREP();
            // This array is never written out by GetEnumerator.
            this.dummyBytes = new Byte[0];
        }



        /// <summary>
        /// Retorna a enumeração de bytes do objeto.
        /// </summary>
        /// <returns>Enumerador de bytes</returns>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }

        

        void InitSolicRelogioREP()
        {
            _grp = GRP;
            _cmd = CMD;
            // The length covers only the group and command bytes.
            _tamanhoMsg = 0x02;

        }
    }
}

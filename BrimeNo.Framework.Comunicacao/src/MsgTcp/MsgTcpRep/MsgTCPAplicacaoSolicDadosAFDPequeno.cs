/*
 * Builds the request (group 250, command 7) that sends a four-byte memory position, followed by
 * any extra bytes placed in DummyBytes. Both constructors start from the same defaults: a zeroed
 * four-byte position and an empty extra array. The string constructor then fills the position from
 * text, and GetEnumerator emits header, position and extras in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Mensagem que solicita a posição dos registros na memória (Coletor Pequeno)
    /// </summary>
    public class MsgTCPAplicacaoSolicDadosAFDPequeno : MsgTcpAplicacaoBase
    {
        private const byte GRP = 250;
        private const byte CMD = 7;
        private byte[] _posMem;
        private Byte[] dummyBytes;



        public byte[] PosMem
        {
            get { return _posMem; }
            set { _posMem = value; }
        }

        public Byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicDadosAFDPequeno()
        {
            InitConfigSolicDadosAFD();
        }

        public MsgTCPAplicacaoSolicDadosAFDPequeno(string strPosMem)
        {
            InitConfigSolicDadosAFD();
            string[] lstPosMem = strPosMem.Split(' ');
            // Each space-separated part is parsed as a decimal 0 to 255 into the matching position
            // byte, so "0 1 2 3" gives 0x00, 0x01, 0x02, 0x03. Fewer than four parts leave the
            // trailing bytes at zero, and more than four run past the array and throw.
            for (int i = 0; i < lstPosMem.Length; i++)
                _posMem[i] = byte.Parse(lstPosMem[i].ToString());

        }

       

        /// <summary>
        /// Retorna a enumeração de bytes do objeto.
        /// </summary>
        /// <returns>Enumerador de bytes</returns>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;


            foreach (byte b in this._posMem)
                yield return b;

            foreach (Byte b in this.dummyBytes)
                yield return b;
        }

        private void InitConfigSolicDadosAFD()
        {
            _grp = GRP;
            _cmd = CMD;

            // Counts the two header bytes and the four default position bytes; bytes later placed
            // in DummyBytes are not included in this length.
            _tamanhoMsg = 6;


            this.dummyBytes = new Byte[0];

            this._posMem = new byte[4];
        }

    }
}

/*
 * Builds a request whose byte stream is group 0x0F, command 0x02, the four PosMem bytes and then
 * any DummyBytes. Each constructor calls InitConfigSolicDadosAFD first, so PosMem is a zeroed
 * 4-byte array and DummyBytes is empty before anything is written. The string constructor then
 * parses positions into PosMem, and the length of 6 counts the two header bytes plus those four.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicDadosAFDGrandeRepPlus : MsgTcpAplicacaoBase
    {

        private const byte GRP = 0x0F;
        private const byte CMD = 0x02;

        private byte[] _posMem;
        private byte[] dummyBytes;

        public byte[] PosMem
        {
            get { return _posMem; }
            set { _posMem = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicDadosAFDGrandeRepPlus()
        {
            InitConfigSolicDadosAFD();
        }

        public MsgTCPAplicacaoSolicDadosAFDGrandeRepPlus(string strPosMem)
        {
            InitConfigSolicDadosAFD();

            string[] auxStrPosMem;
            auxStrPosMem = strPosMem.Split(' ');
            for (int i = 0; i < auxStrPosMem.Length; i++)
            {
                // Each space-separated token is a decimal byte, so "10 0 0 1" gives 10, 0, 0, 1. A
                // double space yields an empty token that byte.Parse rejects, and more than four
                // tokens run past the end of PosMem.
                this._posMem[i] = byte.Parse(auxStrPosMem[i].ToString());
            }
        }

        
        #region IEnumerable Members

        public override IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;
            foreach (byte _valor in this._posMem)
            {
                yield return _valor;
            }
            foreach (byte _valor in this.dummyBytes)
            {
                yield return _valor;
            }
        }

        #endregion

        private void InitConfigSolicDadosAFD()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 6;
            this.dummyBytes = new byte[0];
            this._posMem = new byte[4];
        }
    }
}

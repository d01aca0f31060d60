/*
 * Builds a request whose byte stream is group 0x10, command 0x00, the four PosMem bytes, then any
 * DummyBytes. Both constructors first run InitConfigSolicDadosAFD. It allocates a zeroed 4-byte
 * PosMem and an empty DummyBytes, and sets the length to 6 (two header bytes plus four position
 * bytes). The string constructor then fills PosMem.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicDadosAFDPequenoRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x10;
        private const byte CMD = 0x00;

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

        public MsgTCPAplicacaoSolicDadosAFDPequenoRepPlus()
        {
            InitConfigSolicDadosAFD();
        }

        public MsgTCPAplicacaoSolicDadosAFDPequenoRepPlus(string strPosMem)
        {
            InitConfigSolicDadosAFD();

            string[] auxStrPosMem;
            auxStrPosMem = strPosMem.Split(' ');
            for (int i = 0; i < auxStrPosMem.Length; i++)
            {
                // Tokens are decimal byte values split on single spaces, so "0 1 2 3" fills PosMem
                // with 0, 1, 2, 3. Fewer tokens leave trailing zeros, and a fifth token indexes
                // past the 4-byte buffer and throws.
                this._posMem[i] = byte.Parse(auxStrPosMem[i].ToString());
            }
        }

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

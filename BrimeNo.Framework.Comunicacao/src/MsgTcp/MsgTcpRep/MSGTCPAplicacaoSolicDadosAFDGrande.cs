/*
 * Builds the request with group 250 and command 2, whose body is a four-byte memory position given
 * as text. Both constructors run InitConfigSolicDadosAFD first, so the header, the length and a
 * zeroed four-byte position exist before the string constructor fills it. Enumerating yields the
 * group, the command, the four position bytes, then DummyBytes.
 */
using System;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicDadosAFDGrande : MsgTcpAplicacaoBase
    {
        //GRP e CMD
        //Solicitacao de Dados AFD em Modo Bianario GRANDE
        private const byte GRP = 250;
        private const byte CMD = 02;
        private byte[] _posMem;
        byte[] dummyBytes;
                
        #region Get/Set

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
        #endregion

        #region Constructors

        public MsgTCPAplicacaoSolicDadosAFDGrande()
        {
            InitConfigSolicDadosAFD();
        }

        /// <summary>
        /// strPosMem holds decimal bytes separated by single spaces; "0 0 1 44" gives position
        /// bytes 0, 0, 1, 44. Fewer than four tokens leave the rest zero, more than four throw, and
        /// a token over 255 or an empty token from a double space makes byte.Parse throw.
        /// </summary>
        public MsgTCPAplicacaoSolicDadosAFDGrande(string strPosMem)
        {
            InitConfigSolicDadosAFD();

            //Configuracao da posMem com os bytes passado na string
            String[] split = strPosMem.Split(' ');
            for (int i = 0; i < split.Length; i++)
            {
                this._posMem[i] = byte.Parse( split[i].ToString());
            }    
        }
        #endregion

        #region Overrides e Métodos

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;

            foreach (byte bt in this._posMem)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            foreach (byte bt in this.dummyBytes)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            
        }

        private void InitConfigSolicDadosAFD()
        {
            this._grp = GRP;
            this._cmd = CMD;            
            // GRP is the constant 250, so the length is always 6: two header bytes plus the four
            // position bytes.
            this._tamanhoMsg = (GRP == 250) ? 6 : 4;

            this.dummyBytes = new byte[0];

            _posMem = new byte[4];
        }

        #endregion
    }
}

/*
 * Builds the message with group 0x0A and command 0x06 that carries two 16-byte masks and three
 * single-byte values. InitConfigGeral always runs first, filling both masks with 0xFF and zeroing
 * the numbers. The five-argument constructor then overwrites mask bytes from space-separated
 * decimal strings and stores the numbers. GetEnumerator writes the header, both masks and the
 * three numbers as bytes, 37 in all.
 */
using System;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigFormatoCartaoREPRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0A;
        private const byte CMD = 0x06;

        private byte[] _mascaraCartao;
        private byte[] _mascaraCartaoProx;
        private Int64 _numDigitosFixo;
        private Int64 _numTipoCartaoBarras;
        private Int64 _numTipoCartaoProx;

        public byte[] mascaraCartao
        {
            get { return _mascaraCartao; }
            set { _mascaraCartao = value; }
        }

        public byte[] mascaraCartaoProx
        {
            get { return _mascaraCartaoProx; }
            set { _mascaraCartaoProx = value; }
        }

        public Int64 numDigitosFixo
        {
            get { return _numDigitosFixo; }
            set { _numDigitosFixo = value; }
        }

        public Int64 numTipoCartaoBarras
        {
            get { return _numTipoCartaoBarras; }
            set { _numTipoCartaoBarras = value; }
        }

        public Int64 numTipoCartaoProx
        {
            get { return _numTipoCartaoProx; }
            set { _numTipoCartaoProx = value; }
        }

        public MsgTCPAplicacaoConfigFormatoCartaoREPRepPlus()
        {
            InitConfigGeral();
        }

        /// <summary>
        /// Tokens in each mask string are decimal byte values separated by single spaces. "1 2 3"
        /// sets the first three bytes and the other thirteen stay 0xFF, more than 16 tokens throw
        /// IndexOutOfRangeException, and an empty token from a double space makes Convert.ToByte
        /// throw.
        /// </summary>
        public MsgTCPAplicacaoConfigFormatoCartaoREPRepPlus(String _mascaraCartao, String _mascaraCartaoProx, Int64 _numDigitosFixo, Int64 _tipoCartaoBarras, Int64 _tipoCartaoProx)
        {
            InitConfigGeral();

            String[] split;
            String[] splitProx;
            split = _mascaraCartao.Split(' ');
            for (int i = 0; i < split.Length; i++)
            {
                this.mascaraCartao[i] = Convert.ToByte(split[i]);
            }

            splitProx = _mascaraCartaoProx.Split(' ');
            for (int i = 0; i < splitProx.Length; i++)
            {
                this.mascaraCartaoProx[i] = Convert.ToByte(splitProx[i]);
            }

            this.numDigitosFixo = _numDigitosFixo;
            this.numTipoCartaoBarras = _tipoCartaoBarras;
            this.numTipoCartaoProx = _tipoCartaoProx;
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;

            foreach (byte bt in this._mascaraCartao)
            {
                byte bNumero = bt;
                yield return bNumero;
            }
            foreach (byte bt in this._mascaraCartaoProx )
            {
                byte bNumero = bt;
                yield return bNumero;
            }

            // Each Int64 is narrowed by formatting it and reparsing it as a byte, so only 0 to 255
            // is accepted: 12 yields 0x0C, and 300 or -1 makes Byte.Parse throw during
            // enumeration.
            yield return Byte.Parse(this.numDigitosFixo.ToString());
            yield return Byte.Parse(this.numTipoCartaoBarras.ToString());
            yield return Byte.Parse(this.numTipoCartaoProx.ToString());
        }

        #region Init de Parametros

        private void InitConfigGeral()
        {
            this.mascaraCartao = new byte[16];
            this.mascaraCartaoProx = new byte[16];
            this.numDigitosFixo = 0;
            this.numTipoCartaoBarras = 0;
            this.numTipoCartaoProx = 0;

            this._grp = GRP;
            this._cmd = CMD;

            // 0x25 is 37: two header bytes, 16 + 16 mask bytes and three value bytes.
            this._tamanhoMsg = 0x25;

            // Mask bytes that the constructor strings do not supply keep this 0xFF fill.
            for (int i = 0; i < mascaraCartao.Length; ++i)
            {
                mascaraCartao[i] = 0xFF;
            }
            for (int i = 0; i < mascaraCartaoProx.Length; ++i)
            {
                mascaraCartaoProx[i] = 0xFF;
            }
        }
        #endregion
    }
}

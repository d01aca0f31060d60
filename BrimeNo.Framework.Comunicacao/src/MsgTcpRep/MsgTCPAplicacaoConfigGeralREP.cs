/*
 * Builds a general configuration request, group 3 and command 1. Its byte stream is the two header
 * bytes, a 10-byte Hor_Verao date block, the three 3-byte values senhaRelogio, senhaBIO and
 * senhaCOMM, and a 17-byte mascaraCartao. InitConfigGeral must run first in each constructor,
 * because it allocates the fixed-size arrays that the parameterized constructor then writes into
 * by index. The length 38 is 2 + 10 + 3 × 3 + 17.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigGeralREP : MsgTcpAplicacaoBase
    {
        private const byte GRP = 3;
        private const byte CMD = 0x01;

        /// <summary>
        /// Indexes into Hor_Verao: positions 0 to 4 hold the start day, month, year, hour and
        /// minute, and positions 5 to 9 hold the end fields in the same order.
        /// </summary>
        public const byte POS_DIA_INI = 0;
        public const byte POS_MES_INI = 1;
        public const byte POS_ANO_INI = 2;
        public const byte POS_HORA_INI = 3;
        public const byte POS_MIN_INI = 4;
        public const byte POS_DIA_FIM = 5;
        public const byte POS_MES_FIM = 6;
        public const byte POS_ANO_FIM = 7;
        public const byte POS_HORA_FIM = 8;
        public const byte POS_MIN_FIM = 9;

        private byte[] _hor_verao;
        private byte[] _senhaRelogio;
        private byte[] _senhaBIO;
        private byte[] _senhaCOMM;
        private byte[] _mascaraCartao;

        public byte[] Hor_Verao
        {
            get { return _hor_verao; }
            set { _hor_verao = value; }
        }

        public byte[] senhaRelogio
        {
            get { return _senhaRelogio; }
            set { _senhaRelogio = value; }
        }

        public byte[] senhaBIO
        {
            get { return _senhaBIO; }
            set { _senhaBIO = value; }
        }

        public byte[] senhaCOMM
        {
            get { return _senhaCOMM; }
            set { _senhaCOMM = value; }
        }

        public byte[] mascaraCartao
        {
            get { return _mascaraCartao; }
            set { _mascaraCartao = value; }
        }

        public MsgTCPAplicacaoConfigGeralREP()
        {
            InitConfigGeral();
        }

        /// <summary>
        /// The parameters shadow the fields of the same names, so inside this constructor
        /// _senhaRelogio and the others are the input strings. The byte arrays are reached through
        /// the properties, and this._hor_verao reaches the field only because of the explicit this.
        /// </summary>
        public MsgTCPAplicacaoConfigGeralREP(DateTime _hor_verao_inicio, DateTime _hor_verao_fim, string _senhaRelogio, string _senhaBIO, string _senhaCOMM, string _mascaraCartao)
        {
            InitConfigGeral();

            // A start date in year 1900 is sent as 255 in all five start bytes instead of as a
            // real date.
            if (_hor_verao_inicio.Year == 1900)
            {
                this._hor_verao[POS_ANO_INI] = 255;
                this._hor_verao[POS_MES_INI] = 255;
                this._hor_verao[POS_DIA_INI] = 255;
                this._hor_verao[POS_HORA_INI] = 255;
                this._hor_verao[POS_MIN_INI] = 255;
            }
            else
            {
                // Only the last two digits of the year are kept (Year % 100), and the time of day
                // is dropped: hour and minute are always sent as 0.
                this._hor_verao[POS_ANO_INI] = (byte)(_hor_verao_inicio.Year % 100);
                this._hor_verao[POS_MES_INI] = (byte)_hor_verao_inicio.Month;
                this._hor_verao[POS_DIA_INI] = (byte)_hor_verao_inicio.Day;
                this._hor_verao[POS_HORA_INI] = 0;
                this._hor_verao[POS_MIN_INI] = 0;
            }

            if (_hor_verao_fim.Year == 1900)
            {
                this._hor_verao[POS_ANO_FIM] = 255;
                this._hor_verao[POS_MES_FIM] = 255;
                this._hor_verao[POS_DIA_FIM] = 255;
                this._hor_verao[POS_HORA_FIM] = 255;
                this._hor_verao[POS_MIN_FIM] = 255;
            }
            else
            {
                this._hor_verao[POS_ANO_FIM] = (byte)(_hor_verao_fim.Year % 100);
                this._hor_verao[POS_MES_FIM] = (byte)_hor_verao_fim.Month;
                this._hor_verao[POS_DIA_FIM] = (byte)_hor_verao_fim.Day;
                this._hor_verao[POS_HORA_FIM] = 0;
                this._hor_verao[POS_MIN_FIM] = 0;
            }

            string strsenhaRelogio;
            // The string is read as three pairs of hex digits, so "0A1B2C" gives 0x0A, 0x1B, 0x2C.
            // Fewer than six characters makes Substring throw, and characters beyond the sixth are
            // ignored.
            for (int i = 0; i < 3; i++)
            {
                strsenhaRelogio = _senhaRelogio.Substring(i * 2, 2);
                this.senhaRelogio[i] = byte.Parse(strsenhaRelogio, System.Globalization.NumberStyles.HexNumber);
            }
            string strsenhaBio;
            // An empty string sends 255 in all three bytes. Otherwise the same six-hex-digit rule
            // applies.
            if (_senhaBIO.Length > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    strsenhaBio = _senhaBIO.Substring(i * 2, 2);
                    this.senhaBIO[i] = byte.Parse(strsenhaBio, System.Globalization.NumberStyles.HexNumber);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    this.senhaBIO[i] = 255;
                }
            }
            string strssenhaCOMM;
            for (int i = 0; i < 3; i++)
            {
                strssenhaCOMM = _senhaCOMM.Substring(i * 2, 2);
                this.senhaCOMM[i] = byte.Parse(strssenhaCOMM, System.Globalization.NumberStyles.HexNumber);
            }
            string strMascaraCartao = _mascaraCartao;
            string[] auxStrMascaraCartao;
            // Tokens are decimal values split on single spaces and overwrite mascaraCartao
            // starting at index 0; unfilled positions keep the defaults of 255, with 0 at index
            // 16. An empty string yields one empty token that Convert.ToByte rejects, and more
            // than 17 tokens run past the array.
            auxStrMascaraCartao = strMascaraCartao.Split(' ');
            for (int i = 0; i < auxStrMascaraCartao.Length; i++)
            {
                this.mascaraCartao[i] = System.Convert.ToByte(auxStrMascaraCartao[i]);
            }
        }

        private void InitConfigGeral()
        {
            this.Hor_Verao = new byte[10];
            this.senhaRelogio = new byte[3];
            this.senhaBIO = new byte[3];
            this.senhaCOMM = new byte[3];
            this.mascaraCartao = new byte[17];
            this._grp = GRP;
            this._cmd = CMD;
            this._tamanhoMsg = 38;
            // The default mask is sixteen 255 bytes followed by a 0 at the last index.
            for (int i = 0; i < this.mascaraCartao.Length; i++)
            {
                this.mascaraCartao[i] = 255;
            }
            this.mascaraCartao[16] = 0;
        }


        /// <summary>
        /// Writes the arrays in field order. The setters accept arrays of any length, which changes
        /// the number of bytes produced while _tamanhoMsg stays at 38.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {

            yield return this._grp;
            yield return this._cmd;
            foreach (byte _valor in this._hor_verao)
            {
                yield return _valor;
            }
            foreach (byte _valor in this._senhaRelogio)
            {
                yield return _valor;
            }
            foreach (byte _valor in this._senhaBIO)
            {
                yield return _valor;
            }
            foreach (byte _valor in this._senhaCOMM)
            {
                yield return _valor;
            }
            foreach (byte _valor in this._mascaraCartao)
            {
                yield return _valor;
            }
        }


    }
}

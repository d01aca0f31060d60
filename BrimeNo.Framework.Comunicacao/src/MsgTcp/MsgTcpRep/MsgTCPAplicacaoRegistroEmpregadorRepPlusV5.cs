/*
 * Builds the employer-registration message by converting the employer's text fields into
 * fixed-size byte fields and streaming them in wire order. The overloaded constructor calls
 * InitConfigEmpresa first, which sizes every buffer and sets the defaults; it then overwrites
 * those buffers from the strings passed in. GetEnumerator yields the group and command, the
 * identifier, and then the four buffers in sequence.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregadorRepPlusV5 : MsgTcpAplicacaoBase
    {
        private const byte GRP = 11;
        private const byte CMD = 9;
        private byte _identificador; //0x2 É CPF/ 0x1 É CNPJ
        private byte[] _cpf_cnpj;
        private byte[] _cno;
        private byte[] _razaoSocial;
        private byte[] _local;

        public byte Identificador
        {
            get { return _identificador; }
            set { _identificador = value; }
        }

        public byte[] CPF_CNPJ
        {
            get { return _cpf_cnpj; }
            set { _cpf_cnpj = value; }
        }

        public byte[] CNO
        {
            get { return _cno; }
            set { _cno = value; }
        }

        public byte[] RazaoSocial
        {
            get { return _razaoSocial; }
            set { _razaoSocial = value; }
        }

        public byte[] Local
        {
            get { return _local; }
            set { _local = value; }
        }

        public MsgTCPAplicacaoRegistroEmpregadorRepPlusV5()
        {
            InitConfigEmpresa();
        }

        private void InitConfigEmpresa()
        {
            Identificador = 1;
            CPF_CNPJ = new byte[7];
            CNO = new byte[7];
            RazaoSocial = new byte[150];
            Local = new byte[100];

            _grp = GRP;
            _cmd = CMD;
            // 267 is the sum of the parts: 2 header bytes, 1 identifier byte, 7 CPF/CNPJ bytes, 7
            // CNO bytes, 150 name bytes and 100 location bytes.
            _tamanhoMsg = 267;

            // The CNO is filled with 176 in every byte so that it still has content when the
            // caller gives no CNO, since the constructor only overwrites it for a non-blank value.
            for (int i = 0; i < 7; i++)
            {
                 CNO[i] = 176;
            }
        }

        public MsgTCPAplicacaoRegistroEmpregadorRepPlusV5(bool _utiliza_cnpj, string _razaoSocial, string _cpf, string _cnpj, string _cno, string _local)
        {
            InitConfigEmpresa();
            
            string _identificadorCPFCNPJ = string.Empty;

            if (_utiliza_cnpj)
            {
                // Separators are removed and the number is left-padded to 14 digits so that it
                // splits into exactly seven pairs. For example, "12.345.678/0001-95" becomes
                // "12345678000195".
                _identificadorCPFCNPJ = _cnpj.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador = 0x1;
            }
            else
            {
                _identificadorCPFCNPJ = _cpf.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador = 0x2;
            }

            // Fields are padded with char 176 to their fixed sizes; longer input is cut to them.
            _razaoSocial = _razaoSocial.PadRight(150, Convert.ToChar(176)).Substring(0, 150);
            _local = _local.PadRight(100, Convert.ToChar(176)).Substring(0, 100);

            this.Identificador = Convert.ToByte(this._identificador);

            // Each two-digit pair is parsed as hex, which packs two decimal digits into one BCD
            // byte. "12345678000195" becomes 0x12 0x34 0x56 0x78 0x00 0x01 0x95.
            for (int i = 0; i < 7; i++)
            {
                string digito = _identificadorCPFCNPJ.Substring(i * 2, 2);
                this.CPF_CNPJ[i] = byte.Parse(digito, System.Globalization.NumberStyles.HexNumber);
            }

            // A blank CNO keeps the 176 filler from InitConfigEmpresa. Otherwise it is cleaned,
            // padded and packed the same way as the CPF/CNPJ.
            if (_cno.Trim().Length > 0)
            {
                _cno = _cno.Trim().Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                for (int i = 0; i < 7; i++)
                {
                    string digito = _cno.Substring(i * 2, 2);
                    this.CNO[i] = byte.Parse(digito, System.Globalization.NumberStyles.HexNumber);
                }
            }

            // The byte count matches the 150- and 100-character strings only when Encoding.Default
            // writes one byte per character.
            this.RazaoSocial = System.Text.Encoding.Default.GetBytes(_razaoSocial.ToCharArray());
            this.Local = System.Text.Encoding.Default.GetBytes(_local.ToCharArray());
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // The identifier is sent as its ASCII digit rather than its raw value. For example, 1
            // becomes '1', which is 0x31.
            yield return Convert.ToByte(Convert.ToChar(_identificador.ToString()));

            foreach (byte b in _cpf_cnpj)
                yield return b;

            foreach (byte b in _cno)
                yield return b;

            foreach (byte b in _razaoSocial)
                yield return b;

            foreach (byte b in _local)
                yield return b;
        }
    }
}

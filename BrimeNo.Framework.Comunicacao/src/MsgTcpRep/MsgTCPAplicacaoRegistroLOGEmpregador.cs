/*
 * Builds the request with group 0x04 and command 0x07 that registers employer data: the type
 * identifier, a 7-byte CPF/CNPJ, a 6-byte CEI, a 150-byte company name and a 100-byte location.
 * _tamanhoMsg of 266 equals 2+1+7+6+150+100. The parameterless constructor sends zeroed fields
 * with identifier 0x01. The other constructor converts strings into those fixed widths, and
 * GetEnumerator streams the fields in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroLOGEmpregador : MsgTcpAplicacaoBase
    {
        //GRUPO
        private const byte GRP = 0x04;

        //COMANDO
        private const byte CMD = 0x07;

        //Identificador Tipo Empregador -> 1  CNPJ ou 2 CPF
        private byte _identificador;

        //CPF/CNPJ Empregador
        private byte[] _cpf_cnpj;

        //CEI Empregador
        private byte[] _cei;

        //RAZAO SOCIAL Empregador
        private byte[] _razaoSocial;

        //Deslocamento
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

        public byte[] CEI
        {
            get { return _cei; }
            set { _cei = value; }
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


        public MsgTCPAplicacaoRegistroLOGEmpregador()
        {
            InitConfigEmpresa();
            
        }

        private void InitConfigEmpresa()
        {
            Identificador = 0x01;

            CPF_CNPJ = new byte[7];
            CEI = new byte[6];
            RazaoSocial = new byte[150];
            Local = new byte[100];

            _grp = 0x04;
            _cmd = 0x07;
            _tamanhoMsg = 266;
        }

        /// <summary>
        /// The parameters _cei, _razaoSocial and _local, and the local _cpf_cnpj, hide the fields
        /// with those names, so the reassignments below change only these locals and the fields are
        /// set through the properties. Only the string chosen by _utiliza_cnpj is read, so the
        /// other may be null.
        /// </summary>
        public MsgTCPAplicacaoRegistroLOGEmpregador(bool _utiliza_cnpj, string _razaoSocial, string _cpf, string _cnpj, string _cei, string _local)
        {
            InitConfigEmpresa();
            string _cpf_cnpj = String.Empty;

            if (_utiliza_cnpj)
            {
                // Strips separators and left-pads to 14 digits, for example CPF "123.456.789-09"
                // becomes "00012345678909", and the loop below packs it into 00 01 23 45 67 89 09.
                _cpf_cnpj = _cnpj.Replace(",", String.Empty).Replace(".", String.Empty).Replace("-", String.Empty).Replace("/", String.Empty).PadLeft(14, '0');
            }
            else
            {
                _cpf_cnpj = _cpf.Replace(",", String.Empty).Replace(".", String.Empty).Replace("-", String.Empty).Replace("/", String.Empty).PadLeft(14, '0');
            }

            // The CEI is only padded, not stripped, so any punctuation makes the hex parse throw
            // FormatException. Past 12 characters, only the first 12 are read.
            _cei = _cei.PadLeft(12, '0');

            // Text fields are padded with char 0xB0 to their fixed widths. Longer input is cut
            // to them.
            _razaoSocial = _razaoSocial.PadRight(150,Convert.ToChar(0xB0)).Substring(0, 150);
            _local = _local.PadRight(100, Convert.ToChar(0xB0)).Substring(0, 100);

            Identificador = _utiliza_cnpj ? (byte)0x01 : (byte)0x02;

            // Each pair of decimal digits is parsed as hex, so the digits are packed two per byte,
            // with "12" giving 0x12.
            for (int i = 0; i < 7; i++)
            {
                string temp = _cpf_cnpj.Substring(i * 2, 2);
                this.CPF_CNPJ[i] = byte.Parse(temp, System.Globalization.NumberStyles.HexNumber);
            }

            for (int i = 0; i < 6; i++)
            {
                string temp = _cei.Substring(i * 2, 2);
                this.CEI[i] = byte.Parse(temp, System.Globalization.NumberStyles.HexNumber);
            }

            // The byte count equals the 150 or 100 characters only under a single-byte default
            // encoding. With a multibyte one, 0xB0 and accented characters take more bytes and the
            // message grows past 266.
            this.RazaoSocial = Encoding.Default.GetBytes(_razaoSocial.ToCharArray());
            this.Local = Encoding.Default.GetBytes(_local.ToCharArray());
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _identificador;

            foreach (byte temp in _cpf_cnpj)
            {
                yield return temp;
            }

            foreach (byte temp in _cei)
            {
                yield return temp;
            }

            foreach (byte temp in _razaoSocial)
            {
                yield return temp;
            }

            foreach (byte temp in _local)
            {
                yield return temp;
            }


        }
    }
}

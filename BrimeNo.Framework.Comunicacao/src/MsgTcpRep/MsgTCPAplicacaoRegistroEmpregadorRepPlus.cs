/*
 * Builds the employer-registration message, group 0x0B command 0x01, and writes it out as bytes.
 * InitConfigEmpresa sets the group, the command, the length and the fixed-size default fields, and
 * both constructors call it first. The parameterized constructor then packs the CPF or CNPJ and
 * the CEI as digit pairs, each pair read as one hex byte. It also fixes the company name and the
 * location to 150 and 100 characters before encoding them. GetEnumerator writes the group, the
 * command, the identifier as an ASCII digit, then the four byte fields in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoRegistroEmpregadorRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0B;
        private const byte CMD = 01;

        private byte _identificador;

        private byte[] _cpf_cnpj;

        private byte[] _cei;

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

       
        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public MsgTCPAplicacaoRegistroEmpregadorRepPlus()
            : base()
        {
            InitConfigEmpresa();
        }

        private void InitConfigEmpresa()
        {

            Identificador = 1;
            // Seven bytes hold fourteen digits, two per byte.
            CPF_CNPJ = new byte[7];
            CEI = new byte[6];
            RazaoSocial  = new byte[150] ;
            Local = new byte[100];
          

            _grp = GRP;
            _cmd = CMD;
           

            // 266 bytes: the four fields, one identifier byte, and the group and command bytes.
            _tamanhoMsg = 7 + 6 + 150 + 100 + 1 + 2;

            for (int i = 0; i < 6; i++)
            {
                // These blanks stay in place when the CEI argument is empty or whitespace.
                CEI[i] = 0xB0;//branco na tabela ascii
            }

        }

        /// <summary>
        /// The parameters share names with the fields, so the assignments to _razaoSocial, _local
        /// and _cei below change only the parameters; the fields are filled through the properties.
        /// </summary>
        public MsgTCPAplicacaoRegistroEmpregadorRepPlus(bool _utiliza_cnpj,  string _razaoSocial, string _cpf, string _cnpj, string _cei, string _local)
            : base()
        {            
            InitConfigEmpresa();

            string cpfCnpjTratado = String.Empty;

            if (_utiliza_cnpj)
            {
                // Punctuation is stripped and zeros are added on the left, so "12.345.678/0001-90"
                // becomes "12345678000190".
                cpfCnpjTratado = _cnpj.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador= 0x01; //CNPJ

            }
            else
            {
                cpfCnpjTratado = _cpf.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador = 0x02; //CPF
            }


            
            // PadRight fills up to the field size with 0xB0; a longer text is cut to the field size.
            _razaoSocial = _razaoSocial.PadRight(150, Convert.ToChar(0xB0)).Substring(0, 150);
            _local = _local.PadRight(100, Convert.ToChar(0xB0)).Substring(0, 100);

            this.Identificador = Convert.ToByte(this._identificador);

            //cpf cnpj

            for (int j = 0; j < 7; j++)
            {
                string bbb = cpfCnpjTratado.Substring(j * 2, 2);

                // Each digit pair is parsed as hex, so "12" becomes 0x12; a non-hex character
                // throws FormatException.
                this.CPF_CNPJ[j] = byte.Parse(bbb, System.Globalization.NumberStyles.HexNumber);
            }

            //cei

            if (_cei.Trim().Length > 0)
            {

                // The CEI is padded on the left to twelve digits, and only its first twelve
                // characters are read, as six packed pairs.
                _cei = _cei.PadLeft(12, '0');

                for (int j = 0; j < 6; j++)
                {
                    string bbb = _cei.Substring(j * 2, 2);

                    this.CEI[j] = byte.Parse(bbb, System.Globalization.NumberStyles.HexNumber);
                }
            }



            this.RazaoSocial = Encoding.Default.GetBytes(_razaoSocial.ToCharArray());
            this.Local = Encoding.Default.GetBytes(_local.ToCharArray());

        }
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // The identifier goes out as its digit character, so 1 (CNPJ) sends 0x31 and 2 (CPF)
            // sends 0x32.
            yield return Convert.ToByte(Convert.ToChar(this._identificador.ToString()));
            
            foreach (byte item in CPF_CNPJ)
            {
                yield return item;
            }

            foreach (byte item in CEI)
            {
                yield return item;
            }

            foreach (byte item in RazaoSocial)
            {
                yield return item;
            }

            foreach (byte item in Local)
            {
                yield return item;
            }
            
        }
    }
}

/*
 * Builds the 266-byte employer registration message (group 4, command 2). InitConfigEmpresa sets
 * the header, identifier 1 and fixed-size zeroed arrays, with the CEI filled with 0xB0. The full
 * constructor then packs CPF or CNPJ and CEI text into decimal digit pairs, and turns the name and
 * location text into padded fixed-width byte arrays. GetEnumerator emits the fields in the order
 * listed beside _tamanhoMsg.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Mensagem que registra os dados do empregador
    /// </summary>
    public class MsgTCPAplicacaoRegistroEmpregador : MsgTcpAplicacaoBase
    {
        private const byte GRP = 4;
        private const byte CMD = 2;

        private byte _identificador; // 1 - CNPJ; 2 - CPF

        private byte[] _cpf_cnpj; // 7 Bytes HEX BCD - 14 digitos
        private byte[] _cei; // 6 Bytes HEX BCD - 12 digitos

        private byte[] _razaoSocial; // 150 bytes, preenchido com 0xB0
        private byte[] _local;    // 100 bytes, preenchido com 0xB0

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

        public MsgTCPAplicacaoRegistroEmpregador()
        {
            InitConfigEmpresa();
        }

        void InitConfigEmpresa()
        {
            this.Identificador = 0x01;

            this.CPF_CNPJ = new byte[7];

            this.CEI = new byte[6];

            this.RazaoSocial = new byte[150];
            this.Local = new byte[100];

            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 266; // 2 GRP/CMD + 1 Identificador + 7 CPF/CNPJ + 6 CEI + 150 Razão + 100 Local

            // A blank CEI goes out as six 0xB0 bytes, because the full constructor overwrites
            // these only when CEI text is given.
            for (int i = 0; i < 6; i++)
                this.CEI[i] = 0xB0;
        }
        public MsgTCPAplicacaoRegistroEmpregador(bool _utiliza_cnpj, string _razaoSocial, string _cpf, string _cnpj, string _cei, string _local)
        {
            InitConfigEmpresa();

            string cpfcnpj = string.Empty;
            if (_utiliza_cnpj)
            {
                // Separators are removed and the digits left-padded to 14. So "12.345.678/0001-90"
                // becomes "12345678000190", and a CPF such as "123.456.789-09" in the other branch
                // becomes "00012345678909".
                cpfcnpj = _cnpj.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador = 0x01;
            }
            else
            {
                cpfcnpj = _cpf.Replace(",", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).PadLeft(14, '0');
                this._identificador = 0x02;
            }

            // The text fields are padded with the character 0xB0 up to their fixed widths of 150
            // and 100, and a longer text is cut to them.
            _razaoSocial = _razaoSocial.PadRight(150, Convert.ToChar(0xb0)).Substring(0, 150);
            _local = _local.PadRight(100, Convert.ToChar(0xb0)).Substring(0, 100);

            this.Identificador = Convert.ToByte(_identificador);

            // Each pair of digits is parsed as hex, which packs two decimal digits into one byte,
            // so "12" becomes 0x12. Only the first 14 characters are used, and a character that is
            // not a hex digit makes byte.Parse throw.
            for (int i = 0; i < 7; i++)
            {
                string s = cpfcnpj.Substring(i * 2, 2);

                this.CPF_CNPJ[i] = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
            }

            // The CEI is not stripped of separators, so it must be digits only. It is left-padded
            // to 12, and its first 12 characters are packed two digits per byte like the CPF or
            // CNPJ.
            if (_cei.Trim().Length>0)
            {
                _cei = _cei.PadLeft(12, '0');
                for (int i = 0; i < 6; i++)
                {
                    string s = _cei.Substring(i * 2, 2);

                    this.CEI[i] = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
                }
            }

            // The 150 and 100 byte widths hold when Encoding.Default maps each character to one
            // byte, in which case each 0xB0 pad character becomes byte 0xB0.
            this.RazaoSocial = System.Text.Encoding.Default.GetBytes(_razaoSocial.ToCharArray());
            this.Local = System.Text.Encoding.Default.GetBytes(_local.ToCharArray());

        }

        /// <summary>
        /// Retorna a enumeração de bytes do objeto.
        /// </summary>
        /// <returns>Enumerador de bytes</returns>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            yield return _identificador;

            foreach (byte b in this._cpf_cnpj)
                yield return b;

            foreach (byte b in this._cei)
                yield return b;

            foreach (byte b in this._razaoSocial)
                yield return b;

            foreach (byte b in this._local)
                yield return b;

        }
    }
}

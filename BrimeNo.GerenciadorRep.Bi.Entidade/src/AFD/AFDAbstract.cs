using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    /// <summary>
    /// One record of the punch record file: formarObjeto reads a line of the Portaria 1510 layout,
    /// formarAFD671 writes it in the Portaria 671 layout. The converter sets nsr, tipo, gmt,
    /// cpfResponsavel and lstEmpregado before calling formarAFD671.
    /// </summary>
    public abstract class AFDAbstract
    {
        public string nsr { get; set; }
        public int tipo { get; set; }
        public string gmt { get; set; }
        public string cpfResponsavel { get; set; }
        public List<Empregado> lstEmpregado { get; set; }
        public string erro { get; set; }

        public abstract void formarObjeto(string linha);

        public abstract string formarAFD671();

        /// <summary>
        /// Reads "ddMMyyyyHHmm".
        /// </summary>
        protected DateTime extrairDataHora(string dataHora)
        {
            return DateTime.ParseExact(dataHora, "ddMMyyyyHHmm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "ddMMyyyy".
        /// </summary>
        protected DateTime extrairSomenteData(string data)
        {
            return DateTime.ParseExact(data, "ddMMyyyy", CultureInfo.InvariantCulture);
        }

        protected string RetiraZeroEsquerda(string texto)
        {
            return texto.TrimStart('0');
        }

        /// <summary>
        /// CRC-16/KERMIT of the record text, as 4 upper-case hex digits.
        /// </summary>
        protected string CRC16(string texto)
        {
            ushort crc = 0;
            foreach (byte b in Encoding.GetEncoding(1252).GetBytes(texto))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
            }
            return crc.ToString("X4");
        }

        /// <summary>
        /// Checks the two check digits of an 11-digit CPF.
        /// </summary>
        protected bool ValidaCPF(string cpf)
        {
            if (cpf == null || cpf.Length != 11)
                return false;
            foreach (char c in cpf)
                if (!char.IsDigit(c))
                    return false;
            if (cpf == new string(cpf[0], 11))
                return false;
            for (int dv = 9; dv < 11; dv++)
            {
                int soma = 0;
                for (int i = 0; i < dv; i++)
                    soma += (cpf[i] - '0') * (dv + 1 - i);
                int resto = soma * 10 % 11 % 10;
                if (resto != cpf[dv] - '0')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A 12-digit PIS field starting with 8 holds a CPF in its last 11 digits.
        /// </summary>
        protected string formarCPF(string pis)
        {
            return pis.Substring(pis.Length - 11);
        }
    }
}

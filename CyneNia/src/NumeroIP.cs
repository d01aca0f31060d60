using System;
using System.Text.RegularExpressions;

namespace CyneNia
{
    public class NumeroIP
    {
        #region Método Estático
        /// <summary>
        /// Método que verifica se um número de IP é válido ou não
        /// </summary>
        /// <param name="ip">Número do IP</param>
        /// <returns></returns>
        public static bool ValidarNumeroIp(string ip)
        {
            // The first octet must be 1 to 255, so addresses starting with 0 fail. Leading zeros
            // are refused in every octet.
            string patternIP = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            Regex check = new Regex(patternIP);
            bool valid = false;
            if (ip == "")
            {
                valid = false;
            }
            else if (ip.ToLower() == "localhost")
            {
                valid = true;
            }
            else
            {
                valid = check.IsMatch(ip, 0);
            }
            return valid;
        }
        #endregion
    }
}

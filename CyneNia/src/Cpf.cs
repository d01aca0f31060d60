/*
 * Validates a CPF. It cleans the input and rejects wrong lengths, non-digits and repeated digits,
 * then recomputes both check digits from the first nine digits and compares them with the last
 * two.
 */
using System;

namespace CyneNia
{
    public class Cpf
    {
        #region Metodos Estaticos
        /// <summary>
        /// Metodo que verifica se um cpf é válido
        /// </summary>
        /// <param name="cpf"></param>
        /// <returns></returns>
        public static bool ValidarCpf(string cpf)
        {
            int[] multiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

            cpf = cpf.Trim();

            cpf = cpf.Replace(".", "").Replace("-", "");
            
            if (cpf.Length != 11)
                return false;

            foreach (char c in cpf)
                if (c < '0' || c > '9')
                    return false;

            // Removing every copy of the first character leaves nothing only when all eleven
            // digits are equal, such as 11111111111, which is refused.
            if (cpf.Replace(cpf[0].ToString(), "").Length == 0)
                return false;

            string tempCpf = cpf.Substring(0, 9);

            int soma = 0;

            for (int i = 0; i < 9; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];

            int resto = soma % 11;
            
            // A remainder below 2 gives digit 0; otherwise the digit is 11 minus the remainder, so
            // a remainder of 7 gives 4.
            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            string digito = resto.ToString();
            // The second check digit is weighted over the nine base digits plus the first computed
            // digit, using weights 11 down to 2.
            tempCpf += digito;
            soma = 0;

            for (int i = 0; i < 10; i++)
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador2[i];

            resto = soma % 11;

            if (resto < 2)
                resto = 0;
            else
                resto = 11 - resto;

            digito += resto.ToString();

            return cpf.EndsWith(digito);
        }
        #endregion
    }
}

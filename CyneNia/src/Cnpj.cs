/*
 * Checks whether a CNPJ string has correct check digits. It strips separators, refuses the
 * all-zeros number, and recomputes the last two digits from weighted sums modulo 11.
 */
using System;

namespace CyneNia
{
    public class Cnpj
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que valida se o número do CNPj é valído ou não
        /// </summary>
        /// <param name="cnpj">CNPJ a ser validado</param>
        /// <returns></returns>
        public static bool ValidarCnpj(string cnpj)
        {
            // Only slash, dot and hyphen are removed; spaces or letters stay, make int.Parse
            // throw, and the catch returns false.
            cnpj = cnpj.Replace("/", "");
            cnpj = cnpj.Replace(".", "");
            cnpj = cnpj.Replace("-", "");

            if (cnpj == "00000000000000")
            {
                return false;
            }
            else
            {
                // Weights for both check digits: the first sum reads from position 1, so digit 0
                // gets weight 5 there and weight 6 in the second sum.
                string _StrValidar = "6543298765432";
                int[] ArrCnpj = new int[14];
                int[] ArrStrVal = new int[2] { 0, 0 };
                int[] ArrResto = new int[2] { 0, 0 };
                bool[] ArrValidar = new bool[2] { false, false };

                try
                {
                    for (int i = 0; i < 14; i++)
                    {
                        // A cleaned string shorter than 14 characters makes Substring throw, which
                        // also ends in false.
                        ArrCnpj[i] = int.Parse(cnpj.Substring(i, 1));
                        if (i <= 11)
                        {
                            ArrStrVal[0] += ArrCnpj[i] * int.Parse(_StrValidar.Substring(i + 1, 1));
                        }
                        if (i <= 12)
                        {
                            ArrStrVal[1] += ArrCnpj[i] * int.Parse(_StrValidar.Substring(i, 1));
                        }
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        ArrResto[i] = ArrStrVal[i] % 11;
                        // A remainder of 0 or 1 requires check digit 0; otherwise the digit must
                        // be 11 minus the remainder, e.g. a sum of 80 gives 80 % 11 = 3, so 8 is
                        // required.
                        if (ArrResto[i] == 0 || ArrResto[i] == 1)
                        {
                            ArrValidar[i] = (ArrCnpj[12 + i] == 0);
                        }
                        else
                        {
                            ArrValidar[i] = (ArrCnpj[12 + i] == 11 - ArrResto[i]);
                        }
                    }

                    return (ArrValidar[0] && ArrValidar[1]);
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion
    }
}

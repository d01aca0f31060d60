/*
 * Turns DateTime values into "HH:mm" and "dd/MM/yyyy" text and checks whether strings in those
 * shapes hold a real time or calendar date. IsDate splits the text, parses its parts, then uses
 * the Mes constants as switch labels and the Dias constants as day limits. For February it asks
 * isBissexto whether the year is a leap year.
 */
using System;
using System.Windows.Forms;

namespace BrimeNo.GerenciadorRep.Ferramentas
{
    public class ValidaFormato
    {
        /// <summary>
        /// Keeps only hour and minute on a 24-hour clock and drops seconds, so 9:05:30 PM gives
        /// "21:05", a shape IsHour accepts.
        /// </summary>
        public static string ConvertDateTimeToHour(DateTime dt)
        {
            String hour;
            hour = dt.Hour.ToString().PadLeft(2, '0') + ":" + dt.Minute.ToString().PadLeft(2, '0');
            return hour;
        }

        public static bool IsHour(string hour)
        {
            // Parts after the second are ignored, so "12:30:45" is checked as 12 and 30.
            string[] horaSplit = hour.Split(':');
            int hor, min;

            // A missing ':' makes horaSplit[1] out of range, and a non-numeric or empty part makes
            // Convert.ToInt32 throw; the catch turns both into false.
            try
            {
                hor = Convert.ToInt32(horaSplit[0]);
                min = Convert.ToInt32(horaSplit[1]);
            }
            catch
            {
                return false;
            }

            // Accepts 00:00 through 23:59; "24:00" or "10:60" gives false.
            if (hor >= 0 && hor<24 && min>=0 && min<60) 
            {
                return true;
            }

            return false;
        }

        public static string ConvertDateTimeToDate(DateTime dt)
        {
            String date;
            // PadLeft(2) never shortens the year, so 2024 stays "2024" and the result is, for
            // example, "07/03/2024".
            date = dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Month.ToString().PadLeft(2, '0')
                + "/" + dt.Year.ToString().PadLeft(2, '0');
            return date;
        }

        public static bool IsDate(String data)
        {
            bool status = true;

            // A null or empty string skips every check and ends as false.
            if (!String.IsNullOrEmpty(data))
            {
                String[] dataSplit = data.Split('/');

                // Only too few parts are rejected; parts after the third are ignored.
                if (dataSplit.Length < 3)
                {
                    return false;
                }

                if (dataSplit[0].Equals("  ") || dataSplit[1].Equals("  ") || dataSplit[2].Equals("  "))
                {
                    return false;
                }

                // After trimming, day and month need at least two characters and the year needs
                // four, so "5/3/2024" fails here while "05/03/2024" passes on.
                if (dataSplit[0].Trim().Length < 2 || dataSplit[1].Trim().Length < 2 || dataSplit[2].Trim().Length < 4)
                {
                    return false;
                }

                int dia, mes, anoInt;
                // TryParse rejects text that is not a number without throwing, so "ab/03/2024"
                // returns false before any range check.
                if (!int.TryParse(dataSplit[0].Trim(), out dia) || !int.TryParse(dataSplit[1].Trim(), out mes)
                    || !int.TryParse(dataSplit[2].Trim(), out anoInt))
                {
                    return false;
                }

                // Verifica o mês
                if (mes < 1 || mes > 12)
                {
                    // An out-of-range month only clears status; the day switch below is then
                    // skipped and false is returned at the end.
                    status = false;
                }

                // Verifica os dias
                if (status)
                {
                    // Each case checks the day from 1 to that month's Dias limit; no default is
                    // needed because only months 1 to 12 reach this point.
                    switch (mes)
                    {
                        case Mes.JAN:
                            if (dia >= 1 && dia <= Dias.JAN) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.FEV:
                            // February uses Dias.FEV (29) in leap years and 28 otherwise, so
                            // "29/02/2023" gives false and "29/02/2024" gives true.
                            if (isBissexto(anoInt))
                            {
                                if (dia >= 1 && dia <= Dias.FEV) { /* tudo certo */ }
                                else
                                    status = false;
                            }
                            else
                            {
                                if (dia >= 1 && dia <= 28) { /* tudo certo */ }
                                else
                                    status = false;
                            }
                            break;
                        case Mes.MAR:
                            if (dia >= 1 && dia <= Dias.MAR) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.ABR:
                            if (dia >= 1 && dia <= Dias.ABR) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.MAI:
                            if (dia >= 1 && dia <= Dias.MAI) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.JUN:
                            if (dia >= 1 && dia <= Dias.JUN) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.JUL:
                            if (dia >= 1 && dia <= Dias.JUL) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.AGO:
                            if (dia >= 1 && dia <= Dias.AGO) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.SET:
                            if (dia >= 1 && dia <= Dias.SET) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.OUT:
                            if (dia >= 1 && dia <= Dias.OUT) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.NOV:
                            if (dia >= 1 && dia <= Dias.NOV) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                        case Mes.DEZ:
                            if (dia >= 1 && dia <= Dias.DEZ) { /* tudo certo*/ }
                            else
                                status = false;
                            break;
                    }
                }
            }
            else
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Applies the Gregorian rule: divisible by 4, except century years, which must also be
        /// divisible by 400.
        /// </summary>
        public static bool isBissexto(int ano)
        {
            bool bissexto = false;

            // Takes the third and fourth digits of the year, which for a four-digit year are its
            // last two, so 1900 gives "00" and marks a century year.
            String anoString = ano.ToString().Substring(2, 2);

            int resto = ano % 4;

            if (resto == 0)
            {
                if (anoString.Equals("00"))
                {
                    // For a century year the rule tightens to divisibility by 400: 1900 % 400 is
                    // 300, so not a leap year, while 2000 % 400 is 0, so it is.
                    resto = ano % 400;

                    if (resto == 0)
                    {
                        bissexto = true;
                    }
                }
                else
                {
                    bissexto = true;
                }
            }

            return bissexto;
        }
    }


    /// <summary>
    /// Month numbers from 1 to 12 serve as the case labels of IsDate's switch, so each case matches
    /// the value parsed from the month part.
    /// </summary>
    public struct Mes
    {
        public const int JAN = 1;
        public const int FEV = 2;
        public const int MAR = 3;
        public const int ABR = 4;
        public const int MAI = 5;
        public const int JUN = 6;
        public const int JUL = 7;
        public const int AGO = 8;
        public const int SET = 9;
        public const int OUT = 10;
        public const int NOV = 11;
        public const int DEZ = 12;
    }

    /// <summary>
    /// Holds the largest valid day for each month; IsDate uses FEV only when isBissexto reports a
    /// leap year and uses a fixed 28 otherwise.
    /// </summary>
    public struct Dias
    {
        public const int JAN = 31;
        public const int FEV = 29; // Faz as verificações de ano bissexto separadas
        public const int MAR = 31;
        public const int ABR = 30;
        public const int MAI = 31;
        public const int JUN = 30;
        public const int JUL = 31;
        public const int AGO = 31;
        public const int SET = 30;
        public const int OUT = 31;
        public const int NOV = 30;
        public const int DEZ = 31;
    }

    public struct Hour
    {
        public const String DEFAULT = " 01:01:01";
    }
}

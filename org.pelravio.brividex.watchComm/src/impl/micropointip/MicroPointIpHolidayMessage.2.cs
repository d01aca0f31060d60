/*
 * Turns a holiday collection into bytes: each holiday adds day then month as two-digit text, and
 * an empty collection gives an empty string.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{   
    class MicroPointIpHolidayMessage : AbstractMessage
    {
        public HolidayCollection Holidays { get; set; }

        public override byte[] GetData()
        {
            string result = "";

            foreach (Holiday holiday in Holidays)
            {
                try
                {
                    // Builds a date in the current year only to check that day and month are
                    // valid; an invalid pair such as 31/04, or 29/02 in a non-leap year, becomes
                    // an ArgumentException.
                    new DateTime(DateTime.Now.Year, (int)holiday.Month, holiday.Day);
                }
                catch (Exception)
                {
                    throw new ArgumentException("Invalid element in holidayCollection.");
                }

                // Day then month, so 25 December adds "2512".
                result += holiday.Day.ToString("00");
                result += holiday.Month.ToString("00");
            }
            return Util.StringToByteArray(result);
        }
    }
}

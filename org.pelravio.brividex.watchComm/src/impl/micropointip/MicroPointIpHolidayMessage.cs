/*
 * Turns Holidays into text of four digits per holiday, day then month, each padded to two digits,
 * and hands it to Util.StringToByteArray; 25 December becomes "2512".
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Net.Sockets;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpHolidayMessage : AbstractMessage
    {
        public HolidayCollection Holidays
        {
            get; 
            set;
        }

        public override byte[] GetData()
        {
            String holidayData = "";

            foreach (Holiday h in Holidays)
            {
                try
                {
                    // The DateTime is built only as a check in the current year, so a day the
                    // month lacks, such as 31 April, or 29 February outside leap years, throws
                    // ArgumentException.
                    DateTime holiday = new DateTime(DateTime.Now.Year, h.Month, h.Day);
                }
                catch (Exception)
                {
                    throw new ArgumentException("Invalid element in holidayCollection.");
                }

                holidayData += h.Day.ToString("00");
                holidayData += h.Month.ToString("00");
            }

            return Util.StringToByteArray(holidayData);
        }
    }
}

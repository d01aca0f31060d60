/*
 * Builds the seven-byte payload that sets the device clock: day, month, two-digit year, a weekday
 * byte, hour, minute and second.
 */
namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    using System;
    using org.pelravio.brividex.watchComm.api;

    /// <summary>
    /// Mensaje de the Set Date.
    /// </summary>
    internal class MiniPointSetDateMessage : AbstractMessage
    {
        public const int SET_DATE_MESSAGE_SIZE = 7;
        private DateTime date;
        public MiniPointSetDateMessage(DateTime date)
        {
            this.date = date;
        }

        public MiniPointSetDateMessage()
        {
            // Without an argument the message carries the local time when it is constructed, not
            // when it is sent.
            this.date = DateTime.Now;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// The year is offset from 2000 before conversion; the weekday byte puts DayOfWeek plus one
        /// in the high nibble, so Sunday gives 0x10 and Saturday gives 0x70.
        /// </summary>
        public override byte[] GetData()
        {
            // Establecer la fecha del reloj con la fecha proporcionada
            return new byte[] { Util.Int64ToBCD(date.Day)[0],
                                Util.Int64ToBCD(date.Month)[0] ,
									Util.Int64ToBCD(date.Year - 2000)[0] , (byte)(((int)date.DayOfWeek + 1) << 4), 
									Util.Int64ToBCD(date.Hour)[0] ,
									Util.Int64ToBCD(date.Minute)[0] ,
									Util.Int64ToBCD(date.Second)[0]
                              };
        }

        public override int GetSize()
        {
            return SET_DATE_MESSAGE_SIZE;
        }
    }
}

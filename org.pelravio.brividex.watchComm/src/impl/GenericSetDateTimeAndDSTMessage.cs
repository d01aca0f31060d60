/*
 * Builds the 11-byte set-date-and-DST message sent to a watch. The date and the optional DST start
 * and end are held as fields, and GetData packs them one byte per value, each byte taken from
 * Util.Int64ToBCD. If either DST end is missing, the DST section is sent as zeros.
 */
namespace org.pelravio.brividex.watchComm.impl {
    using System;
    using api;

    /// <summary>
    /// Implementation of the GenericSetDateTimeAndDSTMessage.
    /// 
    /// Implementation technical order ID: 02552
    /// 
    /// The Date and Daylight Saving Time Message. Transmitted by the watch through LAN/WAN/RS232 and TCP/IP links.
    /// </summary>
    internal class GenericSetDateTimeAndDSTMessage : AbstractMessage {

        public const int GENERIC_DATE_AND_DST_MESSAGE_SIZE = 11;
        private DateTime date;
        /// <summary>
        /// Null means no daylight saving period has been set.
        /// </summary>
        private Nullable<DateTime> dstBegining, dstEnding;

        #region # Attributes Encapsulation
        public DateTime Date {
            get { return this.date; }
            set { this.date = value; }
        }
        public Nullable<DateTime> DSTBegining {
            get { return this.dstBegining; }
            set { this.dstBegining = value; }
        }
        public Nullable<DateTime> DSTEnding {
            get { return this.dstEnding; }
            set { this.dstEnding = value; }
        }
        #endregion

        /// <summary>
        /// Both DST dates passed here are non-null, so GetData will always write a DST section.
        /// </summary>
        public GenericSetDateTimeAndDSTMessage(DateTime date, DateTime dstBeginig, DateTime dstEnding) : base(MessageType.SetDateAndDST) {

            this.date = date;
            this.dstBegining = dstBeginig;
            this.dstEnding = dstEnding;
        }

        /// <summary>
        /// Leaves Date at DateTime.MinValue and both DST values null until the properties are set.
        /// </summary>
        public GenericSetDateTimeAndDSTMessage() : base(MessageType.SetDateAndDST) {
        }

        public override string ToString() {
            String result = "Date and Daylight Saving Time Message";
            result += "\nDate and Time: " + this.date.ToString();
            result += "\nDaylight Saving Time Begining: " + this.dstBegining.ToString();
            result += "\nDaylight Saving Time End: " + this.dstEnding.ToString();
            return result;
        }

        public override byte[] GetData() {
            byte[] data = new Byte[GENERIC_DATE_AND_DST_MESSAGE_SIZE];
            // Byte layout: day, month, two-digit year, a zero byte, hour, minute, second, DST
            // start day and month, then DST end day and month.
            data[0] = Util.Int64ToBCD(this.Date.Day)[0];
            data[1] = Util.Int64ToBCD(this.Date.Month)[0];
            // The year is sent as an offset from 2000. For example, 2024 is sent as 24.
            data[2] = Util.Int64ToBCD(this.Date.Year - 2000)[0];
            data[3] = 0;
            data[4] = Util.Int64ToBCD(this.Date.Hour)[0];
            data[5] = Util.Int64ToBCD(this.Date.Minute)[0];
            data[6] = Util.Int64ToBCD(this.Date.Second)[0];
            // If either DST date is null, all four DST bytes are zero, so a start without an end
            // is not sent.
            if (this.DSTBegining == null || this.DSTEnding == null) {
                data[7] = 0;
                data[8] = 0;
                data[9] = 0;
                data[10] = 0;
            } else {
                // Only the day and month of each DST date are sent; their year and time are
                // dropped.
                data[7] = Util.Int64ToBCD(((DateTime)this.DSTBegining).Day)[0];
                data[8] = Util.Int64ToBCD(((DateTime)this.DSTBegining).Month)[0];
                data[9] = Util.Int64ToBCD(((DateTime)this.DSTEnding).Day)[0];
                data[10] = Util.Int64ToBCD(((DateTime)this.DSTEnding).Month)[0];
            }
            return data;
        }
        public override int GetSize() {
            return GENERIC_DATE_AND_DST_MESSAGE_SIZE;
        }
    }
}

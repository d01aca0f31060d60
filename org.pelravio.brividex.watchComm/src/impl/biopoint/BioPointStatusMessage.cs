/*
 * Decodes the BioPoint status reply from fixed offsets: card digit limits, check type, a
 * denied-access flag, clock date and time, firmware version, and record and card-list counters.
 * Most fields are packed BCD stored most significant byte first, so each is copied into holder in
 * reverse before Util.BCDtoInt32, which expects the lowest digits in byte 0.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Represents the BioPoint Status Message, used to get informations 
    /// about the time clock statistics
    /// </summary>
    [Guid("0395C187-7E52-49a5-A22C-537504A2E1D2")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BioPointStatusMessage : org.pelravio.brividex.watchComm.api.AbstractStatusMessage
    {
        public const int BIOPOINT_STATUS_MESSAGE_SIZE = 52;

        public BioPointStatusMessage(byte[] data)
            : base()
        {
            // Only a minimum length is enforced; bytes past offset 51 are ignored.
            if (data == null || data.Length < BIOPOINT_STATUS_MESSAGE_SIZE)
            {
                throw new NotSupportedException();
            }
            byte[] holder = new byte[1];

            holder[0] = data[15];
            this.MinDigitCard = byte.Parse(org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder).ToString());

            holder = new byte[1];
            holder[0] = data[14];
            this.MaxDigitCard = byte.Parse(org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder).ToString());

            // Bytes 46-47 form a four-digit BCD value, and byte.Parse throws OverflowException
            // when it exceeds 255.
            holder = new byte[2];
            holder[0] = data[47];
            holder[1] = data[46];
            this.LotterySampleRate = byte.Parse(org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder).ToString());

            // CheckType and the denied-access flag are raw bytes, not BCD, and only the value 1 at
            // byte 50 counts as true.
            this.CheckType = data[16];

            this.RecordDeniedAccess = data[50] == 1 ? true : false;

            byte[] year = new byte[1];
            byte[] month = new byte[1];
            byte[] day = new byte[1];
            byte[] hour = new byte[1];
            byte[] minutes = new byte[1];

            // The date bytes are day 17, month 18, two-digit year 19 (offset by 2000), hour 20 and
            // minute 21. An impossible date makes the DateTime constructor throw
            // ArgumentOutOfRangeException out of this constructor.
            year[0] = data[19];
            month[0] = data[18];
            day[0] = data[17];
            hour[0] = data[20];
            minutes[0] = data[21];
            this.Date = new DateTime((int)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(year) + 2000,
                                     (int)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(month),
                                     (int)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(day),
                                     (int)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(hour),
                                     (int)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(minutes),
                                     00);

            // For example, data[0] = 0x01 and data[1] = 0x23 give holder {0x23, 0x01}, which
            // decodes to 123 and is stored as "123".
            holder = new byte[2];
            holder[1] = data[0];
            holder[0] = data[1];
            this.FirmwareVersion = org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder).ToString();

            // The same three-byte holder is reused for counters at offsets 2-4, 5-7, 8-10 and
            // 11-13, with all three bytes overwritten before each decode.
            holder = new byte[3];
            holder[0] = data[4];
            holder[1] = data[3];
            holder[2] = data[2];
            this.RecordsSize = org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder);

            holder[0] = data[7];
            holder[1] = data[6];
            holder[2] = data[5];
            this.RecordsCount = org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder);

            holder[0] = data[10];
            holder[1] = data[9];
            holder[2] = data[8];
            this.CardListSize = org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder);

            holder[0] = data[13];
            holder[1] = data[12];
            holder[2] = data[11];
            this.CardsInList = org.pelravio.brividex.watchComm.impl.Util.BCDtoInt32(holder);
        }

        public BioPointStatusMessage() : base() { }

        public override int GetSize()
        {
            return BIOPOINT_STATUS_MESSAGE_SIZE;
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }
    }
}

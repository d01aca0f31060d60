/*
 * Parses a fixed 37-byte status response into the AbstractStatusMessage properties, converting
 * packed decimal fields with Util.BCDtoInt32. The message is receive-only, because GetData throws.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    [Guid("51AE264B-680F-4284-A7F2-C6AD1DE7FA48")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MiniPointStatusMessage : AbstractStatusMessage
    {
        public const Int32 MINIPOINT_STATUS_MESSAGE_SIZE = 37;

        /// <summary>
        /// Any buffer other than exactly 37 bytes throws NotSupportedException. Two-byte values are
        /// placed into the array in the reverse of their buffer order before conversion: firmware
        /// from bytes 35-36, records size from 0-1, records count from 2-3 and card list size from
        /// 5-6.
        /// </summary>
        public MiniPointStatusMessage(byte[] data)
        {
            if (data == null || data.Length != MINIPOINT_STATUS_MESSAGE_SIZE)
                throw new NotSupportedException();

            CheckType = data[34];
            RecordDeniedAccess = false;

            byte[] version = new byte[2];
            version[1] = data[35];
            version[0] = data[36];
            FirmwareVersion = Util.BCDtoInt32(version).ToString();

            byte[] yearByte = new byte[1];
            byte[] monthByte = new byte[1];
            byte[] dayByte = new byte[1];
            byte[] hourByte = new byte[1];
            byte[] minuteByte = new byte[1];

            // Day, month, year, hour and minute sit at bytes 9-13. The year is offset from 2000,
            // so a year byte decoding to 24 gives 2024. Seconds are always 0, and an impossible
            // date makes the DateTime constructor throw.
            yearByte[0] = data[11];
            monthByte[0] = data[10];
            dayByte[0] = data[9];
            hourByte[0] = data[12];
            minuteByte[0] = data[13];

            Date = new DateTime(2000 + (Int32)Util.BCDtoInt32(yearByte), (Int32)Util.BCDtoInt32(monthByte), (Int32)Util.BCDtoInt32(dayByte),
                (Int32)Util.BCDtoInt32(hourByte), (Int32)Util.BCDtoInt32(minuteByte), 0);

            version = new byte[2];
            version[0] = data[1];
            version[1] = data[0];
            RecordsSize = Util.BCDtoInt32(version);

            version[0] = data[3];
            version[1] = data[2];
            RecordsCount = Util.BCDtoInt32(version);

            version[0] = data[6];
            version[1] = data[5];
            CardListSize = Util.BCDtoInt32(version);
        }

        public MiniPointStatusMessage()
        {
        }

        public override int GetSize()
        {
            return MINIPOINT_STATUS_MESSAGE_SIZE;
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

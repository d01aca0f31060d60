/*
 * Decodes a 52-byte MicroPoint status reply into the properties inherited from
 * AbstractStatusMessage. The message is only read, so GetData throws. Every field is BCD at a
 * fixed offset, and each multi-byte field is copied with its bytes reversed before
 * Util.BCDtoInt32, so the byte at the lower data offset lands at the higher array index. A null
 * array, or any length other than 52, throws InvalidOperationException before anything is read.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    [Guid("269480B7-B13C-4db1-8A42-9D0329A56A98")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MicroPointStatusMessage : AbstractStatusMessage
    {
        public const int MICROPOINT_STATUS_MESSAGE_SIZE = 52;

        public MicroPointStatusMessage() : base(){}//necessario para COM ser acessado pelo Delphi

        public MicroPointStatusMessage(Byte[] data)
            : base()
        {
            if (data == null || data.Length != MICROPOINT_STATUS_MESSAGE_SIZE)
            {
                throw new InvalidOperationException("Invalid or null parameter");
            }

            Byte[] paramByte = new Byte[1];

            paramByte[0] = data[15];
            MinDigitCard = Byte.Parse(Util.BCDtoInt32(paramByte).ToString());

            paramByte = new Byte[1];
            paramByte[0] = data[14];
            MaxDigitCard = Byte.Parse(Util.BCDtoInt32(paramByte).ToString());

            paramByte = new Byte[2];
            paramByte[0] = data[47];
            paramByte[1] = data[46];
            // The decoded value passes through Byte.Parse, so any value above 255 throws
            // OverflowException.
            LotterySampleRate = Byte.Parse(Util.BCDtoInt32(paramByte).ToString());

            CheckType = data[16];

            // Only the value 1 sets RecordDeniedAccess; any other byte, not just 0, clears it.
            RecordDeniedAccess = (data[50] == 1) ? true : false;

            Byte[] Year = new Byte[1];
            Byte[] Month = new Byte[1];
            Byte[] Day = new Byte[1];
            Byte[] Hour = new Byte[1];
            Byte[] Minute = new Byte[1];
            Year[0] = data[19];
            Month[0] = data[18];
            Day[0] = data[17];
            Hour[0] = data[20];
            Minute[0] = data[21];
            // The date bytes sit in day, month, year order at offsets 17-19, with hour and minute
            // at 20-21. The year is two digits offset from 2000, so a decoded 24 gives 2024. An
            // impossible date makes the DateTime constructor throw.
            Date = new DateTime((int)Util.BCDtoInt32(Year) + 2000, (int)Util.BCDtoInt32(Month), (int)Util.BCDtoInt32(Day), (int)Util.BCDtoInt32(Hour), (int)Util.BCDtoInt32(Minute), 0);

            paramByte = new Byte[2];
            paramByte[1] = data[0];
            paramByte[0] = data[1];
            FirmwareVersion = Util.BCDtoInt32(paramByte).ToString();

            paramByte = new Byte[3];
            paramByte[0] = data[4];
            paramByte[1] = data[3];
            paramByte[2] = data[2];
            RecordsSize = Util.BCDtoInt32(paramByte);

            // paramByte is reused for the three-byte counters; all three elements are overwritten
            // for each field, so no earlier value carries into the next one.
            paramByte[0] = data[7];
            paramByte[1] = data[6];
            paramByte[2] = data[5];
            RecordsCount = Util.BCDtoInt32(paramByte);

            paramByte[0] = data[10];
            paramByte[1] = data[9];
            paramByte[2] = data[8];
            CardListSize = Util.BCDtoInt32(paramByte);

            paramByte[0] = data[13];
            paramByte[1] = data[12];
            paramByte[2] = data[11];
            CardsInList = Util.BCDtoInt32(paramByte);
        }

        public override int GetSize()
        {
            return MICROPOINT_STATUS_MESSAGE_SIZE;
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

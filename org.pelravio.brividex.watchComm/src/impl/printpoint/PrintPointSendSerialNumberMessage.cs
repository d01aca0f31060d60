/*
 * PrintPointSendSerialNumberMessage packs three serial values into a fixed 15-byte message, and
 * PrintPointProtocol is the PrintPoint variant of ConcreteProtocol. Each serial is zero-padded,
 * prefixed with "90" so that leading zeros survive Int64.Parse, encoded with Util.Int64ToBCD and
 * copied from its highest used byte down to index 0. The fields fill 13 bytes, and the last two
 * bytes stay zero.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public class PrintPointSendSerialNumberMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 15;
        private long _plateSerialNumber;
        public long PlateSerialNumber
        {
            get
            {
                return _plateSerialNumber;
            }
            set
            {
                _plateSerialNumber = value;
            }
        }
        private long _mrpSerialNumber;
        public long MRPSerialNumber
        {
            get
            {
                return _mrpSerialNumber;
            }
            set
            {
                _mrpSerialNumber = value;
            }
        }
        private long _mrpSealNumber;
        public long MRPSealNumber
        {
            get
            {
                return _mrpSealNumber;
            }
            set
            {
                _mrpSealNumber = value;
            }
        }

        public PrintPointSendSerialNumberMessage()
            : base(MessageType.SendSerialNumber)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[this.GetSize()];
            byte[] temp;
            string fixHeader = "90";
            int i = 0;
            // The plate serial is padded to 11 digits, so "90" plus 11 digits fills 6 bytes. MRP
            // serial 42 becomes 90000042, of which 3 bytes are copied. The seal number, padded to
            // 8 digits, fills 4 bytes.
            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + this._plateSerialNumber.ToString().PadLeft(11, Char.Parse("0"))));
            data[i++] = temp[5];
            data[i++] = temp[4];
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];
            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + this._mrpSerialNumber.ToString().PadLeft(6, Char.Parse("0"))));
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];
            temp = Util.Int64ToBCD(Int64.Parse(fixHeader + this._mrpSealNumber.ToString().PadLeft(8, Char.Parse("0"))));
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }

    /// <summary>
    /// The constructor sets the communication channel, the watch address and the protocol type, and
    /// starts TimeStampStart at 0.
    /// </summary>
    class PrintPointProtocol : ConcreteProtocol
    {
        public PrintPointProtocol(IComm comm, int address, WatchProtocolType protocolType)
            : base()
        {
            this.TimeStampStart = 0;
            this.Comm = comm;
            this.watchAddress = address;
            this.type = protocolType;
        }

        /// <summary>
        /// Converts the generic MessageType to the PrintPoint-specific code through
        /// PrintPointPacket, narrows it to a Byte, and searches the received list for it with
        /// Util.FindByteIntoList, passing 2 as the third argument.
        /// </summary>
        internal override Byte[] FindSpecificMessage(System.Collections.ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (Byte)PrintPointPacket.GenericToSpecificMessageType(type), 2);
        }
    }
}

/*
 * Builds and parses MiniPoint frames laid out as start byte, BCD address, function code, data
 * length, data, checksum and stop byte. Outgoing packets come from PacketFactory(type, address),
 * which asks MessageFactory for an empty body, and are serialized by GetPacket, which recomputes
 * the checksum first. Incoming bytes go through PacketFactory(byte[]), which maps the function
 * code to a generic MessageType and builds the body from the data bytes. Decoding a Punch code
 * reads the shared AbstractProtocol.LastSentMessage, so that value must be current before a reply
 * is parsed.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    /// <summary>
    /// MiniPoint Packet as described in Protocol.PDF
    /// </summary>
    class MiniPointPacket : AbstractPacket
    {
        #region Attributes
     
        /// <summary>
        /// Masking with 127 (0x7F) clears the top bit, so the checksum can never equal START_ID
        /// (0xFE) or STOP_ID (0xF0), both of which have that bit set.
        /// </summary>
        private const byte CHECK_SUM_AUX_VALUE = 127;

        /// <summary>
        /// Six framing bytes surround the data: start, address, function, length, checksum and
        /// stop, so a frame carrying three data bytes is nine bytes long.
        /// </summary>
        public const int MINIPOINT_PACKET_SIZE = 6;
     
        public const int MINI_POINT_MAX_DATA_SIZE = 239;

        private const byte START_ID = 254;
     
        private const byte STOP_ID = 240;
     
        #endregion

        #region Override members
        /// <summary>
        /// The checksum is computed right away, so data must be non-null and type must map through
        /// GenericToSpecificMessageType, or construction throws.
        /// </summary>
        public MiniPointPacket(MessageType type, AbstractMessage data, byte address)
        {
            StartID = START_ID;
            StopID = STOP_ID;

            this.type = type;
            this.data = data;
            this.watchAddress = address;

            UpdateCheckSum();
        }

        /// <summary>
        /// Used for parsing: type, data, address and checksum stay unset for PacketFactory(byte[])
        /// to fill.
        /// </summary>
        public MiniPointPacket()
        {
            StartID = START_ID;
            StopID = STOP_ID;
        }

        /// <summary>
        /// Funcao do pacote.
        /// Voce deve implementar o metodo para retornar o valor correspondente
        /// a funcao do pacote.
        /// </summary>
        /// <returns>funcao do pacote.</returns>
        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Retorna o tamanho do pacote,
        /// incluindo o STX, ETX, CRC, Address, Function Code, Function Size e
        /// Data.
        /// Considera-se o tamanho de Address, Function Code, Function Size e
        /// Checksum cada um como um byte.
        /// </summary>
        /// <returns>Tamanho do pacote.</returns>
        protected override int GetPacketSize()
        {
            return MINIPOINT_PACKET_SIZE + data.GetSize();
        }

        /// <summary>
        /// Voce deve implementar o metodo para realizar o calculo do checksum
        /// </summary>
        protected override void UpdateCheckSum()
        {
            // Example: address 12 (BCD 0x12), function 0x05, length byte 1 and one data byte 0x30
            // give 0x12 ^ 0x05 ^ 0x01 ^ 0x30 = 0x26, which the mask leaves as 0x26.
            byte temp = ToBCD((byte)watchAddress);

            //CRC = Address XOR FunctionCode XOR FunctionSize XOR Data1 XOR........DataN
            temp ^= this.GetFunction();
            temp ^= (byte)this.GetDataSize();

            byte[] calcData = data.GetData();
            if (calcData != null)
            {
                for (int i = 0; i < calcData.Length; i++)
                {
                    temp ^= calcData[i];
                }
            }

            // The check sum can be any 8-digit binary number except
            // 1XXXXXXXB, where X indicates 0 or 1
            temp &= CHECK_SUM_AUX_VALUE;

            this.checkSum = temp;
        }

        /// <summary>
        /// retorna o pacote inteiro, serializado
        /// </summary>
        /// <returns></returns>
        public override byte[] GetPacket()
        {
            byte[] packet = null;
            int size = 0;
            int count = 0;

            // Recomputing here makes changes to data or address after construction show up in the
            // transmitted checksum.
            UpdateCheckSum();

            size = GetPacketSize();
            packet = new byte[size];

            packet[count++] = START_ID;
            
            // The address goes out in the same BCD form the checksum used, so address 12 is sent
            // as 0x12.
            packet[count++] = ToBCD((byte)this.watchAddress);
            
            packet[count++] = this.GetFunction();
            
            // The buffer was sized from data.GetSize(), so GetData must return exactly that many
            // bytes; more overruns the array and throws, fewer leaves the checksum and stop byte
            // short of the end.
            packet[count++] = (byte)this.data.GetSize();
            
            byte[] dataBytes = data.GetData();
            if (dataBytes != null)
            {
                foreach (byte byteData in data.GetData())
                {
                    packet[count++] = byteData;
                }
            }
            packet[count++] = checkSum;

            packet[count++] = STOP_ID;

            return packet;
        }

        /// <summary>
        /// Encodes a value from 0 to 99 as a BCD byte, as the address is carried on the wire.
        /// </summary>
        private static byte ToBCD(byte value)
        {
            // Tens go to the high nibble and units to the low nibble: 42 gives (4 << 4) | 2 =
            // 0x42.
            return (byte)(((value / 10) << 4) | (value % 10));
        }

        /// <summary>
        /// Creates a packet for mini point.
        /// </summary>
        /// <param name="type">Type of packet.</param>
        /// <param name="watchAddress">Address of watch.</param>
        /// <returns>instance of packet.</returns>
        public static MiniPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            MiniPointPacket packet;

            // No data is passed, so the body comes from the parameterless constructors; a type
            // outside MessageFactory's cases throws NotSupportedException.
            AbstractMessage data = MessageFactory(type, null);           
            packet = new MiniPointPacket(type, data, watchAddress);

            return packet;
        }

        public static MiniPointPacket PacketFactory(byte[] packet)
        {
            // Only the six framing bytes are checked up front; a length byte larger than the bytes
            // actually present makes the copy below throw IndexOutOfRangeException.
            if (packet.Length < MINIPOINT_PACKET_SIZE)
            {
                throw new InvalidOperationException();
            }
            MiniPointPacket toReturn = new MiniPointPacket();
            // Index 1 skips the start byte.
            int i = 1;
            
            byte[] id= {packet[i++]};
            toReturn.watchAddress = (byte) Util.BCDtoInt32(id);
            
            // The result for a Punch code depends on AbstractProtocol.LastSentMessage at this
            // moment, so the same bytes can decode as StatusResponse or as Punch.
            toReturn.Function = SpecificToGenericMessageType((MiniPointMessageType) packet[i++]);

            int dataSize = packet[i++];
            // With a zero length, Data stays unset and the checksum is read from index 4.
            if (dataSize > 0)
            {
                byte[] data = new byte[dataSize];

                /* Copy data field to array */
                for (int j = 0; j < dataSize; j++)
                {
                    data[j] = packet[i++];
                }

                // MessageFactory has no case for some decoded types, such as OK or Invalid, so
                // those throw NotSupportedException here when they carry data.
                toReturn.Data = MessageFactory(toReturn.Function, data);
            }

            // The received checksum is stored as read.
            toReturn.checkSum = packet[i++];

            return toReturn;
        }

        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            AbstractMessage toReturn = null;
            switch (type)
            {
                // These types carry no body, so the data argument is ignored for them.
                case MessageType.StatusInquiry:
                case MessageType.Received:
                case MessageType.Empty:
                    toReturn = new NoDataMessage();
                    break;

                case MessageType.StatusResponse:
                    toReturn = (data == null) ? new MiniPointStatusMessage() : new MiniPointStatusMessage(data);
                    break;

                case MessageType.CollectRemoving:
                case MessageType.CollectWithoutRemoving:
                    toReturn = new NoDataMessage();
                    break;

                case MessageType.Punch:
                    toReturn = (data == null) ? new ConcretePunchMessage() : new ConcretePunchMessage(data);
                    break;

                // The setting messages are built empty even when data is supplied.
                case MessageType.SetDateTime:
                    toReturn = new MiniPointSetDateMessage();
                    break;

                case MessageType.SetDST:
                    toReturn = new MiniPointSetDSTMessage();
                    break;

                case MessageType.ConfigureCard:
                    toReturn = new MiniPointConfigureCardMessage();
                    break;

                default:
                    throw new NotSupportedException("MessageType not supported.");
            }

            return toReturn;
        }

        public static MessageType SpecificToGenericMessageType(MiniPointMessageType type)
        {
            MessageType toReturn;
            switch (type)
            {
                case MiniPointMessageType.InquiryStatus:
                    toReturn = MessageType.StatusInquiry;
                    break;
                case MiniPointMessageType.Punch:
                    // This code is shared by punches and status replies
                    // (GenericToSpecificMessageType maps both to Punch), so the last message sent
                    // decides which one a received frame is.
                    toReturn = (AbstractProtocol.LastSentMessage == MessageType.StatusInquiry) ? MessageType.StatusResponse : MessageType.Punch;
                    break;

                case MiniPointMessageType.SetDST:
                    toReturn = MessageType.SetDST;
                    break;

                case MiniPointMessageType.SetDateTime:
                    toReturn = MessageType.SetDateTime;
                    break;

                case MiniPointMessageType.OK:
                    toReturn = MessageType.OK;
                    break;

                case MiniPointMessageType.Invalid:
                    toReturn = MessageType.Invalid;
                    break;

                case MiniPointMessageType.ConfigureCard:
                    toReturn = MessageType.ConfigureCard;
                    break;

                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
            return toReturn;
        }

        public static MiniPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            MiniPointMessageType toReturn;
            // Several generic types share one code: OK, CollectRemoving and Empty all become OK,
            // and CollectWithoutRemoving and Invalid become Invalid, so encoding CollectRemoving
            // and decoding it again yields OK rather than the original type.
            switch (type)
            {
                case MessageType.StatusInquiry:
                    toReturn = MiniPointMessageType.InquiryStatus;
                    break;

                case MessageType.StatusResponse:
                    toReturn = MiniPointMessageType.Punch;
                    break;

                case MessageType.SetDST:
                    toReturn = MiniPointMessageType.SetDST;
                    break;

                case MessageType.SetDateTime:
                    toReturn = MiniPointMessageType.SetDateTime;
                    break;

                case MessageType.OK:
                    toReturn = MiniPointMessageType.OK;
                    break;

                case MessageType.CollectWithoutRemoving:
                    toReturn = MiniPointMessageType.Invalid;
                    break;

                case MessageType.CollectRemoving:
                    toReturn = MiniPointMessageType.OK;
                    break;

                case MessageType.Invalid:
                    toReturn = MiniPointMessageType.Invalid;
                    break;

                case MessageType.Punch:
                    toReturn = MiniPointMessageType.Punch;
                    break;

                case MessageType.Empty:
                    toReturn = MiniPointMessageType.OK;
                    break;

                case MessageType.ConfigureCard:
                    toReturn = MiniPointMessageType.ConfigureCard;
                    break;

                default:
                    throw new NotImplementedException("MessageType not supported.");
            }

            return toReturn;
        }
        #endregion
    }
}

/*
 * Builds and parses the frames of one watch protocol: a start byte, a two-byte BCD watch address,
 * a function code, a timestamp byte, a big-endian two-byte payload length, the payload, an XOR
 * checksum and a stop byte. BioPointPacket serializes itself through GetPacket,
 * PacketFactory(byte[]) rebuilds a packet from a received frame, and MessageFactory picks the
 * message object that holds the payload. The two enum-mapping methods translate between the
 * generic MessageType and the device's function codes, and the mapping is not one to one in either
 * direction. GetSpecificFirstPacket scans a receive buffer for a frame whose checksum matches and
 * trims the buffer it gets by reference. The static _sendFunction is shared by all instances, so
 * the last packet constructed with a message type decides how a later incoming Punch is decoded.
 */
using System;
using System.IO;
using System.Threading;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
	/// Created at 16:09:24
	class BioPointPacket : AbstractPacket
	{
        /// <summary>
        /// Start byte. It is outside the checksum, and GetSpecificFirstPacket begins a frame only
        /// at a byte equal to it.
        /// </summary>
        const byte START_ID = 0xFE;//first packet
        /// <summary>
        /// Stop byte that closes every frame, also outside the checksum. GetSpecificFirstPacket
        /// compares against the StopID property, which both constructors set to this value.
        /// </summary>
        const byte STOP_ID = 0xF0;//packet over
        /// <summary>
        /// Fixed bytes around the payload: start 1 + address 2 + function 1 + timestamp 1 + length
        /// 2 + checksum 1 + stop 1 = 9. A frame with a 4-byte payload is therefore 13 bytes long.
        /// </summary>
        public const int BIOPOINT_PACKET_SIZE = 9;
        
        /// <summary>
        /// Static, so it is shared across every instance and thread, and each call of the
        /// three-argument constructor overwrites it. MessageFactory reads it in its Punch case, so
        /// how a Punch is decoded depends on which packet was constructed last.
        /// </summary>
        private static MessageType _sendFunction;
        
		#region Public Contructors
		/// <summary>
		/// Construct a packet from parameters.
		/// Constructs a Packet object based on the parameters received,
		/// which when necessary will be converted to Bytes, considering the layout this protocol
		/// </summary>
		/// Created at 16:09:25
		/// @param ADDRESS the address to send the packet
		/// @param FUNCTION the code of the function
		/// @param MSG the object containing the message to send
		
		public BioPointPacket(int address, MessageType function, AbstractMessage msg)
		{
            // Both constructors set these values, and GetSpecificFirstPacket relies on StopID when
            // it checks the closing byte.
            StartID = START_ID;
            StopID = STOP_ID;
			data = msg;
			this.Function = function;
			// The timestamp byte sits in the frame position that GetSpecificFirstPacket reads as
			// the message number, so a reply is matched against this value through
			// checkMessageNumber.
			timeStamp = AbstractProtocol.GetTimeStamp();
			watchAddress = address;
            // Records the request type for MessageFactory's Punch case.
            _sendFunction = function;
		}
		#endregion
		#region Public Contructors
		/// <summary> Construct an empty packet
		/// Constructs a _type BioPointPacket object to be filled from a byte array
		/// </summary>
		/// Created at 16:09:35
		
		public BioPointPacket()
		{
            // The empty constructor leaves _sendFunction untouched, so parsing a received frame
            // does not change how the next Punch is decoded.
            StartID = START_ID;
            StopID = STOP_ID;
		}
		#endregion
		#region Public Methods
        /// <summary>
        /// Writes the frame field by field in the fixed order, with index moving one byte at a
        /// time. The array is sized by GetPacketSize, so the payload bytes must number exactly
        /// data.GetSize() for the checksum and stop byte to land in the last two slots.
        /// </summary>
        public override byte[] GetPacket()
		{
			int dataLength = 0;
			int index = 0;

			byte[] packet = null;
            // Create datagram
			dataLength = GetPacketSize();
            packet = new byte[dataLength];
			//MRQ: Start of transmission
            packet[index] = START_ID;
            index++;
			// The BCD form of the address gives two bytes on the wire: element 1 goes first and
			// element 0 second, and PacketFactory(byte[]) reads them back into the same slots.
			// When the BCD array has only one element, a zero byte takes the first place.
			byte[] iqAddress = Util.Int64ToBCD(watchAddress);
            packet[index] = (iqAddress.Length > 1 ? iqAddress[1] : (byte)0x00);
            index++;
            packet[index] = iqAddress[0];
            index++;
            packet[index] = GetFunction();
            index++;
            packet[index] = timeStamp;
            index++;
            // The length is big-endian, so a size of 300 (0x012C) is sent as 0x01 and then 0x2C.
            // Values above 65535 lose their upper bits in these two bytes.
            int packetData = GetDataSize();
            packet[index]=(byte)(packetData >> 8);
            index++;
			packet[index] = (byte) packetData;
            index++;
			// When data is null, or GetData returns null, no payload bytes are copied, and the
			// checksum follows the length bytes directly.
			byte[] dataSended = data == null ? null : data.GetData();
			//MRQ: Copy the payload to send on the bytes array of the data
			if (dataSended != null)
				foreach(byte b in dataSended)
				{
					packet[index] = b;
					index++;
				}
			// The CheckSum property supplies this byte. UpdateCheckSum computes the XOR value that
			// GetSpecificFirstPacket checks on the receiving side.
			packet[index] = CheckSum;//CheckSum
			index++;
			// There is no index++ after this write because the stop byte fills the last slot.
			packet[index] = STOP_ID;//End of packet
			return packet;
		}
		#endregion
        /// <summary>
        /// The payload size plus the nine fixed bytes, so a null data gives a bare 9-byte frame.
        /// </summary>
        protected override int GetPacketSize()
        {
            return BIOPOINT_PACKET_SIZE + (data == null ? 0 : data.GetSize());
        }
        /// <summary>
        /// XORs every byte between start and checksum: both address bytes, the function, the
        /// timestamp, both length bytes and then each payload byte. Example: address bytes 0x00
        /// 0x01, function 0x05, timestamp 0x03 and an empty payload give 0x01^0x05^0x03 = 0x07.
        /// GetSpecificFirstPacket checks incoming frames with the same rule.
        /// </summary>
        protected override void UpdateCheckSum()
        {
            byte[] address = Util.Int64ToBCD(watchAddress);
            int packetData = GetDataSize();

            // The leading 0x00 is neutral for XOR. The ternary mirrors GetPacket by treating a
            // one-byte BCD address as having a zero first byte.
            byte calculatedCheckSum = (byte)(0x00
                                ^ (address.Length > 1 ? address[1] : 0x00)
                                ^ address[0]
                                ^ GetFunction()
                                ^ timeStamp
                                ^ (byte)(packetData >> 8)
                                ^ (byte)packetData);
            // A null data contributes no payload bytes, as in GetPacketSize.
            byte[] payload = data == null ? null : data.GetData();
            if (payload != null)
                for (int i = 0; i < payload.Length; i++)
                    calculatedCheckSum ^= payload[i];

            this.checkSum = calculatedCheckSum;
        }
        /// <summary>
        /// Converts the generic type to the device code. A type with no case in
        /// GenericToSpecificMessageType throws NotImplementedException here, and so also from
        /// GetPacket and UpdateCheckSum.
        /// </summary>
        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

		#region Public Static Methods
		/// <summary> Packet Factory
		/// Static factory to create packets for this protocol.
		/// Obs.: Computes checksum and address of software
		/// </summary>
		/// Created at 16:09:45
		/// @param type message type to be sent in this packet
		/// @param watchAddress watch address which the packet will be sent to
		/// @return a newly created packet
		
        public static BioPointPacket PacketFactory(MessageType type, int watchAddress)
		{
			// The message is built with no payload bytes, so types that have both constructors get
			// their empty one. JourneyWorking yields a null message and therefore no payload
			// bytes. The constructor call below also overwrites the static _sendFunction.
			BioPointPacket packet;
			AbstractMessage message = MessageFactory(type, null);

            packet = new BioPointPacket(watchAddress, type, message);

			return packet;
		}
		/// <summary> Packet Factory
		/// Static factory to create packets for this protocol.
		/// Obs.: Computes checksum and message data
		/// </summary>
		/// Created at 16:10:03
		/// @param bPacket payload of packet
		/// @return a newly created packet from payload contained in a array byte
		
        public static BioPointPacket PacketFactory(byte[] packet)
		{
            // Reads fields at fixed offsets starting at 1, so the byte at offset 0 is skipped
            // without being checked, and the stop byte is never read. Framing and checksum are
            // checked by GetSpecificFirstPacket, not here. An array shorter than seven bytes
            // throws IndexOutOfRangeException.
            BioPointPacket ePacket = new BioPointPacket();
			int positionPacket = 1;
			byte[] iqAddress = new byte[2];

			// This is the reverse of GetPacket: the first wire byte goes into element 1 and the
			// second into element 0 before BCD decoding.
			iqAddress[1] = packet[positionPacket++];
            iqAddress[0] = packet[positionPacket++];

            ePacket.watchAddress = (int)Util.BCDtoInt32(iqAddress);
            // A function byte with no case in SpecificToGenericMessageType throws
            // NotImplementedException out of this factory. Some codes decode to differently named
            // types; for example, CollectRemoving becomes OK.
            ePacket.Function = SpecificToGenericMessageType((BioPointMessageType)packet[positionPacket++]);

			ePacket.timeStamp = packet[positionPacket++];

			// The length is big-endian, so bytes 0x00 0x05 give 5 and 0x01 0x02 give 258.
			int payloadLength = packet[positionPacket++] << 8;
			payloadLength += packet[positionPacket++];
			
			if (payloadLength > 0) 
			{
				byte[] messagePayload = new byte[payloadLength];
				
				// If the frame is shorter than the declared length, copying stops at its end and
				// the remaining payload bytes stay zero. The message is then built from a
				// zero-padded array of the declared size.
				for (int i = 0; i < payloadLength; i++) 
                    if (positionPacket < packet.Length) 
                        messagePayload[i] = packet[positionPacket++];

                // With a zero length no message is created, and Data keeps whatever the empty
                // constructor left.
                ePacket.Data = MessageFactory(ePacket.Function, messagePayload);
			}
            // The checksum byte is stored only when a byte remains after the payload, and it is
            // not compared with a computed value.
            if (positionPacket < packet.Length) 
                ePacket.checkSum = packet[positionPacket++];
            return ePacket;
		}

        /// <summary>
        /// Picks the message class for a generic type. With data null, types that have both
        /// constructors get the empty one, used for sending; with bytes, the payload is parsed.
        /// Types that carry no payload share NoDataMessage, JourneyWorking returns null, and every
        /// other type throws NotImplementedException.
        /// </summary>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            AbstractMessage messageFactory = null;

            switch (type)
            {
                case MessageType.StatusInquiry:
                case MessageType.CollectWithoutRemoving:
                case MessageType.Received:
                case MessageType.Empty:
                case MessageType.ExcludeFingerPrintList:
                case MessageType.SaveBufferPointer:
                case MessageType.InquiryMemoryFormat:
                case MessageType.ExcludeAllBlockedFingerPrints:
                case MessageType.InquiryCardFormat:
                case MessageType.RestoreCollectBufferPoint:
                case MessageType.GetOldStatus: messageFactory = new NoDataMessage(); break;
                case MessageType.MemoryFormatResponse: messageFactory = (data == null) ? new GenericMemoryFormat() : new GenericMemoryFormat(data); break;
                case MessageType.StatusResponse: messageFactory = (data == null) ? new BioPointStatusMessage() : new BioPointStatusMessage(data); break;
                case MessageType.CardFormatResponse: messageFactory = (data == null) ? new GenericCardFormatMessage() : new GenericCardFormatMessage(data); break;
                // CollectRemoving always carries a one-byte payload holding the value passed to
                // PaddingMessage.
                case MessageType.CollectRemoving: messageFactory = new PaddingMessage(0x01); break;
                // Depends on the static _sendFunction. If the last packet built with a type was a
                // GetOldStatus request, a Punch is decoded as NoDataMessage and its payload bytes
                // are ignored; otherwise it becomes a ConcretePunchMessage. OldStatusResponse is
                // also sent with the Punch code by GenericToSpecificMessageType.
                case MessageType.Punch:
                    if(_sendFunction == MessageType.GetOldStatus)
                        messageFactory = new NoDataMessage();
                    else
                        messageFactory = (data == null) ? new ConcretePunchMessage() : new ConcretePunchMessage(data); break;
                case MessageType.SetDateAndDST: messageFactory = new GenericSetDateTimeAndDSTMessage(); break;
                case MessageType.EnableLogDeniedAccess: messageFactory = new GenericEnableLogDeniedAccessMessage(); break;
                case MessageType.ProgramLotterySampleRate: messageFactory = new GenericProgramLotterySampleRateMessage(); break;
                case MessageType.ProgramTriggerType: messageFactory = new GenericProgramTriggerTypeMessage(); break;
                case MessageType.Activation: messageFactory = new GenericActivation(); break;
                case MessageType.ConfigureCard: messageFactory = new GenericSetConfigureCard(); break;
                case MessageType.ConfigureMessage : messageFactory = new GenericConfigureMessage(); break;
                case MessageType.Master: messageFactory = new GenericMaster(); break;
                case MessageType.ClearProgramming: messageFactory = new GenericClearProgramming(); break;
                case MessageType.Holiday: messageFactory = new GenericHoliday(); break;
                case MessageType.CardList: messageFactory = new BioPointCardList(); break;//diferente
                case MessageType.RemoveItemCardList: messageFactory = new GenericRemoveItemCardList(); break;//diferente
                case MessageType.ShiftTable: messageFactory = new GenericUpdateShiftTable(); break;
                case MessageType.AlarmRings: messageFactory = new GenericAlarmRings();break;
                case MessageType.MemoryFormat: messageFactory = new GenericMemoryFormat(); break;
                case MessageType.AlternativeCode: messageFactory = new GenericAlternativeCode();break;
                case MessageType.RemoveAlternativeCode: messageFactory = new GenericRemoveAlternativeCode(); break;
                case MessageType.InquiryBioPointFingerPrint: messageFactory = new BioPointInquiryFingerPrintMessage(); break;
                case MessageType.IncludeBioPointFingerPrint: messageFactory = new BioPointFingerPrintMessage(); break;
                case MessageType.BioPointFingerPrintResponse: messageFactory = new BioPointFingerPrintMessage(data); break;
                case MessageType.ConfirmationReceiptBioPointFingerPrint: messageFactory = new BioPointConfirmationReceiptFingerPrintMessage(); break;
                case MessageType.ExcludeBioPointFingerPrint: messageFactory = new BioPointExcludeFingerPrintMessage(); break;
                case MessageType.ProgramBiometricReaderUse: messageFactory = new BioPointProgramBiometicReaderUse(); break;
                case MessageType.CardEncryption: messageFactory = new GenericCardEncryption() ; break;
                case MessageType.StartBackupCollect: messageFactory = new GenericStartBackupCollectMessage(); break;
                case MessageType.ProgrammPrinterTicket: messageFactory = new GenericProgrammPrinterTicketMessage(); break;
                case MessageType.ExportFormat: messageFactory = new GenericExportFormat(); break;
                // Yields null, so PacketFactory(byte[]) sets Data to null, and a packet built by
                // PacketFactory(type, address) carries no payload bytes.
                case MessageType.JourneyWorking: break;
                default: throw new NotImplementedException("MessageType not supported.");
            }

            return messageFactory;
        }

        /// <summary>
        /// Decodes a received function code. Most codes map to the generic type of the same name,
        /// but CollectRemoving becomes OK, CollectWithoutRemoving becomes Invalid, CardList becomes
        /// Null, and RestoreCollectBufferPoint becomes EnableLogDeniedAccess. A value with no case,
        /// such as a byte cast from an unknown code, throws NotImplementedException.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(BioPointMessageType type)
        {
            MessageType interpretedType;
            switch (type)
            {
                case BioPointMessageType.CardFormatResponse: interpretedType = MessageType.CardFormatResponse; break;
                case BioPointMessageType.MemoryFormatResponse: interpretedType = MessageType.MemoryFormatResponse; break;
                case BioPointMessageType.InquiryMemoryFormat: interpretedType = MessageType.InquiryMemoryFormat; break;
                case BioPointMessageType.InquiryStatus: interpretedType = MessageType.StatusInquiry; break;
                case BioPointMessageType.StatusResponse: interpretedType = MessageType.StatusResponse; break;
                case BioPointMessageType.Punch: interpretedType = MessageType.Punch; break;
                case BioPointMessageType.SetDateAndDST: interpretedType = MessageType.SetDateAndDST; break;
                case BioPointMessageType.EnableLogDeniedAccess: interpretedType = MessageType.EnableLogDeniedAccess; break;
                case BioPointMessageType.ProgramLotterySampleRate: interpretedType = MessageType.ProgramLotterySampleRate; break;
                case BioPointMessageType.ProgramTriggerType: interpretedType = MessageType.ProgramTriggerType; break;
                case BioPointMessageType.CollectRemoving: interpretedType = MessageType.OK; break;
                case BioPointMessageType.CollectWithoutRemoving: interpretedType = MessageType.Invalid; break;
                case BioPointMessageType.Activation: interpretedType = MessageType.Activation; break;
                case BioPointMessageType.ConfigureCard: interpretedType = MessageType.ConfigureCard; break;
                case BioPointMessageType.ConfigureMessage : interpretedType = MessageType.ConfigureMessage; break;
                case BioPointMessageType.Master: interpretedType = MessageType.Master; break;
                case BioPointMessageType.ClearProgramming: interpretedType = MessageType.ClearProgramming; break;
                case BioPointMessageType.Holiday: interpretedType = MessageType.Holiday; break;
                case BioPointMessageType.CardList: interpretedType = MessageType.Null; break;//diferente
                case BioPointMessageType.RemoveItemCardList: interpretedType = MessageType.RemoveItemCardList; break;//diferente
                case BioPointMessageType.ShiftTable: interpretedType = MessageType.ShiftTable; break;
                case BioPointMessageType.AlarmRings: interpretedType = MessageType.AlarmRings; break;//diferente
                case BioPointMessageType.MemoryFormat: interpretedType = MessageType.MemoryFormat; break;
                case BioPointMessageType.AlternativeCode: interpretedType = MessageType.AlternativeCode; break;
                case BioPointMessageType.RemoveAlternativeCode: interpretedType = MessageType.RemoveAlternativeCode; break;
                case BioPointMessageType.JourneyWorking: interpretedType = MessageType.JourneyWorking; break;
                case BioPointMessageType.InquiryBioPointFingerPrint: interpretedType = MessageType.InquiryBioPointFingerPrint; break;
                case BioPointMessageType.BioPointFingerPrintResponseOrIncludeFingerPrint: interpretedType = MessageType.BioPointFingerPrintResponse; break;
                case BioPointMessageType.ConfirmationReceiptBioPointFingerPrint: interpretedType = MessageType.ConfirmationReceiptBioPointFingerPrint; break;
                case BioPointMessageType.ExcludeFingerPrintList: interpretedType = MessageType.ExcludeFingerPrintList; break;
                case BioPointMessageType.ExcludeAllBlockedFingerPrints: interpretedType = MessageType.ExcludeAllBlockedFingerPrints; break;
                case BioPointMessageType.ExcludeBioPointFingerPrint: interpretedType = MessageType.ExcludeBioPointFingerPrint; break;
                case BioPointMessageType.SaveBufferPointer: interpretedType = MessageType.SaveBufferPointer; break;
                case BioPointMessageType.ProgramBiometricReaderUse: interpretedType = MessageType.ProgramBiometricReaderUse; break;
                case BioPointMessageType.CardEncryption: interpretedType = MessageType.CardEncryption; break;
                case BioPointMessageType.RestoreCollectBufferPoint: interpretedType = MessageType.EnableLogDeniedAccess; break; //diferente
                case BioPointMessageType.GetOldStatus: interpretedType = MessageType.GetOldStatus; break;
                case BioPointMessageType.StartBackupCollect: interpretedType = MessageType.StartBackupCollect; break;
                case BioPointMessageType.ProgrammPrinterTicket: interpretedType = MessageType.ProgrammPrinterTicket; break;
                case BioPointMessageType.ExportFormat: interpretedType = MessageType.ExportFormat; break;
                case BioPointMessageType.BusyTerminal: interpretedType = MessageType.BusyTerminal; break;
                default: throw new NotImplementedException("MessageType not supported.");
            }
            return interpretedType;
        }
        /// <summary>
        /// Encodes a generic type for sending. Several types share one code, so decoding does not
        /// always give back the original: Received, Empty and OK all send CollectRemoving, and
        /// CardList and OldStatusResponse send Punch. IncludeBioPointFingerPrint and
        /// BioPointFingerPrintResponse share one code, which decodes as
        /// BioPointFingerPrintResponse.
        /// </summary>
        public static BioPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            BioPointMessageType interpretedType;
            switch (type)
            {
                case MessageType.CardFormatResponse: interpretedType = BioPointMessageType.CardFormatResponse; break;
                case MessageType.InquiryCardFormat: interpretedType = BioPointMessageType.InquiryCardFormat; break;
                case MessageType.InquiryMemoryFormat: interpretedType = BioPointMessageType.InquiryMemoryFormat; break;
                case MessageType.MemoryFormatResponse: interpretedType = BioPointMessageType.MemoryFormatResponse; break;
                case MessageType.StatusInquiry: interpretedType = BioPointMessageType.InquiryStatus; break;
                case MessageType.StatusResponse: interpretedType = BioPointMessageType.StatusResponse; break;
                case MessageType.Punch: interpretedType = BioPointMessageType.Punch; break;
                case MessageType.CollectWithoutRemoving: interpretedType = BioPointMessageType.CollectWithoutRemoving; break;
                case MessageType.CollectRemoving: interpretedType = BioPointMessageType.CollectRemoving; break;
                case MessageType.Received: interpretedType = BioPointMessageType.CollectRemoving; break;//diferente
                case MessageType.Empty: interpretedType = BioPointMessageType.CollectRemoving; break;//diferente
                case MessageType.SetDateAndDST: interpretedType = BioPointMessageType.SetDateAndDST; break;
                case MessageType.EnableLogDeniedAccess: interpretedType = BioPointMessageType.EnableLogDeniedAccess; break;
                case MessageType.ProgramLotterySampleRate: interpretedType = BioPointMessageType.ProgramLotterySampleRate; break;
                case MessageType.OK: interpretedType = BioPointMessageType.CollectRemoving; break;//diferente
                case MessageType.Invalid: interpretedType = BioPointMessageType.CollectWithoutRemoving; break;//diferente
                case MessageType.ProgramTriggerType: interpretedType = BioPointMessageType.ProgramTriggerType; break;
                case MessageType.Activation: interpretedType = BioPointMessageType.Activation; break;
                case MessageType.ConfigureCard: interpretedType = BioPointMessageType.ConfigureCard; break;
                case MessageType.ConfigureMessage: interpretedType = BioPointMessageType.ConfigureMessage; break;
                case MessageType.Master: interpretedType = BioPointMessageType.Master; break;
                case MessageType.ClearProgramming: interpretedType = BioPointMessageType.ClearProgramming; break;
                case MessageType.Holiday: interpretedType = BioPointMessageType.Holiday; break;
                case MessageType.CardList: interpretedType = BioPointMessageType.Punch; break;//diferente
                case MessageType.RemoveItemCardList: interpretedType = BioPointMessageType.RemoveItemCardList; break;//diferente
                case MessageType.ShiftTable: interpretedType = BioPointMessageType.ShiftTable; break;
                case MessageType.AlarmRings: interpretedType = BioPointMessageType.AlarmRings; break;
                case MessageType.MemoryFormat: interpretedType = BioPointMessageType.MemoryFormat; break;
                case MessageType.AlternativeCode: interpretedType = BioPointMessageType.AlternativeCode; break;
                case MessageType.RemoveAlternativeCode: interpretedType = BioPointMessageType.RemoveAlternativeCode; break;
                case MessageType.JourneyWorking: interpretedType = BioPointMessageType.JourneyWorking; break;
                case MessageType.InquiryBioPointFingerPrint: interpretedType = BioPointMessageType.InquiryBioPointFingerPrint; break;
                case MessageType.IncludeBioPointFingerPrint: 
                case MessageType.BioPointFingerPrintResponse: interpretedType = BioPointMessageType.BioPointFingerPrintResponseOrIncludeFingerPrint; break;
                case MessageType.ConfirmationReceiptBioPointFingerPrint: interpretedType = BioPointMessageType.ConfirmationReceiptBioPointFingerPrint; break;
                case MessageType.ExcludeFingerPrintList: interpretedType = BioPointMessageType.ExcludeFingerPrintList; break;
                case MessageType.ExcludeAllBlockedFingerPrints: interpretedType = BioPointMessageType.ExcludeAllBlockedFingerPrints; break;
                case MessageType.ExcludeBioPointFingerPrint: interpretedType = BioPointMessageType.ExcludeBioPointFingerPrint; break;
                case MessageType.SaveBufferPointer: interpretedType = BioPointMessageType.SaveBufferPointer; break;
                case MessageType.ProgramBiometricReaderUse: interpretedType = BioPointMessageType.ProgramBiometricReaderUse; break;
                case MessageType.CardEncryption: interpretedType = BioPointMessageType.CardEncryption; break;
                // Sent with the BusyTerminal code, which SpecificToGenericMessageType decodes as
                // BusyTerminal, not as RestoreCollectBufferPoint.
                case MessageType.RestoreCollectBufferPoint : interpretedType = BioPointMessageType.BusyTerminal; break;//diferente in doc
                case MessageType.GetOldStatus: interpretedType = BioPointMessageType.GetOldStatus; break;
                case MessageType.StartBackupCollect: interpretedType = BioPointMessageType.StartBackupCollect; break;
                case MessageType.ProgrammPrinterTicket : interpretedType = BioPointMessageType.ProgrammPrinterTicket; break;
                case MessageType.OldStatusResponse: interpretedType = BioPointMessageType.Punch; break; //PunchMessage
                case MessageType.ExportFormat: interpretedType = BioPointMessageType.ExportFormat; break;
                case MessageType.BusyTerminal: interpretedType = BioPointMessageType.BusyTerminal; break;
                default: throw new NotImplementedException("MessageType not supported.");
            }
            return interpretedType;
        }
        /// <summary>
        /// Scans the bytes one at a time with a state machine that follows the frame layout. It
        /// accumulates the XOR checksum over the same bytes as UpdateCheckSum and copies the frame
        /// into ms. A checksum or stop-byte mismatch drops back to Start, and the byte that failed
        /// is not retried as a start byte. Because data is passed by reference, after a return it
        /// holds the bytes not yet parsed, or null.
        /// </summary>
        public override byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
        {
            // A null buffer throws ArgumentException. An empty buffer skips the loop and returns
            // null after the pause at the end.
            if (data == null)
                throw new ArgumentException();

            PositionPacketType positionPacket = PositionPacketType.Start;
            int pos = 0;
            MemoryStream ms;
            byte calculatedChecksum = 0;
            int payloadSize = 0, contPayloadSize = 0;
            int contInicio = 0;
            byte[] packet = null;
            bool validMessageNumber = false;
            byte[] lastPacket = null;
            string log = "";

            ms = new MemoryStream();
            log = "";
            for (int i = 0; i < data.Length; i++)
            {
                log += " " + data[i].ToString();
                pos++;
                switch (positionPacket)
                {
                    case PositionPacketType.Start:
                        // A fresh stream at every Start drops the bytes of any half-parsed frame
                        // that failed its checksum or stop byte.
                        ms = new MemoryStream();
                        if (START_ID == data[i])
                        {
                            ms.WriteByte(data[i]);
                            pos = 1; contPayloadSize = 0;
                            positionPacket = PositionPacketType.AddressPartOne;
                            calculatedChecksum = 0x00;
                        }
                        else
                            positionPacket = PositionPacketType.Start;
                        break;
                    case PositionPacketType.AddressPartOne:
                        ms.WriteByte(data[i]);
                        // Assignment here starts the checksum, which gives the same result as XOR
                        // onto the zero set at Start.
                        calculatedChecksum = data[i];
                        positionPacket = PositionPacketType.AddressPartTwo;
                        contInicio =data[i]<<8;
                        break;
                    case PositionPacketType.AddressPartTwo:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        contInicio += data[i];
                        positionPacket = PositionPacketType.Function;
                        break;
                    case PositionPacketType.Function:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        positionPacket = PositionPacketType.MessageNumber;
                        break;
                    case PositionPacketType.MessageNumber:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        positionPacket = PositionPacketType.LenghtPartOne;
                        // Zero disables matching. For example, checkMessageNumber 3 accepts a
                        // frame whose fifth byte is 0x03 and rejects one with 0x04, but the
                        // rejected frame is still parsed to its end so that the buffer is trimmed
                        // past it.
                        if (checkMessageNumber > 0) 
                            validMessageNumber = (checkMessageNumber == data[i]);
                        else
                            validMessageNumber = true;
                        break;
                    case PositionPacketType.LenghtPartOne:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        payloadSize = data[i] << 8;
                        positionPacket = PositionPacketType.LenghtPartTwo;
                        break;
                    case PositionPacketType.LenghtPartTwo:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        payloadSize += data[i];

                        // An empty payload goes straight to the checksum byte, because DataMessage
                        // only moves on after counting at least one byte.
                        if (payloadSize > 0)
                        {
                            positionPacket = PositionPacketType.DataMessage;
                        }
                        else
                        {
                            positionPacket = PositionPacketType.Checksum;
                        }
                        break;
                    case PositionPacketType.DataMessage:
                        ms.WriteByte(data[i]);
                        calculatedChecksum ^= data[i];
                        contPayloadSize++;
                        if (contPayloadSize == payloadSize)
                        {
                            positionPacket = PositionPacketType.Checksum;
                        }
                        break;
                    case PositionPacketType.Checksum:
                        // Worked frame FE 00 01 05 03 00 00 07 F0: the XOR of 00, 01, 05, 03, 00,
                        // 00 is 0x07, which matches the byte here, and F0 then closes the frame.
                        if (calculatedChecksum == data[i])
                        {
                            ms.WriteByte(data[i]);
                            positionPacket = PositionPacketType.Stop;
                        }
                        else
                            positionPacket = PositionPacketType.Start;
                        break;
                    case PositionPacketType.Stop:
                        log += "--1";
                        // This compares against the StopID property rather than the STOP_ID
                        // constant.
                        if (data[i] == StopID)
                        {
                            ms.WriteByte(data[i]);

                            // When the frame ends exactly at the end of the buffer, the whole
                            // buffer is consumed. data becomes null even when the message number
                            // did not match and null is returned.
                            if (i == data.Length - 1)
                            {
                                data = null;
                                packet = new byte[ms.Length];
                                // GetBuffer can return an array longer than the stream's content,
                                // so only ms.Length bytes are copied.
                                Array.Copy(ms.GetBuffer(), 0, packet, 0, ms.Length);
                                if (validMessageNumber)
                                    return packet;
                                else
                                    return null;
                            }
                            else
                            {
                                // Bytes after the stop byte become the new data. A packet with the
                                // message number asked for is returned at once. Otherwise, if they
                                // hold both a start byte and a stop byte, the parse starts over on
                                // them, keeping this packet in case no later one is complete.
                                // i = -1 becomes 0 after the loop increment, and ms is replaced at
                                // the next Start state.
                                packet = new byte[data.Length - i - 1];
                                Array.Copy(data, i + 1, packet, 0, packet.Length);
                                data = packet;
                                if (validMessageNumber && checkMessageNumber > 0)
                                {
                                    packet = new byte[ms.Length];
                                    Array.Copy(ms.GetBuffer(), 0, packet, 0, ms.Length);
                                    return packet;
                                }
                                // Find looks for the byte values anywhere, including inside
                                // payloads, so a restart can happen on leftovers that hold no
                                // complete frame; the loop then ends and the saved lastPacket is
                                // returned. At this point validMessageNumber can be true only when
                                // checkMessageNumber is zero, because a match would have returned
                                // above. With zero, each complete frame replaces the one saved
                                // before, so the last complete frame in the buffer is returned.
                                if (BioPointPacket.Find(data, START_ID) > -1 && BioPointPacket.Find(data, StopID) > -1)
                                {
                                    if (validMessageNumber)
                                        lastPacket = ms.ToArray();
                                    //Reinicia as variáveis
                                    payloadSize = 0;
                                    positionPacket = PositionPacketType.Start;
                                    log = "";
                                    i = -1;
                                    pos = 0;
                                }
                                else
                                {
                                    // The leftover bytes cannot hold another complete frame. They
                                    // are kept when they contain a start byte, otherwise dropped
                                    // (data = null), and the packet just parsed is returned.
                                    if (BioPointPacket.Find(data, START_ID) == -1)
                                        data = null;
                                    packet = new byte[ms.Length];
                                    Array.Copy(ms.GetBuffer(), 0, packet, 0, ms.Length);
                                    if (validMessageNumber)
                                        return packet;
                                    else
                                        return null;
                                    
                                }
                            }
                        }
                        else
                        {
                            log += "--6";
                            // A stop-byte mismatch discards the frame even though its checksum
                            // matched. ms is replaced at the next Start.
                            payloadSize = 0;
                            positionPacket = PositionPacketType.Start;
                        }
                        break;
                }
            }
            log += "--7";
            // Reached when no frame closed at the end of the buffer. It returns the last frame
            // saved before a restart and leaves data holding the bytes after it.
            if (lastPacket != null)
                return lastPacket;
            // Blocks the calling thread for one second before reporting that no frame was found.
            System.Threading.Thread.Sleep(1000);
            return null;
        }
    }
}
	#endregion

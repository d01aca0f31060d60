/*
 * Builds and parses the byte frames exchanged with a terminal: a 0xFE start byte, an address byte,
 * a function code, the timeStamp byte (checked as the message number when scanning), a length
 * byte, the data, a 7-bit XOR checksum and a 0xF0 stop byte. PacketFactory(type, address) builds
 * outgoing packets and GetPacket serialises them. GetSpecificFirstPacket cuts checked frames out
 * of a receive buffer, and PacketFactory(byte[]) decodes a frame's fields. Two switch tables
 * translate between MessageType and MicroPointMessageType, and not every code survives the round
 * trip. The static _sendFunction, set when an outgoing packet is built, changes how a later Punch
 * is decoded.
 */
using System;
using System.IO;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    class MicroPointPacket : AbstractPacket
    {
        /// <summary>
        /// Frame length without data: start, address, function, timeStamp, length, checksum and
        /// stop, one byte each; GetPacketSize adds the message size to this.
        /// </summary>
        public const int MICROPOINT_PACKET_SIZE = 7;

        /// <summary>
        /// Clearing bit 7 keeps the checksum in 0 to 127, so it can never equal the 0xFE start byte
        /// or the 0xF0 stop byte.
        /// </summary>
        private const byte CHECK_SUM_AUX_VALUE = 0x7F;

        const byte START_ID = 0xFE;
        const byte STOP_ID = 0xF0;

        /// <summary>
        /// Shared by every instance: it holds the function of the outgoing packet built most
        /// recently, and MessageFactory reads it when decoding Punch, so how a reply is decoded
        /// depends on which packet was built last.
        /// </summary>
        static MessageType _sendFunction;

        private MicroPointPacket(byte address, MessageType function)
        {
            StartID = START_ID;
            StopID = STOP_ID;
            this.Function = function;
            // Recording the function here is what lets MessageFactory decode a Punch that follows
            // a GetOldStatus request as a message with no data.
            _sendFunction = function;
            // GetPacket sends this byte at index 3, the position that GetSpecificFirstPacket
            // compares with checkMessageNumber.
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }

        private MicroPointPacket(byte address, MessageType function, AbstractMessage msg)
        {
            StartID = START_ID;
            StopID = STOP_ID;
            this.data = msg;
            this.Function = function;
            _sendFunction = function;
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }

        /// <summary>
        /// Used when decoding received bytes; it sets only the delimiters and leaves _sendFunction
        /// alone, so parsing a reply keeps the record of the last request.
        /// </summary>
        internal MicroPointPacket()
        {
            StartID = START_ID;
            StopID = STOP_ID;
        }
		
		/// <summary>
		/// XORs the address byte, function code, timeStamp, length and every data byte, then masks
		/// the result to 7 bits. GetSpecificFirstPacket repeats the same sum over a received frame.
		/// Example: address 0x12, function 0x03, timeStamp 0x05 and length 0 give 0x12^0x03=0x11,
		/// then ^0x05=0x14, then ^0x00=0x14, and the mask leaves 0x14.
		/// </summary>
		protected override void UpdateCheckSum()
		{
				
			// Only the first encoded address byte enters the sum, which matches the single address
			// byte that GetPacket writes.
			byte[] aux = Util.Int64ToBCD(this.watchAddress);
			byte sum = 0;

			sum = (byte)(sum ^ aux[0]);
			sum = (byte)(sum ^ GetFunction());
			sum = (byte)(sum ^ timeStamp);
			sum = (byte)(sum ^ GetDataSize());

            // Requires data to be set; a null result from GetData adds nothing to the sum.
            byte[] _auxData = data.GetData();
            if (_auxData != null)
            {
                for (int i = 0; i < _auxData.Length; ++i)
                {
                    sum = (byte)(sum ^ _auxData[i]);
                }
            }

			sum  = (byte)(sum & CHECK_SUM_AUX_VALUE);
			checkSum = sum;
		}

        /// <summary>
        /// Converts the base field type to the device function code; types that
        /// GenericToSpecificMessageType does not list throw NotImplementedException.
        /// </summary>
        public override byte GetFunction()
        {
            return (byte)(GenericToSpecificMessageType(type));
        }

        /// <summary>
        /// Creates the message with a null data array, so MessageFactory picks each class's empty
        /// constructor; the private constructor also stores the type in _sendFunction.
        /// </summary>
        public static MicroPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            MicroPointPacket _packet;
            
            AbstractMessage block = MessageFactory(type, null);

            _packet = new MicroPointPacket(watchAddress, type, block);

            return _packet;
        }

        /// <summary>
        /// Reads fields by position from index 1, in the order GetPacket writes them; the start
        /// byte, stop byte and checksum are taken as given and not checked. Example: with a length
        /// byte of 3 the data sits at indices 5 to 7 and the checksum at index 8.
        /// </summary>
        public static MicroPointPacket PacketFactory(byte[] packet)
        {
            // Seven bytes is a frame with no data; anything shorter cannot hold all the fixed
            // fields.
            if (packet.Length < MICROPOINT_PACKET_SIZE)
            {
                throw new InvalidOperationException();
            }

            MicroPointPacket _packet = new MicroPointPacket();

            int pos = 1;
			
			byte[] aux = new byte[1];
			aux[0] = packet[pos++];
			_packet.watchAddress = (byte)Util.BCDtoInt32(aux);
            // A function byte that SpecificToGenericMessageType does not list throws
            // NotImplementedException here.
            _packet.Function = SpecificToGenericMessageType((MicroPointMessageType)packet[pos++]);
            _packet.timeStamp = packet[pos++];
            int size = packet[pos++];
			/*
				modification in order to avoid data size greater than the
				established length of 52 unsigned char.
			*/
			if(size > 52)
				size = 52;
			

            // With length 0 no message object is created. A nonzero length needs MessageFactory to
            // accept the mapped type: the device codes CollectRemoving and CollectWithoutRemoving
            // map to OK and Invalid, and MessageFactory throws for both.
            if (size > 0)
            {
                byte[] data = new byte[size];

                for (int i = 0; i < size; i++)
                {
                    data[i] = packet[pos++];
                }

                // Only MemoryFormatResponse, StatusResponse, CardFormatResponse and Punch put
                // these bytes into the message; the other supported types get a new message and
                // the bytes are dropped.
                _packet.Data = MessageFactory(_packet.Function, data);
            }

            // The checksum byte comes right after the data; it is stored here and not compared
            // with the UpdateCheckSum result.
            _packet.checkSum = packet[pos++];

            return _packet;
        }

        /// <summary>
        /// Maps a generic type to the message object that carries its data. The data array is read
        /// only for the four response types that test it below. JourneyWorking returns null, and a
        /// type that is not listed, such as OK, Invalid or BusyTerminal, throws
        /// NotImplementedException.
        /// </summary>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            AbstractMessage _msg = null;
            
            switch (type)
            {
                case MessageType.StatusInquiry:
                case MessageType.Received:
                case MessageType.Empty:
                case MessageType.SaveBufferPointer:
                case MessageType.InquiryMemoryFormat:
                case MessageType.InquiryCardFormat:
                case MessageType.RestoreCollectBufferPoint:
                case MessageType.GetOldStatus:
                    _msg = new NoDataMessage();
                    break;
                case MessageType.MemoryFormatResponse :
                    // A null array selects the parameterless constructor, which is how
                    // PacketFactory(type, address) gets empty outgoing messages.
                    _msg = (data == null) ? new GenericMemoryFormat() : new GenericMemoryFormat(data);
                    break;
                case MessageType.StatusResponse:
                    _msg = (data == null) ? new MicroPointStatusMessage() : new MicroPointStatusMessage(data);
                    break;
                case MessageType.CardFormatResponse:
                    _msg = (data == null) ? new GenericCardFormatMessage() : new GenericCardFormatMessage(data);
                    break;
                case MessageType.CollectRemoving:
                case MessageType.CollectWithoutRemoving:
                    // Both collect requests carry a PaddingMessage built with 1.
                    _msg = new PaddingMessage(1);
                    break;
                case MessageType.Punch:
                    // A Punch decoded after a GetOldStatus packet was built becomes a
                    // NoDataMessage and its bytes are dropped; otherwise the bytes become a
                    // ConcretePunchMessage. The choice depends on the static _sendFunction, not on
                    // the packet being decoded.
                    if(_sendFunction==MessageType.GetOldStatus)
                        _msg = new NoDataMessage();
                    else
                        _msg = (data==null)?new ConcretePunchMessage():new ConcretePunchMessage(data);
                    break;
                case MessageType.SetDateAndDST:
                    _msg = new GenericSetDateTimeAndDSTMessage();
                    break;
                case MessageType.EnableLogDeniedAccess:
                    _msg = new GenericEnableLogDeniedAccessMessage();
                    break;
                case MessageType.ProgramLotterySampleRate:
                    _msg = new MicroPointProgramLotterySampleRateMessage();
                    break;
                case MessageType.ProgramTriggerType:
                    _msg = new GenericProgramTriggerTypeMessage();
                    break;
                case MessageType.Activation:
                    _msg = new GenericActivation();
                    break;
                case MessageType.ConfigureCard:
                    _msg = new GenericSetConfigureCard();
                    break;
                case MessageType.ConfigureMessage:
                    _msg = new GenericConfigureMessage();
                    break;
                case MessageType.Master:
                    _msg = new GenericMaster();
                    break;
                case MessageType.ClearProgramming:
                    _msg = new GenericClearProgramming();
                    break;
                case MessageType.Holiday:
                    _msg = new GenericHoliday();
                    break;
                case MessageType.CardList:
                    _msg = new MicropointCardList();
                    break;
                case MessageType.RemoveItemCardList:
                    _msg = new GenericRemoveItemCardList();
                    break;
                case MessageType.ShiftTable:
                    _msg = new GenericUpdateShiftTable();
                    break;
                case MessageType.AlarmRings:
                    _msg = new GenericAlarmRings();
                    break;
                case MessageType.MemoryFormat:
                    _msg = new GenericMemoryFormat();
                    break;
                case MessageType.AlternativeCode:
                    _msg = new GenericAlternativeCode();
                    break;
                case MessageType.RemoveAlternativeCode:
                    _msg = new GenericRemoveAlternativeCode();
                    break;
                case MessageType.CardEncryption:
                    _msg = new GenericCardEncryption();
                    break;
                case MessageType.StartBackupCollect:
                    _msg = new GenericStartBackupCollectMessage();
                    break;
				case MessageType.ProgrammPrinterTicket:
					_msg = new GenericProgrammPrinterTicketMessage();
					break;
					
				case MessageType.ExportFormat:
					_msg = new GenericExportFormat();
            		break;

                // JourneyWorking is accepted but leaves _msg null, so callers get no message
                // object.
                case MessageType.JourneyWorking:
                    break;

                default:
                    throw new NotImplementedException("MessageType not supported.");          
            }
            return _msg;
        }

        /// <summary>
        /// The mapping is not one-to-one: Received, Empty and OK all send the CollectRemoving code,
        /// Invalid sends CollectWithoutRemoving, CardList and OldStatusResponse send Punch, and
        /// RestoreCollectBufferPoint sends BusyTerminal. Types that are not listed throw
        /// NotImplementedException.
        /// </summary>
        public static MicroPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            MicroPointMessageType _type;

            switch (type)
            {
                case MessageType.CardFormatResponse:
                    _type = MicroPointMessageType.CardFormatResponse;
                    break;
                case MessageType.InquiryCardFormat:
                    _type = MicroPointMessageType.InquiryCardFormat;
                    break;
                case MessageType.MemoryFormatResponse:
                    _type = MicroPointMessageType.MemoryFormatResponse;
                    break;
                case MessageType.InquiryMemoryFormat:
                    _type = MicroPointMessageType.InquiryMemoryFormat;
                    break;
                case MessageType.StatusInquiry:
                    _type = MicroPointMessageType.InquiryStatus;
                    break;
                case MessageType.StatusResponse:
                    _type = MicroPointMessageType.StatusResponse;
                    break;
                case MessageType.CollectRemoving:
                    _type = MicroPointMessageType.CollectRemoving;
                    break;
                case MessageType.CollectWithoutRemoving:
                    _type = MicroPointMessageType.CollectWithoutRemoving;
                    break;
                case MessageType.Punch:
                    _type = MicroPointMessageType.Punch;
                    break;
                case MessageType.Received:
                    _type = MicroPointMessageType.CollectRemoving;
                    break;
                case MessageType.Empty:
                    _type = MicroPointMessageType.CollectRemoving;
                    break;
                case MessageType.SetDateAndDST:
                    _type = MicroPointMessageType.SetDateAndDST;
                    break;
                case MessageType.OK:
                    _type = MicroPointMessageType.CollectRemoving;
                    break;
                case MessageType.Invalid:
                    _type = MicroPointMessageType.CollectWithoutRemoving;
                    break;                    
                case MessageType.EnableLogDeniedAccess:
                    _type = MicroPointMessageType.EnableLogDeniedAccess;
                    break;
                case MessageType.ProgramLotterySampleRate:
                    _type = MicroPointMessageType.ProgramLotterySampleRate;
                    break;
                case MessageType.ProgramTriggerType:
                    _type = MicroPointMessageType.ProgramTriggerType;
                    break;
                case MessageType.Activation:
                    _type = MicroPointMessageType.Activation;
                    break;
                case MessageType.ConfigureCard:
                    _type = MicroPointMessageType.ConfigureCard;
                    break;
                case MessageType.ConfigureMessage:
                    _type = MicroPointMessageType.ConfigureMessage;
                    break;
                case MessageType.Master:
                    _type = MicroPointMessageType.Master;
                    break;
                case MessageType.ClearProgramming:
                    _type = MicroPointMessageType.ClearProgramming;
                    break;
                case MessageType.Holiday:
                    _type = MicroPointMessageType.Holiday;
                    break;
                case MessageType.CardList:
                    _type = MicroPointMessageType.Punch;
                    break;
                case MessageType.RemoveItemCardList:
                    _type = MicroPointMessageType.RemoveItemCardList;
                    break;
                case MessageType.ShiftTable:
                    _type = MicroPointMessageType.ShiftTable;
                    break;
                case MessageType.AlarmRings:
                    _type = MicroPointMessageType.AlarmRings;
                    break;
                case MessageType.MemoryFormat:
                    _type = MicroPointMessageType.MemoryFormat;
                    break;
                case MessageType.AlternativeCode:
                    _type = MicroPointMessageType.AlternativeCode;
                    break;
                case MessageType.RemoveAlternativeCode:
                    _type = MicroPointMessageType.RemoveAlternativeCode;
                    break;
                case MessageType.JourneyWorking:
                    _type = MicroPointMessageType.JourneyWorking;
                    break;
                case MessageType.CardEncryption:
                    _type = MicroPointMessageType.CardEncryption;
                    break;
                case MessageType.SaveBufferPointer:
                    _type = MicroPointMessageType.SaveBufferPointer;
                    break;
                case MessageType.RestoreCollectBufferPoint:
                    _type = MicroPointMessageType.BusyTerminal;
                    break;
                case MessageType.GetOldStatus:
                    _type = MicroPointMessageType.GetOldStatus;
                    break;
                case MessageType.OldStatusResponse:
                    _type = MicroPointMessageType.Punch;
                    break;
				case MessageType.StartBackupCollect:
					_type = MicroPointMessageType.StartBackupCollect;
					break;
				case MessageType.ProgrammPrinterTicket:
					_type = MicroPointMessageType.ProgrammPrinterTicket;
            		break;

				case MessageType.ExportFormat:
					_type = MicroPointMessageType.ExportFormat;
					break;

                case MessageType.BusyTerminal:
                    _type = MicroPointMessageType.BusyTerminal;
                    break;

                default:
                    throw new NotImplementedException("MicroPointMessageType not supported.");

            }
            return _type;
        }

        /// <summary>
        /// This table does not reverse the one above: CollectRemoving decodes as OK,
        /// CollectWithoutRemoving as Invalid and RestoreCollectBufferPoint as
        /// EnableLogDeniedAccess, so Received goes out as CollectRemoving and comes back as OK. A
        /// code that is not listed, including a byte cast to a value the enum does not define,
        /// throws NotImplementedException.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(MicroPointMessageType type)
        {
            MessageType _type;

            switch (type)
            {
                case MicroPointMessageType.CardFormatResponse:
                    _type = MessageType.CardFormatResponse;
                    break;
                case MicroPointMessageType.InquiryMemoryFormat:
                    _type = MessageType.InquiryMemoryFormat;
                    break;
                case MicroPointMessageType.MemoryFormatResponse:
                    _type = MessageType.MemoryFormatResponse;
                    break;
                case MicroPointMessageType.InquiryStatus:
                    _type = MessageType.StatusInquiry;
                    break;
                case MicroPointMessageType.StatusResponse:
                    _type = MessageType.StatusResponse;
                    break;
                case MicroPointMessageType.CollectRemoving:
                    _type = MessageType.OK;
                    break;
                case MicroPointMessageType.CollectWithoutRemoving:
                    _type = MessageType.Invalid;
                    break;
                case MicroPointMessageType.Punch:
                    _type = MessageType.Punch;
                    break;
                case MicroPointMessageType.SetDateAndDST:
                    _type = MessageType.SetDateAndDST;
                    break;
                case MicroPointMessageType.EnableLogDeniedAccess:
                    _type = MessageType.EnableLogDeniedAccess;
                    break;
                case MicroPointMessageType.ProgramLotterySampleRate:
                    _type = MessageType.ProgramLotterySampleRate;
                    break;
                case MicroPointMessageType.ProgramTriggerType:
                    _type = MessageType.ProgramTriggerType;
                    break;
                case MicroPointMessageType.Activation:
                    _type = MessageType.Activation;
                    break;
                case MicroPointMessageType.ConfigureCard:
                    _type = MessageType.ConfigureCard;
                    break;
                case MicroPointMessageType.ConfigureMessage:
                    _type = MessageType.ConfigureMessage;
                    break;
                case MicroPointMessageType.Master:
                    _type = MessageType.Master;
                    break;
                case MicroPointMessageType.ClearProgramming:
                    _type = MessageType.ClearProgramming;
                    break;
                case MicroPointMessageType.Holiday:
                    _type = MessageType.Holiday;
                    break;
                case MicroPointMessageType.CardList:
                    _type = MessageType.CardList;
                    break;
                case MicroPointMessageType.RemoveItemCardList:
                    _type = MessageType.RemoveItemCardList;
                    break;
                case MicroPointMessageType.ShiftTable:
                    _type = MessageType.ShiftTable;
                    break;
                case MicroPointMessageType.AlarmRings:
                    _type = MessageType.AlarmRings;
                    break;
                case MicroPointMessageType.MemoryFormat:
                    _type = MessageType.MemoryFormat;
                    break;
                case MicroPointMessageType.AlternativeCode:
                    _type = MessageType.AlternativeCode;
                    break;
                case MicroPointMessageType.RemoveAlternativeCode:
                    _type = MessageType.RemoveAlternativeCode;
                    break;
                case MicroPointMessageType.JourneyWorking:
                    _type = MessageType.JourneyWorking;
                    break;
                case MicroPointMessageType.CardEncryption:
                    _type = MessageType.CardEncryption;
                    break;
                case MicroPointMessageType.SaveBufferPointer:
                    _type = MessageType.SaveBufferPointer;
                    break;
                case MicroPointMessageType.RestoreCollectBufferPoint:
                    _type = MessageType.EnableLogDeniedAccess;
                    break;
                case MicroPointMessageType.GetOldStatus:
                    _type = MessageType.GetOldStatus;
                    break;
				case MicroPointMessageType.StartBackupCollect:
					_type = MessageType.StartBackupCollect;
					break;
				case MicroPointMessageType.ProgrammPrinterTicket:
					_type = MessageType.ProgrammPrinterTicket;
					break;
            	
			case MicroPointMessageType.ExportFormat:
					_type = MessageType.ExportFormat;
					break;
                case MicroPointMessageType.BusyTerminal:
                    _type = MessageType.BusyTerminal;
                    break;
                default:
                    throw new NotImplementedException("MessageType not supported.");

            }
            return _type;
        }

        /// <summary>
        /// Example: a 4-byte message gives 7 + 4 = 11 bytes, and no message gives 7.
        /// </summary>
        protected override int GetPacketSize()
        {
            return MICROPOINT_PACKET_SIZE + ((data == null) ? 0 : data.GetSize());
        }

		/// <summary>
		/// The array is sized from data.GetSize(), the bytes come from GetData() and the length
		/// byte from GetDataSize(). All three must agree for the frame to fill the array exactly,
		/// ending with the checksum and the stop byte.
		/// </summary>
		public override byte[] GetPacket ()
		{
			int size = 0;
			int pos = 0;
			byte[] _packet = null;
			
			size = GetPacketSize();
			_packet = new byte[size];
			
			_packet[pos] = 0xFE;    pos++;
						// The address goes out as the first byte of its encoding, and
						// PacketFactory(byte[]) decodes it with Util.BCDtoInt32.
						_packet[pos] = Util.Int64ToBCD(this.watchAddress)[0];    pos++;
			_packet[pos] = GetFunction();   pos++;
			_packet[pos] = this.timeStamp;  pos++;
			// PacketFactory(byte[]) reads at most 52 data bytes back from this length.
			_packet[pos] = ((byte)(GetDataSize())); pos++;
			
			byte[] _auxData = data.GetData();
			if(_auxData!=null)
			{
				foreach (byte b in _auxData) 
				{
					_packet[pos] = b; pos++;
				}
			}
			
			// CheckSum is written as it stands; a receiver accepts the frame only when it equals
			// the UpdateCheckSum result for the current fields.
			_packet[pos] = CheckSum;    pos++;
			_packet[pos] = StopID;
			
			
			return _packet;
		}

        /// <summary>
        /// Scans a receive buffer one byte at a time with a state machine and returns one frame
        /// whose checksum and stop byte check out, or null. The buffer is passed by ref and
        /// consumed: it is set to null when a frame ends it or no framed bytes follow, or trimmed
        /// to the bytes after a frame when the scan restarts on them. A checkMessageNumber of 0
        /// accepts any message number; otherwise the byte at index 3 must equal it.
        /// </summary>
        public override byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
        {
            // An empty buffer skips the loop, waits one second and returns null.
            if (data == null) throw new ArgumentException();

            PositionPacketType postionPacket = PositionPacketType.Start;


            int packetCount = 0;
            MemoryStream packetStream;

            byte checksum = 0x00;
            int lenght = 0;
            int dataCount = 0;
            byte[] dataFinal = null;
            byte[] lastFrame = null;
            // lastFrame keeps the frame found before a rescan of the remainder, and
            // lastFrameCorrect records whether its message number was accepted.
            bool lastFrameCorrect = false;

            // A Resposta do messageNumber
            bool isCorrectMessageNumber = false;

            string s = "";

            packetStream = new MemoryStream();
            s = "";

            // The loop can restart from index 0 when i is set to -1 below, so it does not always
            // end at the first frame.
            for (int i = 0; i < data.Length; i++)
            {
                s+= " "+ data[i].ToString();
                                packetCount++;

                switch (postionPacket)
                {
                    // Each byte read in this state starts a new stream, so bytes before a 0xFE
                    // start byte are skipped.
                    case PositionPacketType.Start:
                        packetStream = new MemoryStream();
                        if (StartID == data[i])
                        {
                            packetStream.WriteByte(data[i]);
                            packetCount = 1;
                            dataCount = 0;
                            postionPacket = PositionPacketType.AddressPartOne;
                            checksum = 0;
                        }
                        else
                        {
                            postionPacket = PositionPacketType.Start;
                        }
                        break;

                    case PositionPacketType.AddressPartOne:
                        packetStream.WriteByte(data[i]);
                        // Assigning instead of XOR-ing restarts the sum at the address byte, just
                        // as UpdateCheckSum starts from zero.
                        checksum = data[i];
                        postionPacket = PositionPacketType.Function;
                        break;

                    case PositionPacketType.Function:
                        packetStream.WriteByte(data[i]);
                        checksum ^= data[i];
                        postionPacket = PositionPacketType.MessageNumber;
                        break;

                    /**
                     * 
                     * message number
                     * 
                     * 
                     * 
                     * */

                    case PositionPacketType.MessageNumber:
                        packetStream.WriteByte(data[i]);
                        checksum ^= data[i];
                        postionPacket = PositionPacketType.LenghtPartOne;

                        // A value of 0 turns the check off.
                        if (checkMessageNumber>0)
                        {
                            //verifica se é a mesma requisicao de messageNumber
                            isCorrectMessageNumber = (checkMessageNumber == data[i]);
                        }
                        else
                        {
                            isCorrectMessageNumber = true;
                        }

                        break;

                    case PositionPacketType.LenghtPartOne:
                        packetStream.WriteByte(data[i]);
                        checksum ^= data[i];
                        lenght = data[i];

                        // A length of 0 goes straight to the checksum, so the shortest frame is 7
                        // bytes.
                        if (lenght > 0)
                        {
                            postionPacket = PositionPacketType.DataMessage;
                        }
                        else
                        {
                            postionPacket = PositionPacketType.Checksum;
                        }

                        break;

                    case PositionPacketType.DataMessage:
                        packetStream.WriteByte(data[i]);
                        checksum  ^= data[i];
                        dataCount++;
                        // Any length from 1 to 255 is counted out in full; the 52-byte cap in
                        // PacketFactory(byte[]) does not apply here.
                        if (dataCount == lenght)
                        {
                            postionPacket = PositionPacketType.Checksum;
                        }
                        break;

                    case PositionPacketType.Checksum:

                        // The mask mirrors UpdateCheckSum. On a mismatch the checksum byte is
                        // dropped and the search for a start byte resumes at the next byte, so a
                        // bad frame is skipped without being reported.
                        checksum = (byte)(checksum & 0x7F);

                        if (checksum == data[i])
                        {
                            packetStream.WriteByte(data[i]);
                            postionPacket = PositionPacketType.Stop;
                        }
                        else
                        {
                            postionPacket = PositionPacketType.Start;
                        }
                        break;

                    case PositionPacketType.Stop:
                        s += "--1";

                        if (data[i] == StopID)
                        {
                            packetStream.WriteByte(data[i]);

                            // The frame ends the buffer, so nothing is left and data becomes null.
                            if (i == (data.Length - 1))
                            {
                                //retorna o buffer todo
                                data = null;

                                dataFinal = new byte[packetStream.Length];
                                // GetBuffer can return more capacity than was written, so only
                                // Length bytes are copied.
                                System.Array.Copy(packetStream.GetBuffer(), 0, dataFinal, 0, packetStream.Length);
                                if (isCorrectMessageNumber)
                                {
                                    return dataFinal;
                                }
                                // If this frame's number is not accepted, the earlier frame from
                                // the same buffer is returned when its number was accepted;
                                // otherwise the result is null.
                                return lastFrameCorrect ? lastFrame : null;
                            }

                            // retorna o restante do buffer

                            dataFinal = new byte[data.Length - i - 1];
                            // Keeps the bytes after the stop byte: for a 20-byte buffer whose
                            // frame ends at index 6, the remainder is the 13 bytes starting at
                            // index 7.
                            System.Array.Copy(data, i + 1, dataFinal, 0, dataFinal.Length);
                            data = dataFinal;
                            
                            // When the rest of the buffer contains both a start byte and a stop
                            // byte, the scan restarts on that remainder with i = -1 and the frame
                            // just found is kept in case no further complete frame follows. The
                            // last complete frame is returned when its message number is accepted,
                            // else the kept one when its number was.
                            if (AbstractPacket.Find(data, StartID) > -1
                                && AbstractPacket.Find(data, StopID) > -1)
                            {
                                // ToArray copies exactly the written bytes. Only one earlier frame
                                // is kept, so with three frames the first is overwritten when the
                                // second completes.
                                lastFrame = packetStream.ToArray();
                                lastFrameCorrect = isCorrectMessageNumber;
                                lenght = 0;
                                postionPacket = PositionPacketType.Start;
                                s = "";
                                // The loop's increment turns -1 into 0, so scanning restarts at
                                // the first byte of the trimmed buffer.
                                i = -1;
                                packetCount = 0;
                            }
                            else
                            {
                                //retorna o buffer recebido sem error de estouro de sync
                                data = null;

                                // No start and stop pair remains, so the leftover bytes are
                                // dropped with data set to null, and this frame is returned under
                                // the same message-number rule.
                                dataFinal = new byte[packetStream.Length];
                                System.Array.Copy(packetStream.GetBuffer(), 0, dataFinal, 0, packetStream.Length);

                                if (isCorrectMessageNumber)
                                {
                                    return dataFinal;
                                }

                                return lastFrameCorrect ? lastFrame : null;

                            }

                        }
                        else
                        {
                            s += "--6";
                            // A wrong stop byte discards the frame, and that byte is not tested
                            // again as a start byte.
                            lenght = 0;
                            postionPacket = PositionPacketType.Start;
                        }


                        break;
                    default:
                        break;
                }
            }

            s += "--7";
            // The buffer ran out mid-frame or held no valid frame after a rescan; data keeps
            // whatever was last assigned to it, and the kept frame is returned if its number was
            // accepted.
            if (lastFrame != null)
            {
                return lastFrameCorrect ? lastFrame : null;
            }
            // When no frame was found at all, the calling thread is blocked for one second before
            // null is returned.
            System.Threading.Thread.Sleep(1000);
            return null;
        }
    }
}

/*
 * Frames and unframes RepC device packets and maps between generic MessageType values and RepC
 * function codes. For sending, GetPacket writes the start byte, protocol byte, function code,
 * timestamp, a big-endian length, the payload, a checksum and the stop byte, then escapes interior
 * control bytes. For receiving, PacketFactory(byte[]) removes the escapes, checks the protocol
 * byte, maps the function code and passes the payload to MessageFactory. Types and codes not
 * handled here go to the static counterparts in PrintPointPacket.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
	internal class RepCPacket : PrintPointPacket
	{
		
		/// <summary>
		/// Inside a frame, each of these bytes is replaced by ESCAPE plus a code: 0xF8 becomes 0x10
		/// 0x28, 0xF0 becomes 0x10 0x20, and 0x10 becomes 0x10 0x40.
		/// </summary>
		private const byte START_ID = 0xF8;
		private const byte STOP_ID = 0xF0;
		private const byte ESCAPE = 0x10;
		
		/// <summary>
		/// The second byte of every frame; a received frame with any other value there is rejected
		/// with an exception.
		/// </summary>
		private const byte PRINTPOINTIII_PROTOCOL_TYPE = 0xA1;
		private const int PRINTPOINT_PACKET_SIZE = 8;
		
		/// <summary>
		/// The enum values are cast to and from the raw function byte, so they must stay equal to
		/// the device's codes.
		/// </summary>
		public enum PrintPointMessageType 
		{
			SetDate = 0x51, //ALTERA DATA/HORA DO RELÓGIO.
			InsertOrDeleteEmployees = 0x52, //RECEBE OU ENVIA O CADASTRO DE EMPREGADOS.
			InsertOrDeleteCredentialInList = 0x53, //RECEBE OU ENVIA O CADASTRO DE NÚMEROS DE CRACHÁ.
			IncludeMasterInList = 0x54, //RECEBE OU ENVIA OS REMPs DE MASTERS.
			ChangeEmployer = 0x55, //RECEBE DADOS DA EMPRESA.
			HandlesFingerPrintGeneric = 0x56, //Used in V3, V4 and BrimeNo
			HandlesFaceTemplate = 0x57,
			MRPRegistersResponse = 0x58,
			InquiryEmployerResponse = 0x59,
			SendEmployeeRecords = 0x5A,
			SendCredentialsRecord = 0x5B,
			GenericFingerPrintResponse = 0x5C,  //Used in V3, V4 and Brimeno
			FaceResponse = 0x5D
		};
		
		/// <summary>
		/// Used by the parsing PacketFactory; it sets the frame delimiters on the instance.
		/// </summary>
		public RepCPacket()
		{
			this.StartID = START_ID;
			this.StopID = STOP_ID;
		}
		
		public RepCPacket(Byte address, MessageType function, AbstractMessage msg, WatchProtocolType protocolType) : base(address, function, msg, protocolType)
		{
		}
		
		public static RepCPacket PacketFactory(MessageType type, Byte watchAddress, WatchProtocolType protocolType)
		{
			RepCPacket repcPacket;
			// MessageFactory is given null data here, as for a request built from scratch.
			AbstractMessage repcMessage = MessageFactory(type, null, protocolType);
			repcPacket = new RepCPacket(watchAddress, type, repcMessage, protocolType);
			return repcPacket;
		}
		
		/// <summary>
		/// Request types are built from protocolType alone, and response types are built from data,
		/// which is the unframed payload. Any other type falls through to
		/// PrintPointPacket.MessageFactory.
		/// </summary>
		public static AbstractMessage MessageFactory(MessageType type, Byte[] data, WatchProtocolType protocolType)
		{
			AbstractMessage message = null;
			switch (type)
			{
					case MessageType.SetDateTime:
						message = new RepCDateTimeMessage(protocolType);
						break;
					case MessageType.HandlesCard:
						message = new RepCHandleEmployeeMessage(protocolType);
						break;
					case MessageType.HandlesCredential:
						message = new RepCCredentialMessage(protocolType);
						break;
					case MessageType.Master:
						message = new RepCIncludeMasterMessage(protocolType);
						break;
					case MessageType.ChangeEmployer:
						message = new RepCEmployerMessage(protocolType);
						break;
					case MessageType.HandlesFingerPrintGeneric:
						//Id will be latter calculated when message's finger/type is set
						message = new RepCFingerPrintMessage(MessageType.HandlesFingerPrintGeneric, protocolType);
						break;
					case MessageType.HandlesFaceTemplate:
						message = new RepCFaceTemplateMessage(MessageType.HandlesFaceTemplate, protocolType);
						break;
					case MessageType.MRPRegistersResponse:
						message = new RepCMRPRecordsResponse(data, protocolType);
						break;
					case MessageType.InquiryEmployerResponse:
						message = new RepCEmployerMessage(data);
						break;
					case MessageType.SendEmployeeRecords:
						message = new RepCInquiryEmployeeListResponse(data);
						break;
					case MessageType.SendCredentialsRecord:
						message = new RepCInquiryCredentialListResponse(data);
						break;
					case MessageType.FaceResponse:
						message = new RepCFaceTemplateMessage(data, MessageType.FaceResponse, protocolType);
						break;
					default:
						message = PrintPointPacket.MessageFactory(type, data, protocolType);
						break;
			}
			return message;
		}
		
		/// <summary>
		/// Maps the six RepC response codes. Any other code is reinterpreted by its numeric value
		/// as the PrintPoint enum and resolved there.
		/// </summary>
		public static MessageType SpecificToGenericMessageType(PrintPointMessageType type)
		{
			MessageType stdType;
			switch(type)
			{
					case PrintPointMessageType.FaceResponse:
						stdType = MessageType.FaceResponse;
						break;
					case PrintPointMessageType.GenericFingerPrintResponse:
						stdType = MessageType.GenericFingerPrintResponse;
						break;
					case PrintPointMessageType.InquiryEmployerResponse:
						stdType = MessageType.InquiryEmployerResponse;
						break;
					case PrintPointMessageType.MRPRegistersResponse:
						stdType = MessageType.MRPRegistersResponse;
						break;
					case PrintPointMessageType.SendEmployeeRecords:
						stdType = MessageType.SendEmployeeRecords;
						break;
					case PrintPointMessageType.SendCredentialsRecord:
						stdType = MessageType.SendCredentialsRecord;
						break;
					default:
						stdType = PrintPointPacket.SpecificToGenericMessageType((printpoint.PrintPointMessageType)type);
						break;
			}
			return stdType;
		}
		
		/// <summary>
		/// Returns a boxed Byte that GetFunction unboxes. In the default branch, the base result is
		/// unboxed as int and then narrowed to Byte.
		/// </summary>
		public static Object GenericToSpecificMessageType(MessageType type)
		{
			switch (type) 
			{
				
					case MessageType.SetDateTime:
						return (Byte) PrintPointMessageType.SetDate ;
						
					case MessageType.HandlesCard:
						
						return (Byte) PrintPointMessageType.InsertOrDeleteEmployees;
						
					case MessageType.HandlesCredential:
						return (Byte) PrintPointMessageType.InsertOrDeleteCredentialInList;
						
					case MessageType.Master:
						return (Byte) PrintPointMessageType.IncludeMasterInList;
						
					case MessageType.ChangeEmployer:
						return (Byte) PrintPointMessageType.ChangeEmployer;
						
					case MessageType.HandlesFingerPrintGeneric:
						return (Byte) PrintPointMessageType.HandlesFingerPrintGeneric;
						
					case MessageType.HandlesFaceTemplate:
						return (Byte) PrintPointMessageType.HandlesFaceTemplate;
					case MessageType.MRPRegistersResponse:
						return (Byte) PrintPointMessageType.MRPRegistersResponse;
					case MessageType.InquiryEmployerResponse:
						return (Byte) PrintPointMessageType.InquiryEmployerResponse;
					case MessageType.SendCredentialsRecord:
						return (Byte) PrintPointMessageType.SendCredentialsRecord;
					case MessageType.SendEmployeeRecords:
						return (Byte) PrintPointMessageType.SendEmployeeRecords;
					case MessageType.GenericFingerPrintResponse:
						return (Byte) PrintPointMessageType.GenericFingerPrintResponse;
					case MessageType.FaceResponse:
						return (Byte) PrintPointMessageType.FaceResponse;
						
					default:
						 return (Byte)(int) PrintPointPacket.GenericToSpecificMessageType((type));
			}
		}
		
		
		
		/// <summary>
		/// Escapes the interior of a complete frame; the first and last bytes are not scanned and
		/// are rewritten as START_ID and StopID. Each escape reallocates result with one extra
		/// slot, copies the k bytes written so far and appends the two-byte pair. For example, F8
		/// A1 10 … F0 becomes F8 A1 10 40 … F0.
		/// </summary>
		private byte[] InsertScapes(byte[] msg)
		{
			int i = 1;
			int k = 1;
			byte[] result = new Byte[msg.Length];
			result[0] = START_ID;
			
			while(i < msg.Length-1){
				if (msg[i] == START_ID){
					Byte[] aux = new Byte[result.Length + 1];
		            Array.Copy(result, aux, k);
		            aux[k++] = ESCAPE;
		            aux[k++] = 0x28;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
				}
				else if (msg[i] == this.StopID){
					Byte[] aux = new Byte[result.Length + 1];
		            Array.Copy(result, aux, k);
		            aux[k++] = ESCAPE;
		            aux[k++] = 0x20;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
				}
				else if (msg[i] == ESCAPE){
					Byte[] aux = new Byte[result.Length + 1];
		            Array.Copy(result, aux, k);
		            aux[k++] = ESCAPE;
		            aux[k++] = 0x40;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
				}
				else{
					result[k] = msg[i];
					k++;
				}
				
				i++;
				
			}
			// result began at msg.Length and grew by one per escape, so after the loop only its
			// final slot is still unwritten.
			result[result.Length-1] = this.StopID;
			return result;
		}
		
		public override Byte GetFunction()
		{
			return (Byte)RepCPacket.GenericToSpecificMessageType(this.type);
		}
		
		public override Byte[] GetPacket()
		{
			int i = 0;
			int k = 0;
			int dataLen = 0;
			Byte[] retPacket = null;
			Byte[] dataPacket = this.data.GetData();
			if (dataPacket != null)
			{
				dataLen = dataPacket.Length;
			}
			
			
			// The code below writes 8 bytes around the payload: start, protocol, function,
			// timestamp, two length bytes, checksum and stop.
			i = GetPacketSize() + dataLen;
			
			retPacket = new Byte[i];
			retPacket[k] = START_ID;
			k++;
			
			retPacket[k] = PRINTPOINTIII_PROTOCOL_TYPE;
			k++;
			retPacket[k] = GetFunction();
			k++;

			retPacket[k] = this.timeStamp;
			k++;
			// Big-endian length: a 300-byte payload is written as 0x01 0x2C, and any bits above 16
			// are dropped.
			retPacket[k] = (byte) (dataLen >> 8);
			k++;
			retPacket[k] = (byte) dataLen;
			k++;
			if (dataPacket != null)
			{
				foreach (Byte item in dataPacket) {
					
					retPacket[k] = item;
					k++;
				}
				
			}
			
			// The checksum is computed from the raw payload before it is written on the next line,
			// and before escaping.
			UpdateCheckSum(dataPacket);
		
			retPacket[k] = this.checkSum;
			k++;
			retPacket[k] = STOP_ID;
			return InsertScapes(retPacket);
		}
		
		/// <summary>
		/// Reverses InsertScapes. ESCAPE followed by 0x28, 0x20 or 0x40 becomes a single START_ID,
		/// STOP_ID or ESCAPE; the extra i++ skips the code byte, and result shrinks by one per
		/// pair. ESCAPE followed by any other byte is copied unchanged.
		/// </summary>
		private static byte[] RemoveScapes(byte[] msg)
		{
			
			int i = 1;
			int k = 1;
			byte[] result = new Byte[msg.Length];
			result[0] = START_ID;
			
			while(i < msg.Length-1){
				
				if((msg[i] == ESCAPE) && (msg[i+1] == 0x28)){
					
					Byte[] aux = new Byte[result.Length-1];
		            Array.Copy(result, aux, k);
		            aux[k] = START_ID;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
		            i++;
				}
				else if ((msg[i] == ESCAPE) && (msg[i+1] == 0x20)){
					
					Byte[] aux = new Byte[result.Length-1];
		            Array.Copy(result, aux, k);
		            aux[k] = STOP_ID;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
		            i++;
				}
				else if ((msg[i] == ESCAPE) && (msg[i+1] == 0x40)){
					
					Byte[] aux = new Byte[result.Length-1];
		            Array.Copy(result, aux, k);
		            aux[k] = ESCAPE;
		            result = new Byte[aux.Length];
		            Array.Copy(aux, result, result.Length);
		            i++;
				}
				else{
					result[k] = msg[i];
				}
				
				i++;
				k++;
				
			}
			result[result.Length-1] = STOP_ID;
			return result;
		}
		
		/// <summary>
		/// The watch address on the result is always 0. A zero length leaves Data unset, and the
		/// byte after the payload is stored as checkSum.
		/// </summary>
		public static RepCPacket PacketFactory(byte[] packet, WatchProtocolType protocolType)
		{
			RepCPacket packetObj = new RepCPacket();

			packet = RemoveScapes(packet);

			int i = 1;
			if (packet[i++] != PRINTPOINTIII_PROTOCOL_TYPE)
			{
				throw new Exception("Incompatible protocol type in response message");
			}

			packetObj.watchAddress = 0;
			packetObj.Function = RepCPacket.SpecificToGenericMessageType((PrintPointMessageType)packet[i++]);

			packetObj.timeStamp = packet[i++];
			
			// A two-byte big-endian length, matching GetPacket: 0x01 0x2C gives 300.
			int dataLen = packet[i++] << 8;
			
			dataLen += packet[i++];
			
			if (dataLen > 0)
			{
				Byte[] data = new Byte[dataLen];
				for (int j = 0; j < dataLen; j++)
				{
					data[j] = packet[i++];
				}
				// Only the payload reaches the message constructors, without the header or
				// checksum.
				packetObj.Data = MessageFactory(packetObj.Function, data, protocolType);
			}
			packetObj.checkSum = packet[i++];
			
			return packetObj;
		}
	}
}

/*
 * Builds and parses MicroPoint-IP frames for one watch address. Outgoing packets come from the
 * first PacketFactory, which picks a message class through MessageFactory and advances the
 * timestamp with nextTimeStamp. GetPacket then lays out the preamble, SOH, address, STX,
 * timestamp, type byte, two-character function code, data, ETX and an XOR checksum, which
 * UpdateCheckSum computes over the same fields. Incoming bytes go first through
 * GetSpecificFirstPacket, which cuts one checksum-valid frame out of the comm buffer, and then
 * through the second PacketFactory, which reads its fields back. Four switch-based converters move
 * between the generic MessageType, MicroPointIpMessageType and the wire function codes.
 */
using System;
using System.Collections;
using System.IO;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
	/// <summary>
	/// This class represents the MicroPoint-IP packet elements
	/// </summary>
	/// <since version="2.0"/>
	internal class MicroPointIpPacket : AbstractPacket
	{
		#region Private Constants
		/// <summary>
		/// Every outgoing frame opens with 55 55 7F 7F followed by SOH. The second PacketFactory
		/// skips exactly these five bytes, and GetSpecificFirstPacket keeps at most four preamble
		/// bytes before SOH.
		/// </summary>
		private const Byte PREAMBLE_55 = 0x55;
		private const Byte PREAMBLE_7F = 0x7F;
		private const Byte SOH = 0x01;
		private const Byte STX = 0x02;
		private const Byte ETX = 0x03;
		/// <summary>
		/// Constant byte written between the timestamp and the function code. It enters the
		/// checksum, but the parser skips it without checking its value.
		/// </summary>
		private const Byte TYPE = 0x30;
		/// <summary>
		/// Timestamp byte values. nextTimeStamp cycles 0x5E, 0x6E, 0x6F, 0x6E and so on. A received
		/// timestamp of 0x5E marks a connection response, and GetSpecificFirstPacket accepts 0x4E
		/// in place of the expected message number.
		/// </summary>
		private const Byte CONTROL_CONNECTION = 0x5E;
		private const Byte CONTROL_INFORMATION_EVEN = 0x6E;
		private const Byte CONTROL_INFORMATION_ODD = 0x6F;
		private const Byte CONTROL_INFORMATION_WITHOUT_SEQUENCE = 0x7E;
		private const Byte CONTROL_DISCONNECTION = 0x4E;
		/// <summary>
		/// START_ID has the same value as SOH; GetSpecificFirstPacket searches the leftover buffer
		/// for it before scanning again.
		/// </summary>
		private const Byte START_ID = 0x01;
		private const Byte STOP_ID = 0x03;
		#region MicroPoint String Messages
		/// <summary>
		/// Two-character function codes written after the TYPE byte.
		/// StringProtocolToSpecificMessageType recognizes only the c0 to c5 and i0 to i2 codes;
		/// every other code here is only written, by SpecificMessageTypeToStringProtocol.
		/// </summary>
		private const String STRING_OK = "c1";
		private const String STRING_INVALID = "c0";
		private const String STRING_BUSY_TERMINAL = "c2";
		private const String STRING_NO_DATA_TO_BE_TRANSMITTED = "c3";
		private const String STRING_NO_INITIALIZATION = "c4";
		private const String STRING_LIST_RECORD_NOT_FOUND = "c5";
		private const String STRING_DATA_BLOCK = "i0";
		private const String STRING_STATUS_BLOCK = "i1";
		private const String STRING_REGISTER_FROM_LIST = "i2";
		private const String STRING_SET_DATE_TIME = "H0";
		private const String STRING_SET_DST = "H1";
		private const String STRING_REMOVE_DST = "H2";
		private const String STRING_SETTINGS = "C0";
		private const String STRING_STATUS_INQUIRY = "I4";
		private const String STRING_PUNCH_INQUIRY_FIRST = "I0";
		private const String STRING_PUNCH_INQUIRY_NEXT = "I1";
		private const String STRING_FINALIZE_PUNCH_INQUIRY = "I3";
		private const String STRING_START_BACKUP_COLLECT = "I2";
		private const String STRING_ACTIVATION = "A1";
		private const String STRING_DEACTIVATION = "A0";
		private const String STRING_ALARM_RINGS = "T6";
		private const String STRING_ALARM_RINGS_ACTIVATION = "T4";
		private const String STRING_ALARM_RINGS_DEACTIVATION = "T5";
		private const String STRING_ALARM_RINGS_HOLIDAYS = "T7";
		private const String STRING_MESSAGE = "TB";
		private const String STRING_MESSAGE_ACTIVATION = "T9";
		private const String STRING_MESSAGE_DEACTIVATION = "TA";
		private const String STRING_SHIFT_TABLE = "T1";
		private const String STRING_JOURNEY_WORKING = "T2";
		private const String STRING_FUNCTION_1_TO_5 = "C1";
		private const String STRING_FUNCTION_6_TO_10 = "C2";
		private const String STRING_FUNCTION_11_TO_15 = "C3";
		private const String STRING_FUNCTION_16_TO_20 = "C4";
		private const String STRING_CLEAN_CREDENTIAL_LIST = "L0";
		private const String STRING_CLEAN_SHIFT_TABLE_JOURNEY_WORKING = "T0";
		private const String STRING_CLEAN_ALARM_RING = "T3";
		private const String STRING_CLEAN_MESSAGE = "T8";
		private const String STRING_CREDENTIAL_LIST_HEADER = "L1";
		private const String STRING_CREDENTIAL_ACTIVATION = "L5";
		private const String STRING_CREDENTIAL_DEACTIVATION = "L6";
		private const String STRING_CREDENTIAL = "L2";
		private const String STRING_REMOVE_CREDENTIAL = "L3";
		private const String STRING_GET_CREDENTIAL = "L7";
		private const String STRING_CHANGE_INQUIRY = "L8";
		#endregion
		#endregion
		#region Private Fields
		/// <summary>
		/// Stores the function that will be sent to MicroPoint-IP watches.
		/// </summary>
		private static MessageType _sendFunction;
		#endregion
		#region Constructors
		/// <summary>
		/// Byte-address variant; unlike the other constructor it leaves data unset. Both store the
		/// function twice: on the instance and in the static _sendFunction. That field is shared by
		/// all instances, so it holds the function of the most recently built packet.
		/// </summary>
		private MicroPointIpPacket(Byte address, MessageType function, Byte lastTimeStampSent)
		{
			this.Function = function;
			_sendFunction = function;
			this.timeStamp = MicroPointIpPacket.nextTimeStamp(lastTimeStampSent);
			watchAddress = address;
		}

		/// <summary>
		/// Used by the first PacketFactory. The timestamp is derived from the previous one (a last
		/// value of 0x6E gives 0x6F), so the caller must pass the timestamp of the packet sent
		/// before this one.
		/// </summary>
		private MicroPointIpPacket(Int32 address, MessageType function, AbstractMessage msg, Byte lastTimeStampSent)
		{
			this.data = msg;
			this.Function = function;
			_sendFunction = function;
			this.timeStamp = MicroPointIpPacket.nextTimeStamp(lastTimeStampSent);
			watchAddress = address;
		}

		/// <summary>
		/// Constructs a common packet to be used by the implementation classes.
		/// </summary>
		internal MicroPointIpPacket()
		{
		}
		#endregion
		/// <summary>
		/// Updates the checkSum field of the packet.
		/// </summary>
		protected override void UpdateCheckSum()
		{
			// The XOR runs over the same fields, in the same order, that GetPacket writes between
			// SOH and ETX, and over the same span GetSpecificFirstPacket XORs while receiving. The
			// preamble, SOH, ETX and the checksum itself are left out, so a field added to
			// GetPacket needs the same change here. The address is zero-padded to at least three
			// digits (7 becomes "007"), while an address of 1000 or more gives four digits.
			ArrayList package = new ArrayList();
			// Address.
			foreach (Byte b in Util.StringToByteArray(watchAddress.ToString("000")))
			{
				package.Add(b);
			}
			// STX.
			package.Add(STX);
			// Timestamp.
			package.Add(TimeStamp);
			// Function.
			package.Add(TYPE);
			// The function byte from GetFunction is cast back to the specific enum to look up its
			// code. Connection and ConnectionResponse give an empty code, so only TYPE is added
			// for them.
			foreach (Byte b in Util.StringToByteArray(MicroPointIpPacket.SpecificMessageTypeToStringProtocol((MicroPointIpMessageType)
				GetFunction())))
			{
				package.Add(b);
			}
			// Data.
			if (!(data is NoDataMessage))
			{
				foreach (Byte b in data.GetData())
				{
					package.Add(b);
				}
			}
			// Checksum.
			Byte tempCheckSum = 0x00;
			// XOR makes the order irrelevant to the result, but each byte counts exactly once. For
			// example, STX 0x02 and TYPE 0x30 alone would give 0x02 ^ 0x30 = 0x32.
			foreach (Byte b in (Byte[])package.ToArray(typeof(Byte)))
			{
				tempCheckSum ^= b;
			}
			this.checkSum = tempCheckSum;
		}

		/// <summary>
		/// Gets the MicroPoint-IP specific function of the packet.
		/// </summary>
		/// <returns>The function of the packet.</returns>
		public override Byte GetFunction()
		{
			// Maps the generic type held by the base class to its MicroPoint-IP value and narrows
			// it to a byte, which UpdateCheckSum and GetPacket cast back to
			// MicroPointIpMessageType. Unmapped generic types throw NotImplementedException.
			return (Byte)MicroPointIpPacket.GenericToSpecificMessageType(base.type);
		}

		/// <summary>
		/// Factories a packet that will be send.
		/// These packets are Connection, Count, SetClock, Records inquiry HR Settings requests.
		/// </summary>
		/// <param name="type">The type of the message.</param>
		/// <param name="lastTimeStampSent">The last TimeStamp sent to the watch.</param>
		/// <returns>A MicroPointIpPacket with the message according.</returns>
		public static MicroPointIpPacket PacketFactory(MessageType type, Int32 watchAddress, Byte lastTimeStampSent)
		{
			// No received bytes exist for an outgoing packet, so MessageFactory gets null data. A
			// type without a case there throws NotImplementedException before any packet is built.
			MicroPointIpPacket packet;
			AbstractMessage msg = MicroPointIpPacket.MessageFactory(type, null);
			packet = new MicroPointIpPacket(watchAddress, type, msg, lastTimeStampSent);
			return packet;
		}

		/// <summary>
		/// Factories a packet that was received.
		/// </summary>
		/// <param name="packet">The packet received.</param>
		/// <returns>A MicroPointIpPacket with the packet received.</returns>
		public static MicroPointIpPacket PacketFactory(Byte[] packet)
		{
			// Expects a frame laid out as GetPacket writes it, such as one returned by
			// GetSpecificFirstPacket. Starting at position 5 assumes four preamble bytes and SOH
			// precede the address. The checksum is copied here but never compared.
			MicroPointIpPacket ret = new MicroPointIpPacket();
			Int32 packetPosition = 5;
			// Address.
			Byte[] address = new Byte[3];
			// The address is taken as exactly three bytes, turned back into text and parsed as a
			// decimal number; text that is not a number makes Int32.Parse throw FormatException.
			Array.Copy(packet, packetPosition, address, 0, address.Length);
			ret.watchAddress = Int32.Parse(Util.ByteArrayToString(address));
			packetPosition += address.Length;
			// STX.
			++packetPosition;
			// Timestamp.
			ret.timeStamp = packet[packetPosition++];
			// A connection response is recognized by its timestamp byte 0x5E rather than by a
			// function code, since connection frames carry an empty code.
			if (ret.timeStamp == CONTROL_CONNECTION)
			{
				ret.Function = MessageType.ConnectionResponse;
			}
			// Function.
			++packetPosition;
			// The TYPE byte was just skipped. An ETX right after it means there is no function
			// code, so Function keeps whatever the timestamp check set and Data stays unset.
			if (packet[packetPosition] != ETX)
			{
				// Collects every byte up to ETX, function code and payload together. A frame with
				// no ETX runs past the array end and throws IndexOutOfRangeException.
				ArrayList functionArray = new ArrayList();
				while (packet[packetPosition] != ETX)
				{
					functionArray.Add(packet[packetPosition]);
					++packetPosition;
				}
				// Only the first two characters choose the type: a frame whose bytes after TYPE
				// read "c1" becomes MessageType.OK, and unrecognized codes throw
				// NotImplementedException. The whole collected array, code included, is then
				// passed on as the message data.
				ret.Function = MicroPointIpPacket.SpecificToGenericMessageType(MicroPointIpPacket
					.StringProtocolToSpecificMessageType(Util.ByteArrayToString((Byte[])functionArray.ToArray
					(typeof(Byte))).Substring(0, 2)));
				// Data.
				ret.Data = MicroPointIpPacket.MessageFactory(ret.Function, (Byte[])functionArray.
					ToArray(typeof(Byte)));
			}
			// ETX.
			++packetPosition;
			// Checksum.
			ret.checkSum = packet[packetPosition];
			return ret;
		}

		/// <summary>
		/// Factories the type of message to be sent with the correct values in it
		/// according to the generic type.
		/// </summary>
		/// <param name="type">MessageType to be factoried.</param>
		/// <param name="data">MessageData to be factoried.</param>
		/// <returns>MicroPointIpMessage to be sent.</returns>
		public static AbstractMessage MessageFactory(MessageType type, Byte[] data)
		{
			// Picks the message class for a generic type. The received types StatusResponse, Punch
			// and RegisterFromList are built from the incoming bytes; the other classes are
			// created without them, and data is ignored.
			AbstractMessage ret = null;
			switch (type)
			{
				case MessageType.StatusInquiry:
				case MessageType.CollectRemoving:
				case MessageType.CollectWithoutRemoving:
				case MessageType.OK:
				case MessageType.Invalid:
				case MessageType.Activation:
				case MessageType.Connection:
				case MessageType.ConnectionResponse:
				case MessageType.BusyTerminal:
				case MessageType.NoDataToBeTransmitted:
				case MessageType.NoInitialization:
				case MessageType.ListRecordNotFound:
				case MessageType.RemoveDST:
				case MessageType.FinalizeInquiry:
				case MessageType.Deactivation:
				case MessageType.ActivationAlarmRings:
				case MessageType.DeactivationAlarmRings:
				case MessageType.ActivationMessages:
				case MessageType.DeactivationMessages:
				case MessageType.CleanCredentialList:
				case MessageType.CleanShiftTableJourneyWorking:
				case MessageType.CleanAlarmRing:
				case MessageType.CleanMessage:
				case MessageType.ActivationCredentialList:
				case MessageType.DeactivationCredentialList:
				{
					// NoDataMessage marks types without a payload; GetPacket and UpdateCheckSum
					// test for it and write no data bytes.
					ret = new NoDataMessage();
					break;
				}

				case MessageType.SetDateTime:
				{
					ret = new MicroPointIpDateTimeMessage();
					break;
				}

				case MessageType.SetDST:
				{
					ret = new MicroPointIpDSTMessage();
					break;
				}

				case MessageType.Settings:
				{
					ret = new MicroPointIpSettingsMessage();
					break;
				}

				// When called from the second PacketFactory, data holds the two function-code
				// bytes followed by the payload.
				case MessageType.StatusResponse:
				{
					ret = new MicroPointIpStatusMessage(data);
					break;
				}

				case MessageType.Punch:
				{
					ret = new MicroPointIpPunchMessage(data);
					break;
				}

				case MessageType.StartBackupCollect:
				{
					ret = new MicroPointIpStartBackupCollectMessage();
					break;
				}

				case MessageType.AlarmRings:
				{
					ret = new MicroPointIpAlarmRingsMessage();
					break;
				}

				case MessageType.Holiday:
				{
					ret = new MicroPointIpHolidayMessage();
					break;
				}

				case MessageType.ConfigureMessage:
				{
					ret = new MicroPointIpConfigureMessageMessage();
					break;
				}

				case MessageType.ShiftTable:
				{
					ret = new MicroPointIpUpdateShiftTableMessage();
					break;
				}

				case MessageType.JourneyWorking:
				{
					ret = new MicroPointIpJourneyWorkingMessage();
					break;
				}

				case MessageType.Function1to5:
				case MessageType.Function6to10:
				case MessageType.Function11to15:
				case MessageType.Function16to20:
				{
					ret = new MicroPointIpFunctionMessage();
					break;
				}

				case MessageType.CredentialListHeader:
				{
					ret = new MicroPointIpCredentialListHeaderMessage();
					break;
				}

				case MessageType.SendCredential:
				{
					ret = new MicroPointIpCredentialMessage();
					break;
				}

				case MessageType.RemoveCredential:
				{
					ret = new MicroPointIpRemoveCredentialMessage();
					break;
				}

				case MessageType.GetCredential:
				{
					ret = new MicroPointIpGetCredentialMessage();
					break;
				}

				case MessageType.RegisterFromList:
				{
					ret = new MicroPointIpCredential(data);
					break;
				}

				case MessageType.ChangeInquiry:
				{
					ret = new MicroPointIpChangeInquiryMessage();
					break;
				}

				// Any type not listed throws NotImplementedException, and neither PacketFactory
				// overload catches it.
				default:
				{
					throw new NotImplementedException("MessageType not supported.");
				}
			}
			return ret;
		}

		/// <summary>
		/// Generic to specific function converter.
		/// </summary>
		/// <param name="type">The MessageType to be converted.</param>
		/// <returns>The converted MicroPointIpMessageType.</returns>
		public static MicroPointIpMessageType GenericToSpecificMessageType(MessageType type)
		{
			// One-to-one mapping, except that the generic Punch becomes DataBlock, whose wire code
			// is i0.
			MicroPointIpMessageType ret;
			switch (type)
			{
				case MessageType.OK:
				{
					ret = MicroPointIpMessageType.OK;
					break;
				}

				case MessageType.Invalid:
				{
					ret = MicroPointIpMessageType.Invalid;
					break;
				}

				case MessageType.BusyTerminal:
				{
					ret = MicroPointIpMessageType.BusyTerminal;
					break;
				}

				case MessageType.NoDataToBeTransmitted:
				{
					ret = MicroPointIpMessageType.NoDataToBeTransmitted;
					break;
				}

				case MessageType.NoInitialization:
				{
					ret = MicroPointIpMessageType.NoInitialization;
					break;
				}

				case MessageType.ListRecordNotFound:
				{
					ret = MicroPointIpMessageType.ListRecordNotFound;
					break;
				}

				case MessageType.Punch:
				{
					ret = MicroPointIpMessageType.DataBlock;
					break;
				}

				case MessageType.StatusResponse:
				{
					ret = MicroPointIpMessageType.StatusResponse;
					break;
				}

				case MessageType.RegisterFromList:
				{
					ret = MicroPointIpMessageType.RegisterFromList;
					break;
				}

				case MessageType.Connection:
				{
					ret = MicroPointIpMessageType.Connection;
					break;
				}

				case MessageType.ConnectionResponse:
				{
					ret = MicroPointIpMessageType.ConnectionResponse;
					break;
				}

				case MessageType.SetDateTime:
				{
					ret = MicroPointIpMessageType.SetDateTime;
					break;
				}

				case MessageType.SetDST:
				{
					ret = MicroPointIpMessageType.SetDST;
					break;
				}

				case MessageType.RemoveDST:
				{
					ret = MicroPointIpMessageType.RemoveDST;
					break;
				}

				case MessageType.Settings:
				{
					ret = MicroPointIpMessageType.Settings;
					break;
				}

				case MessageType.StatusInquiry:
				{
					ret = MicroPointIpMessageType.StatusInquiry;
					break;
				}

				case MessageType.CollectWithoutRemoving:
				{
					ret = MicroPointIpMessageType.CollectWithoutRemoving;
					break;
				}

				case MessageType.CollectRemoving:
				{
					ret = MicroPointIpMessageType.CollectRemoving;
					break;
				}

				case MessageType.FinalizeInquiry:
				{
					ret = MicroPointIpMessageType.FinalizeInquiry;
					break;
				}

				case MessageType.StartBackupCollect:
				{
					ret = MicroPointIpMessageType.StartBackupCollect;
					break;
				}

				case MessageType.Activation:
				{
					ret = MicroPointIpMessageType.Activation;
					break;
				}

				case MessageType.Deactivation:
				{
					ret = MicroPointIpMessageType.Deactivation;
					break;
				}

				case MessageType.AlarmRings:
				{
					ret = MicroPointIpMessageType.AlarmRings;
					break;
				}

				case MessageType.ActivationAlarmRings:
				{
					ret = MicroPointIpMessageType.ActivationAlarmRings;
					break;
				}

				case MessageType.DeactivationAlarmRings:
				{
					ret = MicroPointIpMessageType.DeactivationAlarmRings;
					break;
				}

				case MessageType.Holiday:
				{
					ret = MicroPointIpMessageType.Holiday;
					break;
				}

				case MessageType.ConfigureMessage:
				{
					ret = MicroPointIpMessageType.ConfigureMessage;
					break;
				}

				case MessageType.ActivationMessages:
				{
					ret = MicroPointIpMessageType.ActivationMessages;
					break;
				}

				case MessageType.DeactivationMessages:
				{
					ret = MicroPointIpMessageType.DeactivationMessages;
					break;
				}

				case MessageType.ShiftTable:
				{
					ret = MicroPointIpMessageType.ShiftTable;
					break;
				}

				case MessageType.JourneyWorking:
				{
					ret = MicroPointIpMessageType.JourneyWorking;
					break;
				}

				case MessageType.Function1to5:
				{
					ret = MicroPointIpMessageType.Function1to5;
					break;
				}

				case MessageType.Function6to10:
				{
					ret = MicroPointIpMessageType.Function6to10;
					break;
				}

				case MessageType.Function11to15:
				{
					ret = MicroPointIpMessageType.Function11to15;
					break;
				}

				case MessageType.Function16to20:
				{
					ret = MicroPointIpMessageType.Function16to20;
					break;
				}

				case MessageType.CleanCredentialList:
				{
					ret = MicroPointIpMessageType.CleanCredentialList;
					break;
				}

				case MessageType.CleanShiftTableJourneyWorking:
				{
					ret = MicroPointIpMessageType.CleanShiftTableJourneyWorking;
					break;
				}

				case MessageType.CleanAlarmRing:
				{
					ret = MicroPointIpMessageType.CleanAlarmRing;
					break;
				}

				case MessageType.CleanMessage:
				{
					ret = MicroPointIpMessageType.CleanMessage;
					break;
				}

				case MessageType.CredentialListHeader:
				{
					ret = MicroPointIpMessageType.CredentialListHeader;
					break;
				}

				case MessageType.ActivationCredentialList:
				{
					ret = MicroPointIpMessageType.ActivationCredentialList;
					break;
				}

				case MessageType.DeactivationCredentialList:
				{
					ret = MicroPointIpMessageType.DeactivationCredentialList;
					break;
				}

				case MessageType.SendCredential:
				{
					ret = MicroPointIpMessageType.SendCredential;
					break;
				}

				case MessageType.RemoveCredential:
				{
					ret = MicroPointIpMessageType.RemoveCredential;
					break;
				}

				case MessageType.GetCredential:
				{
					ret = MicroPointIpMessageType.GetCredential;
					break;
				}

				case MessageType.ChangeInquiry:
				{
					ret = MicroPointIpMessageType.ChangeInquiry;
					break;
				}

				// Unmapped types throw rather than return a default, so a generic type is sendable
				// only once it has a case here and a code in SpecificMessageTypeToStringProtocol.
				default:
				{
					throw new NotImplementedException("MicroPointMessageType not supported.");
				}
			}
			return ret;
		}

		/// <summary>
		/// Converts a specific type to a generic type.
		/// </summary>
		/// <param name="type">MicroPointIpMessageType to be converted.</param>
		/// <returns>MessageType converted.</returns>
		public static MessageType SpecificToGenericMessageType(MicroPointIpMessageType type)
		{
			// Covers only Connection, ConnectionResponse, the six reply codes, DataBlock (returned
			// as Punch), StatusResponse and RegisterFromList. Any other specific type throws
			// NotImplementedException, which the second PacketFactory passes on.
			MessageType ret;
			switch (type)
			{
				case MicroPointIpMessageType.Connection:
				{
					ret = MessageType.Connection;
					break;
				}

				case MicroPointIpMessageType.ConnectionResponse:
				{
					ret = MessageType.ConnectionResponse;
					break;
				}

				case MicroPointIpMessageType.OK:
				{
					ret = MessageType.OK;
					break;
				}

				case MicroPointIpMessageType.Invalid:
				{
					ret = MessageType.Invalid;
					break;
				}

				case MicroPointIpMessageType.BusyTerminal:
				{
					ret = MessageType.BusyTerminal;
					break;
				}

				case MicroPointIpMessageType.NoDataToBeTransmitted:
				{
					ret = MessageType.NoDataToBeTransmitted;
					break;
				}

				case MicroPointIpMessageType.NoInitialization:
				{
					ret = MessageType.NoInitialization;
					break;
				}

				case MicroPointIpMessageType.ListRecordNotFound:
				{
					ret = MessageType.ListRecordNotFound;
					break;
				}

				case MicroPointIpMessageType.DataBlock:
				{
					ret = MessageType.Punch;
					break;
				}

				case MicroPointIpMessageType.StatusResponse:
				{
					ret = MessageType.StatusResponse;
					break;
				}

				case MicroPointIpMessageType.RegisterFromList:
				{
					ret = MessageType.RegisterFromList;
					break;
				}

				default:
				{
					throw new NotImplementedException("MessageType not supported.");
				}
			}
			return ret;
		}

		/// <summary>
		/// String converter.
		/// </summary>
		/// <param name="type">MicroPointIpMessageType to be converted.</param>
		/// <returns>String of the message type.</returns>
		public static string SpecificMessageTypeToStringProtocol(MicroPointIpMessageType type)
		{
			// Gives the two-character code written after the TYPE byte. Connection and
			// ConnectionResponse return an empty string, so their frames hold TYPE followed
			// directly by ETX.
			string ret;
			switch (type)
			{
				case MicroPointIpMessageType.Connection:
				{
					ret = string.Empty;
					break;
				}

				case MicroPointIpMessageType.ConnectionResponse:
				{
					ret = string.Empty;
					break;
				}

				case MicroPointIpMessageType.OK:
				{
					ret = STRING_OK;
					break;
				}

				case MicroPointIpMessageType.Invalid:
				{
					ret = STRING_INVALID;
					break;
				}

				case MicroPointIpMessageType.BusyTerminal:
				{
					ret = STRING_BUSY_TERMINAL;
					break;
				}

				case MicroPointIpMessageType.NoDataToBeTransmitted:
				{
					ret = STRING_NO_DATA_TO_BE_TRANSMITTED;
					break;
				}

				case MicroPointIpMessageType.NoInitialization:
				{
					ret = STRING_NO_INITIALIZATION;
					break;
				}

				case MicroPointIpMessageType.ListRecordNotFound:
				{
					ret = STRING_LIST_RECORD_NOT_FOUND;
					break;
				}

				case MicroPointIpMessageType.DataBlock:
				{
					ret = STRING_DATA_BLOCK;
					break;
				}

				case MicroPointIpMessageType.StatusResponse:
				{
					ret = STRING_STATUS_BLOCK;
					break;
				}

				case MicroPointIpMessageType.RegisterFromList:
				{
					ret = STRING_REGISTER_FROM_LIST;
					break;
				}

				case MicroPointIpMessageType.SetDateTime:
				{
					ret = STRING_SET_DATE_TIME;
					break;
				}

				case MicroPointIpMessageType.SetDST:
				{
					ret = STRING_SET_DST;
					break;
				}

				case MicroPointIpMessageType.RemoveDST:
				{
					ret = STRING_REMOVE_DST;
					break;
				}

				case MicroPointIpMessageType.Settings:
				{
					ret = STRING_SETTINGS;
					break;
				}

				case MicroPointIpMessageType.StatusInquiry:
				{
					ret = STRING_STATUS_INQUIRY;
					break;
				}

				// The collect types map to the punch inquiry codes: CollectWithoutRemoving to I0,
				// and CollectRemoving to I1.
				case MicroPointIpMessageType.CollectWithoutRemoving:
				{
					ret = STRING_PUNCH_INQUIRY_FIRST;
					break;
				}

				case MicroPointIpMessageType.FinalizeInquiry:
				{
					ret = STRING_FINALIZE_PUNCH_INQUIRY;
					break;
				}

				case MicroPointIpMessageType.CollectRemoving:
				{
					ret = STRING_PUNCH_INQUIRY_NEXT;
					break;
				}

				case MicroPointIpMessageType.StartBackupCollect:
				{
					ret = STRING_START_BACKUP_COLLECT;
					break;
				}

				case MicroPointIpMessageType.Activation:
				{
					ret = STRING_ACTIVATION;
					break;
				}

				case MicroPointIpMessageType.Deactivation:
				{
					ret = STRING_DEACTIVATION;
					break;
				}

				case MicroPointIpMessageType.AlarmRings:
				{
					ret = STRING_ALARM_RINGS;
					break;
				}

				case MicroPointIpMessageType.ActivationAlarmRings:
				{
					ret = STRING_ALARM_RINGS_ACTIVATION;
					break;
				}

				case MicroPointIpMessageType.DeactivationAlarmRings:
				{
					ret = STRING_ALARM_RINGS_DEACTIVATION;
					break;
				}

				// Holiday is sent with T7, next to the other alarm-ring codes T3 to T6.
				case MicroPointIpMessageType.Holiday:
				{
					ret = STRING_ALARM_RINGS_HOLIDAYS;
					break;
				}

				case MicroPointIpMessageType.ConfigureMessage:
				{
					ret = STRING_MESSAGE;
					break;
				}

				case MicroPointIpMessageType.ActivationMessages:
				{
					ret = STRING_MESSAGE_ACTIVATION;
					break;
				}

				case MicroPointIpMessageType.DeactivationMessages:
				{
					ret = STRING_MESSAGE_DEACTIVATION;
					break;
				}

				case MicroPointIpMessageType.ShiftTable:
				{
					ret = STRING_SHIFT_TABLE;
					break;
				}

				case MicroPointIpMessageType.JourneyWorking:
				{
					ret = STRING_JOURNEY_WORKING;
					break;
				}

				case MicroPointIpMessageType.Function1to5:
				{
					ret = STRING_FUNCTION_1_TO_5;
					break;
				}

				case MicroPointIpMessageType.Function6to10:
				{
					ret = STRING_FUNCTION_6_TO_10;
					break;
				}

				case MicroPointIpMessageType.Function11to15:
				{
					ret = STRING_FUNCTION_11_TO_15;
					break;
				}

				case MicroPointIpMessageType.Function16to20:
				{
					ret = STRING_FUNCTION_16_TO_20;
					break;
				}

				case MicroPointIpMessageType.CleanCredentialList:
				{
					ret = STRING_CLEAN_CREDENTIAL_LIST;
					break;
				}

				case MicroPointIpMessageType.CleanShiftTableJourneyWorking:
				{
					ret = STRING_CLEAN_SHIFT_TABLE_JOURNEY_WORKING;
					break;
				}

				case MicroPointIpMessageType.CleanAlarmRing:
				{
					ret = STRING_CLEAN_ALARM_RING;
					break;
				}

				case MicroPointIpMessageType.CleanMessage:
				{
					ret = STRING_CLEAN_MESSAGE;
					break;
				}

				case MicroPointIpMessageType.CredentialListHeader:
				{
					ret = STRING_CREDENTIAL_LIST_HEADER;
					break;
				}

				case MicroPointIpMessageType.ActivationCredentialList:
				{
					ret = STRING_CREDENTIAL_ACTIVATION;
					break;
				}

				case MicroPointIpMessageType.DeactivationCredentialList:
				{
					ret = STRING_CREDENTIAL_DEACTIVATION;
					break;
				}

				case MicroPointIpMessageType.SendCredential:
				{
					ret = STRING_CREDENTIAL;
					break;
				}

				case MicroPointIpMessageType.RemoveCredential:
				{
					ret = STRING_REMOVE_CREDENTIAL;
					break;
				}

				case MicroPointIpMessageType.GetCredential:
				{
					ret = STRING_GET_CREDENTIAL;
					break;
				}

				case MicroPointIpMessageType.ChangeInquiry:
				{
					ret = STRING_CHANGE_INQUIRY;
					break;
				}

				default:
				{
					throw new NotImplementedException("MessageType not supported.");
				}
			}
			return ret;
		}

		/// <summary>
		/// String converter.
		/// </summary>
		/// <param name="type">String of the message type to be converted.</param>
		/// <returns>MicroPointIpMessageType of the string.</returns>
		public static MicroPointIpMessageType StringProtocolToSpecificMessageType(string type)
		{
			MicroPointIpMessageType ret;
			// A switch on string constants uses ordinal, case-sensitive equality, so "C1" and "c1"
			// are different codes and an upper-case code falls to the default.
			switch (type)
			{
				case STRING_OK:
				{
					ret = MicroPointIpMessageType.OK;
					break;
				}

				case STRING_INVALID:
				{
					ret = MicroPointIpMessageType.Invalid;
					break;
				}

				case STRING_BUSY_TERMINAL:
				{
					ret = MicroPointIpMessageType.BusyTerminal;
					break;
				}

				case STRING_NO_DATA_TO_BE_TRANSMITTED:
				{
					ret = MicroPointIpMessageType.NoDataToBeTransmitted;
					break;
				}

				case STRING_NO_INITIALIZATION:
				{
					ret = MicroPointIpMessageType.NoInitialization;
					break;
				}

				case STRING_LIST_RECORD_NOT_FOUND:
				{
					ret = MicroPointIpMessageType.ListRecordNotFound;
					break;
				}

				case STRING_DATA_BLOCK:
				{
					ret = MicroPointIpMessageType.DataBlock;
					break;
				}

				case STRING_STATUS_BLOCK:
				{
					ret = MicroPointIpMessageType.StatusResponse;
					break;
				}

				case STRING_REGISTER_FROM_LIST:
				{
					ret = MicroPointIpMessageType.RegisterFromList;
					break;
				}

				// Unrecognized codes, including every outgoing code such as H0 or L2, throw
				// NotImplementedException, and the second PacketFactory does not catch it.
				default:
				{
					throw new NotImplementedException("MessageType not supported.");
				}
			}
			return ret;
		}

		#region AbstractPacket inherited methods
		/// <summary>
		/// Returns the packet size.
		/// </summary>
		/// <returns>Size of the byte array sent to a MicroPoint-IP watch.</returns>
		protected override int GetPacketSize()
		{
			// Measures by building the whole frame, so each call costs a full GetPacket and
			// reflects the current data and checksum.
			return GetPacket().Length;
		}

		/// <summary>
		/// Returns the packet to be transmitted to comm port.
		/// </summary>
		/// <returns>Byte array sent to a MicroPoint-IP watch.</returns>
		public override Byte[] GetPacket()
		{
			// For example, a connection packet to address 7 with timestamp 0x5E is the preamble,
			// SOH, the bytes of "007", 02, 5E, 30, 03 and the checksum. Its code is empty and its
			// message is NoDataMessage, so nothing else appears.
			ArrayList package = new ArrayList();
			// Preamble.
			package.Add(PREAMBLE_55);
			package.Add(PREAMBLE_55);
			package.Add(PREAMBLE_7F);
			package.Add(PREAMBLE_7F);
			// SOH.
			package.Add(SOH);
			// Address.
			foreach (Byte b in Util.StringToByteArray(watchAddress.ToString("000")))
			{
				package.Add(b);
			}
			// STX.
			package.Add(STX);
			// Timestamp.
			package.Add(TimeStamp);
			// Function.
			package.Add(TYPE);
			foreach (Byte b in Util.StringToByteArray(MicroPointIpPacket.SpecificMessageTypeToStringProtocol((MicroPointIpMessageType)
				GetFunction())))
			{
				package.Add(b);
			}
			// Data.
			if (!(data is NoDataMessage))
			{
				// Payload bytes come from the message class; for NoDataMessage types nothing is
				// added, so ETX follows the function code directly.
				foreach (Byte b in data.GetData())
				{
					package.Add(b);
				}
			}
			// ETX.
			package.Add(ETX);
			// Checksum.
			package.Add(CheckSum);
			// The checksum byte comes from the CheckSum property. It has to equal the XOR that
			// UpdateCheckSum computes over these fields, or the receiver's check in
			// GetSpecificFirstPacket rejects the frame.
			return (Byte[])package.ToArray(typeof(Byte));
		}

		/// <summary>
		/// Returns the first packet received from watch.
		/// </summary>
		/// <param name="data">
		/// Byte array from comm port.
		/// It returns a partial array when it finds the beginning of a packet.
		/// </param>
		/// <returns>Byte array received from a MicroPoint-IP watch.</returns>
		public override Byte[] GetSpecificFirstPacket(ref Byte[] data, byte checkMessageNumber)
		{
			// A null buffer throws ArgumentException; an empty one skips the loop, sleeps for one
			// second and returns null.
			if (data == null)
			{
				throw new ArgumentException();
			}
			// Holds the scan state, the running checksum and whether the message number matched.
			// The stream accumulates the bytes of the frame being assembled.
			PositionPacketType positionPacket = PositionPacketType.Start;
			MemoryStream packetMemoryStream;
			Byte tmpCheckSum = 0x00;
			Byte[] tmpData = null;
			bool counterCheck = false;
			packetMemoryStream = new MemoryStream();
			// Each byte advances a state machine through these stages: preamble and SOH, address
			// through STX, message number, TYPE byte, function code and data up to ETX, then
			// checksum.
			for (int i=0; i < data.Length; ++i)
			{
				switch (positionPacket)
				{
					case PositionPacketType.Start:
					{
						if (PREAMBLE_55 == data[i] || PREAMBLE_7F == data[i])
						{
							// At most four preamble bytes are kept; any further 0x55 or 0x7F bytes
							// before SOH are dropped.
							if (packetMemoryStream.Length >= 4)
							{
								continue;
							}
							packetMemoryStream.WriteByte(data[i]);
						}
						else if (SOH == data[i])
						{
							// SOH starts the checksummed part. The running XOR is reset here so
							// bytes from an aborted frame do not carry over.
							packetMemoryStream.WriteByte(data[i]);
							positionPacket = PositionPacketType.AddressPartOne;
							tmpCheckSum = 0x00;
						}
						else
						{
							// Any other byte before SOH is ignored without clearing the preamble
							// bytes already stored.
							positionPacket = PositionPacketType.Start;
						}
						break;
					}

					case PositionPacketType.AddressPartOne:
					{
						// Every byte up to and including STX joins the checksum, matching
						// UpdateCheckSum, which XORs the address and then STX. The address length
						// is not checked, so any run of bytes before STX is accepted.
						tmpCheckSum ^= data[i];
						packetMemoryStream.WriteByte(data[i]);
						if (STX == data[i])
						{
							positionPacket = PositionPacketType.MessageNumber;
						}
						break;
					}

					case PositionPacketType.MessageNumber:
					{
						tmpCheckSum ^= data[i];
						packetMemoryStream.WriteByte(data[i]);
						// counterCheck records whether this frame carries the expected message
						// number or 0x4E, and it later decides whether a valid frame is returned
						// or dropped. For example, when 0x6F is expected, a frame carrying 0x6E
						// passes the checksum but yields null.
						if (data[i] == checkMessageNumber || data[i] == CONTROL_DISCONNECTION)
						{
							counterCheck = true;
						}
						else {
							counterCheck = false;
						}
						positionPacket = PositionPacketType.Function;
						break;
					}

					// Exactly one byte, the TYPE byte, is taken in this state; the function-code
					// characters are handled with the data that follows.
					case PositionPacketType.Function:
					{
						tmpCheckSum ^= data[i];
						packetMemoryStream.WriteByte(data[i]);
						positionPacket = PositionPacketType.DataMessage;
						break;
					}

					case PositionPacketType.DataMessage:
					{
						// ETX ends the data and is kept in the frame but not XORed, as in
						// UpdateCheckSum.
						if (ETX == data[i])
						{
							packetMemoryStream.WriteByte(data[i]);
							positionPacket = PositionPacketType.Checksum;
						}
						else
						{
							tmpCheckSum ^= data[i];
							packetMemoryStream.WriteByte(data[i]);
						}
						break;
					}

					case PositionPacketType.Stop:
					{
						packetMemoryStream.WriteByte(data[i]);
						positionPacket = PositionPacketType.Checksum;
						break;
					}

					case PositionPacketType.Checksum:
					{
						// The frame is accepted when this byte equals the XOR of everything from
						// the first address byte to the last data byte.
						if (data[i] == tmpCheckSum)
						{
							packetMemoryStream.WriteByte(data[i]);
							// When the frame ends the buffer, the buffer is consumed (set to null)
							// whether or not the message number matched. A mismatched frame is
							// therefore discarded, and the caller gets null just as when no frame
							// is found, except that data is now null. GetBuffer can be longer than
							// the stream, so only Length bytes are copied.
							if ((i + 1) >= data.Length)
							{
								data = null;
								tmpData = new Byte[packetMemoryStream.Length];
								Array.Copy(packetMemoryStream.GetBuffer(), 0, tmpData, 0, packetMemoryStream.Length);
								if(counterCheck)
								{
									return tmpData;
								}
								else
								{
									return null;
								}
							}
							// Otherwise the bytes after the checksum become the new buffer through
							// the ref parameter, so the caller keeps them. If the scan restarts,
							// the frame just validated is not returned; with two complete frames
							// in one buffer, only the later one can be.
							tmpData = new Byte[data.Length - i - 1];
							Array.Copy(data, i + 1, tmpData, 0, tmpData.Length);
							data = tmpData;
							// Scanning restarts over the remainder only if it holds both a start
							// byte and a stop byte. Setting i to -1 makes the loop's increment
							// begin again at index 0. The stream is cleared, so the next frame is
							// collected on its own.
							if (Find(data, START_ID) > -1 && Find(data, StopID) > -1)
							{
								packetMemoryStream.SetLength(0);
								positionPacket = PositionPacketType.Start;
								i = -1;
							}
							else
							{
								// The remainder lacks a start or a stop byte, so it is dropped
								// along with the buffer. This frame is returned, or null if its
								// message number did not match.
								data = null;
								tmpData = new Byte[packetMemoryStream.Length];
								Array.Copy(packetMemoryStream.GetBuffer(), 0, tmpData, 0, packetMemoryStream.Length);
								if (counterCheck)
								{
									return tmpData;
								}
								else
								{
									return null;
								}
							}
						}
						else
						{
							// A wrong checksum drops the partial frame and goes back to Start. The
							// checksum byte is not reconsidered as a preamble or SOH byte, and the
							// buffer is not trimmed.
							packetMemoryStream.SetLength(0);
							positionPacket = PositionPacketType.Start;
						}
						break;
					}
				}
			}
			// Reached when the buffer ends before a frame completes. The calling thread is blocked
			// for one second, and data still holds the unconsumed bytes; it has been trimmed only
			// if an earlier frame in this call restarted the scan.
			System.Threading.Thread.Sleep(1000);
			return null;
		}
		#endregion
		/// <summary>
		/// Method that verifies the timestamp and sets the right 
		/// timestamp depending on the lastTimeStampSent parameter.
		/// </summary>
		/// <param name="lastTimeStampSent">The last TimeStamp sent to the watch.</param>
		/// <returns>A valid timestamp byte.</returns>
		private static byte nextTimeStamp(byte lastTimeStampSent)
		{
			Byte ret = 0x00;
			// A previous timestamp of zero starts a new exchange with the connection value 0x5E.
			if (lastTimeStampSent == 0)
			{
				return CONTROL_CONNECTION;
			}
			// After the connection value, information frames alternate: 0x5E gives 0x6E, 0x6E
			// gives 0x6F, and 0x6F gives 0x6E. Any other previous value, such as 0x7E or 0x4E,
			// falls through and returns 0x00, so the call after that yields 0x5E again.
			switch (lastTimeStampSent)
			{
				case CONTROL_CONNECTION:
				{
					ret = CONTROL_INFORMATION_EVEN;
					break;
				}

				case CONTROL_INFORMATION_EVEN:
				{
					ret = CONTROL_INFORMATION_ODD;
					break;
				}

				case CONTROL_INFORMATION_ODD:
				{
					ret = CONTROL_INFORMATION_EVEN;
					break;
				}
			}
			return ret;
		}
	}
}

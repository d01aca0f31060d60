/*
 * Frames modem messages for sending and parses received frames. GetPacket writes start, protocol
 * type, function, timestamp, the payload length as four digit characters, the payload, the
 * checksum as three digit characters and stop. UpdateCheckSum XORs the same fields except the
 * start and stop bytes. The static factories map generic message types to modem ones and build the
 * matching message objects, throwing NotImplementedException for any other type.
 */
using System;
using System.Text;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.modem {
  class ModemPacket : AbstractPacket {
    private const byte START_ID = 0x02;
    private const byte STOP_ID = 0x03;
    private const byte PROTOCOL_TYPE = 0x20;

    /// <summary>
    /// These are the fixed bytes around the payload: start, protocol type, function, timestamp,
    /// four length digits, three checksum digits and stop, 12 in all.
    /// </summary>
    private const int MODEM_PACKET_SIZE = 12;

    // Constructor for creating packet to send from a message (no date)
    public ModemPacket(byte address, MessageType function, AbstractMessage msg)
    {
      this.StartID = START_ID;  // Constante definida anteriormente.
      this.StopID = STOP_ID;    // Constante definida anteriormente.

      this.data = msg;
      this.Function = function;

      this.timeStamp = AbstractProtocol.GetTimeStamp();
      this.watchAddress = address;
    }

    public ModemPacket()
    {
      this.StartID = START_ID;  // Constante definida anteriormente.
      this.StopID = STOP_ID;    // Constante definida anteriormente.
    }

    protected override int GetPacketSize()
    {
      // A null message adds nothing, so an empty packet is exactly 12 bytes.
      return MODEM_PACKET_SIZE + (this.data == null ? 0 : this.data.GetSize());
    }

    public override byte GetFunction()
    {
      return (byte)GenericToSpecificMessageType(this.type);
    }

    #region static methods

    public static ModemPacket PacketFactory(MessageType type, byte watchAddress)
    {
      ModemPacket pac;

      // Passing null data builds an outgoing request; any type MessageFactory does not map throws
      // NotImplementedException.
      AbstractMessage msg = MessageFactory(type, null);
      pac = new ModemPacket(watchAddress, type, msg);

      return pac;
    }

    public static AbstractMessage MessageFactory(MessageType type, byte[] data)
    {
      AbstractMessage msg = null;

      switch (type) {
        case MessageType.TerminateConnection:
          msg = new NoDataMessage();
          break;

        case MessageType.InquirySoftwareIdentification:
          msg = new ModemSoftwareIdentificationMessage();
          break;

        case MessageType.SoftwareIdentificationResponse:
          msg = new ModemSoftwareIdentificationMessage(data);
          break;

          default:
          throw (new NotImplementedException("MessageType not supported."));
      }

      return msg;
    }

    #endregion

    #region Helper Functions
    /// <summary>
    /// Only OK and SoftwareIdentificationResponse are recognized on receipt; any other modem code
    /// throws.
    /// </summary>
    public static MessageType SpecificToGenericMessageType(ModemMessageType type) {
      MessageType message;
      
      switch (type) {
        case ModemMessageType.OK:
          message = MessageType.OK;
          break;

        case ModemMessageType.SoftwareIdentificationResponse:
          message = MessageType.SoftwareIdentificationResponse;
          break;

        default:
          throw (new NotImplementedException("MessageType not supported."));
      }

      return message;
    }

    public static ModemMessageType GenericToSpecificMessageType(MessageType type) {
      ModemMessageType msgType;

      switch (type) {
        case MessageType.InquirySoftwareIdentification:
          msgType = ModemMessageType.InquirySoftwareIdentification;
          break;

        case MessageType.TerminateConnection:
          msgType = ModemMessageType.TerminateConnection;
          break;

        case MessageType.SoftwareIdentificationResponse:
          msgType = ModemMessageType.SoftwareIdentificationResponse;
          break;

        case MessageType.OK:
          msgType = ModemMessageType.OK;
          break;

        default:
          throw (new NotImplementedException("MessageType not supported."));
      }

      return msgType;
    }

    #endregion

    protected override void UpdateCheckSum() {
      byte checkSumByte;
      byte[] bytesData;

      checkSumByte = 0;
      checkSumByte ^= PROTOCOL_TYPE;
      checkSumByte ^= this.GetFunction();

      // Calculo de checksum ID_PROTOCOLO^FUNCAO^Timestamp^BytesComprime nto^BytesData

      checkSumByte ^= this.timeStamp;

      // The length digits enter the checksum as character codes, e.g. a 5-byte payload gives
      // "0005" and XORs in those four characters.
      string length = this.GetDataSize().ToString().PadLeft(4, char.Parse("0"));

      for (int i = 0; i < length.Length; i++) {
        checkSumByte ^= System.Text.Encoding.Default.GetBytes(length.Substring(i, 1))[0];
      }

      // The payload bytes are XORed in last; a null array from the message adds nothing.
      bytesData = this.data.GetData();

      if (bytesData != null)
        for (int i = 0; i < bytesData.Length; i++)
          checkSumByte ^= bytesData[i];

      this.checkSum = checkSumByte;
    }

    /// <summary>
    /// Reads a received frame from index 2, past the start byte and protocol type: function,
    /// timestamp, four length digits, payload, then three checksum digits. The checksum is stored
    /// but not compared with a recomputed one here.
    /// </summary>
    public static new ModemPacket PacketFactory(byte[] packet) {
      ModemPacket pac = new ModemPacket();
      int i = 2;

      // Received frames carry no address field, so the address is set to zero.
      pac.watchAddress = 0x00;
      pac.Function = SpecificToGenericMessageType((ModemMessageType)packet[i++]);
      pac.timeStamp = packet[i++];

      string lenghStr = "";
      for (int j = 1; j <= 4; j++, i++)
        lenghStr += Encoding.Default.GetString(new byte[] { packet[i] });
      int length = Int32.Parse(lenghStr);

      // Only Get data if ESTE has a non zero length
      if (length > 0) {
        byte[] buffer = new byte[length];
        for (int j = 0; j < length; j++, i++)
          buffer[j] = packet[i];

        pac.Data = MessageFactory(pac.Function, buffer);
      }

      string chkStr = "";
      for (int j = 1; j <= 3; j++, i++)
        chkStr += Encoding.Default.GetString(new byte[] { packet[i] });
      // For example "042" parses to 42 before the byte cast.
      pac.checkSum = (byte)Int32.Parse(chkStr);

      return pac;
    }

    public override byte[] GetPacket() {
      int currentPktSize = 0;
      int currentIndex = 0;
      byte[] bytes = null;
      byte[] data;

      currentPktSize = GetPacketSize();
      bytes = new byte[currentPktSize];

      bytes[currentIndex] = START_ID;
      currentIndex++;

      bytes[currentIndex] = PROTOCOL_TYPE;
      currentIndex++;

      bytes[currentIndex] = GetFunction();
      currentIndex++;

      bytes[currentIndex] = timeStamp;
      currentIndex++;

      string length = this.GetDataSize().ToString().PadLeft(4, char.Parse("0"));

      for (int i = 0; i < length.Length; i++) {
        bytes[currentIndex++] = System.Text.Encoding.Default.GetBytes(length.Substring(i, 1))[0];
      }

      data = this.data.GetData();

      if (data != null)
        foreach (byte b in data) {
          bytes[currentIndex] = b;
          currentIndex++;
        }

      // The checksum byte is written as three decimal digit characters, e.g. 7 becomes "007".
      string chk = this.CheckSum.ToString().PadLeft(3, char.Parse("0"));
      for (int i = 0; i < chk.Length; i++)
        bytes[currentIndex++] = System.Text.Encoding.Default.GetBytes(chk.Substring(i, 1))[0];

      bytes[currentIndex] = STOP_ID;

      return bytes;
    }
  }
}

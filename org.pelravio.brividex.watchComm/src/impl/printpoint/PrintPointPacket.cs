/*
 * Builds outgoing frames and parses incoming frames for the PrintPoint-style protocol, translating
 * between the generic MessageType and the device's PrintPointMessageType codes. Sending runs
 * PacketFactory(type, address, protocol), then MessageFactory for the message body, then
 * GetPacket. GetPacket lays out the start byte, protocol byte, function, timestamp, big-endian
 * length, data, XOR checksum and stop byte, then byte-stuffs the interior with InsertScapes.
 * Receiving runs PacketFactory(bytes, protocol): it undoes the stuffing with RemoveScapes, checks
 * the protocol byte, maps the function code back with SpecificToGenericMessageType and hands the
 * payload to MessageFactory. The chosen WatchProtocolType decides which protocol byte is written,
 * expected on receipt and folded into the checksum.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;


namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Packet with eight fixed framing bytes around a variable payload; the payload comes from the
    /// AbstractMessage held in the inherited data field.
    /// </summary>
    class PrintPointPacket : AbstractPacket
    {
        /// <summary>
        /// Frame delimiters. Inside a sent frame these two values and the escape prefix 0x10 never
        /// appear raw, because InsertScapes replaces each with a two-byte sequence.
        /// </summary>
        private const byte START_ID = 0xF8;
        private const byte STOP_ID = 0xF0;

        /// <summary>
        /// Protocol byte written as the second frame byte and XORed into the checksum.
        /// PrintPointII/MiniPrint and TimePointCV9814 both use 0xA0, so on receipt that byte alone
        /// cannot tell those two apart; only PrintPointIII and REPC use 0xA1.
        /// </summary>
        private const byte PRINTPOINTII_MINIPRINT_PROTOCOL_TYPE = 0xA0;
        private const byte PRINTPOINTIII_PROTOCOL_TYPE = 0xA1;
        private const byte TIMEPOINTCV9814_PROTOCOL_TYPE = 0xA0;

        /// <summary>
        /// Fixed overhead: start, protocol, function, timestamp, two length bytes, checksum and
        /// stop. A frame with 3 data bytes is 8 + 3 = 11 bytes before escaping.
        /// </summary>
        private const int PRINTPOINT_PACKET_SIZE = 8;

        /// <summary>
        /// Picks the protocol byte in GetPacket and UpdateCheckSum; only the four-argument
        /// constructor sets it.
        /// </summary>
        private WatchProtocolType _protocolType;

        /// <summary>
        /// Builds an outgoing packet. The timestamp is taken once here, so every later GetPacket
        /// call on the same instance writes the same timestamp byte and the same checksum
        /// contribution.
        /// </summary>
        public PrintPointPacket(byte address, MessageType function, AbstractMessage msg, WatchProtocolType protocolType)
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;

            this.data = msg;
            this.Function = function;
            // This value goes both into the frame's timestamp byte and into the XOR checksum.
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;

            this._protocolType = protocolType;
        }

        /// <summary>
        /// Used for parsing: only the delimiters are set here, and PacketFactory(byte[], ...) fills
        /// the address, function, timestamp, payload and checksum from the received bytes.
        /// </summary>
        public PrintPointPacket()
            : base()
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;
        }

        /// <summary>
        /// GetPacket sizes the raw frame as this value plus the payload length.
        /// </summary>
        protected override int GetPacketSize()
        {
            return PRINTPOINT_PACKET_SIZE;
        }

        /// <summary>
        /// Converts the inherited type value to the device code through
        /// GenericToSpecificMessageType, so it throws NotImplementedException for any generic type
        /// without a mapping there. GetPacket and UpdateCheckSum both call it.
        /// </summary>
        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Builds an outgoing packet holding the message object MessageFactory picks for the type.
        /// GetPacket reads the payload from that same object at send time, so whatever is set on it
        /// before then is what gets framed.
        /// </summary>
        public static PrintPointPacket PacketFactory(MessageType type, byte watchAddress, WatchProtocolType protocolType)
        {
            PrintPointPacket packet;
            // data is null here, so message classes that parse received bytes are built with null
            // on this path.
            AbstractMessage msg = MessageFactory(type, null, protocolType);
            packet = new PrintPointPacket(watchAddress, type, msg, protocolType);

            return packet;
        }

        /// <summary>
        /// Picks the message class for a generic type. Cases that receive data parse the decoded
        /// payload passed by PacketFactory(byte[], ...), and get null when reached from the other
        /// PacketFactory overload; the remaining cases ignore data. Every listed case assigns msg,
        /// so the method returns a non-null message or throws NotImplementedException for unlisted
        /// types.
        /// </summary>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data , WatchProtocolType protocolType)
        {
            AbstractMessage msg = null;

            switch (type)
            {
                // SpecificToGenericMessageType turns the device Error code into Invalid, so an
                // error frame that carries a payload lands here with its bytes.
                case MessageType.Invalid: msg = new PrintPointInvalidMessage(data, protocolType); break;
                // These types share NoDataMessage. GetPacket writes the length from whatever its
                // GetData returns, counting a null result as zero.
                case MessageType.StatusInquiry:
                case MessageType.EmployeesTotalProgrammingBegin:
                case MessageType.EmployeesTotalProgrammingEnd:
                case MessageType.ConfirmationReceiptMRPRecords:
                case MessageType.ConfirmationReceiptFingerPrint:
                case MessageType.CleanMasterList:
                case MessageType.CleanDisplayMessage:
                case MessageType.InquiryEmployer:
                case MessageType.InquiryRandomNumber:
                case MessageType.InquirySerialNumberOfREPAndMemory:
                case MessageType.FirmwareTransmissionEnd:
                case MessageType.Finished:
                case MessageType.ExcludeFingerPrintWithoutEmployee:
                case MessageType.InquiryImediateStatus:
                case MessageType.InquiryEmployeeList:
                case MessageType.ConfirmationReceiptEmployeeList:
                case MessageType.REPPlacesInMaintenance:
                case MessageType.CleanEssentialVariables:
                case MessageType.RebuildEmployeesTable:
                case MessageType.GetMAC:
                case MessageType.ActivateBootLoader:
                case MessageType.InquiryEvent:
                case MessageType.ConfirmEvent:
                case MessageType.InquiryMRPEventLog:
                case MessageType.CleanCostCenterList:
                case MessageType.ConfirmationReceiptCredentialsList:
                case MessageType.ConfirmationReceiptTimePointCV9814EventRecords:
                case MessageType.InquiryTimePointCV9814EventRecords:
                case MessageType.CleansPermissionList:                
                case MessageType.InquiryClientConnectionConfiguration:
                case MessageType.ConfirmationReceiptSystemEventRecordsResponse:
                case MessageType.InquiryRandomNumberV2:
                case MessageType.ConfirmationReceiptFace:
                    msg = new NoDataMessage(); break;

                // These four types share one message class built with protocolType.
                case MessageType.CleanCredentialsList:
                case MessageType.ExcludeFingerPrintList:
                case MessageType.CleanEmployeesList:
                case MessageType.ExcludeFaceList:
                    msg = new PrintPointOnlyCPFDataMessage(protocolType); break;
                case MessageType.InquiryCredentialsList: msg = new PrintPointInquiryCredentialsListMessage(); break;
                case MessageType.ClearCredentialsListOfSpecifcEmployee: msg = new PrintPointClearCredentialsListOfSpecificEmployeeMessage(protocolType); break;
                case MessageType.SetDateTime: msg = new PrintPointDateTimeMessage(protocolType); break;
                case MessageType.RepositioningMRPRecordsPointer: msg = new PrintPointRepositioningMRPRecordsPointerMessage(); break;
                case MessageType.HandlesFingerPrint: msg = new PrintPointFingerPrintMessage(MessageType.HandlesFingerPrint, protocolType); break;
                case MessageType.HandlesFingerPrintGeneric: msg = new PrintPointFingerPrintMessage(MessageType.HandlesFingerPrintGeneric, protocolType); break;
                case MessageType.HandlesFaceTemplate: msg = new PrintPointFaceTemplateMessage(MessageType.HandlesFaceTemplate, protocolType); break;
                // The face and fingerprint response types use the constructors that take received
                // bytes, while the Handles... types above build the same classes without data.
                case MessageType.FaceResponse: msg = new PrintPointFaceTemplateMessage(data, MessageType.FaceResponse, protocolType); break;
                case MessageType.GenericFingerPrintResponse: msg = new PrintPointFingerPrintMessage(data, MessageType.GenericFingerPrintResponse, protocolType); break;
                case MessageType.FingerPrintResponse: msg = new PrintPointFingerPrintMessage(data, MessageType.FingerPrintResponse, protocolType); break;
                case MessageType.SendDisplayMessage: msg = new PrintPointSendDisplayMessage_Message(); break;
                case MessageType.ChangeEmployer: msg = new PrintPointEmployerMessage(protocolType); break;
                case MessageType.FirstActivation: msg = new PrintPointFirstActivationMessage(); break;
                case MessageType.PrintPointActivation: msg = new PrintPointActivationMessage(); break;
                case MessageType.SendMACAddress: msg = new PrintPointSendMACAddressMessage(); break;
                case MessageType.InquiryFingerPrint:
                // Both fingerprint inquiry types share one message class; their function bytes
                // still differ because GenericToSpecificMessageType maps them separately.
                case MessageType.InquiryGenericFingerprint: msg = new PrintPointInquiryFingerPrintMessage(); break;
                case MessageType.InquiryFace: msg = new PrintPointInquiryFaceMessage(); break;
                case MessageType.InquiryEmployerResponse: msg = new PrintPointEmployerMessage(data); break;
                case MessageType.InquiryRandomNumberResponse: msg = new RandomNumberResponse(data); break;
                case MessageType.InquirySerialNumberOfREPAndMemoryResponse: msg = new PrintPointInquirySerialNumberOfREPAndMemoryResponse(data); break;
                case MessageType.StatusResponse: msg = new PrintPointStatusMessage(protocolType, data); break;
                case MessageType.Settings: msg = new PrintPointConfigurationMessage(protocolType); break;
                case MessageType.ParcialSettings: msg = new PrintPointParcialConfigurationMessage(protocolType); break;
                case MessageType.Master: msg = new PrintPointIncludeMasterMessage(protocolType); break;
                case MessageType.HandlesCredential: msg = new PrintPointCredentialMessage(protocolType); break;
                case MessageType.HandlesCard: msg = new PrintPointHandleEmployeeMessage(protocolType); break;
                case MessageType.HandlesPermissionList: msg = new TimePointCV9814HandlePermissionMessage(); break;
                case MessageType.InsertOrDeleteTimePointCV9814Employees: msg = new TimePointCV9814HandleEmployeeMessage(); break;
                case MessageType.HandlesFullEmployees: msg = new PrintPointHandleFullEmployeeMessage(); break;
                case MessageType.HandlesCardWithCostCenter: msg = new PrintPointHandleEmployeeWithCostCenterMessage(); break;
                case MessageType.InquiryMRPRegisters: msg = new PrintPointMRPRecordsMessage(protocolType); break;
                case MessageType.MRPRegistersResponse: msg = new PrintPointMRPRecordsResponse(data, protocolType); break;
                case MessageType.TimePointCV9814InquiryEventRecordsResponse: msg = new TimePointCV9814InquiryEventRecordsResponse(data, protocolType); break;
                case MessageType.FirmwareTransmissionStart: msg = new PrintPointFirmwareTransmissionStartMessage(); break;
                case MessageType.SendFirmwareBlock: msg = new PrintPointSendFirmwareBlockMessage(); break;
                case MessageType.SendSerialNumber: msg = new PrintPointSendSerialNumberMessage(); break;
                case MessageType.InquiryImediateStatusResponse: msg = new ImmediateStatusResponse(data); break;
                case MessageType.SendEmployeeRecords: msg = new PrintPointInquiryEmployeeListResponse(data); break;
                case MessageType.SendCredentialsRecord: msg = new PrintPointInquiryCredentialListResponse(data); break;
                case MessageType.HardwareTestCollection: msg = new PrintPointHardwareTestCollectionMessage(); break;
                case MessageType.HardwareTestCollectionResponse: msg = new HardwareTestCollectionResponse(data); break;
                case MessageType.GetMACResponse: msg = new GetMACResponse(data); break;
                case MessageType.ExchangeSealREP: msg = new PrintPointExchangeSealREP(); break;
                case MessageType.ReplaceMRP: msg = new PrintPointReplaceMRPMessage(); break;
                case MessageType.EventRegister: msg = new PrintPointEvent(data); break;
                case MessageType.MRPEventLog: msg = new PrintPointMRPEventLog(data); break;
                case MessageType.HandlesCostCenter: msg = new PrintPointCostCenterMessage(); break;
                case MessageType.ProgramListCapability: msg = new PrintPointProgramListCapabilityMessage(protocolType); break;
                case MessageType.InquiryRandomNumberForUpdateListCapability: msg = new PrintPointInquiryRandomNumberForUpdateListCapabilityMessage(); break;
                case MessageType.SendUpdateListCapability: msg = new PrintPointSendUpdateListCapabilityMessage(protocolType); break;
                case MessageType.IncludeHolidaysList: msg = new TimePointCV9814HolidaysListMessage(); break;
                case MessageType.UpdateAESParameters: msg = new PrintPointUpdateAESParametersMessage(); break;
                case MessageType.UpdateCommunicationUser: msg = new PrintPointUpdateCommunicationUser(); break;
                case MessageType.SendClientConnectionConfiguration: msg = new PrintPointClientConnectionConfigurationMessage(); break;
                case MessageType.InquirySystemEventRecords: msg = new PrintPointInquirySystemEventRecordsMessage(); break;
                case MessageType.SystemEventRecordsResponse: msg = new PrintPointSystemEventRecordsResponseMessage(data, protocolType); break;
                case MessageType.ClientConnectionConfigurationResponse: msg = new PrintPointClientConnectionConfigurationResponseMessage(data ); break;
                case MessageType.SendClientIndentificationConnectionConfiguration: msg = new PrintPointClientIdentificationConnectionConfigurationMessage(); break;
                case MessageType.NewClientConnectionConfigurationResponse: msg = new PrintPointNewClientConnectionConfigurationResponseMessage(data ); break;
                case MessageType.InquiryNewClientConnectionConfiguration: msg = new PrintPointInquiryNewClientConnectionConfigurationMessage(); break;
                // Some response types that SpecificToGenericMessageType can return, such as OK or
                // EndMRPRegisters, have no case here. They only parse when their frame carries no
                // data, because PacketFactory calls this method only for a non-zero length.
                default: throw new NotImplementedException("MessageType not supported.");
            }

            return msg;
        }

        /// <summary>
        /// Maps a received device function code to the generic type. Only the listed codes are
        /// accepted; any other byte in the function position makes parsing throw
        /// NotImplementedException.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(PrintPointMessageType type)
        {
            MessageType t;

            switch (type)
            {
                case PrintPointMessageType.OK: t = MessageType.OK; break;
                // A device error frame is reported as MessageType.Invalid.
                case PrintPointMessageType.Error: t = MessageType.Invalid; break;
                case PrintPointMessageType.FingerPrintResponse: t = MessageType.FingerPrintResponse; break;
                case PrintPointMessageType.GenericFingerPrintResponse: t = MessageType.GenericFingerPrintResponse; break;
                case PrintPointMessageType.EndFingerPrints: t = MessageType.EndFingerPrintRegisters; break;
                case PrintPointMessageType.InquiryEmployerResponse: t = MessageType.InquiryEmployerResponse; break;
                case PrintPointMessageType.InquiryRandomNumberResponse: t = MessageType.InquiryRandomNumberResponse; break;
                case PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse: t = MessageType.InquirySerialNumberOfREPAndMemoryResponse; break;
                case PrintPointMessageType.StatusResponse: t = MessageType.StatusResponse; break;
                case PrintPointMessageType.MRPRegistersResponse: t = MessageType.MRPRegistersResponse; break;
                case PrintPointMessageType.ConfirmationReceiptTimePointCV9814EventRecords: t = MessageType.ConfirmationReceiptTimePointCV9814EventRecords; break;
                case PrintPointMessageType.EndMRPRegisters: t = MessageType.EndMRPRegisters; break;
                case PrintPointMessageType.InquiryImediateStatusResponse: t = MessageType.InquiryImediateStatusResponse; break;
                case PrintPointMessageType.SendEmployeeRecords: t = MessageType.SendEmployeeRecords; break;
                case PrintPointMessageType.SendCredentialsRecord: t = MessageType.SendCredentialsRecord; break;
                case PrintPointMessageType.EndEmployeeRecords: t = MessageType.EndEmployeeRecords; break;
                case PrintPointMessageType.EndCredentialsRecord: t = MessageType.EndCredentialsRecord; break;
                case PrintPointMessageType.GetMACResponse: t = MessageType.GetMACResponse; break;
                case PrintPointMessageType.ClientConnectionConfigurationResponse: t = MessageType.ClientConnectionConfigurationResponse; break;
                case PrintPointMessageType.EndSystemEventRecordsResponse: t = MessageType.EndSystemEventRecordsResponse; break;
                case PrintPointMessageType.SystemEventRecordsResponse: t = MessageType.SystemEventRecordsResponse; break;
                case PrintPointMessageType.NewClientConnectionConfigurationResponse: t = MessageType.NewClientConnectionConfigurationResponse; break;
                case PrintPointMessageType.FaceResponse: t = MessageType.FaceResponse; break;
                case PrintPointMessageType.TimePointCV9814InquiryEventRecordsResponse: t = MessageType.TimePointCV9814InquiryEventRecordsResponse; break;
                case PrintPointMessageType.ConfirmationReceiptMRPRecords: t = MessageType.ConfirmationReceiptMRPRecords; break;
                case PrintPointMessageType.TimePointCV9814EventRecordsEnd: t = MessageType.TimePointCV9814EventRecordsEnd; break;
                default: throw new NotImplementedException("MessageType not supported.");
            }

            return t;
        }

        /// <summary>
        /// Maps a generic type to the device function byte for sending. The mapping is not
        /// one-to-one: GetMAC, SendClientIndentificationConnectionConfiguration and
        /// ConfirmationReceiptFace share codes with other generic types, so a received function
        /// byte never maps back to those three.
        /// </summary>
        public static PrintPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            PrintPointMessageType t;

            switch (type)
            {
                case MessageType.SetDateTime: t = PrintPointMessageType.SetDate; break;
                case MessageType.OK: t = PrintPointMessageType.OK; break;
                case MessageType.Invalid: t = PrintPointMessageType.Error; break;
                case MessageType.EmployeesTotalProgrammingBegin: t = PrintPointMessageType.EmployeesTotalProgrammingBegin; break;
                case MessageType.EmployeesTotalProgrammingEnd: t = PrintPointMessageType.EmployeesTotalProgrammingEnd; break;
                case MessageType.CleanCredentialsList: t = PrintPointMessageType.CleanCredentialsList; break;
                case MessageType.ClearCredentialsListOfSpecifcEmployee: t = PrintPointMessageType.ClearCredentialsListOfSpecifcEmployee; break;
                case MessageType.CleanEmployeesList: t = PrintPointMessageType.CleanEmployeesList; break;
                case MessageType.ConfirmationReceiptFingerPrint: t = PrintPointMessageType.ConfirmationReceiptFingerPrint; break;
                case MessageType.CleanMasterList: t = PrintPointMessageType.CleanMasterList; break;
                case MessageType.CleanDisplayMessage: t = PrintPointMessageType.CleanDisplayMessage; break;
                case MessageType.RepositioningMRPRecordsPointer: t = PrintPointMessageType.RepositioningMRPRecordsPointer; break;
                case MessageType.HandlesFingerPrint: t = PrintPointMessageType.HandlesFingerPrint; break;
                case MessageType.HandlesFingerPrintGeneric: t = PrintPointMessageType.HandlesFingerPrintGeneric; break;
                case MessageType.SendDisplayMessage: t = PrintPointMessageType.SendDisplayMessage; break;
                case MessageType.ChangeEmployer: t = PrintPointMessageType.ChangeEmployer; break;
                case MessageType.FirstActivation: t = PrintPointMessageType.FirstActivation; break;
                case MessageType.PrintPointActivation: t = PrintPointMessageType.Activation; break;
                case MessageType.SendMACAddress: t = PrintPointMessageType.SendMACAddress; break;
                case MessageType.InquiryFingerPrint: t = PrintPointMessageType.InquiryFingerPrint; break;
                case MessageType.InquiryGenericFingerprint: t = PrintPointMessageType.InquiryGenericFingerprint; break;
                case MessageType.FingerPrintResponse: t = PrintPointMessageType.FingerPrintResponse; break;
                case MessageType.GenericFingerPrintResponse: t = PrintPointMessageType.GenericFingerPrintResponse; break;
                case MessageType.EndFingerPrintRegisters: t = PrintPointMessageType.EndFingerPrints; break;
                case MessageType.InquiryEmployer: t = PrintPointMessageType.InquiryEmployer; break;
                case MessageType.InquiryEmployerResponse: t = PrintPointMessageType.InquiryEmployerResponse; break;
                case MessageType.InquiryRandomNumber: t = PrintPointMessageType.InquiryRandomNumber; break;
                case MessageType.InquiryRandomNumberResponse: t = PrintPointMessageType.InquiryRandomNumberResponse; break;
                case MessageType.InquirySerialNumberOfREPAndMemory: t = PrintPointMessageType.InquirySerialNumberOfREPAndMemory; break;
                case MessageType.InquirySerialNumberOfREPAndMemoryResponse: t = PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse; break;
                case MessageType.StatusInquiry: t = PrintPointMessageType.InquiryStatus; break;
                case MessageType.StatusResponse: t = PrintPointMessageType.StatusResponse; break;
                case MessageType.Settings: t = PrintPointMessageType.Settings; break;
                case MessageType.ParcialSettings: t = PrintPointMessageType.ParcialSettings; break;
                case MessageType.Master: t = PrintPointMessageType.IncludeMasterInList; break;
                case MessageType.HandlesCredential: t = PrintPointMessageType.InsertOrDeleteCredentialInList; break;
                case MessageType.HandlesCard: t = PrintPointMessageType.InsertOrDeleteEmployees; break;
                case MessageType.HandlesPermissionList: t = PrintPointMessageType.InsertOrDeletePermission; break;
                case MessageType.InsertOrDeleteTimePointCV9814Employees: t = PrintPointMessageType.InsertOrDeleteTimePointCV9814Employees; break;
                case MessageType.HandlesFullEmployees: t = PrintPointMessageType.InsertOrDeleteFullEmployees; break;
                case MessageType.HandlesCardWithCostCenter: t = PrintPointMessageType.InsertOrDeleteEmployeesWithCostNumber; break;
                case MessageType.InquiryMRPRegisters: t = PrintPointMessageType.InquiryMRPRegisters; break;
                case MessageType.InquiryTimePointCV9814EventRecords: t = PrintPointMessageType.InquiryTimePointCV9814EventRecords; break;
                case MessageType.MRPRegistersResponse: t = PrintPointMessageType.MRPRegistersResponse; break;
                case MessageType.TimePointCV9814InquiryEventRecordsResponse: t = PrintPointMessageType.TimePointCV9814InquiryEventRecordsResponse; break;
                case MessageType.ConfirmationReceiptMRPRecords: t = PrintPointMessageType.ConfirmationReceiptMRPRecords; break;
                case MessageType.ConfirmationReceiptTimePointCV9814EventRecords: t = PrintPointMessageType.ConfirmationReceiptTimePointCV9814EventRecords; break;
                case MessageType.EndMRPRegisters: t = PrintPointMessageType.EndMRPRegisters; break;
                case MessageType.TimePointCV9814EventRecordsEnd: t = PrintPointMessageType.TimePointCV9814EventRecordsEnd; break;
                case MessageType.FirmwareTransmissionStart: t = PrintPointMessageType.FirmwareTransmissionStart; break;
                case MessageType.FirmwareTransmissionEnd: t = PrintPointMessageType.FirmwareTransmissionEnd; break;
                case MessageType.SendFirmwareBlock: t = PrintPointMessageType.SendFirmwareBlock; break;
                case MessageType.EquipmentUnavailable: t = PrintPointMessageType.EquipmentUnavailable; break;
                case MessageType.Processing: t = PrintPointMessageType.Processing; break;
                case MessageType.Finished: t = PrintPointMessageType.Finished; break;
                case MessageType.ExcludeFingerPrintList: t = PrintPointMessageType.ExcludeFingerPrintList; break;
                case MessageType.ExcludeFingerPrintWithoutEmployee: t = PrintPointMessageType.ExcludeFingerPrintWithoutEmployee; break;
                case MessageType.SendSerialNumber: t = PrintPointMessageType.SendSerialNumber; break;
                case MessageType.InquiryImediateStatus: t = PrintPointMessageType.InquiryImmediateStatus; break;
                case MessageType.InquiryImediateStatusResponse: t = PrintPointMessageType.InquiryImediateStatusResponse; break;
                case MessageType.InquiryEmployeeList: t = PrintPointMessageType.InquiryEmployeeList; break;
                case MessageType.InquiryCredentialsList: t = PrintPointMessageType.InquiryCredentialsList; break;
                case MessageType.ConfirmationReceiptEmployeeList: t = PrintPointMessageType.ConfirmationReceiptEmployeeList; break;
                case MessageType.CleansPermissionList: t = PrintPointMessageType.CleansPermissionList; break;
                case MessageType.ConfirmationReceiptCredentialsList: t = PrintPointMessageType.ConfirmationReceiptCredentialsList; break;
                case MessageType.SendEmployeeRecords: t = PrintPointMessageType.SendEmployeeRecords; break;
                case MessageType.SendCredentialsRecord: t = PrintPointMessageType.SendCredentialsRecord; break;
                case MessageType.EndEmployeeRecords: t = PrintPointMessageType.EndEmployeeRecords; break;
                case MessageType.EndCredentialsRecord: t = PrintPointMessageType.EndCredentialsRecord; break;
                case MessageType.REPPlacesInMaintenance: t = PrintPointMessageType.REPPlacesInMaintenance; break;
                case MessageType.CleanEssentialVariables: t = PrintPointMessageType.CleanEssentialVariables; break;
                case MessageType.RebuildEmployeesTable: t = PrintPointMessageType.RebuildEmployeesTable; break;
                case MessageType.HardwareTestCollection: t = PrintPointMessageType.HardwareTestCollection; break;
                // GetMAC goes out with the same function code as
                // InquirySerialNumberOfREPAndMemory.
                case MessageType.GetMAC: t = PrintPointMessageType.InquirySerialNumberOfREPAndMemory; break;
                case MessageType.GetMACResponse: t = PrintPointMessageType.GetMACResponse; break;
                case MessageType.ExchangeSealREP: t = PrintPointMessageType.ExchangeSealREP; break;
                case MessageType.ReplaceMRP: t = PrintPointMessageType.ReplaceMRP; break;
                case MessageType.ActivateBootLoader: t = PrintPointMessageType.ActivateBootLoader; break;
                case MessageType.InquiryEvent: t = PrintPointMessageType.InquiryEvent; break;
                case MessageType.ConfirmEvent: t = PrintPointMessageType.ConfirmEvent; break;
                case MessageType.CleanCostCenterList: t = PrintPointMessageType.CleanCostCenterList; break;
                case MessageType.HandlesCostCenter: t = PrintPointMessageType.HandlesCostCenter; break;
                case MessageType.ProgramListCapability: t = PrintPointMessageType.ProgramListCapability; break;
                case MessageType.InquiryRandomNumberForUpdateListCapability: t = PrintPointMessageType.InquiryRandomNumberForUpdateListCapability; break;
                case MessageType.SendUpdateListCapability: t = PrintPointMessageType.SendUpdateListCapability; break;
                case MessageType.IncludeHolidaysList: t = PrintPointMessageType.IncludeHolidaysList; break;
                case MessageType.UpdateAESParameters: t = PrintPointMessageType.UpdateAESParameters; break;
                case MessageType.UpdateCommunicationUser: t = PrintPointMessageType.UpdateCommunicationUser; break;
                case MessageType.SendClientConnectionConfiguration: t = PrintPointMessageType.SendClientConnectionConfiguration; break;
                case MessageType.InquiryClientConnectionConfiguration: t = PrintPointMessageType.InquiryClientConnectionConfiguration; break;
                case MessageType.ClientConnectionConfigurationResponse: t = PrintPointMessageType.ClientConnectionConfigurationResponse; break;
                case MessageType.InquirySystemEventRecords: t = PrintPointMessageType.InquirySystemEventRecords; break;
                case MessageType.SystemEventRecordsResponse: t = PrintPointMessageType.SystemEventRecordsResponse; break;
                case MessageType.EndSystemEventRecordsResponse: t = PrintPointMessageType.EndSystemEventRecordsResponse; break;
                case MessageType.ConfirmationReceiptSystemEventRecordsResponse: t = PrintPointMessageType.ConfirmationReceiptSystemEventRecordsResponse; break;
                // Sent with the same function code as SendClientConnectionConfiguration; only the
                // message body differs.
                case MessageType.SendClientIndentificationConnectionConfiguration : t = PrintPointMessageType.SendClientConnectionConfiguration; break;
                case MessageType.InquiryNewClientConnectionConfiguration: t = PrintPointMessageType.InquiryNewClientConnectionConfiguration; break;
                case MessageType.NewClientConnectionConfigurationResponse: t = PrintPointMessageType.NewClientConnectionConfigurationResponse; break;
                case MessageType.InquiryRandomNumberV2: t = PrintPointMessageType.InquiryRandomNumberV2; break;
                case MessageType.HandlesFaceTemplate: t = PrintPointMessageType.HandlesFaceTemplate; break;
                case MessageType.InquiryFace: t = PrintPointMessageType.InquiryFace; break;
                case MessageType.FaceResponse: t = PrintPointMessageType.FaceResponse; break;
                // Shares the fingerprint confirmation code.
                case MessageType.ConfirmationReceiptFace: t = PrintPointMessageType.ConfirmationReceiptFingerPrint; break;
                case MessageType.ExcludeFaceList: t = PrintPointMessageType.ExcludeFaceList; break;

                // An unlisted type throws here, which also makes GetFunction, UpdateCheckSum and
                // GetPacket throw for it.
                default: throw new NotImplementedException("MessageType not supported.");
            }

            return t;
        }

        /// <summary>
        /// Byte-stuffs a complete raw frame. msg[0] and the last byte are taken as delimiters and
        /// not examined. Each interior 0xF8 becomes 0x10 0x28, each byte equal to StopID becomes
        /// 0x10 0x20, and each 0x10 becomes 0x10 0x40, so the output grows by one byte per escaped
        /// byte. Example: F8 A0 10 F0 gives F8 A0 10 40 F0.
        /// </summary>
        private byte[] InsertScapes(byte[] msg)
        {
            // i walks the input and j marks the next free output slot; both start just past the
            // start byte.
            int i = 1;
            int j = 1;

            // Starts at the input length; each escape below grows the array by one, so it ends
            // with exactly one slot past j for the stop byte.
            byte[] arr = new byte[msg.Length];

            arr[0] = START_ID;

            for (; i < (msg.Length - 1); i++)
            {
                // The start check uses the START_ID constant, while the next branch compares with
                // the StopID property, which both constructors set to STOP_ID.
                if (msg[i] == START_ID)
                {
                    // The array grows by one because one input byte becomes two output bytes. The
                    // j bytes written so far are copied over, the pair is appended, and j advances
                    // by two.
                    byte[] temp = new byte[arr.Length + 1];
                    Array.Copy(arr, temp, j);
                    temp[j++] = 0x10;
                    temp[j++] = 0x28;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                }
                else if (msg[i] == StopID)
                {
                    byte[] temp = new byte[arr.Length + 1];
                    Array.Copy(arr, temp, j);
                    temp[j++] = 0x10;
                    temp[j++] = 0x20;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                }
                else if (msg[i] == 0x10)
                {
                    byte[] temp = new byte[arr.Length + 1];
                    Array.Copy(arr, temp, j);
                    temp[j++] = 0x10;
                    temp[j++] = 0x40;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                }
                else
                {
                    // Plain bytes are copied one for one into the slot the array already has.
                    arr[j] = msg[i];
                    j++;
                }
            }
            // After the loop j equals arr.Length - 1, so the stop byte fills the last slot. With k
            // escapes, arr has msg.Length + k bytes and j ends at 1 + (msg.Length - 2) + k.
            arr[arr.Length - 1] = StopID;

            return arr;
        }

        /// <summary>
        /// Reverses InsertScapes: each 0x10 followed by 0x28, 0x20 or 0x40 becomes a single F8, F0
        /// or 0x10, shrinking the output by one per pair. The first and last bytes are not copied
        /// but rewritten as START_ID and STOP_ID. A 0x10 followed by any other byte is copied
        /// unchanged. Example: F8 A0 10 40 F0 gives F8 A0 10 F0.
        /// </summary>
        private static byte[] RemoveScapes(byte[] msg)
        {

            int i = 1;
            int j = 1;

            // Sized to the escaped length and trimmed by one per escape pair, so it ends with one
            // slot left for the stop byte.
            byte[] arr = new byte[msg.Length];
            arr[0] = START_ID;

            while (i < (msg.Length - 1))
            {
                // i + 1 stays in range because the loop stops before the last byte; a 0x10 just
                // before the stop byte is compared with the stop byte and copied as is.
                if ((msg[i] == 0x10) && (msg[i + 1] == 0x28))
                {
                    // Copies the j bytes decoded so far into the shorter array and writes the
                    // unescaped byte at j.
                    byte[] temp = new byte[arr.Length - 1];
                    Array.Copy(arr, temp, j);
                    temp[j] = START_ID;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                    // Skips the second byte of the pair; the shared i++ after the branches moves
                    // past it to the next input byte.
                    i++;
                }
                else if ((msg[i] == 0x10) && (msg[i + 1] == 0x20))
                {
                    byte[] temp = new byte[arr.Length - 1];
                    Array.Copy(arr, temp, j);
                    temp[j] = STOP_ID;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                    i++;
                }
                else if ((msg[i] == 0x10) && (msg[i + 1] == 0x40))
                {
                    byte[] temp = new byte[arr.Length - 1];
                    Array.Copy(arr, temp, j);
                    temp[j] = 0x10;
                    arr = new byte[temp.Length];
                    Array.Copy(temp, arr, arr.Length);
                    i++;
                }
                else
                {
                    arr[j] = msg[i];
                }

                // j advances once per decoded byte, whether it came from a pair or a plain byte.
                i++;
                j++;
            }
            // The last byte of the shrunken array is forced to the stop value.
            arr[arr.Length - 1] = STOP_ID;

            return arr;
        }

        /// <summary>
        /// Empty; the checksum needs the payload bytes, so it is computed by the overload below,
        /// which GetPacket calls.
        /// </summary>
        protected override void UpdateCheckSum()
        {
        }

        /// <summary>
        /// XORs every raw byte between the start byte and the checksum: protocol byte, function
        /// code, timestamp, both length bytes and each data byte. Example with PrintPointII,
        /// function 0x05, timestamp 0x03 and no data: A0 ^ 05 ^ 03 ^ 00 ^ 00 = A6. Null data counts
        /// as length zero. XOR ignores order, so folding the length low byte first matches the
        /// frame's high-first layout.
        /// </summary>
        protected void UpdateCheckSum(byte[] data)
        {
            byte res = 0;

            // Picks the same protocol byte as GetPacket, so the checksum covers the byte that is
            // actually sent.
            if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                res ^= PRINTPOINTIII_PROTOCOL_TYPE;
            else if (_protocolType == WatchProtocolType.TimePointCV9814)
                res ^= TIMEPOINTCV9814_PROTOCOL_TYPE;
            else
                res ^= PRINTPOINTII_MINIPRINT_PROTOCOL_TYPE;

            // GetFunction throws for unmapped types, so the checksum fails in the same cases as
            // building the frame.
            res ^= GetFunction();
            res ^= this.timeStamp;

            int s = 0;
            if (data != null)
                s = data.Length;

            // Low then high byte of the payload length, the same two bytes GetPacket writes.
            res ^= (byte)s;
            res ^= (byte)((s >> 8));

            if (data != null)
                foreach (byte b in data)
                    res ^= b;

            // Stored rather than returned; GetPacket reads checkSum on the line right after its
            // call.
            this.checkSum = res;
        }

        /// <summary>
        /// Parses one received frame. The minimum-length check runs on the escaped bytes and every
        /// later read on the unescaped copy. A short frame or a wrong protocol byte throws
        /// Exception. An unknown function code, or a payload on a type MessageFactory does not
        /// list, throws NotImplementedException.
        /// </summary>
        public static PrintPointPacket PacketFactory(byte[] packet, WatchProtocolType protocolType)
        {
            PrintPointPacket p = new PrintPointPacket();

            // Null input, or fewer than the eight framing bytes, cannot hold a frame.
            if (packet == null || packet.Length < PRINTPOINT_PACKET_SIZE)
                throw new Exception("Invalid length in response message");

            // Unescaping can only shorten the frame, so the later length check against the
            // announced size uses this result.
            packet = PrintPointPacket.RemoveScapes(packet);

            // Index 0 is the start byte and is not checked.
            int i = 1;

            // The expected protocol byte comes from the caller's protocolType, not from the frame;
            // a mismatch throws.
            if (protocolType == WatchProtocolType.PrintPointIII || protocolType == WatchProtocolType.REPC)
            {
                if (packet[i++] != PRINTPOINTIII_PROTOCOL_TYPE)
                    throw new Exception("Incompatible protocol type in response message");
            }
            else if (protocolType == WatchProtocolType.TimePointCV9814)
            {
                if (packet[i++] != TIMEPOINTCV9814_PROTOCOL_TYPE)
                    throw new Exception("Incompatible protocol type in response message");
            }
            else
            {
                if (packet[i++] != PRINTPOINTII_MINIPRINT_PROTOCOL_TYPE)
                    throw new Exception("Incompatible protocol type in response message");
            }

            // Received frames carry no address byte, so the address is set to zero.
            p.watchAddress = 0;
            // The byte is cast to PrintPointMessageType and mapped back; a code without a case
            // throws.
            p.Function = PrintPointPacket.SpecificToGenericMessageType((PrintPointMessageType)packet[i++]);

            p.timeStamp = packet[i++];
            // The length is big-endian: bytes 0x01 0x2C give 256 + 44 = 300.
            int dataSize = packet[i++] << 8;
            dataSize += packet[i++];

            // Makes sure the unescaped frame holds the eight framing bytes plus the announced
            // payload before the copy loop reads it; dataSize 300 needs at least 308 bytes.
            if (packet.Length < PRINTPOINT_PACKET_SIZE + dataSize)
                throw new Exception("Invalid length in response message");

            // With a zero length no message is created here and Data is not assigned.
            if (dataSize > 0)
            {
                byte[] data = new byte[dataSize];
                for (int j = 0; j < dataSize; j++)
                    data[j] = packet[i++];

                p.Data = MessageFactory(p.Function, data, protocolType);
            }

            // The received checksum byte is stored as is; the stop byte after it is not read.
            p.checkSum = packet[i++];

            return p;
        }

        /// <summary>
        /// Serialises the packet. It builds the raw frame in order, has UpdateCheckSum fill
        /// checkSum over it, and returns the escaped copy from InsertScapes, which can be longer
        /// than GetPacketSize plus the payload.
        /// </summary>
        public override byte[] GetPacket()
        {
            int n = 0, i = 0, s = 0;
            byte[] r = null;

            // The message body supplies the payload; a null result is treated as an empty payload.
            byte[] data = this.data.GetData();

            if (data != null)
                s = data.Length;

            // Raw size is the eight framing bytes plus the payload, e.g. 3 data bytes give 11.
            n = this.GetPacketSize() + s;
            r = new byte[n];

            // Fields follow in this order: start, protocol, function, timestamp, length high,
            // length low, data, checksum, stop.
            r[i] = START_ID;
            i++;
            // Same protocol choice as UpdateCheckSum and the parser, so both ends expect the same
            // byte.
            if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                r[i] = PRINTPOINTIII_PROTOCOL_TYPE;
            else if (_protocolType == WatchProtocolType.TimePointCV9814)
                r[i] = TIMEPOINTCV9814_PROTOCOL_TYPE;
            else
                r[i] = PRINTPOINTII_MINIPRINT_PROTOCOL_TYPE;
            i++;
            r[i] = this.GetFunction();
            i++;
            r[i] = this.timeStamp;
            i++;
            // The length goes high byte first, matching how PacketFactory reads it; s = 300 gives
            // 0x01, then 0x2C.
            r[i] = (byte)(s >> 8);
            i++;
            r[i] = (byte)s;
            i++;

            if (data != null)
            {
                foreach (byte b in data)
                {
                    r[i] = b;
                    i++;
                }
            }

            // Runs after the function and timestamp are in place and just before checkSum is read
            // below.
            this.UpdateCheckSum(data);

            r[i] = this.checkSum;
            i++;

            // The stop byte goes last. InsertScapes leaves both delimiters raw and escapes every
            // byte between them, the checksum included.
            r[i] = STOP_ID;

            return InsertScapes(r);
        }
    }
}

/*
 * Declares the shared vocabulary of the watch communication layer. It holds three dispatch-only
 * COM interfaces, two for events and one for listener control, and a set of enums spread over the
 * api, business, impl, FaceF300AC and Henry namespaces. Every enum member has an explicit int
 * value, so the number, not the name, is what survives a cast, a stored field or a COM call, and
 * renumbering a member changes what any stored number means. Several enums reuse the same numbers
 * with different meanings, so a value must always be read through its own enum type.
 */
using System;
using System.IO.Ports;
using System.Resources;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using Microsoft.Win32;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.api {
    /// <summary>
    /// InterfaceIsIDispatch means clients reach these members through IDispatch by dispatch ID
    /// rather than through a vtable, so each member's DispId, not its place in the list, is its
    /// identity. The IDs here run from 1 to 20 with none repeated. A new member needs an unused
    /// number, and changing an existing one breaks clients that bound to the old ID.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWatchCommEventVB6 {
        /// <summary>
        /// watchID is int throughout this interface, while IWatchListenerEventVB6 passes a watch ID
        /// as short. An ID above 32767 fits here but not in the listener event.
        /// </summary>
        [DispId(1)]
        void OnCapturePinEvent(int watchID, string pin);
        [DispId(2)]
        void OnCaptureFaceEvent(int watchID, org.pelravio.brividex.watchComm.business.TemplateF300AC template);
        [DispId(3)]
        void OnCaptureCardEvent(int watchID, org.pelravio.brividex.watchComm.business.CardF300AC card);
        [DispId(4)]
        void OnPinCancelEvent(int watchID);
        [DispId(5)]
        void OnTransportErrorEvent(int watchID, org.pelravio.brividex.watchComm.impl.FaceF300AC.FaceF300ACException error);
        [DispId(6)]
        void OnTransportDisconnectEvent(int watchID);
        [DispId(7)]
        void OnSystemLogEvent(int watchID, int log_id);
        [DispId(8)]
        void OnVerificationLogEvent(int watchID, int log_id);
        [DispId(9)]
        void OnPersonsListTransmissionProgressEvent(int watchID, int personsTotal, int personForwarded);
        [DispId(10)]
        void OnTranferFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);
        [DispId(11)]
        void OnWriteFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);
        [DispId(12)]
        void OnUpdateFirmwareCompletedEvent(int watchID);
        [DispId(13)]
        void OnPowerKeyEvent(int watchID);
        [DispId(14)]
        void OnPersonListTransmissionErrorEvent(int watchID, int personForwarded, org.pelravio.brividex.watchComm.impl.FaceF300AC.FaceF300ACException error);
        [DispId(15)]
        void OnPersonsListExcludeProgressEvent(int watchID, int personsTotal, int personForwarded);
        [DispId(16)]
        void OnPersonListExcludeErrorEvent(int watchID, int personForwarded, org.pelravio.brividex.watchComm.impl.FaceF300AC.FaceF300ACException error);
        /// <summary>
        /// The DateTime parameter crosses the IDispatch boundary as a COM DATE value, which has no
        /// time-zone field, so DateTime.Kind is not carried to the receiver.
        /// </summary>
        [DispId(17)]
        void OnCollectorRecordsEvent(int watchID, int LogTo, int LogFrom, string IdPerson, string CardNumber, DateTime RecordDateTime, FaceLogRecordF300AC.VerificationStatus status);
        [DispId(18)]
        void OnProccessSystemLogsEvent(int watchID, int LogTo, int LogFrom, PersonAllDataF300AC PersonData, SystemLogF300AC.SystemLogType LogType);
        /// <summary>
        /// monitoringSendReceiveType carries values from MonitoringSendReceiveType in the impl
        /// namespace: 0 Send, 1 Receive, 2 Debug.
        /// </summary>
        [DispId(19)]
        void MonitoringSendReceiveMessageEvent(org.pelravio.brividex.watchComm.impl.MonitoringSendReceiveType monitoringSendReceiveType, string monitoring);
        [DispId(20)]
        void SendDebugMessageEvent(string method_call, string line, Exception ex);
    }

    /// <summary>
    /// The members cover every integer from 0 to 183 with no gaps, so any int in that range casts
    /// to a named member. Null at 0 is what an unassigned field of this type holds.
    /// </summary>
    public enum MessageType : int {
        Null = 0,
        StatusInquiry = 1,
        StatusResponse = 2,
        Punch = 3,
        CollectRemoving = 4,
        CollectWithoutRemoving = 5,
        Received = 6,
        Empty = 7,
        OK = 8,
        Invalid = 9,
        SetDateAndDST = 10,
        SetDateTime = 11,
        SetDST = 12,
        EnableLogDeniedAccess = 13,
        ProgramLotterySampleRate = 14,
        ProgramTriggerType = 15,
        ConfigureCard = 16,
        Activation = 17,
        CardList = 18,
        ConfigureMessage = 19,
        Master = 20,
        ClearProgramming = 21,
        Holiday = 22,
        RemoveItemCardList = 23,
        ShiftTable = 24,
        AlarmRings = 25,
        MemoryFormat = 26,
        AlternativeCode = 27,
        RemoveAlternativeCode = 28,
        JourneyWorking = 29,
        EmployeesTotalProgrammingBegin = 30,
        EmployeesTotalProgrammingEnd = 31,
        ConfirmationReceiptMRPRecords = 32,
        ConfirmationReceiptFingerPrint = 33,
        ConfirmationReceiptBioPointFingerPrint = 34,
        CleanCredentialsList = 35,
        CleanMasterList = 36,
        CleanDisplayMessage = 37,
        RepositioningMRPRecordsPointer = 38,
        HandlesFingerPrint = 39,
        ExcludeBioPointFingerPrint = 40,
        IncludeBioPointFingerPrint = 41,
        HandlesFingerPrintGeneric = 42,
        HandlesCredential = 43,
        HandlesCard = 44,
        HandlesCardWithCostCenter = 45,
        SendDisplayMessage = 46,
        ChangeEmployer = 47,
        FirstActivation = 48,
        PrintPointActivation = 49,
        SendMACAddress = 50,
        FingerPrintResponse = 51,
        BioPointFingerPrintResponse = 52,
        InquiryFingerPrint = 53,
        InquiryBioPointFingerPrint = 54,
        EndFingerPrintRegisters = 55,
        InquiryEmployer = 56,
        InquiryEmployerResponse = 57,
        InquiryRandomNumber = 58,
        InquiryRandomNumberResponse = 59,
        InquirySerialNumberOfREPAndMemory = 60,
        InquirySerialNumberOfREPAndMemoryResponse = 61,
        InquiryMRPRegisters = 62,
        Settings = 63,
        ParcialSettings = 64,
        MRPRegistersResponse = 65,
        EndMRPRegisters = 66,
        FirmwareTransmissionStart = 67,
        SendFirmwareBlock = 68,
        FirmwareTransmissionEnd = 69,
        EquipmentUnavailable = 70,
        Processing = 71,
        Finished = 72,
        ExcludeFingerPrintList = 73,
        ExcludeFingerPrintWithoutEmployee = 74,
        SendSerialNumber = 75,
        InquiryImediateStatus = 76,
        InquiryImediateStatusResponse = 77,
        InquiryEmployeeList = 78,
        ConfirmationReceiptEmployeeList = 79,
        SendEmployeeRecords = 80,
        EndEmployeeRecords = 81,
        REPPlacesInMaintenance = 82,
        CleanEssentialVariables = 83,
        RebuildEmployeesTable = 84,
        HardwareTestCollection = 85,
        HardwareTestCollectionResponse = 86,
        GetMAC = 87,
        GetMACResponse = 88,
        ExchangeSealREP = 89,
        ActivateBootLoader = 90,
        InquiryEvent = 91,
        ConfirmEvent = 92,
        EventRegister = 93,
        InquiryMRPEventLog = 94,
        MRPEventLog = 95,
        InquiryGenericFingerprint = 96,
        GenericFingerPrintResponse = 97,
        SaveBufferPointer = 98,
        CleanCostCenterList = 99,
        HandlesCostCenter = 100,
        InquiryMemoryFormat = 101,
        MemoryFormatResponse = 102,
        ExcludeAllBlockedFingerPrints = 103,
        ProgramBiometricReaderUse = 104,
        CardEncryption = 105,
        InquiryCardFormat = 106,
        CardFormatResponse = 107,
        RestoreCollectBufferPoint = 108,
        GetOldStatus = 109,
        OldStatusResponse = 110,
        StartBackupCollect = 111,
        ProgrammPrinterTicket = 112,
        InquirySoftwareIdentification = 113,
        TerminateConnection = 114,
        SoftwareIdentificationResponse = 115,
        ExportFormat = 116,
        ProgramListCapability = 117,
        InquiryRandomNumberForUpdateListCapability = 118,
        SendUpdateListCapability = 119,
        CleanEmployeesList = 120,
        ClearCredentialsListOfSpecifcEmployee = 121,
        InquiryCredentialsList = 122,
        SendCredentialsRecord = 123,
        EndCredentialsRecord = 124,
        ConfirmationReceiptCredentialsList = 125,
        HandlesFullEmployees = 126,
        ReplaceMRP = 127,
        TimePointCV9814InquiryEventRecordsResponse = 128,
        TimePointCV9814EventRecordsEnd = 129,
        ConfirmationReceiptTimePointCV9814EventRecords = 130,
        InquiryTimePointCV9814EventRecords = 131,
        InsertOrDeleteTimePointCV9814Employees = 132,
        IncludeHolidaysList = 133,
        HandlesPermissionList = 134,
        CleansPermissionList = 135,
        Connection = 136,
        ConnectionResponse = 137,
        BusyTerminal = 138,
        NoDataToBeTransmitted = 139,
        NoInitialization = 140,
        ListRecordNotFound = 141,
        DataBlock = 142,
        RegisterFromList = 143,
        RemoveDST = 144,
        FinalizeInquiry = 145,
        Deactivation = 146,
        ActivationAlarmRings = 147,
        DeactivationAlarmRings = 148,
        ActivationMessages = 149,
        DeactivationMessages = 150,
        Function1to5 = 151,
        Function6to10 = 152,
        Function11to15 = 153,
        Function16to20 = 154,
        CleanCredentialList = 155,
        CleanShiftTableJourneyWorking = 156,
        CleanAlarmRing = 157,
        CleanMessage = 158,
        CredentialListHeader = 159,
        UpdateAESParameters = 160,
        ActivationCredentialList = 161,
        DeactivationCredentialList = 162,
        SendCredential = 163,
        RemoveCredential = 164,
        GetCredential = 165,
        ChangeInquiry = 166,
        UpdateCommunicationUser = 167,
        SendClientConnectionConfiguration = 168,
        InquiryClientConnectionConfiguration = 169,
        ClientConnectionConfigurationResponse = 170,
        InquirySystemEventRecords = 171,
        SystemEventRecordsResponse = 172,
        EndSystemEventRecordsResponse = 173,
        ConfirmationReceiptSystemEventRecordsResponse = 174,
        SendClientIndentificationConnectionConfiguration = 175,
        NewClientConnectionConfigurationResponse = 176,
        InquiryNewClientConnectionConfiguration = 177,
        InquiryRandomNumberV2 = 178,
        HandlesFaceTemplate = 179,
        InquiryFace = 180,
        ConfirmationReceiptFace = 181,
        FaceResponse = 182,
        ExcludeFaceList = 183
    }

    /// <summary>
    /// Client is 0 and Server is 1 here, matching HenryConnectionModeType but reversed from
    /// EConnectionType. For example, casting EConnectionType.Server (0) to OperationType gives
    /// Client.
    /// </summary>
    public enum OperationType : int {
        Client = 0x00,
        Server = 0x01,
    }

    /// <summary>
    /// This enum has no access modifier, so it is internal and unreachable outside its assembly.
    /// The values run consecutively from Start 0 to Stop 9, so adding one to a value moves to the
    /// next named packet part, for example Function 3 + 1 = MessageNumber 4.
    /// </summary>
    enum PositionPacketType : int {
        Start = 0,
        AddressPartOne = 1,
        AddressPartTwo = 2,
        Function = 3,
        MessageNumber = 4,
        LenghtPartOne = 5,
        LenghtPartTwo = 6,
        DataMessage = 7,
        Checksum = 8,
        Stop = 9
    }

    /// <summary>
    /// ConnectedMode is 0, so it is the default for an unassigned field of this type.
    /// </summary>
    public enum WatchConnectionType : int {
        ConnectedMode = 0x00,
        DisconnectedMode = 0x01,
    }

    /// <summary>
    /// The value 10 has no member, as the numbering jumps from FaceHanvonF810 9 to FaceAccess 11. A
    /// cast of 10 still compiles and runs, but Enum.IsDefined returns false for it and ToString
    /// gives "10". An unassigned field of this type reads as BioPoint, since BioPoint is 0.
    /// </summary>
    public enum WatchProtocolType : int {
        BioPoint = 0,
        MicroPoint = 1,
        MiniPoint = 2,
        BioLite = 3,
        PrintPoint = 4,
        PrintPointLi = 5,
        MiniPrint = 6,
        Face = 7,
        Modem = 8,
        FaceHanvonF810 = 9,
        FaceAccess = 11,
        PrintPointIII = 12,
        TimePointCV9814 = 13,
        MicroPointIp = 14,
        Zd2911 = 15,
        NU1100 = 16,
        PrintPointLiINMETRO = 17,
        HenryPrisma = 18,
        HenryHexa = 19,
        InBio = 20,
        REPC = 21
    }
    
}


namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// AFDGenerationType and RIMGenerationType share the same two numbers, 0 NotGenerating and 1
    /// Generating.
    /// </summary>
    public enum AFDGenerationType : int {
        NotGenerating = 0,
        Generating = 1,
    }

    public enum AlimentationType : int {
        ACAlimentation = 0,
        BatteryAlimentation = 1,
    }

    public enum BatteryLevel : int {
        Regular = 0,
        Small = 1,
        VerySmall = 2,
    }

    /// <summary>
    /// The numeric order does not follow the order the names read. VeryLittlePaper is 3, above
    /// NoPaper at 2, so a comparison with &lt; or &gt; does not rank these states.
    /// </summary>
    public enum BobbinStateType : int {
        OK = 0,
        LittlePaper = 1,
        NoPaper = 2,
        VeryLittlePaper = 3,
    }

    public enum ChangeEmployeeType : int {
        Inclusion = 0,
        Exclusion = 1,
        Alteration = 2,
    }

    public enum CredentialListActionType : int {
        Include = 0,
        Exclude = 1,
    }
    
    /// <summary>
    /// This enum shares LittlePaper = 1 with BobbinStateType, but 0, 2 and 3 carry different names
    /// there. A cast between the two enums therefore keeps the number but not the matching name.
    /// </summary>
    public enum EBobbinStatusType : int {
        InsertionOfPaper = 0,
        LittlePaper = 1,
        EndPaper = 2,
        ChangedBobbin = 3,
    }

    /// <summary>
    /// There is no member at 0, so an unassigned field of this type holds an unnamed value. The
    /// numbers fall into blocks by thousands: 1000 DST, 2000s card formats, 3000s input methods,
    /// 4000s authentication and sensors, 5140 to 5162 sensors and Henry settings, and 7000s printer
    /// settings. Declaration order is not numeric order; for example, EnabledWiegand34Bits 2190 is
    /// declared before EnabledEan13 2100. Enum.GetValues returns members sorted by value, not in
    /// the order written here.
    /// </summary>
    public enum EConfigurationType : int {
        DST = 1000,
        Enabled2Of5Intercalary = 2000,
        /// <summary>
        /// Most card formats pair an Enabled member at n with a Format member at n + 1, such as
        /// Enabled2of5Brivevan 2020 with Format2of5Brivevan 2021, and EnabledEan13 2100 with
        /// FormatEan13 2101.
        /// </summary>
        Enabled2of5Brivevan = 2020,
        Enabled3Of9 = 2030,
        EnabledMagneticBRIVEVAN = 2040,
        EnabledABA = 2050,
        EnabledWiegand26Bits = 2060,
        EnabledWiegand34Bits = 2190,
        EnabledEan13 = 2100,
        EnabledWiegand35Bits = 2080,
        /// <summary>
        /// The 37-bit Wiegand entries break that pattern. Wiegand37BitsUseType is 2090,
        /// FormatWiegand37Bits is 2091 and EnabledWiegand37Bits is 2092, so the Format value sits
        /// below the Enabled value.
        /// </summary>
        Wiegand37BitsUseType = 2090,
        EnabledWiegand37Bits = 2092,
        EnabledSpecialWiegand32Bits = 2063,
        EnabledSpecialWiegand44Bits = 2064,
        SmartCardUseType = 2070,
        EnabledWiegandParityRead = 2062,
        SmartCardSector = 2170,
        SmartCardBlock = 2171,
        SmartCardOffSet = 2172,
        SmartCardEncryptedKey = 2173,
        SmartCardDigitsNumber = 2174,
        Format2Of5Intercalary = 2001,
        Format2of5Brivevan = 2021,
        Format3Of9 = 2031,
        FormatMagneticBRIVEVAN = 2041,
        FormatABA = 2051,
        FormatWiegand26Bits = 2061,
        FormatWiegand34Bits = 2191,
        FormatEan13 = 2101,
        FormatWiegand35Bits = 2081,
        FormatWiegand37Bits = 2091,
        FormatSmartCard = 2071,
        EncryptionType = 2002,
        SpecialFormatMagneticBRIVEVAN1 = 2043,
        SpecialFormatABA1 = 2053,
        PersonalizationType = 2004,
        CardEnabled = 3000,
        CardAccessType = 3010,
        CardAuthenticationType = 3020,
        ShowCredentialInDisplay = 3030,
        KeyBoardEnabled = 3100,
        keyBoardAccessType = 3110,
        keyBoardAuthenticationType = 3120,
        IdentificationEnabled = 3200,
        IdentificationAuthenticationTypeIdentification = 3220,
        Authentication = 4000,
        PrinterAdvanceSize = 7000,
        PrinterCutType = 7010,
        SecurityLevelSagem = 4001,
        SecurityLevelSuprema = 4002,
        BiometricRecognition180 = 4004,
        SecurityLevelVirdi = 4005,
        SecurityLevelSecukey = 4006,
        SecurityLevelVisica = 4007,
        EnergyPrinter = 7020,
        LenghtBobbin = 7030,
        PaperCompartmentHumidityTemperatureSensor = 5140,
        BoardTemperatureSensor = 5141,
        AccelerationSensor = 5142,
        /// <summary>
        /// The Henry members fill every number from 5143 to 5162, twenty consecutive values.
        /// </summary>
        HenryLoginForAdmSystem = 5143,
        HenryPasswordMenuAdmSystem = 5144,
        HenryCardReaderRequiredBiometricUser = 5145,
        HenryBobinLength = 5146,
        HenryEventOn = 5147,
        HenryIpAddress = 5148,
        HenrySubNetAddress = 5149,
        HenryDefaultGate = 5150,
        HenryDns = 5151,
        HenryMac = 5152,
        HenryPort = 5153,
        HenrySerialBaudRate = 5154,
        HenryCommunicationType = 5155,
        HenryConnectionSecurity = 5156,
        HenryIpAddressForConnectionSecurity = 5157,
        HenryIsDhcp = 5158,
        HenryConnectionModeType = 5159,
        HenryIpAddressServer = 5160,
        HenryPortServer = 5161,
        HenryHostname = 5162
    }

    /// <summary>
    /// Server is 0 and Client is 1, the reverse of OperationType and HenryConnectionModeType.
    /// Converting between these types must therefore go by name, not by cast.
    /// </summary>
    public enum EConnectionType : int {
        Server = 0,
        Client = 1,
    }

    public enum EMotionType : int {
        Impact = 1,
        PositionChange = 2,
        Movement = 3,
    }

    public enum EPrintPointHardwareTestDeviceType : int {
        Display = 1,
        Keyboard = 2,
        USB1 = 3,
        USB2 = 4,
        Communication = 5,
        CabinetSensor = 6,
        EnergySensor = 7,
        LittlePaperSensor = 8,
        NopaperSensor = 9,
        CardReader = 10,
        MagneticReader = 11,
        BiometricReader = 12,
        MRP1Memory = 13,
        MRP2Memory = 14,
        FRAMMemory = 15,
        Flash1Memory = 16,
        Flash2Memory = 17,
        SDCardMemory = 18,
    }

    public enum EPrintPointHardwareTestResultType : int {
        NotTested = 0,
        OK = 1,
        Error = 2,
    }

    public enum EPrintPointHardwareTestType : int {
        Maker = 1,
        Receptor = 2,
    }

    public enum EPrinterMiredStatusType : int {
        MiredPaper = 0,
        NotMiredPaper = 1,
    }

    public enum ESensitiveEventType : int {      
        EntryInViolationState = 1,
        EnergyReturn = 2,
        PenDriveInsertionInFiscalPort = 3,
        PenDriveRemovalFromFiscalPort = 4,
        RIMEmission = 5,
        DamagedPrinter = 6,
    }

    public enum ESensorId : int {
        Board = 1,
        PaperCompartment = 2,
    }

    /// <summary>
    /// The values form two runs of three: attention at 0 to 2 and alarm at 3 to 5. Dividing by 3
    /// gives 0 for attention and 1 for alarm, and the remainder gives 0 Entered, 1 Left or 2
    /// Persistence. For example, PersistenceAlarmLevel 5 gives 5 / 3 = 1 and 5 % 3 = 2.
    /// </summary>
    public enum EStatusLevel : int {
        EnteredAttentionLevel = 0,
        LeftAttentionLevel = 1,
        PersistenceAttentionLevel = 2,
        EnteredAlarmLevel = 3,
        LeftAlarmLevel = 4,
        PersistenceAlarmLevel = 5
    }

    public enum ESystemEventPowerSupplyType : int {
        PowerGrid = 1,
        NoBreak = 2,
    }

    public enum EVoltageReadPoint : int {
        DCIN = 1,
        NoBreakBattery = 2,
    }

    /// <summary>
    /// Include 0 and Exclude 1 match CredentialListActionType. TotalProgramming at 2 has no
    /// counterpart there.
    /// </summary>
    public enum EmployeeListActionType : int {
        Include = 0,
        Exclude = 1,
        TotalProgramming = 2,
    }

    public enum FaceHanvonEmployeeEnterType : int {
        Card = 0,
        CardAndFace = 1,
        CardAndPhoto = 2,
        Face = 3,
    }

    public enum FaceHanvonEmployeePermissionType : int {
        AccessOnly = 0,
        AttendanceAndAccess = 1,
        AttendanceOnly = 2,
    }

    public enum FaceHanvonMarkingPointType : int {
        Null = 0,
        FromDoor = 1,
        FromCheck = 2,
    }

    /// <summary>
    /// CardAndFace is 0 here but 1 in FaceHanvonEmployeeEnterType, so the same name means different
    /// numbers in the master and employee enums.
    /// </summary>
    public enum  FaceHanvonMasterEnterType : int {
        CardAndFace = 0,
        IdAndFace = 1,
        IdAndPassword = 2,
    }

    public enum MRPStateType : int {
        NormalOperation = 0,
        Unknown = 1,
        WithoutEmployer = 2,
        WithoutInitialActivation = 3,
        Error = 4,
        Initializing = 5,
        SDCardError = 6
    }

    /// <summary>
    /// Each MessageFunctionN member has the value N, from 1 to 40, so (MessageFunctionType)n names
    /// the nth function for n in 1 to 40. There is no member at 0, so an unassigned field holds an
    /// unnamed value.
    /// </summary>
    public enum MessageFunctionType : int {
        MessageFunction1 = 1,
        MessageFunction2 = 2,
        MessageFunction3 = 3,
        MessageFunction4 = 4,
        MessageFunction5 = 5,
        MessageFunction6 = 6,
        MessageFunction7 = 7,
        MessageFunction8 = 8,
        MessageFunction9 = 9,
        MessageFunction10 = 10,
        MessageFunction11 = 11,
        MessageFunction12 = 12,
        MessageFunction13 = 13,
        MessageFunction14 = 14,
        MessageFunction15 = 15,
        MessageFunction16 = 16,
        MessageFunction17 = 17,
        MessageFunction18 = 18,
        MessageFunction19 = 19,
        MessageFunction20 = 20,
        MessageFunction21 = 21,
        MessageFunction22 = 22,
        MessageFunction23 = 23,
        MessageFunction24 = 24,
        MessageFunction25 = 25,
        MessageFunction26 = 26,
        MessageFunction27 = 27,
        MessageFunction28 = 28,
        MessageFunction29 = 29,
        MessageFunction30 = 30,
        MessageFunction31 = 31,
        MessageFunction32 = 32,
        MessageFunction33 = 33,
        MessageFunction34 = 34,
        MessageFunction35 = 35,
        MessageFunction36 = 36,
        MessageFunction37 = 37,
        MessageFunction38 = 38,
        MessageFunction39 = 39,
        MessageFunction40 = 40
    }

    /// <summary>
    /// Each MessageUserN member has the value N, from 1 to 7, with no member at 0.
    /// </summary>
    public enum MessageUserType : int {
        MessageUser1 = 1,
        MessageUser2 = 2,
        MessageUser3 = 3,
        MessageUser4 = 4,
        MessageUser5 = 5,
        MessageUser6 = 6,
        MessageUser7 = 7
    }

    /// <summary>
    /// The five members carry the same numbers as the same-named members of EConfigurationType. A
    /// cast therefore carries a member across unchanged; for example,
    /// (EConfigurationType)ParcialConfigurationType.PrinterCutType is
    /// EConfigurationType.PrinterCutType, 7010.
    /// </summary>
    public enum ParcialConfigurationType : int {
        DST = 1000,
        PrinterAdvanceSize = 7000,
        PrinterCutType = 7010,
        EnergyPrinter = 7020,
        LenghtBobbin = 7030,
    }

    /// <summary>
    /// The values 1, 2 and 4 are distinct bits, so a bitwise OR of members never equals a single
    /// member. For example, DateTime | ProgrammingTechnical = 6, which has no name. The enum
    /// carries no Flags attribute, so ToString on a combined value prints the number.
    /// </summary>
    public enum PermissionMaster : int {
        PenDriveProgramming = 1,
        DateTime = 2,
        ProgrammingTechnical = 4
    }

    public enum REPStateType : int {
        NormalOperation = 0,
        Maintenance = 1,
    }

    public enum RIMGenerationType : int {
        NotGenerating = 0,
        Generating = 1,
    }

    /// <summary>
    /// The values are sparse: 0, 3, 4, 7, 8, 9, 11, 12 and 14. Numbers in between, such as 5, cast
    /// to unnamed values.
    /// </summary>
    public enum SystemTypeMessages : int {
        MessageHeaderRelogio = 0,
        MessageBloqueadoPorLista = 3,
        MessageBloqueadoPorHorario = 4,
        MessageExcedeuContAcessos = 7,
        MessageAcessoLeitor0 = 8,
        MessageAcessoLeitor1 = 9,
        MessageSorteadoPRevista = 11,
        SenhaInvalida = 12,
        AcessoPermitido = 14,
    }

    public enum TZNumberTypeEnum : int {
        TZ1 = 1,
        TZ2 = 2,
        TZ3 = 3,
    }

    /// <summary>
    /// Sunday 0 through Saturday 6 line up numerically with System.DayOfWeek, so
    /// (TZTypeEnum)date.DayOfWeek gives the matching day. Holiday1 to Holiday3, at 7 to 9, have no
    /// DayOfWeek counterpart.
    /// </summary>
    public enum TZTypeEnum : int {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Holiday1 = 7,
        Holiday2 = 8,
        Holiday3 = 9,
    }
    
    /// <summary>
    /// All eight fields are bool, so default(TypeActionFunction) has every flag false. As a struct,
    /// it is copied on assignment and when passed by value, so changing a field on a copy leaves
    /// the original unchanged.
    /// </summary>
    public struct TypeActionFunction {
        public bool ActiveFunction;
        public bool CheckList;
        public bool TriggerOut;
        public bool CheckJourney;
        public bool RequestsMaster;
        public bool RequesTypingKeyboard;
        public bool StoresRecordBlocked;
        public bool StoresRecordFreed;
    }
    
    /// <summary>
    /// The values are not the moduli their names mention: Modulo11 is 1 and Modulo10 is 2. Code
    /// that needs the divisor cannot use the enum value as it.
    /// </summary>
    public enum TypeCheckCard : int {
        NoCheck = 0,
        Modulo11 = 1,
        Modulo10 = 2,
    }

    public enum TypeClearProgramming : int {
        All = 0,
        CardAndAlternativeCode = 1,
        AlternativeCode = 2,
        Holiday = 3,
        Turn = 4,
        Jornadas = 5,
        MessageFunctions = 6,
        RingBell = 7,
        Master = 8,
    }

    /// <summary>
    /// Members 0 to 4 end in Esquerdo and members 5 to 9 end in Direito. Adding 5 to an Esquerdo
    /// member gives the Direito member with the same prefix; for example, PolegarEsquerdo 4 + 5 =
    /// PolegarDireito 9.
    /// </summary>
    public enum TypeDedoDigital : int {
        MinimoEsquerdo = 0,
        AnularEsquerdo = 1,
        MedioEsquerdo = 2,
        IndicadorEsquerdo = 3,
        PolegarEsquerdo = 4,
        MinimoDireito = 5,
        AnularDireito = 6,
        MedioDireito = 7,
        IndicadorDireito = 8,
        PolegarDireito = 9,
    }

    /// <summary>
    /// Declaration order does not set the values. Funcionario is 0 and is the default, even though
    /// Master is declared first with the value 2.
    /// </summary>
    public enum TypeNortaVex : int {
        Master = 2,
        Funcionario = 0,
    }

    public enum TypeMessageConfigurantion : int {
        User = 0,
        System = 1,
        Function = 2,
    }

    /// <summary>
    /// NotDocumentedByManufacturer sits at -1000, far outside the other values, which run from 0 to
    /// 92. Those values have gaps, for example at 2, 15 to 17 and 19, so a cast from a device
    /// number in a gap gives an unnamed value rather than failing.
    /// </summary>
    public enum TypeOperation : int {
        NotDocumentedByManufacturer = -1000,
        StartingDevice = 0,
        ShuttingdownDevice = 1,

        AlarmIsRaised = 3,
        AccessMenu = 4,
        ChangingSettings = 5,
        RegisteringFingerprints = 6,
        RegisteringPassword = 7,
        RegisteringCardNumber = 8,
        DeleteUser = 9,
        DeleteFingerprint = 10,
        DeletePassword = 11,
        DeleteCardMF = 12,
        CleanOperationRecordData = 13,
        CreatingCardMF = 14,
        ClearCardMFContent = 18,
        CopyingDataFromCardMFToDevice = 20,
        SetTime = 21,
        RestoringFactorySettings = 22,
        DeleteRecord = 23,
        ClearAdministrator = 24,
        ModifyAccessControlGroupSettings = 25,
        ModifyAccessTimePeriod = 28,
        RegisteringNewUser = 30,
        DuressAlarm = 32,
        Blockade = 34,
        DeletePhoto = 35,
        RegisteringFace = 36,
        Holiday = 37,
        RestoreData = 38,
        BackupData = 39,
        UDiskUpload = 40,
        UDiskDownload = 41,
        UDiskRecordEncryption = 42,        
        DeleteRecordAfterUDiskSuccessfullyDownloaded = 43,
        RegisterUserPhotos = 68,
        ModifyUserPhotos = 69,
        ModifyUserName = 70,
        ModifyUserPermissions = 71,
        ModifyNetworkSettingsIP = 76,
        ModifyNetworkSettingMask = 77,
        ModifyNetworkSettingsGateway = 78,
        ModifyNetworkSettingsDNS = 79,
        ModifyConnectionSetupPassword = 80,
        ModifyConnectionSettingDeviceID = 81,
        ModifyCloudServerAddress = 82,
        ModifyCloudServerPort = 83,
        ModifyAttendanceParameters = 87,
        ModifyFaceParameters = 88,
        ModifyFingerprintParameters = 89,
        ModifyPalmPrintParameters = 90,
        ModifyFingerVeinParameters = 91,
        UDiskUpgrade = 92,
    }

    public enum TypeWorking : int {
        Weekly = 0,
        Monthly = 1,
        Periodic = 2,
    }
}

namespace org.pelravio.brividex.watchComm.impl {

    /// <summary>
    /// The values are not the digit counts in the names: EightDigits is 1 and TwelveDigits is 2.
    /// </summary>
    public enum EGenericEncryptionType : int {
        Disabled = 0,
        EightDigits = 1,
        TwelveDigits = 2
    }

    public enum GenericStartBackupCollectType : int {
        ByDate = 0,
        Total = 1,
    }

    /// <summary>
    /// Like IWatchCommEventVB6, this interface is IDispatch-only, with its single member at DispId
    /// 1. The watch ID here is short, limited to -32768 through 32767.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWatchListenerEventVB6 {
        [DispId(1)]
        void WatchFaceConnectEvent(short watchID, TCPComm tcpCommFace);
    }

    /// <summary>
    /// The three members are reached by DispIds 1, 2 and 3 through IDispatch.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWatchListenerVB6 {
        [DispId(1)]
        void Listening();
        [DispId(2)]
        void StopListening();
        /// <summary>
        /// watchsId is a params array, so a C# caller may list zero or more IDs. With none listed,
        /// the method receives an empty array rather than null.
        /// </summary>
        [DispId(3)]
        void CreateWatchListenerVb6(WatchProtocolType ProtocolType, string listenAdress, string EncryptionKey, int listenPort, params short[] watchsId);
    }

    public enum MonitoringSendReceiveType : int {
        Send = 0,
        Receive = 1,
        Debug = 2
    }
}

namespace org.pelravio.brividex.watchComm.impl.FaceF300AC {

    public enum TypeDoorSensor : int {
        None = 0,
        NormalOpen = 1,
        NormalClose = 2
    }

    public enum TypeFaceLockEventF300AC : int {
        PinCancel = 0x00000000,
        PowerKey = 0x00000001
    }


    public enum TypeLanguage : int {
        English = 0,
        Portuguese = 1
    }

    /// <summary>
    /// Values 9 and 10 also appear in TypeStatusF300AC, with different meanings: PINIdle and
    /// FaceOrCardContiguous here, FaceOrCardOrPin and Face there. A value must not be read through
    /// the wrong one of these two enums.
    /// </summary>
    public enum TypeModeFaceF300AC : int {
        Face = 0,
        Card = 1,
        PIN = 2,
        FaceOrCard = 3,
        FaceOrPIN = 4,
        CardOrPIN = 5,
        FaceOrCardOrPIN = 6,
        FaceIdle = 7,
        CardIdle = 8,
        PINIdle = 9,
        FaceOrCardContiguous = 10
    }

    public enum TypePhotoSetting : int {
        None = 0,
        UserPhoto = 1,
        RealTimeCamera = 2
    }

    public enum TypeWiegand : int {
        Wiegand26 = 0x00000000,
        Wiegand34 = 0x00000001
    }

    /// <summary>
    /// The hex literals 0x9 through 0xD are the decimals 9 through 13. None of these members is 0,
    /// so an unassigned field of this type holds an unnamed value.
    /// </summary>
    public enum TypeStatusF300AC : int {
        FaceOrCardOrPin = 0x00000009,
        Face = 0x0000000A,
        FaceAndCard = 0x0000000B,
        FaceAndPin = 0x0000000C,
        FaceAndCardAndPin = 0x0000000D
    }
}

namespace org.pelravio.brividex.watchComm.impl.Henry {

    public enum HenryBiometricModuleType : int {
        None = 0,
        Suprema = 1,
        Sinatra = 2
    }

    public enum HenryBiometricReaderType : int {
        Disabled = 0,
        Biometric_Activate = 1
    }

    /// <summary>
    /// The combined members list reader kinds joined by underscores. Their numbers are plain
    /// labels, not bit sums; for example, Bar_Proximity_Mifare is 1, not a combination of Bar 6,
    /// Proximity 3 and Mifare 4.
    /// </summary>
    public enum HenryCardReaderType : int {
        None = 0,
        Bar_Proximity_Mifare = 1,
        Bar_Mifare = 2,
        Proximity = 3,
        Mifare = 4,
        Bar_Proximity = 5,
        Bar = 6
    }

    public enum HenryCommunicationType : int {
        Serial = 0,
        TCPIP = 1
    }

    public enum HenryConnectionModeType : int {
        Client = 0,
        Server = 1
    }

    /// <summary>
    /// The Send members occupy 1 to 7 and the Recv members 8 to 17, so value &lt;= 7 separates
    /// sends from receives. There is no fixed offset between a Send member and the Recv member of
    /// the same name: Settings is 1 and 8, a difference of 7, but DateTime is 4 and 12, a
    /// difference of 8, because RecvQtdStatus 11 has no Send counterpart.
    /// </summary>
    public enum HenryMessageType : int {
        SendSettings = 1,
        SendEmployer = 2,
        SendEmployeeList = 3,
        SendDateTime = 4,
        SendFingerPrintList = 5,
        SendAuthentication = 6,
        SendSupervisorList = 7,
        RecvSettings = 8,
        RecvEmployer = 9,
        RecvEmployeeList = 10,
        RecvQtdStatus = 11,
        RecvDateTime = 12,
        RecvFingerPrintList = 13,
        RecvRegisters = 14,
        RecvSupervisorList = 15,
        RecvStatusEvents = 16,
        RecvAuthentication = 17
    }

    /// <summary>
    /// OK is 4 and None is 0. The numeric order is not a ranking, so comparisons with &lt; or &gt;
    /// say nothing about printer health.
    /// </summary>
    public enum HenryPrinterStatusType : int {
        None = 0,
        NotCommunication = 1,
        PaperMissing = 2,
        PaperScrewed = 3,
        OK = 4
    }
}

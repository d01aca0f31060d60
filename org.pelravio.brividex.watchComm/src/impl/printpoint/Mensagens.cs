/*
 * Declares the numeric codes used by the PrintPoint code: message codes, error codes, and option
 * values for inquiries, records, sensors and settings, plus a second namespace holding the
 * TimePoint CV9814 event record codes. The types hold no state and no logic, so each meaning lives
 * only in its integer value. Any value here must match what is sent or received. A member without
 * an initializer takes the previous member's value plus one, so inserting or reordering such
 * members renumbers the ones after them.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using org.pelravio.brividex.watchComm.impl.timepointCV9814;
    using System.Reflection;

    /// <summary>
    /// Request and response codes share one type. Every value lies between 0 and 252, so each fits
    /// in one byte even though the underlying type is int. Members named as responses or end
    /// markers use 16 to 57 and 81 to 82. Members are not listed in numeric order, so look a code
    /// up by value, not by position.
    /// </summary>
    public enum PrintPointMessageType
    {
        /// <summary>
        /// Values 0 to 3 are plain status codes and sit below every other code in this type, the
        /// lowest of which is 16.
        /// </summary>
        OK = 0,
        Error = 1,
        Processing = 2,
        EquipmentUnavailable = 3,
        InquiryStatus = 128,
        RepositioningMRPRecordsPointer = 165,
        SetDate = 193,
        Settings = 194,
        ParcialSettings = 195,
        EmployeesTotalProgrammingBegin = 196,
        EmployeesTotalProgrammingEnd = 197,
        InsertOrDeleteEmployees = 198,
        InsertOrDeleteFullEmployees = 230,
        InsertOrDeleteEmployeesWithCostNumber = 240,
        CleanCredentialsList = 199,
        InsertOrDeleteCredentialInList = 200,
        HandlesFingerPrint = 201,
        HandlesFingerPrintGeneric = 225,
        InquiryFingerPrint = 202,
        InquiryGenericFingerprint = 226,
        ExcludeFingerPrintList = 203,
        ExcludeFingerPrintWithoutEmployee = 204,
        InquiryMRPRegisters = 205,
        ConfirmationReceiptMRPRecords = 206,
        CleanMasterList = 207,
        IncludeMasterInList = 208,
        ConfirmationReceiptFingerPrint = 209,
        SendDisplayMessage = 210,
        CleanDisplayMessage = 211,
        ChangeEmployer = 212,
        InquiryEmployer = 213,
        FirstActivation = 214,
        Activation = 215,
        InquiryRandomNumber = 216,
        InquirySerialNumberOfREPAndMemory = 217,
        SendMACAddress = 218,
        FirmwareTransmissionStart = 220,
        SendFirmwareBlock = 221,
        FirmwareTransmissionEnd = 222,
        /// <summary>
        /// Finished is 112 although it is listed among the 2xx codes, so its place in the list says
        /// nothing about its value.
        /// </summary>
        Finished = 112,
        SendSerialNumber = 219,
        //PrintPoint V2.0
        InquiryImmediateStatus = 129,
        InquiryEmployeeList = 130,
        ConfirmationReceiptEmployeeList = 131,

        REPPlacesInMaintenance = 223,
        CleanEssentialVariables = 234,
        RebuildEmployeesTable = 235,
        HardwareTestCollection = 80,
        /// <summary>
        /// GetMAC has the same value, 217, as InquirySerialNumberOfREPAndMemory. C# allows this,
        /// but the two names are then one value: converting 217 to a name yields only one of them,
        /// and a switch cannot list both as separate cases.
        /// </summary>
        GetMAC = 217,
        CleanEmployeesList = 232,
        ExchangeSealREP = 236,
        ActivateBootLoader = 96,
        InquiryEvent = 237,
        ConfirmEvent = 238,
        InquiryMRPEventLog = 239,
        HandlesCostCenter = 241,
        CleanCostCenterList = 242,
        ProgramListCapability = 243,
        InquiryRandomNumberForUpdateListCapability = 244,
        SendUpdateListCapability = 245,
        ClearCredentialsListOfSpecifcEmployee = 231,
        InquiryCredentialsList = 228,
        ConfirmationReceiptCredentialsList = 229,
        ReplaceMRP = 246,

        IncludeHolidaysList = 64,
        InsertOrDeletePermission = 65,
        InsertOrDeleteTimePointCV9814Employees = 66,
        InquiryTimePointCV9814EventRecords = 67,
        ConfirmationReceiptTimePointCV9814EventRecords = 68,
        CleansPermissionList = 69,

        UpdateAESParameters = 247,

        UpdateCommunicationUser = 248,

        HandlesFaceTemplate = 177,
        InquiryFace = 186,
        FaceResponse = 178,
        ExcludeFaceList = 187,

        StatusResponse = 32,
        FingerPrintResponse = 42,
        GenericFingerPrintResponse = 53,
        EndFingerPrints = 45,
        MRPRegistersResponse = 43,
        EndMRPRegisters = 44,
        /// <summary>
        /// EndFingerPrintRegisters repeats the value 45 of EndFingerPrints, so, as with 217 above,
        /// either name stands for the other and a switch can hold only one of them.
        /// </summary>
        EndFingerPrintRegisters = 45,
        InquiryEmployerResponse = 46,
        InquiryRandomNumberResponse = 47,
        InquirySerialNumberOfREPAndMemoryResponse = 48,

        //PrintPoint V2.0
        InquiryImediateStatusResponse = 33,
        SendEmployeeRecords = 49,
        EndEmployeeRecords = 50,
        GetMACResponse = 16,
        SendCredentialsRecord = 51,
        EndCredentialsRecord = 52,

        /// <summary>
        /// The CV9814 event responses take 81 and 82, right after HardwareTestCollection at 80, and
        /// pair by name with the requests at 67 and 68.
        /// </summary>
        TimePointCV9814InquiryEventRecordsResponse = 81,
        TimePointCV9814EventRecordsEnd = 82,

        SendClientConnectionConfiguration = 249,

        InquiryClientConnectionConfiguration = 250,
        ClientConnectionConfigurationResponse = 56,

        InquirySystemEventRecords = 227,
        SystemEventRecordsResponse = 54,
        EndSystemEventRecordsResponse = 55,
        ConfirmationReceiptSystemEventRecordsResponse = 233,

        InquiryNewClientConnectionConfiguration = 251,
        NewClientConnectionConfigurationResponse = 57,
        /// <summary>
        /// At 252 this is the highest code in the type, which leaves only 253 to 255 for new codes
        /// that must still fit in a byte.
        /// </summary>
        InquiryRandomNumberV2 = 252
    }

    /// <summary>
    /// Error codes sit in separate numeric bands: 1 to 24 for the first group, then 1700 to 1746,
    /// 1600 to 1616, 1630 to 1645 and 1800 to 1811 for the PPIII groups, plus one value far outside
    /// them. Value 4 has no member, so casting 4 to this type gives a value whose ToString is just
    /// "4".
    /// </summary>
    public enum InvalidMessageType
    {
        #region PP III
        UnknownFunction = 1,
        InvalidData = 2,
        OutOfMemory = 3,
        CardWithMoreDigitsThanProgrammed = 5,
        FailureBiometricModule = 6,
        InvalidFingerprint = 7,
        DuplicateFingerprint = 8,
        FieldNotInformed = 9,
        InvalidProtocol = 10,
        EquipmentWasNotActivated = 11,
        EquipmentAlreadyActivated = 12,
        FunctionNotPermitted = 13,
        EquipmentWithoutEmployer = 14,
        EquipmentNotViolated = 15,
        InvalidPassword = 16,
        CapacityExceededOfBiometricModule = 17,
        BiometricModuleReturnedError = 18,
        MRPReturnedError = 19,
        WithoutDataToBeTransmitted = 20,
        ProcessingCleaningFingerprints = 21,
        ProcessingCleaningCredentials = 22,
        WaitingDateAndTime = 23,
        ListSizeUninitialized = 24,
        #endregion

        //PPIII
        ////REP
        PPIII_UnknownFunction = 1700,
        PPIII_InvalidData = 1701,
        PPIII_OutOfMemory = 1702,
        PPIII_REPBusy = 1703,
        PPIII_CardWithManyDigits = 1704,
        PPIII_ErrorAllocatingMemory = 1705,
        PPIII_InvalidBiometric = 1706,
        PPIII_BiometricsDuplicated = 1707,
        PPIII_FieldNotAvaiable = 1708,
        PPIII_InvalidProtocol = 1709,
        PPIII_EquipmentWithoutActivation = 1710,
        PPIII_EquipmentAlreadyActivated = 1711,
        PPIII_FunctionNotPermitted = 1712,
        PPIII_EquipmentWithoutEmployer = 1713,
        PPIII_EquipmentNotViolated = 1714,
        PPIII_InvalidPassword = 1715,
        PPIII_FullBiometricModule = 1716,
        PPIII_BiometricModuleError = 1717,
        PPIII_MRPError = 1718,
        PPIII_WithoutData = 1719,
        PPIII_BiometricCleaningProcessRunning = 1720,
        PPIII_CredentialsCleaningProcessRunning = 1721,
        PPIII_SDCardError = 1722,
        PPIII_WaitingDateTimeChange = 1723,
        PPIII_SerialNumberNotInitialized = 1724,
        PPIII_MRPExchanged = 1725,
        PPIII_RandomNumberNotReceived = 1726,
        PPIII_ErrorReadingSerialNumber = 1727,
        PPIII_ViolatedCabinet = 1728,
        PPIII_AESKeyFailed = 1729,
        PPIII_LoginNotAutorized = 1730,
        PPIII_SaveLoginFailed = 1731,
        PPIII_NoneUserLogged = 1732,
        PPIII_InvalidEquipamentModel = 1733,
        PPIII_AESInvalidPassword = 1734,
        PPIII_180DegreesBiometricRecognitionNotPermitted = 1735,
        PPIII_PisNotRegistered = 1736,
        PPIII_InvalidEventSequencialNumber = 1737,
        PPIII_SensorCaseUninitialized = 1738,
        PPIII_ClientConnectionActive = 1739,
        PPIII_FirmwareDownload_InvalidBinaryKey = 1740,
        PPIII_FirmwareDownload_ChecksumErrorBinaryHeader = 1741,
        PPIII_FirmwareDownload_ProjectOrBoardNameLimitExceeded = 1742,
        PPIII_FirmwareDownload_InvalidBoardName = 1743,
        PPIII_FirmwareDownload_BinarySizeLimitExceeded = 1744,
        PPIII_FirmwareDownload_ErrorBinarySignature = 1745,
        PPIII_differentAmountOfTemplatesBetweenMemoryEquipmentAndBiometricModule = 1746,
        ////MRP
        PPIII_MRP_WithoutData = 1600,
        PPIII_MRP_Error = 1601,
        PPIII_MRP_SerialNumberNotConfigured = 1602,
        PPIII_MRP_EmployerNotConfigured = 1603,
        PPIII_MRP_SerialNumberAlreadyConfigured = 1604,
        PPIII_MRP_InvalidData = 1605,
        PPIII_MRP_HeaderNotFound = 1606,
        PPIII_MRP_WithoutReg = 1607,
        PPIII_MRP_FullMemory = 1608,
        PPIII_MRP_WriteError = 1609,
        PPIII_MRP_ReadyError = 1610,
        PPIII_MRP_NotFound = 1611,
        PPIII_MRP_InvalidParameter = 1612,
        PPIII_MRP_RTCError = 1613,
        PPIII_MRP_SDCardError = 1614,
        PPIII_MRP_GenericError = 1615,
        PPIII_MRP_InvalidCRCError = 1616,
        ////REP
        PPIII_REP_Initializing = 1630,
        PPIII_REP_WithoutData = 1631,
        PPIII_REP_Error = 1632,
        PPIII_REP_SerialNumberNotConfigured = 1633,
        PPIII_REP_EmployerNotConfigured = 1634,
        PPIII_REP_InvalidData = 1635,
        PPIII_REP_FullMemory = 1636,
        PPIII_REP_ReadyError = 1637,
        PPIII_REP_NotFound = 1638,
        PPIII_REP_WithoutChanges = 1639,
        PPIII_REP_SameEmployer = 1640,
        PPIII_REP_EmployerNotFound = 1641,
        PPIII_REP_CommunicationInStandBy = 1642,
        PPIII_REP_CommunicationError = 1643,
        PPIII_REP_InProcess = 1644,
        PPIII_REP_GenericError = 1645,
        ////SD Card
        PPIII_MicroSd_NotWorking = 1800,
        PPIII_MicroSd_ADDRMemoryInvalid = 1801,
        PPIII_MicroSd_MemoryOverflow = 1802,
        PPIII_MicroSd_ErasePageFailed = 1803,
        PPIII_MicroSd_ReadingFailure = 1804,
        PPIII_MicroSd_WritingFailure = 1805,
        PPIII_MicroSd_ReadingPageFailure = 1806,
        PPIII_MicroSd_ComparisonFailure = 1807,
        PPIII_MicroSd_MovingPageFailure = 1808,
        PPIII_MicroSd_InitializationFailure = 1809,
        PPIII_MicroSd_ReadingConfigurationFailure = 1810,
        PPIII_MicroSd_BadSector = 1811,

        /// <summary>
        /// This value lies far outside every PPIII band, so a check for a range such as 1700 to
        /// 1746 does not include it.
        /// </summary>
        PPIII_CpfNotRegistered = 991736,
    }

    public enum InquiryFingerPrintType
    {
        All = 0,
        OnlyNew = 1,
    }

    /// <summary>
    /// Matches InquiryFingerPrintType value for value, but the two are distinct types, so a value
    /// of one must be cast to pass as the other.
    /// </summary>
    public enum InquiryFaceType
    {
        All = 0,
        OnlyNew = 1,
    }

    public enum InquiryCredentialListSearchType
    {
        AllOrderedByPIS = 1,
        /// <summary>
        /// With no initializer this is 2, one more than AllOrderedByPIS. PisIndicated is then set
        /// to 3 explicitly, giving the sequence 1, 2, 3 without a gap.
        /// </summary>
        AllOrderedByCredential,
        PisIndicated = 3,
    }

    /// <summary>
    /// Members run from 5 down to 2 and then 6, so declaration order does not follow the values. No
    /// member has 0 or 1, so default(EPrintPointMRPRecordType) is 0 and matches no name.
    /// </summary>
    public enum EPrintPointMRPRecordType
    {
        ChangeEmployed = 5,
        SettingRealTimeClock = 4,
        RegistrationMarkingPoint = 3,
        ChangeCompanyIdentification = 2,
        SensitiveEvent = 6
    }

    public enum EmployeerType
    {
        CNPJ = 1,
        /// <summary>
        /// CPF takes 2 by following CNPJ = 1. As with the record types, the default value 0 has no
        /// name here.
        /// </summary>
        CPF,
    }

    public enum EPrintPointPersonalizationType
    {
        NotUse = 0,
        Micropoint,
        Megapoint
    }

    public enum EPrintPointSmartCardUseType
    {
        NotUse = 0,
        ReadID = 1,
        /// <summary>
        /// ReadRegistrationID through ReadRegistrationIDHex take 2 to 5 in declaration order, so
        /// inserting a member among them would renumber every member after it.
        /// </summary>
        ReadRegistrationID,
        SpecialFormat,
        SpecialFormat2,
        ReadRegistrationIDHex
    }

    public enum EPrintPointWiegand37BitsUseType
    {
        NotUse = 0,
        /// <summary>
        /// Implied from NotUse = 0: DefaultH10302 is 1, DefaultH10304 is 2 and Special1 is 3.
        /// </summary>
        DefaultH10302,
        DefaultH10304,
        Special1
    }

    public enum ESystemEventInquiryType
    {
        /// <summary>
        /// Numbered 1 to 4 from New, so 0, the default, is not a member.
        /// </summary>
        New = 1,
        All,
        FromSequencialNumber,
        LastXEvents
    }

    /// <summary>
    /// Declared without an access modifier, so this type is internal to its assembly, unlike the
    /// public types around it. Its ten members run from 1 to 10.
    /// </summary>
    enum ESystemEventRecordType
    {
        Temperature = 1,
        Humidity,
        Voltage,
        PowerSuply,
        Acceleration,
        RTCBatteryUsage,
        RTCBatteryChange,
        Communication,
        BobbinStatus,
        PrinterMiredStatus
    }

    public enum EfingerPrintSensor
    {
        Sagem = 0,
        Suprema = 1,
        Fugitsu = 2,
        Ilock = 3,
        Virdi = 4,
        /// <summary>
        /// Sensor codes run from 0 to 4 and then jump to 20, so any value from 5 to 19 has no
        /// member.
        /// </summary>
        Secukey = 20,
    }

    public enum PrintPointEventType
    {
        ViolationSensorWithLink = 0,
        ViolationSensorWithoutLink = 1,
        LinkConnected = 2,
        LinkDisconnected = 3,
        ViolationSensorWithClockOff = 4,
    }

    /// <summary>
    /// Has the same names and values, 0 to 2, as EPrintPointMainMRPRecordsFilter below, but it is a
    /// separate public type, so values must be cast to move between the two.
    /// </summary>
    public enum RepositioningMRPRecordsPointerType
    {
        Total = 0,
        Date,
        NSR
    }

    /// <summary>
    /// Internal, like ESystemEventRecordType, because it has no access modifier.
    /// </summary>
    enum EPrintPointMainMRPRecordsFilter
    {
        Pointer = 0,
        Date,
        NSR
    }
}

namespace org.pelravio.brividex.watchComm.impl.timepointCV9814
{
    /// <summary>
    /// Lives in its own namespace, which the PrintPoint namespace above imports. Its values are
    /// explicit and not consecutive, and 16 is listed before 12, so member order says nothing about
    /// the numbers.
    /// </summary>
    public enum TipoPointCV9814EventRecordType
    {
        AccessGranted = 1,
        AccessDeniedByRemovalPeriod = 6,
        AccessDeniedByTimeSlot = 8,
        AccessDeniedByReleaseLista = 16,
        AccessDeniedByPermissionTimeSlot = 12,
        AccessDeniedByWithoutBiometric = 20,
        AccessDeniedByForNotBiometricRecognition = 21,
    }
}

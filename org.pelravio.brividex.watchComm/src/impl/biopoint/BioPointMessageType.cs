/*
 * Message type codes for the BioPoint protocol, each value set explicitly and not in numeric
 * order. Several names share one code, so a received code alone cannot tell them apart.
 */
namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    public enum BioPointMessageType
    {
        InquiryStatus = 40,
        StatusResponse = 112,
        Punch = 0,
        /// <summary>
        /// CollectRemoving, MessageReceived, Empty and OK all equal 15, and CollectWithoutRemoving
        /// and Invalid equal 14; a switch cannot list two of them as cases, and ToString on 15 may
        /// print any one of the four names.
        /// </summary>
        CollectRemoving = 15,
        CollectWithoutRemoving = 14,
        MessageReceived = 15,
        Empty = 15,
        SetDateAndDST = 5,
        OK = 15,
        Invalid = 14,
        EnableLogDeniedAccess = 27,
        ProgramLotterySampleRate = 29,
        ProgramTriggerType = 7,
        ProgramBiometricReaderUse = 60,
        CardEncryption = 44,
        ConfigureCard = 41,
        Activation = 36,
        ConfigureMessage = 32,
        InquiryCardFormat = 42,
        InquiryBioPointFingerPrint = 55,
        BioPointFingerPrintResponseOrIncludeFingerPrint = 56,
        ConfirmationReceiptBioPointFingerPrint = 59,
        ExcludeBioPointFingerPrint = 62,
        ExcludeFingerPrintList = 57,
        Master = 25,
        ClearProgramming = 2,
        Holiday = 4,
        CardList = 170,
        RemoveItemCardList = 1,
        ShiftTable = 8,
        AlarmRings = 9,
        MemoryFormat = 23,
        AlternativeCode = 19,
        RemoveAlternativeCode = 20,
        JourneyWorking = 33,
        SaveBufferPointer = 12,
        InquiryMemoryFormat = 24,
        MemoryFormatResponse = 113,
        CardFormatResponse = 114,
        ExcludeAllBlockedFingerPrints = 58,


        RestoreCollectBufferPoint = 171,
        GetOldStatus = 31,
        /// <summary>
        /// Shares the value 0 with Punch, which is also the default of an unset field.
        /// </summary>
        OldStatusResponse = 0,
        StartBackupCollect = 21,

        ProgrammPrinterTicket = 43,
        ExportFormat = 26,


        BusyTerminal = 13,


    }
}

/*
 * Message type codes for the MicroPoint protocol; every name also in BioPointMessageType has the
 * same value there, with Received matching MessageReceived, but the biometric messages are absent.
 */
namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    public enum MicroPointMessageType
    {
        InquiryStatus = 40,

        StatusResponse = 112,
        
        Punch = 0,
        
        /// <summary>
        /// CollectRemoving, Empty, Received and OK share 15, and CollectWithoutRemoving and Invalid
        /// share 14, so two of these cannot both be switch cases and looking up a name by value is
        /// ambiguous.
        /// </summary>
        CollectRemoving = 15,
        
        CollectWithoutRemoving = 14,

        Empty = 15,

        Received = 15,
        
        SetDateAndDST = 5,

        OK = 15,

        Invalid = 14,

        EnableLogDeniedAccess = 27,

        ProgramLotterySampleRate = 29,

        ProgramTriggerType = 7,

        ConfigureCard = 41,

        Activation = 36,

        InquiryCardFormat = 42,

        CardFormatResponse = 114,

        ConfigureMessage = 32,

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

        CardEncryption = 44,

        InquiryMemoryFormat = 24,

        MemoryFormatResponse = 113,
        
        SaveBufferPointer = 12,

        RestoreCollectBufferPoint = 171,

        GetOldStatus = 31,

        /// <summary>
        /// Shares the value 0 with Punch.
        /// </summary>
        OldStatusResponse = 0,

        StartBackupCollect = 21,
        
        ProgrammPrinterTicket = 43,

        ExportFormat = 26,

        BusyTerminal = 13,
    }
}

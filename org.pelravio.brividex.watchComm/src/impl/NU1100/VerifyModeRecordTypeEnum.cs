/*
 * Verification mode codes found in records, grouped by range: 1 to 7 are credential combinations;
 * 51 to 53, 101 to 103 and 151 to 153 are input, output and extra variants; 10 to 14 and 20 to 23
 * are access control events.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum VerifyModeRecordTypeEnum
    {      
        FingerPrintBased = 1,
        PasswordBased = 2,
        CardBased = 3,
        FingerPrintAndCard = 4,
        FingerPrintAndPassword = 5,
        CardAndPassword = 6,
        FingerPrintAndCardAndPassword = 7,
        /// <summary>
        /// Each input, output or extra code is a base code plus 50, 100 or 150: OutputCardBased,
        /// 103, is CardBased, 3, plus 100.
        /// </summary>
        InputFingerPrintBased = 51,
        InputPasswordBased = 52,
        InputCardBased = 53,
        OutputFingerPrintBased = 101,
        OutputPasswordBased = 102,
        OutputCardBased = 103,
        ExtraFingerPrintBased = 151,
        ExtraPasswordBased = 152,
        ExtraCardBased = 153,
        AccessControlHandLock = 10,
        AccessControlProgramLock = 11,
        AccessControlProgramOpen = 12,
        AccessControlProgramClose = 13,
        AccessControlAutoRecover = 14,
        AccessControlLockOver = 20,
        AccessControlIlegalOpen = 21,
        AccessControlDuressAlarm = 22,
        AccessControlTamperingDetected = 23,
    };
}

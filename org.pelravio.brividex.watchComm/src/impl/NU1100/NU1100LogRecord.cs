/*
 * Holds one log entry's identifiers and timestamp as plain properties. It also decodes a packed
 * verification integer into three enum fields kept in a RecordVerifyModeData object.
 * SetRecordVerifyModeToInt builds a fresh RecordVerifyModeData on every call, so values from an
 * earlier call never carry over.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [Guid("4447905A-9B2C-45e9-AEAD-034146BCEBD2")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NU1100LogRecord
    {
        public int EnrollNumber { get; set; }
        public int DeviceId { get; set; }
        public int TerminalId { get; set; }
        public DateTime DateTimeRecord { get; set; }
        public RecordVerifyModeData RecordVerifyMode { get; set; }

        /// <summary>
        /// The integer packs three fields: bits 0-7 choose the verify mode, bits 8-15 the
        /// attendance status and bits 16-31 the anti-pass status. Example: 0x00030103 gives low
        /// byte 3 (CardBased), next byte 1 (DutyOff) and upper half 3 (Output). Low-byte and
        /// attendance codes that are not listed leave their field at the enum's default value,
        /// while unknown anti-pass codes map to None.
        /// </summary>
        public void SetRecordVerifyModeToInt(int verifyModeValue)
        {
            RecordVerifyMode = new RecordVerifyModeData();
            // Any exception inside the decoding is caught and ignored, leaving RecordVerifyMode
            // with whatever fields were assigned before it.
            try
            {
                // Codes 1-7 cover fingerprint, password, card and their combinations, and codes
                // 10-23 are access-control events. Codes 51-53, 101-103 and 151-153 repeat the
                // fingerprint, password and card codes 1-3 with offsets of 50, 100 and 150 for the
                // Input, Output and Extra variants.
                switch ((verifyModeValue & 0xff))
                {
                    case 1:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.FingerPrintBased;
                        break;
                    case 2:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.PasswordBased;
                        break;
                    case 3:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.CardBased;
                        break;
                    case 4:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.FingerPrintAndCard;
                        break;
                    case 5:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.FingerPrintAndPassword;
                        break;
                    case 6:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.CardAndPassword;
                        break;
                    case 7:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.FingerPrintAndCardAndPassword;
                        break;
                    case 10:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlHandLock;
                        break;
                    case 11:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlProgramLock;
                        break;
                    case 12:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlProgramOpen;
                        break;
                    case 13:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlProgramClose;
                        break;
                    case 14:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlAutoRecover;
                        break;
                    case 20:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlLockOver;
                        break;
                    case 21:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlIlegalOpen;
                        break;
                    case 22:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlDuressAlarm;
                        break;
                    case 23:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.AccessControlTamperingDetected;
                        break;
                    case 51:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.InputFingerPrintBased;
                        break;
                    case 52:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.InputPasswordBased;
                        break;
                    case 53:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.InputCardBased;
                        break;
                    case 101:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.OutputFingerPrintBased;
                        break;
                    case 102:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.OutputPasswordBased;
                        break;
                    case 103:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.OutputCardBased;
                        break;
                    case 151:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.ExtraFingerPrintBased;
                        break;
                    case 152:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.ExtraPasswordBased;
                        break;
                    case 153:
                        RecordVerifyMode.VerifyModeRecord = VerifyModeRecordTypeEnum.ExtraCardBased;
                        break;
                }
                // Only codes 0-5 are recognised; a second byte of 6 or higher leaves
                // AttendanceStatusRecord at its default.
                switch ((verifyModeValue >> 8) & 0xff)
                {
                    case 0:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.DutyOn;
                        break;
                    case 1:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.DutyOff;
                        break;
                    case 2:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.OverTimeOn;
                        break;
                    case 3:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.OverTimeOff;
                        break;
                    case 4:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.GoInput;
                        break;
                    case 5:
                        RecordVerifyMode.AttendanceStatusRecord = AttendanceStatusRecordTypeEnum.GoOutput;
                        break;
                }
                // The mask keeps exactly 16 bits. A negative input, whose arithmetic shift fills
                // the top with ones, yields 0xffff here and falls to None.
                switch ((verifyModeValue >> 16) & 0xffff)
                {
                    case 1:
                        RecordVerifyMode.AntiPassStatusRecord = AntiPassStatusRecordTypeEnum.Input;
                        break;
                    case 3:
                        RecordVerifyMode.AntiPassStatusRecord = AntiPassStatusRecordTypeEnum.Output;
                        break;
                    default:
                        RecordVerifyMode.AntiPassStatusRecord = AntiPassStatusRecordTypeEnum.None;
                        break;
                }
            }
            catch
            {

            }
        }

    }
    /// <summary>
    /// Plain container for the three decoded parts of a verify value. A new instance's properties
    /// hold each enum's default value until assigned.
    /// </summary>
    [Guid("BA7BB246-2275-4c63-868C-47CB1428FF73")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RecordVerifyModeData
    {
        public VerifyModeRecordTypeEnum VerifyModeRecord { get; set; }
        public AttendanceStatusRecordTypeEnum AttendanceStatusRecord { get; set; }
        public AntiPassStatusRecordTypeEnum AntiPassStatusRecord { get; set; }


    }

    
}

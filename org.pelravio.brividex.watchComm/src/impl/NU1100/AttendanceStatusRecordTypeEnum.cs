/*
 * Attendance status record codes, numbered consecutively from 0 (DutyOn) to 5 (GoOutput).
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum AttendanceStatusRecordTypeEnum
    {
        DutyOn = 0,
        DutyOff = 1,
        OverTimeOn = 2,
        OverTimeOff = 3,
        GoInput = 4,
        GoOutput = 5,
    }
}

/*
 * Structure kinds numbered 1 to 6, covering daylight start and end, three time zone kinds and
 * holidays; no member is zero.
 */
using System;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum LongStructTypeEnum
    {
        DayligthStartTime = 1,
        DayligthEndTime = 2,
        TimeZone = 3,
        VerificationModeTimeZone = 4,
        AttendanceStatusTimeZone = 5,
        Holiday = 6,
    }
}

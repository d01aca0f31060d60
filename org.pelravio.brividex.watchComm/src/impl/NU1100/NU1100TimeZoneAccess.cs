/*
 * COM-visible data holder for one access window: a week number, a day of the week, and start and
 * end times.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [Guid("7C27A4AC-A922-4cdb-93ED-DDEBE910A4E7")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class NU1100TimeZoneAccess
    {
        public Int32 NumberOfWeek { get; set; }
        public DayOfWeektypeEnum DayOfWeek { get; set; }
        public DateTime TimeStart { get; set; }
        public DateTime TimeEnd { get; set; }
    }
}

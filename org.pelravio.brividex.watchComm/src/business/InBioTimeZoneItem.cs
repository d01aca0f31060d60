/*
 * Holds one time-zone slot both as Begin and End times and as Interval, which packs begin HHMM and
 * end HHMM into two 16-bit halves.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("FFB6B565-ACA2-418A-A641-18AA8E3D68B9")]
    public class InBioTimeZoneItem {

        public TZTypeEnum Type { get; set; }
        public TZNumberTypeEnum Number { get; set; }
        public int Interval { get; set; }
        public TimeSpan Begin { get; set; }
        public TimeSpan End { get; set; }
    }
}

/*
 * Holds one NU1100 holiday: a DateTime in DayAndMonth and a HolidayPeriodTypeEnum Period, both
 * plain auto-properties exposed to COM.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.RepC;


namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [Guid("EA289DA0-04A1-4b3c-B1A0-FEAEDB6A7E4D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NU1100Holiday
    {
        public DateTime DayAndMonth
        {
            get;
            set;
        }

        public HolidayPeriodTypeEnum Period
        {
            get;
            set;
        }

    }
}

/*
 * Adds RtcBatteryMinutesUsage, an int, to a system event record; only this assembly can set it.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("09BA3212-E1C3-4c6d-9CCE-5C52CDAFD28A")]
    public class SystemEventRecord_RTCBatteryUsage : SystemEventRecord
    {
        public int RtcBatteryMinutesUsage { get; internal set; }
    }
}

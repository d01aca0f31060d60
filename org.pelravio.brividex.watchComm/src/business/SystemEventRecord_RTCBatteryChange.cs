/*
 * Event record that adds a minute count for RTC battery usage to the inherited sequence number and
 * date time; only code in this assembly can set it.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Summary description for SystemEventRecord_RTCBatteryChange.
    /// </summary>
    [Guid("A8D01B78-0F26-4d7a-98E8-63B4167EBED6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_RTCBatteryChange : SystemEventRecord
    {
        public int RtcBatteryMinutesUsage { get; internal set; }
    }
}

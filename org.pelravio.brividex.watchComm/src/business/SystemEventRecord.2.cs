/*
 * Models device system events as a base record with a sequence number and time, plus two
 * subclasses that add the minutes of RTC battery usage or the connection type. Every setter is
 * internal, so records are built inside this assembly and are read-only to COM clients.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("E774B45D-5C46-4559-88C3-5C650A05AD9C")]
    public class SystemEventRecord
    {
        public int SequencialNumber { get; internal set; }

        public DateTime DateTime { get; internal set; }
    }

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A8D01B78-0F26-4d7a-98E8-63B4167EBED6")]
    public class SystemEventRecord_RTCBatteryChange : SystemEventRecord
    {
        public int RtcBatteryMinutesUsage { get; internal set; }
    }

    [Guid("A9875AEB-EC38-4a51-9338-A2F189102866")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_Connection : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }

}

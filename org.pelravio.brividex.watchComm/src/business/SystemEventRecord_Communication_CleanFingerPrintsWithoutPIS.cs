/*
 * System event record that carries a connection type, which can be set only within this assembly
 * and is exposed to COM through an automatic dual interface.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("E4D2969F-A2F9-4212-8436-ADB48C303E7C")]
    public class SystemEventRecord_Communication_CleanFingerPrintsWithoutPIS : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }
}

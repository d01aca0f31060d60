/*
 * Adds a connection type and a disconnection code to a system event record; both can be set only
 * within this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("9FAC13D2-3159-4f8b-8DC8-DDD5EAB950F3")]
    public class SystemEventRecord_Communication_Disconnection : SystemEventRecord {
        public EConnectionType ConnectionType { get; internal set; }
        public Int32 DisconnectionCode { get; internal set; }
    }
}

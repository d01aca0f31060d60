/*
 * System event record with a connection type, Credential and Pis strings and a validity flag, all
 * assigned only within this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("967D5DBD-CD04-4c46-9005-5CA9A083D014")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_IncludeCredential : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
        public string Credential { get; internal set; }
        public string Pis { get; internal set; }
        public bool IsValid { get; internal set; }

    }
}

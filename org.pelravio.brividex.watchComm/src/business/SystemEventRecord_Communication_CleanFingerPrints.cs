/*
 * Adds the connection type to a system event record, and only code in this assembly can set it.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("BA0BEF67-0B1D-420e-8DB0-4C9F606DB95E")]
    public class SystemEventRecord_Communication_CleanFingerPrints : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }
}

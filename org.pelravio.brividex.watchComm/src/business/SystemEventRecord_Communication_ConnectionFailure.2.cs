/*
 * Adds a connection type to the base system event record; the internal setter leaves it read-only
 * outside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("9CC9868E-52A0-435c-B870-AB19C2A188EB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_ConnectionFailure : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }
}

/*
 * Connection-failure event record that adds only a connection type to the base system event. The
 * value is set inside this assembly and read elsewhere.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("9CC9868E-52A0-435c-B870-AB19C2A188EB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_ConnectionFailure : SystemEventRecord
    {

        public EConnectionType ConnectionType { get; internal set; }

    }
}

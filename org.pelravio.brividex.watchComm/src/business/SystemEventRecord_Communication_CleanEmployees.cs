/*
 * Event record that adds only a connection type to the base system event. Its internal setter
 * means only this assembly can set it.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("5BBA2315-929D-486f-8AA1-AC2B0E478EF5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_CleanEmployees : SystemEventRecord
    {

        public EConnectionType ConnectionType { get; internal set; }

    }
}

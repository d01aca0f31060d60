/*
 * System event record that adds only a connection type, settable within this assembly and
 * read-only elsewhere.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("5BBA2315-929D-486f-8AA1-AC2B0E478EF5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_CleanEmployees : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }
}

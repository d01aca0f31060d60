/*
 * Event record that adds the connection type to the sequence number and date time inherited from
 * SystemEventRecord; only code in this assembly can set it.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Summary description for SystemEventRecord_Communication_Connection.
    /// </summary>
    [Guid("A9875AEB-EC38-4a51-9338-A2F189102866")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_Connection : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }
    }
}

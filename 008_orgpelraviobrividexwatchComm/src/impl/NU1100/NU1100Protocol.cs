using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    /// <summary>
    /// Protocol of the NU1100 device, which is reached through the SBXPC DLL
    /// (NU1100SBXPCDLLImport) rather than through packets.
    /// </summary>
    internal class NU1100Protocol : ConcreteProtocol
    {
        public NU1100Protocol(IComm comm, int address)
        {
            Comm = comm;
            // Marks the shared comm object as driving an NU1100 device, so Open and Close go
            // through the SBXPC DLL.
            Comm.NU1100 = true;

            this.watchAddress = address;
            this.type = WatchProtocolType.NU1100;
        }
    }
}

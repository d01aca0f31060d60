using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    /// <summary>
    /// Calls into the NU1100 device DLL (SBXPC). Only the functions the library calls are declared.
    /// </summary>
    public class NU1100SBXPCDLLImport
    {
        const String Dll = "SBXPC.dll";

        [DllImport(Dll, EntryPoint = "ConnectTcpip")]
        public static extern bool ConnectTcpip(int dwMachineNumber, string lpszIPAddress, int dwPortNumber, int dwPassWord);

        [DllImport(Dll, EntryPoint = "Disconnect")]
        public static extern void Disconnect(int dwMachineNumber);
    }
}

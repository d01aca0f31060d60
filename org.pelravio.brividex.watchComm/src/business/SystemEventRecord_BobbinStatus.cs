/*
 * System event record that adds a bobbin status type, which can be set only within this assembly
 * and is exposed to COM clients.
 */
using System;
namespace org.pelravio.brividex.watchComm.business
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("EEFACD67-05C4-40eb-95E0-C23A8A4BF5C4")]
    public class SystemEventRecord_BobbinStatus : SystemEventRecord
    {
        public EBobbinStatusType BobbinStatusType { get; internal set; }
    }
}

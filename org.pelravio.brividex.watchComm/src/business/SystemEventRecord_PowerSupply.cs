/*
 * Adds the power supply type to a system event record, and its setter is internal to this
 * assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6DF27923-13A5-4dd1-9F30-74941E6ED1E2")]
    public class SystemEventRecord_PowerSupply : SystemEventRecord
    {        
        public ESystemEventPowerSupplyType PowerSupplyType { get; internal set; }
    }
}

/*
 * System event record with a sensor id, an integer relative humidity and a status level, each set
 * only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("BD8BC4B5-26A7-4766-A440-F565262987E0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Humidity : SystemEventRecord
    {
        public ESensorId SensorId { get; internal set; }
        public int RelativeHumidity { get; internal set; }
        public EStatusLevel StatusLevel { get; internal set; }
    }
}

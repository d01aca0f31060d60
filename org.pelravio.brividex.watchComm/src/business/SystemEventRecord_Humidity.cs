/*
 * Humidity event record that adds a sensor id, an integer relative humidity and a status level to
 * the base system event. The values are filled only inside this assembly.
 */
using System;
using System.IO.Ports;
using Riss.Devices;
using org.pelravio.brividex.watchComm.api;
using Inttelix.Device.FaceAccess;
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

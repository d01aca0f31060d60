using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Registro de Eventos Sistema - Temperatura
    /// </summary>
    [Guid("039E12F5-3833-40fa-BA15-288FCD01E69B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Temperature : SystemEventRecord
    {
        /// <summary>
        /// Sensor Id
        /// </summary>
        public ESensorId SensorId
        {
            // The internal setter means values are set only by the parser inside this assembly;
            // COM clients can read them but not change them.
            get;
            internal set;
        }

        /// <summary>
        /// Temperatura
        /// </summary>
        public int Temperature
        {
            get;
            internal set;
        }

        /// <summary>
        /// Nivel do Sensor
        /// </summary>
        public EStatusLevel StatusLevel
        {
            get;
            internal set;
        }       
    }
}

/*
 * Event record adding a read point, an integer voltage reading and a status level to
 * SystemEventRecord; each is publicly readable but settable only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("A0FFAB49-9C02-4e69-A7FC-9938703A5964")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Voltage : SystemEventRecord
    {
        public EVoltageReadPoint VoltageReadPoint 
        {
            get;
            internal set;
        }

        public int Voltage
        {
            get;
            internal set;
        }

        public EStatusLevel StatusLevel
        {
            get;
            internal set;
        }
    }
}

/*
 * Acceleration event record that adds a motion type and an integer acceleration to the base system
 * event. Both setters are internal, so only this assembly fills them.
 */
using System;
using System.IO.Ports;
using Riss.Devices;
using org.pelravio.brividex.watchComm.api;
using Inttelix.Device.FaceAccess;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("50828166-3C87-47f9-8652-B4FDA0F8B677")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Acceleration : SystemEventRecord
    {
        public EMotionType MotionType { get; internal set; }

        public int Acceleration { get; internal set; }
    }
}

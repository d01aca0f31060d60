/*
 * System event record that adds a motion type and an integer acceleration, set only inside this
 * assembly and read-only to outside callers.
 */
using System;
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

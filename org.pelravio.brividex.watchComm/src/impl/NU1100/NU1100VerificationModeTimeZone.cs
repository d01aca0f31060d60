/*
 * Plain data holder that pairs a start and end DateTime with a verification mode. It does no
 * validation, so the end may come before the start.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [GuidAttribute("536B3A19-10F5-4031-AB22-E785027F094C")]
    public class NU1100VerificationModeTimeZone
    {
        public DateTime StartSlot { get; set; }
        public DateTime EndSlot { get; set; }
        public VerificationModeTypeEnum VerificationMode { get; set; }
    }
}

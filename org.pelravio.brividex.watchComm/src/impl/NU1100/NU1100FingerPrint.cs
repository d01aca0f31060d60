/*
 * COM-visible data holder that pairs an employee id and a fingerprint id with the fingerprint data
 * as text and a duress-alarm flag.
 */
using System.Runtime.InteropServices;
using System;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [Guid("7B2F33FF-B60F-42bf-93A5-EDF6104F912C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NU1100FingerPrint
    {
        public int IdEmployee { get; set; }
        public int IdFingerPrint{ get; set; }
        public string FingerPrintData{ get; set; }
        public bool DuressAlarm { get; set; }
    }
}

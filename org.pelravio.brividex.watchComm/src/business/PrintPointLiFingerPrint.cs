/*
 * Holds one fingerprint entry as a COM-visible data object: an employee number, a fingerprint type
 * and the fingerprint itself as a string. Each property reads and writes its private field
 * directly, with no checks.
 */
using System;
using System.IO.Ports;
using Riss.Devices;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("6DDF7E80-D7C4-4B36-8971-B6DAC6C6C507")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointLiFingerPrint
    {

        private int _employeeID;
        public int EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }


        private EFingerPrintType _fingerPrintType;
        public EFingerPrintType FingerPrintType
        {
            get { return _fingerPrintType; }
            set { _fingerPrintType = value; }
        }

        private string _fingerPrint;
        public string FingerPrint
        {
            get { return _fingerPrint; }
            set { _fingerPrint = value; }
        }

        /// <summary>
        /// The public parameterless constructor is what COM activation needs. It leaves the fields
        /// at their defaults (0, the enum's zero value, null), so callers set all three properties
        /// afterward.
        /// </summary>
        public PrintPointLiFingerPrint()
        {
        }

    }

}

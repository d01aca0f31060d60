/*
 * Plain data holder that pairs an employee ID with a fingerprint type and a fingerprint string,
 * exposed to COM under a fixed GUID with an automatically generated dual interface.
 */
using System;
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

        /// <summary>
        /// Stored exactly as given, because the setter does no checking, so null or empty strings
        /// pass through unchanged.
        /// </summary>
        private string _fingerPrint;
        public string FingerPrint 
        {
            get { return _fingerPrint; }
            set { _fingerPrint = value; }
        }
    }


}

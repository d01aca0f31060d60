using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("45AFB8A2-CE08-40FC-9E98-6D98B9AEEEBE")]
    public class FaceFingerPrint
    {
        private long _employeeID;
        private EFingerPrintType _fingerPrintType;
        /// <summary>
        /// Null until assigned; the getter returns whatever string was stored, unchanged.
        /// </summary>
        private string _fingerPrint;

        public EFingerPrintType FingerPrintType
        {
            get
            {
                return _fingerPrintType;
            }
            set
            {
                _fingerPrintType = value;
            }
        }

        public string FingerPrint
        {
            get
            {
                return _fingerPrint;
            }
            set
            {
                _fingerPrint = value;
            }
        }

        public long EmployeeID
        {
            get
            {
                return _employeeID;
            }
            set
            {
                _employeeID = value;
            }
        }
    }
}

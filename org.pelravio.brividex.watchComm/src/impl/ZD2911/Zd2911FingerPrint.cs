/*
 * Holds one employee's fingerprint template as raw bytes, together with its template type, and
 * converts it to and from an uppercase hexadecimal string of two digits per byte; the class is
 * exposed to COM.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C5154903-1DAE-42c0-A9C2-9318F7096D80")]
    public class Zd2911FingerPrint
    {
        private ulong _employeeID;
        public ZD2911FingerPrintType FingerPrintType
        {
            get { return _fingerPrintType; }
            set { _fingerPrintType = value; }
        }

        private ZD2911FingerPrintType _fingerPrintType;
        public byte[] FingerPrint
        {
            get { return _fingerPrint; }
            set { _fingerPrint = value; }
        }

        private byte[] _fingerPrint;


        public ulong EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }


        /// <summary>
        /// Each byte becomes two hex digits, padded so that 0x0A gives 0A, so {0x0A, 0xFF} yields
        /// 0AFF; a null template gives an empty string.
        /// </summary>
        public string GetFingerPrintToHexStr()
        {
            StringBuilder hexStr = new StringBuilder();
            if (_fingerPrint == null)
                return string.Empty;
            for (int suma = 0; suma < _fingerPrint.Length; suma++)
            {
                hexStr.Append(Convert.ToString(_fingerPrint[suma], 16).PadLeft(2, '0'));
            }
            return hexStr.ToString().ToUpper();
        }

        public void SetFingerPrintFromHexStr(string hexStr)
        {
            // The template must be 498 bytes; because of integer division a string of 996 or 997
            // characters passes, and only the first 996 are parsed, pair by pair.
            if ((hexStr.Length / 2) != 498)
                throw new ArgumentException("Invalid argument hexStr.");
            byte[] ba = new byte[498];
            for (int i = 0, j = 0; i < 498; i++, j = j + 2)
            {
                ba[i] = Convert.ToByte(hexStr.Substring(j, 2), 16);
            }
            this.FingerPrint = ba;
        }
    } 
}

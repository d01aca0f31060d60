/*
 * Holds an employee record for a Hanvon face device and converts card numbers between a decimal
 * string and a hex serial string. Both conversions split the hex into two-digit byte pairs and pad
 * the result to eight hex digits. With invert set, they reverse the byte order; otherwise they
 * keep it. Any conversion failure is rethrown as a plain Exception that carries the original
 * message and inner exception, not the original exception type.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;

namespace org.pelravio.brividex.watchComm.business {
    [Guid("49A0CF98-F005-40B8-A810-464B75D2F815")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceHanvonEmployee 
    {

        private int _id;
        private string _name;
        private string _cardNumber;
        private string _face;
        private FaceHanvonEmployeeEnterType _enterType;
        private FaceHanvonEmployeePermissionType _permissionType;

        public int Id {
        get { return _id; }
        set { _id = value; }
        }

        public string Name {
            get { return _name; }
            set { _name = value; }
        }
        public string CardNumber {
            get { return _cardNumber; }
            set { _cardNumber = value; }
        }
        public string Face {
            get { return _face; }
            set { _face = value; }
        }

        public FaceHanvonEmployeeEnterType EnterType {
            get { return _enterType; }
            set { _enterType = value; }
        }

        public FaceHanvonEmployeePermissionType PermissionType {
            get { return _permissionType; }
            set { _permissionType = value; }
        }

        internal string ConvertSerialToDecimal(string hexcard, bool invert)
        {
            try
            {
                // 'FF aa bb cc dd' --> 'ddccbbaa'
                hexcard = (hexcard.Replace("0X", "")).Replace("0x", "");
                string macstr = "";
                // An odd-length string gets a leading zero so every digit falls into a complete
                // pair; without it, the loop below would stop before reading the first digit.
                if (hexcard.Length % 2 != 0)
                    hexcard = "0" + hexcard;
                int i = hexcard.Length - 1;
                // Walks the pairs from the end, so 'AABBCCDD' becomes 'DDCCBBAA'.
                while (i > 0)
                {
                    macstr = macstr + hexcard[i - 1];
                    macstr = macstr + hexcard[i];
                    i -= 2;
                }
                // With invert, '0x0102' yields '0201', which is padded right to '02010000' and
                // gives 33619968. Without invert, the reversed string is discarded, and '0102' is
                // padded left to '00000102', which gives 258.
                if (invert)
                {
                    macstr = macstr.PadRight(8, '0');
                }
                else
                {
                    macstr = hexcard;
                    macstr = macstr.PadLeft(8, '0');
                }
                return long.Parse(macstr, NumberStyles.HexNumber).ToString();
            }
            catch (Exception convertException)
            {
                throw new Exception(convertException.Message, convertException.InnerException);
            }
        }
        internal string ConvertDecimalToSerial(string cardnum, bool invert)
        {
            try
            {
                string int64_str = long.Parse(cardnum).ToString("X");//卡号M1解释为0xDDCCBBAA
                string macstr = "";
                if (int64_str.Length % 2 != 0)
                    int64_str = "0" + int64_str;

                // For '258', the hex is '102', which becomes '0102'. With invert the result is
                // '0X02010000'; without invert it is '0X00000102'.
                if (invert)
                {
                    for (int i = int64_str.Length - 1; i > 0; i -= 2)
                    {
                        macstr = macstr + int64_str[i - 1];
                        macstr = macstr + int64_str[i];
                    }
                    macstr = macstr.PadRight(8, '0');
                }
                else
                {
                    macstr = int64_str;
                    macstr = macstr.PadLeft(8, '0');
                }
                macstr = "0X" + macstr.ToLower();
                return macstr;
            }
            catch (Exception convertException)
            {
                throw new Exception(convertException.Message, convertException.InnerException);
            }
        }

    }
}

/*
 * Serializes a PrintPoint replace-MRP request. GetSize fixes the array length and GetData fills it
 * with the serial number, the password and, optionally, the model text. SerialNumber, Password and
 * RepModel must all be non-null before either method is called. The serial number and password
 * must contain only digits, or Int64.Parse throws.
 */
using System;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointReplaceMRPMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE_OF_FIXED_AREA = 12;

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        private string _repModel;
        public string RepModel
        {
            get { return _repModel; }
            set { _repModel = value; }
        }

        public override byte[] GetData()
        {
            byte[] returnArray = new byte[GetSize()];

            byte[] parcialBCD;
            string identifier = "99";
            int j = 0;
            string torepModelSerialNumber = "";
            string toSerialNumber = "";

            // Serials shorter than 17 digits get leading zeros; longer ones are not cut, and only
            // their first 17 characters are used below.
            string completeSerialNumber = _serialNumber.PadLeft(17, char.Parse("0"));

            // Prefixing "99" gives the number a fixed digit count, so leading zeros of the serial
            // survive Int64.Parse. Example: serial "12345" becomes "00000000000012345", this line
            // gives "990000000000", and the second part gives "99000012345".
            torepModelSerialNumber = identifier + "0" + completeSerialNumber.Substring(0, 9).PadLeft(9, char.Parse("0"));

            parcialBCD = Util.Int64ToBCD(Int64.Parse(torepModelSerialNumber));

            // The array takes five BCD bytes from the first half, four from the second half and
            // three from the password, each written from the highest index down. Together they
            // fill the 12 bytes of MESSAGE_SIZE_OF_FIXED_AREA.
            returnArray[j++] = parcialBCD[4];
            returnArray[j++] = parcialBCD[3];
            returnArray[j++] = parcialBCD[2];
            returnArray[j++] = parcialBCD[1];
            returnArray[j++] = parcialBCD[0];


            toSerialNumber = identifier + completeSerialNumber.Substring(9, 8).PadLeft(9, char.Parse("0"));

            parcialBCD = Util.Int64ToBCD(Int64.Parse(toSerialNumber));

            returnArray[j++] = parcialBCD[3];
            returnArray[j++] = parcialBCD[2];
            returnArray[j++] = parcialBCD[1];
            returnArray[j++] = parcialBCD[0];


            // Passwords longer than six characters are cut to their first six.
            parcialBCD = Util.Int64ToBCD(Int64.Parse(identifier + _password.PadLeft(6, char.Parse("0")).Substring(0, 6)));

            returnArray[j++] = parcialBCD[2];
            returnArray[j++] = parcialBCD[1];
            returnArray[j++] = parcialBCD[0];

            if (!_repModel.Equals(""))
            {
                // One length byte precedes the model text; it is only written when the model is
                // non-empty, matching GetSize.
                returnArray[j++] = Util.Int64ToBCD(GetREPModelSize())[0];
                for (int i = 0; i < _repModel.Length; i++)
                {
                    // Only the first UTF-16 byte of each character is kept, so characters above
                    // U+00FF lose their high byte.
                    returnArray[j++] = System.Text.Encoding.Unicode.GetBytes(_repModel.Substring(i, 1))[0];
                }
            }
            return returnArray;
        }

        public override int GetSize()
        {
            if (_repModel.Equals(""))
            {
                return PrintPointReplaceMRPMessage.MESSAGE_SIZE_OF_FIXED_AREA;
            }
            else
            {
                // Fixed area plus one length byte plus one byte per model character; for example,
                // a 4-character model gives 17.
                return PrintPointReplaceMRPMessage.MESSAGE_SIZE_OF_FIXED_AREA + GetREPModelSize() + 1;
            }
        }

        public int GetREPModelSize()
        {
            return _repModel.Length;
        }
    }
}

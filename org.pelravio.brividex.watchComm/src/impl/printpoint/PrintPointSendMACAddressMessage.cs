/*
 * Builds the 6-byte SendMACAddress message from six hex strings, one per MAC octet. GetData
 * normalizes each part to two characters and parses it as hexadecimal into one byte, in part
 * order.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointSendMACAddressMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 6;

        /// <summary>
        /// Each part is null until set, and GetData calls PadLeft on it, so all six must be
        /// assigned first.
        /// </summary>
        String _macAddressPart1;
        String _macAddressPart2;
        String _macAddressPart3;
        String _macAddressPart4;
        String _macAddressPart5;
        String _macAddressPart6;

        public string MacAddressPart1
        {
            get { return _macAddressPart1; }
            set { _macAddressPart1 = value; }
        }

        public string MacAddressPart2
        {
            get { return _macAddressPart2; }
            set { _macAddressPart2 = value; }
        }

        public string MacAddressPart3
        {
            get { return _macAddressPart3; }
            set { _macAddressPart3 = value; }
        }

        public string MacAddressPart4
        {
            get { return _macAddressPart4; }
            set { _macAddressPart4 = value; }
        }

        public string MacAddressPart5
        {
            get { return _macAddressPart5; }
            set { _macAddressPart5 = value; }
        }

        public string MacAddressPart6
        {
            get { return _macAddressPart6; }
            set { _macAddressPart6 = value; }
        }

        /// <summary>
        /// Passes MessageType.SendMACAddress to the base class, tagging the message kind.
        /// </summary>
        public PrintPointSendMACAddressMessage()
            : base(MessageType.SendMACAddress)
        {
        }

        public override byte[] GetData()
        {
            byte[] messageData = new byte[GetSize()];

            // The normalization is stored back into the fields: "A" becomes "0A", and "1AB" keeps
            // only its first two characters, "1A".
            _macAddressPart1 = _macAddressPart1.PadLeft(2, char.Parse("0")).Substring(0, 2);
            _macAddressPart2 = _macAddressPart2.PadLeft(2, char.Parse("0")).Substring(0, 2);
            _macAddressPart3 = _macAddressPart3.PadLeft(2, char.Parse("0")).Substring(0, 2);
            _macAddressPart4 = _macAddressPart4.PadLeft(2, char.Parse("0")).Substring(0, 2);
            _macAddressPart5 = _macAddressPart5.PadLeft(2, char.Parse("0")).Substring(0, 2);
            _macAddressPart6 = _macAddressPart6.PadLeft(2, char.Parse("0")).Substring(0, 2);

            // Hex parsing accepts upper or lower case, so "0a" and "0A" both give 10, while a
            // non-hex part such as "G1" throws FormatException.
            messageData[0] = byte.Parse(_macAddressPart1, System.Globalization.NumberStyles.HexNumber);
            messageData[1] = byte.Parse(_macAddressPart2, System.Globalization.NumberStyles.HexNumber);
            messageData[2] = byte.Parse(_macAddressPart3, System.Globalization.NumberStyles.HexNumber);
            messageData[3] = byte.Parse(_macAddressPart4, System.Globalization.NumberStyles.HexNumber);
            messageData[4] = byte.Parse(_macAddressPart5, System.Globalization.NumberStyles.HexNumber);
            messageData[5] = byte.Parse(_macAddressPart6, System.Globalization.NumberStyles.HexNumber);

            return messageData;
        }

        /// <summary>
        /// Size is fixed at 6, one byte per octet written by GetData.
        /// </summary>
        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

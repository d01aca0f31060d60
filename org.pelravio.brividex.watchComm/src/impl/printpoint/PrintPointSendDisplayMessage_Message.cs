/*
 * Builds a 21-byte display message: one BCD byte for the code, then the text padded with spaces to
 * 20 characters, one byte per character in the system default encoding.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointSendDisplayMessage_Message : AbstractMessage
    {
        public const int MESSAGE_SIZE = 21;

        private short _code;
        private String _message;

        public short Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public PrintPointSendDisplayMessage_Message() : base(MessageType.SendDisplayMessage)
        {
        }

        public override byte[] GetData()
        {
            byte[] messageData = new byte[GetSize()];
            // Code is cast to byte before encoding, so values above 255 wrap around.
            messageData[0] = Util.Int64ToBCD((byte)_code)[0];

            // The padding is written back to the Message property, which keeps its trailing spaces
            // after GetData.
            _message = _message.PadRight(20, char.Parse(" "));

            for (int i = 0; i < _message.Length; i++)
            {
                messageData[i + 1] = System.Text.Encoding.Default.GetBytes(_message.Substring(i, 1))[0];
            }
            
            return messageData;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

/*
 * Builds a fixed two-byte inquiry message with no parameters. Both bytes are the first byte of the
 * BCD encoding of 2, and GetSize reports the same constant that sizes the buffer.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    class BioPointInquiryFingerPrintMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 0x02; 

        public BioPointInquiryFingerPrintMessage()
            : base()
        {
        }

        public override Byte[] GetData()
        {
            Byte[] buffer = new Byte[this.GetSize()];
            int position = 0;

            buffer[position++] = Util.Int64ToBCD(Int64.Parse("02"))[0];
            buffer[position++] = Util.Int64ToBCD(Int64.Parse("02"))[0];

            return buffer;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

/*
 * Builds a system-event inquiry whose first byte is the inquiry type. For FromSequencialNumber and
 * LastXEvents, four bytes from Util.Int32ToByteArray(Data) follow, giving five bytes in all. Other
 * types send the type byte alone and ignore Data.
 */
using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointInquirySystemEventRecordsMessage : AbstractMessage
    {

        public const int PARTIAL_MESSAGE_SIZE = 0x01;
        private const int MESSAGE_SIZE = 0x05;

        public ESystemEventInquiryType SystemEventInquiryType { get; set; }

        public int Data { get; set; }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];

            data[0] = (byte)this.SystemEventInquiryType;
            if (this.SystemEventInquiryType == ESystemEventInquiryType.FromSequencialNumber ||
                this.SystemEventInquiryType == ESystemEventInquiryType.LastXEvents)
            {
                Array.Copy(Util.Int32ToByteArray(this.Data), 0, data, 0x01, 0x04);
            }
            return data;
        }

        public override int GetSize()
        {
            // Must list the same types as GetData, because GetData sizes its buffer from this and
            // copies four bytes at offset 1.
            if (this.SystemEventInquiryType == ESystemEventInquiryType.FromSequencialNumber ||
                this.SystemEventInquiryType == ESystemEventInquiryType.LastXEvents)
            {
                return MESSAGE_SIZE;
            }
            return PARTIAL_MESSAGE_SIZE;
        }
    }
}

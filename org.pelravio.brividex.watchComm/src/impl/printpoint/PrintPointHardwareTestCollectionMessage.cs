/*
 * Message body of one fixed byte: GetData sends only the first byte of Util.Int64ToBCD's result
 * for SequenceNumber, and GetSize always reports one.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointHardwareTestCollectionMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 1;

        short _sequenceNumber;

        public short SequenceNumber
        {
            get { return _sequenceNumber; }
            set { _sequenceNumber = value; }
        }

        public PrintPointHardwareTestCollectionMessage()
        { }

        public override byte[] GetData()
        {
            return new byte[] { Util.Int64ToBCD(_sequenceNumber)[0] };
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

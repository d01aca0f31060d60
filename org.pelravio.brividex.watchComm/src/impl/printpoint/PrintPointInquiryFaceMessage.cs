/*
 * Builds the one-byte inquiry-face request. The chosen inquiry type is written as the message's
 * only byte.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public class PrintPointInquiryFaceMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 1;

        private InquiryFaceType _inquiryFaceType;
        public InquiryFaceType InquiryFaceType
        {
            get { return _inquiryFaceType; }
            set { _inquiryFaceType = value; }
        }

        public PrintPointInquiryFaceMessage()
            : base(MessageType.InquiryFace)
        {

        }

        #region CreateMessage

        public override byte[] GetData()
        {
            var data = new byte[GetSize()];
            // Only element 0 of the converted array is written. The buffer length comes from
            // GetSize, so MESSAGE_SIZE and this indexing must stay in step.
            data[0] = Util.Int64ToBCD((int)_inquiryFaceType)[0];

            return data;
        }

        #endregion

        #region GetSize

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}

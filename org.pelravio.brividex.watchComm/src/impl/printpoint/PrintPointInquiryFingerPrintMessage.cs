/*
 * Builds a one-byte inquiry whose only byte is the first byte of Util.Int64ToBCD applied to the
 * numeric value of InquiryFingerPrintType, with MessageType.InquiryFingerPrint passed to the base.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Net.Sockets;



namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointInquiryFingerPrintMessage : AbstractMessage
	{
		public const int MESSAGE_SIZE = 0x01;

		private InquiryFingerPrintType _inquiryFingerPrintType;
		public InquiryFingerPrintType InquiryFingerPrintType
		{
			get { return _inquiryFingerPrintType; }
			set { _inquiryFingerPrintType = value; }
		}

		public PrintPointInquiryFingerPrintMessage()
		: base(MessageType.InquiryFingerPrint)
		{
		}

		public override byte[] GetData()
		{
			byte[] Data = new byte[this.GetSize()];
			// GetSize sizes the buffer, so changing MESSAGE_SIZE also changes the array length.
			Data[0] = Util.Int64ToBCD((int)_inquiryFingerPrintType)[0];
			return Data;
		}

		public override int GetSize()
		{
			return MESSAGE_SIZE;
		}
	}
}

/*
 * Requests a random number for the update-list capability and carries no payload, so GetData
 * returns null and GetSize returns zero.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
  class PrintPointInquiryRandomNumberForUpdateListCapabilityMessage : AbstractMessage
  {
    public const int MESSAGE_SIZE = 0;


    public PrintPointInquiryRandomNumberForUpdateListCapabilityMessage()
      : base(MessageType.InquiryRandomNumberForUpdateListCapability)
    {
    }


    public override byte[] GetData()
    {
      return null;
    }

    public override int GetSize()
    {
      return PrintPointInquiryRandomNumberForUpdateListCapabilityMessage.MESSAGE_SIZE;
    }
  }
}

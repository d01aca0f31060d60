/*
 * Implements the RepC watch protocol on top of the shared concrete protocol, bound to one
 * communication channel, watch address and protocol type. SetDateTime builds a factory packet,
 * fills its date message, sends it and accepts only an OK reply.
 */
using System;
using System.Collections;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    class RepCProtocol : ConcreteProtocol 
    {
        public RepCProtocol(IComm comm, Int32 address, WatchProtocolType protocolType)
            : base()
        {
			TimeStampStart = 0;
            this.Comm = comm;
            this.watchAddress = address;
            this.type = protocolType;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            // Converts the generic message type to its RepC byte code before searching the
            // received list.
            return Util.FindByteIntoList(list, (byte)RepCPacket.GenericToSpecificMessageType(type), 2);
        }

        public override void SetDateTime(DateTime date, int gmt, string responsibleCPF)
        {
            // Both OK and Invalid are accepted so that SendReceiveData returns either reply. The
            // check after the send then turns Invalid into an exception.
            ArrayList acceptMessages = new ArrayList(2);
            acceptMessages.Add(MessageType.OK);
            acceptMessages.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type,
                                                                  MessageType.SetDateTime, this.watchAddress);
            // The cast assumes the factory returns a RepCDateTimeMessage as the data for
            // SetDateTime with this protocol type. Any other message type throws
            // InvalidCastException.
            RepCDateTimeMessage msg = (RepCDateTimeMessage)packet.Data;
            msg.Date = date;
            msg.Gmt = gmt;
            msg.ResponsibleCPF = responsibleCPF;

            AbstractPacket resp = SendReceiveData(packet, acceptMessages, false, 8192, packet.TimeStamp);

            if (resp.Function != MessageType.OK)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }


    }
}

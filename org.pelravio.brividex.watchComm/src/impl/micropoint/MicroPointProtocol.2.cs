/*
 * Protocol for MicroPoint devices: the constructor sets the comm link, the device address, the
 * protocol type and the timestamp range 128 to 255. FindSpecificMessage maps a generic message
 * type to its MicroPoint code and looks that byte up in a list of received packets.
 */
using System.Collections;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    internal class MicroPointProtocol : ConcreteProtocol
    {
        public MicroPointProtocol(IComm comm, int address)
        {
            TimeStampStart = 128;
            TimeStampStop  = 255;

            this.comm      = comm;
            watchAddress   = address;
            type           = WatchProtocolType.MicroPoint;
        } 

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)MicroPointPacket.GenericToSpecificMessageType(type),2);
        }
    }
}

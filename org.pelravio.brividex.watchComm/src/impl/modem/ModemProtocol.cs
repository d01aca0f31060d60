/*
 * Protocol variant for the modem link: the constructor sets TimeStampStart, TimeStampStop, the
 * IComm, the clock address and the protocol type. Replies are found by comparing byte 2 of each
 * buffered packet with the modem code for the wanted message type.
 */
using System.Net.Sockets;
using org.pelravio.brividex.watchComm.api;
using System.Collections;

namespace org.pelravio.brividex.watchComm.impl.modem
{
    class ModemProtocol : ConcreteProtocol
    {
        public ModemProtocol(IComm comm, int address)
            : base()
        {
            TimeStampStart = 0x20;
            TimeStampStop = 0X7F;
            this.Comm = comm;
            this.watchAddress = address;
            this.type = WatchProtocolType.Modem;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)ModemPacket.GenericToSpecificMessageType(type), 2);
        }
    }
}

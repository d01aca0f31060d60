/*
 * Represents a message with no payload: GetData returns null, so AbstractPacket.isPacketValid
 * reports false for a packet carrying it.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
    [Guid("64577AD7-656C-40ad-9302-215D5003DDD1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NoDataMessage : AbstractMessage
    {
        public NoDataMessage()
        {
        }

        public override string ToString()
        {
            return "No Data Message";
        }

        public override byte[] GetData()
        {
            return null;
        }
    }
}

/*
 * Declares a COM-visible abstract factory whose subclasses create protocol objects bound to an
 * IComm link and watch address, and packets built from a protocol type plus message details, raw
 * bytes, or nothing else.
 */
using System;

using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("3DF9195D-631B-4221-914E-F9649C8FF556")]
	abstract public class AbstractFactory
	{
        public abstract AbstractProtocol CreateProtocol(WatchProtocolType type, IComm comm, int watchAddress);
        public abstract AbstractPacket CreatePacket(WatchProtocolType protocolType, MessageType messageType, int watchAddress, byte lastTimeStampSent);
        public abstract AbstractPacket CreatePacket(WatchProtocolType protocolType, MessageType messageType, int watchAddress);
        public abstract AbstractPacket CreatePacket(WatchProtocolType protocolType, Byte[] data);
        public abstract AbstractPacket CreatePacket(WatchProtocolType protocolType);
	}
}

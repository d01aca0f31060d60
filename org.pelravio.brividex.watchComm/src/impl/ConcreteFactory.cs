using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{

    /// <summary>
    /// Abstract factory to create protocol instances in Watch Protocol Communication.
    /// </summary>
    class ConcreteFactory : AbstractFactory
    {

        #region Attributes

        /// <summary>
        /// Single shared instance created lazily by GetInstance; there is no locking, so two
        /// threads calling it at once for the first time may each build their own instance.
        /// </summary>
        private static ConcreteFactory factory;

        #endregion

        #region Methods

        /// <summary>
        /// Private constructor
        /// </summary>
        private ConcreteFactory()
        {
        }

        /// <summary>
        /// Returns the one factory instance, creating it on first call.
        /// </summary>
        public static ConcreteFactory GetInstance()
        {
            if (factory == null)
            {
                factory = new ConcreteFactory();
            }
            return factory;
        }

        /// <summary>
        /// Creates a protocol instance able to process packets and communicate requests.
        /// </summary>
        /// <param name="type">Protocol type.</param>
        /// <param name="comm">IComm instance used to read/write data.</param>
        /// <param name="watchAddress">Address of target watch.</param>
        /// <returns>A protocol instance able to process packets and communicate requests.</returns>
        public override AbstractProtocol CreateProtocol(WatchProtocolType type, IComm comm, int watchAddress)
        {
            // Each watch model maps to exactly one protocol class; models that share a wire format
            // share a class and receive the type so it can tell them apart. Any type not listed
            // throws InvalidOperationException.
            switch (type)
            {
                case WatchProtocolType.MiniPoint:
                    return new impl.minipoint.MiniPointProtocol(comm, watchAddress);
                case WatchProtocolType.BioPoint:
                    return new impl.biopoint.BioPointProtocol(comm, watchAddress);
                case WatchProtocolType.MicroPoint:
                    return new impl.micropoint.MicroPointProtocol(comm, watchAddress);
                case WatchProtocolType.BioLite:
                    return new impl.biopoint.BioLiteProtocol(comm, watchAddress);
                // These four models all use the PrintPoint protocol, which is handed the exact
                // type.
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    return new impl.printpoint.PrintPointProtocol(comm, watchAddress, type);
                case WatchProtocolType.REPC:
                    return new impl.RepC.RepCProtocol(comm, watchAddress, type);
                case WatchProtocolType.PrintPointLi:
                case WatchProtocolType.PrintPointLiINMETRO:
                    return new impl.printpointli.PrintPointLiProtocol(comm, watchAddress, type);
                case WatchProtocolType.Face:
                    return new impl.face.FaceProtocol(comm, watchAddress);
                case WatchProtocolType.FaceHanvonF810:
                    return new impl.faceHanvon.FaceHanvonProtocol(comm, watchAddress);
                case WatchProtocolType.Modem:
                    return new impl.modem.ModemProtocol(comm, watchAddress);
                case WatchProtocolType.FaceAccess:
                    return new impl.FaceF300AC.FaceF300ACProtocol(comm, watchAddress);
                case WatchProtocolType.MicroPointIp:
                    return new impl.micropointip.MicroPointIpProtocol(comm, watchAddress);
                case WatchProtocolType.Zd2911:
                    return new impl.ZD2911.Zd2911Protocol(comm, watchAddress);
                case WatchProtocolType.NU1100:
                    return new impl.NU1100.NU1100Protocol(comm, watchAddress);
                // Both Henry models share one handler and receive the type to tell them apart.
                case WatchProtocolType.HenryPrisma:
                case WatchProtocolType.HenryHexa:
                    return new impl.Henry.HenryProtocol(comm, watchAddress, type);
                case WatchProtocolType.InBio:
                    return new impl.InBio.InBioProtocol(comm, watchAddress);
                default:
                    throw (new InvalidOperationException("ProtocolType passed as parameter is not supported."));
            }
        }

        /// <summary>
        /// Creates an empty packet instance. 
        /// </summary>
        /// <param name="protocolType">Protocol type.</param>
        /// <returns>Packet instance of specific protocol type.</returns>
        public override AbstractPacket CreatePacket(WatchProtocolType protocolType)
        {
            // Only models with a packet class are listed here; BioLite, PrintPointLi, Face, Henry,
            // InBio and others throw InvalidOperationException even though CreateProtocol supports
            // them.
            switch (protocolType)
            {
                case WatchProtocolType.MicroPoint:
                    return new impl.micropoint.MicroPointPacket();
                case WatchProtocolType.MiniPoint:
                    return new impl.minipoint.MiniPointPacket();
                case WatchProtocolType.BioPoint:
                    return new impl.biopoint.BioPointPacket();
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    return new impl.printpoint.PrintPointPacket();
                case WatchProtocolType.REPC:
                    return new impl.RepC.RepCPacket();
                case WatchProtocolType.Modem:
                    return new impl.modem.ModemPacket();
                case WatchProtocolType.MicroPointIp:
                    return new impl.micropointip.MicroPointIpPacket();
                default:
                    throw (new InvalidOperationException("ProtocolType passed as parameter is not supported."));
            }
        }

        /// <summary>
        /// Creates a request packet, filled with requested data.
        /// </summary>
        /// <param name="protocolType">Protocol type.</param>
        /// <param name="messageType">Message type.</param>
        /// <param name="watchAddress">Target watch address.</param>
        /// <returns>A request packet, filled with requested data to be delivered to a watch</returns>
        public override AbstractPacket CreatePacket(WatchProtocolType protocolType, MessageType messageType, int watchAddress)
        {
            // The address is cast to byte for every listed model except BioPoint, so addresses
            // above 255 wrap for them (256 becomes 0). MicroPointIp is absent here and throws; it
            // needs the overload that takes a time stamp.
            switch (protocolType)
            {
                case WatchProtocolType.MicroPoint:
                    return impl.micropoint.MicroPointPacket.PacketFactory(messageType, (byte)watchAddress);
                case WatchProtocolType.MiniPoint:
                    return impl.minipoint.MiniPointPacket.PacketFactory(messageType, (byte)watchAddress);
                case WatchProtocolType.BioPoint:
                    return impl.biopoint.BioPointPacket.PacketFactory(messageType, watchAddress);
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    return impl.printpoint.PrintPointPacket.PacketFactory(messageType, (byte)watchAddress, protocolType);
                case WatchProtocolType.REPC:
                    return impl.RepC.RepCPacket.PacketFactory(messageType, (byte)watchAddress, protocolType);
                case WatchProtocolType.Modem:
                    return impl.modem.ModemPacket.PacketFactory(messageType, (byte)watchAddress);
                default:
                    throw (new InvalidOperationException("This protocol type does not support this function."));
            }
        }

        /// <summary>
        /// Creates a request packet, filled with last time stamp sent and requested data.
        /// </summary>
        /// <param name="protocolType">Protocol type.</param>
        /// <param name="messageType">Message Type.</param>
        /// <param name="watchAddress">Target watch address.</param>
        /// <param name="lastTimeStampSent">Previous time stamp value.</param>
        /// <returns>A request packet, filled with previous time stamp value and requested data to be delivered to a watch.</returns>
        public override AbstractPacket CreatePacket(WatchProtocolType protocolType, MessageType messageType, int watchAddress, byte lastTimeStampSent)
        {
            // lastTimeStampSent is passed on only for MicroPointIp; every other model ignores it
            // and builds the same packet as the overload without it.
            switch (protocolType)
            {
                case WatchProtocolType.MicroPoint:
                    return impl.micropoint.MicroPointPacket.PacketFactory(messageType, (byte)watchAddress);
                case WatchProtocolType.MiniPoint:
                    return impl.minipoint.MiniPointPacket.PacketFactory(messageType, (byte)watchAddress);
                case WatchProtocolType.BioPoint:
                    return impl.biopoint.BioPointPacket.PacketFactory(messageType, watchAddress);
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    return impl.printpoint.PrintPointPacket.PacketFactory(messageType, (byte)watchAddress, protocolType);
                case WatchProtocolType.REPC:
                    return impl.RepC.RepCPacket.PacketFactory(messageType, (byte)watchAddress, protocolType);
                case WatchProtocolType.Modem:
                    return impl.modem.ModemPacket.PacketFactory(messageType, (byte)watchAddress);
                case WatchProtocolType.MicroPointIp:
                    return impl.micropointip.MicroPointIpPacket.PacketFactory(messageType, watchAddress, lastTimeStampSent);
                default:
                    throw (new InvalidOperationException("This protocol type does not support this function."));
            }
        }

        /// <summary>
        /// Creates a packet from specific type with contents from a byte array. Packet content is parsed and filled with message contained.
        /// </summary>
        /// <param name="protocolType">Protocol type.</param>
        /// <param name="data">A byte array, tipically the content of the message.</param>
        /// <returns>A packet of a specific protocol type filled with data that represents a response from a watch or submitted from an application.</returns>
        public override AbstractPacket CreatePacket(WatchProtocolType protocolType, byte[] data)
        {
            // Parses received bytes into a packet of the given model; PrintPoint-family and REPC
            // parsers also receive the type.
            switch (protocolType)
            {
                case WatchProtocolType.MicroPoint:
                    return impl.micropoint.MicroPointPacket.PacketFactory(data);
                case WatchProtocolType.MiniPoint:
                    return impl.minipoint.MiniPointPacket.PacketFactory(data);
                case WatchProtocolType.BioPoint:
                    return impl.biopoint.BioPointPacket.PacketFactory(data);
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    return impl.printpoint.PrintPointPacket.PacketFactory(data, protocolType);
                case WatchProtocolType.REPC:
                    return impl.RepC.RepCPacket.PacketFactory(data, protocolType);
                case WatchProtocolType.Modem:
                    return impl.modem.ModemPacket.PacketFactory(data);
                case WatchProtocolType.MicroPointIp:
                    return impl.micropointip.MicroPointIpPacket.PacketFactory(data);
                default:
                    throw (new InvalidOperationException("ProtocolType passed as parameter is not supported."));
            }
        }
        #endregion
    }
}

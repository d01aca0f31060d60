namespace org.pelravio.brividex.watchComm.impl.biopoint {
    using System.Collections;
    using Microsoft.Win32;
    using api;
    using business;
    using impl.biopoint;
    using impl.printpoint;

    /// <summary>
    /// Class that implements the functions specialized for the BioPoint comm mode, over the top of the ConcreteProtocol class.
    /// </summary>
    /// <seealso cref="ConcreteProtocol"/>
    /// <seealso cref="AbstractProtocol"/>
    internal class BioPointProtocol : ConcreteProtocol {

        /// <summary>
        /// Timestamps for this mode run from 0x80 to 0xFF.
        /// </summary>
        public BioPointProtocol(IComm comm, int address) {
            TimeStampStart = 0x80;
            TimeStampStop = 0xFF;
            Comm = comm;
            watchAddress = address;
            type = WatchProtocolType.BioPoint;
        }

        #region # Utility
        /// <summary>
        /// Converts the generic message type to the BioPoint code and looks for that byte at offset
        /// 3 of each list entry.
        /// </summary>
        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type) {
            return Util.FindByteIntoList(list, (byte)(int)BioPointPacket.GenericToSpecificMessageType(type), 3);
        }
        #endregion
    }
}

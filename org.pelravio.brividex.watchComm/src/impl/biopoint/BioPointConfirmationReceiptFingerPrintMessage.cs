using org.pelravio.brividex.watchComm.api;
using System;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Five-byte confirmation sent back for each fingerprint packet received. Each field is
    /// BCD-encoded, so each value must fit in two decimal digits per byte.
    /// </summary>
    internal class BioPointConfirmationReceiptFingerPrintMessage : AbstractMessage
    {
        /// <summary>
        /// Fixed length of the confirmation; GetData allocates exactly this many bytes.
        /// </summary>
        public const int PARTIAL_MESSAGE_SIZE = 5;
        private short _totalPackets;
        /// <summary>
        /// Defines the total packets of the sending
        /// </summary>
        internal short TotalPackets
        {
            get { return _totalPackets; }
            set { _totalPackets = value; }
        }
        private short _packetNumber;
        /// <summary>
        /// Defines the Number packet of the sending
        /// </summary>
        internal short PacketNumber
        {
            get { return _packetNumber; }
            set { _packetNumber = value; }
        }
        private short _packetsCounter;
        /// <summary>
        /// the total packets counter received
        /// </summary>
        internal short PacketsCounter
        {
            get { return _packetsCounter; }
            set { _packetsCounter = value; }
        }
        /// <summary>
        /// return the data of the object
        /// </summary>
        public override byte[] GetData()
        {
            // Layout is a constant byte, total packets, packet number, then two bytes of "99" plus
            // four digits of the counter.
            byte[] data = new byte[GetSize()];
            Int16 auxIndex = 0;
            string toComplete = "99";

            //byte[0] of data
            data[auxIndex++] = Util.Int64ToBCD(Int64.Parse("55"))[0];
            //byte[1] of data
            data[auxIndex++] = Util.Int64ToBCD(Int64.Parse(_totalPackets.ToString()))[0];
            //byte[2] of data
            data[auxIndex++] = Util.Int64ToBCD(Int64.Parse(_packetNumber.ToString()))[0];
            // The counter is padded to four digits and cut to the first four, so a value above
            // 9999 keeps its leading digits. For example, counter 12 gives "990012", and bytes 3
            // and 4 take BCD bytes 1 and 0 of that number.
            string completed = toComplete + _packetsCounter.ToString().PadLeft(4, Char.Parse("0")).Substring(0, 4);

            //byte[3] of data
            data[auxIndex++] = Util.Int64ToBCD(Int64.Parse(completed))[1];
            //byte[4] of data
            data[auxIndex++] = Util.Int64ToBCD(Int64.Parse(completed))[0];

            return data;
        }
        /// <summary>
        /// Return the total size of the Message
        /// </summary>
        public override int GetSize()
        {
            // The size never depends on the field values.
            return PARTIAL_MESSAGE_SIZE;
        }
    }
}

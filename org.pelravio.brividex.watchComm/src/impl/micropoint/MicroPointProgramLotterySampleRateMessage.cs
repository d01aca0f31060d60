/*
 * Subclass of the generic lottery sample rate message that adds an InOut value limited to 0–2.
 * Rate limiting is inherited from the base class, but GetData sends Rate as a raw byte.
 */
namespace org.pelravio.brividex.watchComm.impl.micropoint {
    using System;
    using api;

    /// <summary>
    /// Implementation of the MicroPointProgramLotterySampleRateMessage.
    /// 
    /// Implementation technical order ID: 02557
    /// 
    /// The Program Lottery Sample Rate Message. Transmitted through LAN/WAN/RS232 and TCP/IP links.
    /// </summary>
    internal class MicroPointProgramLotterySampleRateMessage : GenericProgramLotterySampleRateMessage {

        public const int MICROPOINT_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE = 1;
        /// <summary>
        /// Only 0, 1 and 2 are accepted here. GetData does not include this value in the message.
        /// </summary>
        private byte inout;

        #region # Attributes Encapsulation
        public byte InOut {
            get { return this.inout; }
            set {
                // Any value above 2 throws, so an invalid InOut is never stored.
                if (value > 2 || value < 0) {
                    throw new ArgumentOutOfRangeException("InOut valid attribute values are 0, 1 and 2.");
                }
                this.inout = value;
            }
        }
        #endregion

        public MicroPointProgramLotterySampleRateMessage(byte rate, byte inout)
            : base(rate) {
            this.InOut = inout;
        }
        /// <summary>
        /// The implicit base constructor sets Rate to 0 before InOut is set to 0.
        /// </summary>
        public MicroPointProgramLotterySampleRateMessage() {
            this.InOut = 0;
        }

        public override byte[] GetData() {
            // Sends the Rate byte directly instead of passing it through Util.Int64ToBCD as the
            // base class does.
            return new byte[1] { this.Rate };
        }
    }
}

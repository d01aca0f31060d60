/*
 * Carries a single lottery sample rate byte. The Rate setter limits the stored value, and GetData
 * sends that value in one byte produced by Util.Int64ToBCD.
 */
namespace org.pelravio.brividex.watchComm.impl {
    using api;

    /// <summary>
    /// Implementation of the GenericProgramLotterySampleRateMessage.
    /// 
    /// Implementation technical order ID: 02557
    /// 
    /// The Program Lottery Sample Rate Message. Transmitted through LAN/WAN/RS232 and TCP/IP links.
    /// </summary>
    internal class GenericProgramLotterySampleRateMessage : AbstractMessage {

        public const int GENERIC_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE = 1;
        private byte rate;

        #region # Attributes Encapsulation
        public byte Rate {
            get { return this.rate; }
            set {
                // Any value above 10 is stored as 0x10 (sixteen), not as 10. For example, 11
                // becomes 0x10, while 10 is kept as 10.
                if (value > 10) {
                    this.rate = 0x10;
                } else if (value < 0) {
                    this.rate = 0;
                } else {
                    this.rate = value;
                }
            }
        }
        #endregion

        public GenericProgramLotterySampleRateMessage(byte rate) {
            this.Rate = rate;
        }
        public GenericProgramLotterySampleRateMessage() {
            this.Rate = 0;
        }

        public override byte[] GetData() {
            // Only the first byte returned by Util.Int64ToBCD is sent.
            return new byte[1] { Util.Int64ToBCD(this.rate)[0] };
        }
    }
}

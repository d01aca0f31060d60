/*
 * Builds the body of a ProgramListCapability message: the credential list size in BCD, three bytes
 * for the PrintPointIII and REPC protocols and two bytes for any other protocol. The protocol type
 * is fixed at construction and selects both the range the SizeList setter accepts and the byte
 * count used by GetSize and GetData.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointProgramListCapabilityMessage : AbstractMessage
    {
        #region Attributes


        /// <summary>
        /// Message size in bytes
        /// </summary>
        public const int MESSAGE_SIZE = 2;

        private int _sizeList;
        private WatchProtocolType _protocolType;

        #endregion

        public PrintPointProgramListCapabilityMessage(WatchProtocolType protocolType)
            : base(MessageType.ProgramListCapability)
        {
            this._protocolType = protocolType;
        }

        #region Properties
        /// <summary>
        /// Quantidade de bytes das credenciais no equipamento.
        /// </summary>
        public int SizeList
        {
            get { return _sizeList; }
            set
            {
                // Three bytes hold six BCD digits, hence the 999999 limit; two bytes hold four,
                // hence 9999.
                if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                {
                    if (value < 0 || value > 999999)
                        throw new ArgumentException("The size of the credential must be informed of 0 to 999999.");
                }
                else
                {
                    if (value < 0 || value > 9999)
                        throw new ArgumentException("The size of the credential must be informed of 0 to 9999.");
                }
                _sizeList = value;
            }
        }
        #endregion

        /// <summary>
        /// This constructor leaves _protocolType at its default enum value, and that value then
        /// selects the range check and the body size.
        /// </summary>
        public PrintPointProgramListCapabilityMessage()
            : base(MessageType.ProgramListCapability)
        {
        }


        public override byte[] GetData()
        {
            int count = 0;
            byte[] data = new byte[GetSize()];

            byte[] SizeListBCD;

            string initialByte = "99";

            SizeListBCD = new byte[3];
            // The value is padded to six digits and prefixed with "99" so Int64.Parse keeps its
            // leading zeros; 1234 becomes "99001234".
            SizeListBCD = Util.Int64ToBCD(long.Parse((initialByte + _sizeList.ToString().PadLeft(6, char.Parse("0")))));

            if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
            {
                data[count++] = SizeListBCD[2];
                data[count++] = SizeListBCD[1];
                data[count++] = SizeListBCD[0];
            }
            else
            {
                // The two-byte form leaves out index 2, which fits the four-digit limit the setter
                // applies to these protocols.
                data[count++] = SizeListBCD[1];
                data[count++] = SizeListBCD[0];
            }

            return data;
        }

        public override int GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                return 3;
            else
                return 2;
        }
    }
}

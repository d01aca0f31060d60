/*
 * Decodes a watch's invalid-message reply and reports it by throwing InvalidMessageException from
 * the constructor, so the constructor never returns normally. A one-byte reply holds the error
 * type directly. Longer replies hold it in four bytes, and a six-byte reply also carries an index
 * and a total.
 */
using System;
using System.Globalization;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Used from watch response when there is an Invalid Message.
    /// </summary>
    internal class PrintPointInvalidMessage : AbstractMessage
    {
        /// <summary>
        /// Construct received from watch.
        /// </summary>
        /// <param name="data"></param>
        internal PrintPointInvalidMessage(byte[] data, WatchProtocolType protocolType)
        {
            int i = 0;
            InvalidMessageType invalidType;

            Int16 index = 0;
            Int16 total = 0;

            if (data.Length == 1)
            { 
                // The single byte's value is used as the InvalidMessageType number.
                invalidType = (InvalidMessageType)Int32.Parse(data[i++].ToString());
            }else
            {
                // Each byte becomes hex digits without zero padding, and the four strings are
                // joined and parsed as one hex number; bytes 0x00, 0x00, 0x01, 0x0A give "001A",
                // which is 26.
                string tempDeviceType = data[i++].ToString("X") + data[i++].ToString("X") + data[i++].ToString("X") + data[i++].ToString("X");
                invalidType = (InvalidMessageType)Int32.Parse(tempDeviceType, NumberStyles.HexNumber);
                // For REPC, a PIS-not-registered code is reported as CPF-not-registered.
                if (protocolType == WatchProtocolType.REPC && invalidType == InvalidMessageType.PPIII_PisNotRegistered)
                {
                    invalidType = InvalidMessageType.PPIII_CpfNotRegistered;
                }
                // Only a six-byte reply carries the index and total, in bytes 4 and 5; otherwise
                // both stay 0.
                if (data.Length == 6)
                {
                    index = Int16.Parse(data[i++].ToString());
                    total = Int16.Parse(data[i++].ToString());
                }
            }

            var exc = new InvalidMessageException(invalidType, index, total);
            throw exc;
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }
    }
}

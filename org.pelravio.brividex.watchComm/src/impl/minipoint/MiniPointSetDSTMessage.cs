/*
 * Builds a 4-byte message from the BCD day and month of dstBegin and then dstEnd, so 15 October to
 * 20 February gives 0x15 0x10 0x20 0x02. The year and time of both DateTime values are not sent.
 * After the parameterless constructor both hold DateTime.MinValue, which encodes as 0x01 0x01,
 * until the properties are set.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    internal class MiniPointSetDSTMessage  : AbstractMessage
    {
        public const int SET_DST_MESSAGE_SIZE = 4;

        private DateTime dstBegin;
        private DateTime dstEnd;

        public MiniPointSetDSTMessage(DateTime dstBegin, DateTime dstEnd)
        {
            this.dstBegin = dstBegin;
            this.dstEnd = dstEnd;
        }

        public MiniPointSetDSTMessage() { }

        public DateTime DSTBegin
        {
            get { return dstBegin; }
            set { dstBegin = value; }
        }

        public DateTime DSTEnd
        {
            get { return dstEnd; }
            set { dstEnd = value; }
        }

        #region IMessage Members

        public override byte[] GetData()
        {
            byte[] retorno = new byte[4];
            retorno[0] = Util.Int64ToBCD(dstBegin.Day)[0];
            retorno[1] = Util.Int64ToBCD(dstBegin.Month)[0];
            retorno[2] = Util.Int64ToBCD(dstEnd.Day)[0];
            retorno[3] = Util.Int64ToBCD(dstEnd.Month)[0];
            return retorno;
        }

        public override int GetSize()
        {
            return SET_DST_MESSAGE_SIZE;
        }

        #endregion
    }
}

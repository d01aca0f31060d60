/*
 * Turns a begin and an end date into an eight-character day-month string and passes it to
 * Util.StringToByteArray as the message bytes. The class is internal and declares no constructor,
 * so both dates stay DateTime.MinValue unless set.
 */
using System;
using org.pelravio.brividex.watchComm.api;


namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpDSTMessage : AbstractMessage
    {
        #region properties

        private DateTime _dateBegin;
        private DateTime _dateEnd;

        public DateTime Begin
        {
            get { return _dateBegin; }
            set { _dateBegin = value; }
        }
        public DateTime End
        {
            get { return _dateEnd; }
            set { _dateEnd = value; }
        }
        #endregion

        #region AbstractMessage
        /// <summary>
        /// Each date gives two digits of day and two of month, so the string is always eight
        /// characters.
        /// </summary>
        public override byte[] GetData()
        {
            // Only day and month are sent, e.g. 15 October and 20 February become "15102002"; the
            // year is dropped.
            string dstMessage = _dateBegin.ToString("ddMM") + _dateEnd.ToString("ddMM");
            return Util.StringToByteArray(dstMessage);
        }
        #endregion
    }
}

/*
 * Date/time message for MicroPoint IP devices whose payload is the date formatted as the
 * 12-character text ddMMyyHHmmss and converted by Util.StringToByteArray.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpDateTimeMessage : AbstractMessage
    {
        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public override String ToString()
        {
            String re = "Date Time Message";
            re = re + "\nDate and Time: " + _date.ToString();
            return re;
        }

        public override byte[] GetData()
        {
            // The custom format uses the current culture's calendar and a two-digit year, so the
            // century is dropped.
            String tmp = _date.ToString("ddMMyyHHmmss");
            return Util.StringToByteArray (tmp);
        }
    }
}

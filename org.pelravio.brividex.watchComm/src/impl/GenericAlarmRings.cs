/*
 * Packs one alarm ring definition into the fixed 13-byte payload of an AlarmRings message. The
 * caller sets Alarms first. GetData then reads its id, time, ring type, duration and eight per-day
 * flags in that order. GetSize reports the same length, so the buffer and the reported size agree.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Generic Alarms Ring implementation.
    /// </summary>
    internal class GenericAlarmRings : AbstractMessage
    {
        #region Members
        private AlarmRings _Alarms;
        #endregion

        #region Constructor
        public GenericAlarmRings()
            : base(MessageType.AlarmRings)
        {
            // Thirteen bytes: the id at 0, the time at 1 and 2, ring type at 3, duration at 4, and
            // the Sunday-to-Saturday and holiday flags at 5 to 12.
            LenghtMessage = 13;
        }
        #endregion

        #region Properties

        public AlarmRings Alarms
        {
            get { return _Alarms; }
            set { _Alarms = value; }
        }

        #endregion
        
        #region Method override

        public override String ToString()
        {
            return "Alarm Rings";
        }

        public override byte[] GetData()
        {
            byte[] message;
            byte[] retData = new byte[LenghtMessage];

            // Only element 0 of the id's BCD conversion is kept; any further bytes are dropped.
            retData[0] = Util.Int64ToBCD(_Alarms.Id)[0];
            message = Util.Int64ToBCD(Convert.ToInt64(_Alarms.TimeAlarm));
            Array.Reverse(message);

            // The reversed time bytes always fill two slots. A single byte is preceded by 0x00,
            // and with three or more bytes only the first two are used.
            if (message.Length == 1)
            {
                retData[1] = 0x00;
                retData[2] = message[0];
            }
            else
            {
                retData[1] = message[0];
                retData[2] = message[1];
            }

            retData[3] = (byte)_Alarms.TypeRing;
            retData[4] = _Alarms.Duration;
            retData[5] = (byte)_Alarms.RingSunday;
            retData[6] = (byte)_Alarms.RingMonday;
            retData[7] = (byte)_Alarms.RingTuesday;
            retData[8] = (byte)_Alarms.RingWednesday;
            retData[9] = (byte)_Alarms.RingThursday;
            retData[10] = (byte)_Alarms.RingFriday;
            retData[11] = (byte)_Alarms.RingSaturday;
            retData[12] = (byte)_Alarms.RingHoliday;

            return retData;        
        }     

        public override int GetSize()
        {
            return LenghtMessage;
        }

        #endregion
    }
}

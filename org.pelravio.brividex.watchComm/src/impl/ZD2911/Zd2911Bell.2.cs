/*
 * Describes one ZD2911 alarm bell: its slot index, the hour and minute it rings, a cycle type and
 * a delay. The setters for index, hour and minute reject out-of-range values with
 * ArgumentOutOfRangeException before storing them, so a stored value always lies in range. Delay
 * and cycle are stored unchecked, and a new bell reads index 0 at 00:00.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [Guid("34FD2A16-83F7-4cd1-8E7E-4C4B3EEFEA28")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Zd2911Bell
    {
        private byte _bellIndex;
        private byte _alarmHour;
        private byte _alarmMinute;
        private ZD2911AlarmCycleType _alarmCycle;
        private byte _alarmDelay;
        
        public byte BellIndex
        {
            get { return _bellIndex; }
            set
            {
                // Byte is unsigned, so only the upper bound can fail here; 23 is stored and 24
                // throws.
                if(value >= 0 && value < 24)
                    _bellIndex = value;
                else
                    throw new ArgumentOutOfRangeException("Valid bell index range is between 0 and 23.");
            }
        }

        public byte AlarmHour
        {
            get { return _alarmHour; }
            set
            {
                // Accepts 0 through 23, so setting 24 throws and keeps the previous hour.
                if (value >= 0 && value <= 23)
                    _alarmHour = value;
                else
                    throw new ArgumentOutOfRangeException("Valid alarm hour range is between 0 and 23.");
            }
        }

        public byte AlarmMinute
        {
            get { return _alarmMinute; }
            set
            {
                // Accepts 0 through 59; 60 or more throws and the previous minute stays.
                if (value >= 0 && value <= 59)
                    _alarmMinute = value;
                else
                    throw new ArgumentOutOfRangeException("Valid alarm minute range is between 0 and 59.");
            }
        }

        /// <summary>
        /// Any byte value, 0 through 255, is stored without checking.
        /// </summary>
        public byte AlarmDelay
        {
            get { return _alarmDelay; }
            set { _alarmDelay = value; }
        }

        public ZD2911AlarmCycleType AlarmCycle
        {
            get { return _alarmCycle; }
            set { _alarmCycle = value; }
        }
    }
}

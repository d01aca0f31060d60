/*
 * Holds one bell setting: which of 24 bell slots it uses, the hour and minute it rings, a delay
 * byte and a cycle type. The index, hour and minute setters reject out-of-range values with
 * ArgumentOutOfRangeException and keep the old value; the numeric fields start at 0.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("34FD2A16-83F7-4cd1-8E7E-4C4B3EEFEA28")]
    public class Zd2911Bell
    {
        
        private byte _bellIndex = 0;

        public byte BellIndex
        {
            get { return _bellIndex;}
            set
            {
                // Because the value is a byte, the lower test always passes and only values above
                // 23 are refused, so 24 throws while 23 is stored.
                if ( (  value >= 0) && ( value < 24 ) )
                {
                    _bellIndex = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Valid bell index range is between 0 and 23.");
                }
            }
        }
        
        
        
        

        private byte _alarmHour = 0;

        public byte AlarmHour
        {
            get
            {
                return _alarmHour;
            }
            set
            {
                if ( ( value >= 0 ) && ( value <= 23 ) )
                {
                    _alarmHour = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Valid alarm hour range is between 0 and 23.");
                }

            }
        }

        private byte _alarmMinute = 0;

        public byte AlarmMinute
        {
            get { return _alarmMinute;}
            set
            {
                // A minute of 60 throws; 59 is the highest accepted value.
                if ((value >= 0) && (value <= 59))
                {
                    _alarmMinute = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Valid alarm minute range is between 0 and 59.");
                }

            }
        }

        private ZD2911AlarmCycleType _alarmCycle;

        /// <summary>
        /// Unlike the time fields, the delay and the cycle accept any value without checks.
        /// </summary>
        public byte AlarmDelay
        {
            get { return _alarmDelay;}
            set { _alarmDelay = value;}
        }
        private byte _alarmDelay = 0;

        public ZD2911AlarmCycleType AlarmCycle
        {
            get { return _alarmCycle;}
            set { _alarmCycle = value;}
        }
        
        

        public Zd2911Bell()
        {
        }

    }
}

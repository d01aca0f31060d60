/*
 * Holds one timer on/off entry for a ZD2911 device: a slot index, an on/off type, an enable flag,
 * an hour and a minute. The index, hour and minute setters reject out-of-range values with
 * ArgumentOutOfRangeException and keep the old value, so an instance holds only accepted values.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.ZD2911 {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("DF33297E-0863-451c-A622-817D60D9BE1B")]
    public class Zd2911TimerOnOff {
        private byte _timerOnOffIndex;
        private byte _hour, _minute;

        private ZD2911TimeOnOffType _timeOnOffType ;
        private bool _enable;

        
        public byte TimerOnOffIndex {
            get {
                return _timerOnOffIndex;
            }
            set {
                // Accepts only 0 to 11, which gives twelve slots; 12 is rejected.
                if (value >= 0 && value < 12) {
                    _timerOnOffIndex = value;
                } else {
                    throw new ArgumentOutOfRangeException("Valid bell index range is between 0 and 12.");
                }
            }
        }

        public ZD2911TimeOnOffType TimeOnOffType {
            get {
                return _timeOnOffType;
            }
            set {
                _timeOnOffType = value;
            }
        }

        public bool Enable {
            get {
                return _enable;
            }
            set {
                _enable = value;
            }
        }

        public byte Hour {
            get {
                return _hour;
            }
            set {
                // Hour accepts 0 to 23 and Minute accepts 0 to 59, so 23:59 is the latest time an
                // entry can hold.
                if (value >= 0 && value <= 23) {
                    _hour = value;
                } else {
                    throw new ArgumentOutOfRangeException("Valid alarm hour range is between 0 and 23.");
                }
            }
        }
        public byte Minute {
            get {
                return _minute;
            }
            set {
                if (value >= 0 && value <= 59) {
                    _minute = value;
                } else {
                    throw new ArgumentOutOfRangeException("Valid alarm minute range is between 0 and 59.");
                }
            }
        }
    }    
}

/*
 * Holds the settings of one ZD2911 user or group message. Two setters enforce limits: MessageIndex
 * accepts only 0 to 9, and Message accepts text of at most 84 characters. The type, user or group
 * id, begin and end times, sound type and enable flag are stored unchecked, so an end time earlier
 * than the begin time is accepted.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [GuidAttribute("F400D6A7-9035-416b-8BF5-62C10FB03027")]
    public class Zd2911MessageUser
    {
        private byte _messageIndex;
        private ZD2911MessageType _messageType;
        private ulong _userOrGroupId;
        private DateTime _datetimeBegin;
        private DateTime _datetimeEnd;
        private ZD2911SoundType _soundType;
        private string _message;
        private bool _enable;

        public byte MessageIndex
        {
            get { return _messageIndex; }
            set {
                // A byte is never negative, so only the upper bound matters; values 10 to 255
                // throw ArgumentOutOfRangeException.
                if (value >= 0 && value < 10) {
                    _messageIndex = value;
                }
                else {
                    throw new ArgumentOutOfRangeException(string.Format("Valid message index range is between 0 and {0}.", 10));
                }
            }
        }
        public ZD2911MessageType MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }
        public ulong UserOrGroupId
        {
            get { return _userOrGroupId; }
            set { _userOrGroupId = value; }
        }
        public DateTime DatetimeBegin
        {
            get { return _datetimeBegin; }
            set { _datetimeBegin = value; }
        }
        public DateTime DatetimeEnd
        {
            get { return _datetimeEnd; }
            set { _datetimeEnd = value; }
        }
        public ZD2911SoundType SoundType
        {
            get { return _soundType; }
            set { _soundType = value; }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                // Null and empty text are accepted. Exactly 84 characters passes; 85 throws.
                if (!string.IsNullOrEmpty(value) && value.Length > 84)
                {
                    throw new ArgumentOutOfRangeException(string.Format("Valid message less than {0} characters.", 84));
                }

                _message = value;
            }
        }

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }
}

/*
 * Holds one alarm-ring setting as a COM-visible object: a four-digit time, a duration byte, an id,
 * a ring flag for each weekday plus holidays, and whether the alarm is inside or outside. Every
 * member reads and writes its field directly except TimeAlarm, whose setter turns "H:M" input into
 * the stored form.
 */
using System;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// AutoDual with a fixed Guid exposes the class and its public members to COM clients, so
    /// renaming, reordering or retyping public members changes what those clients see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8C727E63-580D-4d5c-B2DE-A49CF67BEDD7")]
    public class AlarmRings : AbstractAlarmRings
    {
        private string _timeAlarm;

        private byte _duration;

        private byte _id;

        /// <summary>
        /// Each day flag starts at NoRing, the first enum member, so a new instance rings on no day
        /// until a flag is set.
        /// </summary>
        private TypeRinging _ringSunday;

        private TypeRinging _ringMonday;

        private TypeRinging _ringTuesday;

        private TypeRinging _ringWednesday;

        private TypeRinging _ringThursday;

        private TypeRinging _ringFriday;

        private TypeRinging _ringSaturday;

        private TypeRinging _ringHoliday;

        private TypeAlarm _typeRing;

        public enum TypeRinging
        {
            NoRing,
            Ring
        }

        public enum TypeAlarm
        {
            Inside,
            Outside
        }

        public TypeAlarm TypeRing
        {
            get { return _typeRing; }
            set { _typeRing = value; }
        }

        public byte Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string TimeAlarm
        {
            get { return _timeAlarm; }
            set
            {
                // Splits on ':' and pads hour and minute to two digits each, so "7:5" becomes
                // "0705" and "12:30" becomes "1230"; parts after the second are dropped, so
                // "7:05:30" also gives "0705".
                string[] tempAlarm = value.Split(new char[] { ':' });
                // Input without a colon, such as "0705", leaves the stored time unchanged, and the
                // getter returns null until a colon-separated value has been set.
                if (tempAlarm.Length > 1)
                {
                    string hour = tempAlarm[0];
                    string minute = tempAlarm[1];
                    value = String.Concat(hour.PadLeft(2, '0'), minute.PadLeft(2, '0'));
                    _timeAlarm = value;
                }
            }
        }

        public byte Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public TypeRinging RingSunday
        {
            get { return _ringSunday; }
            set { _ringSunday = value; }
        }

        public TypeRinging RingMonday
        {
            get { return _ringMonday; }
            set { _ringMonday = value; }
        }

        public TypeRinging RingTuesday
        {
            get { return _ringTuesday; }
            set { _ringTuesday = value; }
        }

        public TypeRinging RingWednesday
        {
            get { return _ringWednesday; }
            set { _ringWednesday = value; }
        }

        public TypeRinging RingThursday
        {
            get { return _ringThursday; }
            set { _ringThursday = value; }
        }

        public TypeRinging RingFriday
        {
            get { return _ringFriday; }
            set { _ringFriday = value; }
        }

        public TypeRinging RingSaturday
        {
            get { return _ringSaturday; }
            set { _ringSaturday = value; }
        }

        public TypeRinging RingHoliday
        {
            get { return _ringHoliday; }
            set { _ringHoliday = value; }
        }

    }
}

/*
 * Holds a single alarm time as separate hour and minute values, along with a weekday enumeration.
 * Both values are plain settable integers.
 */
namespace org.pelravio.brividex.watchComm.business {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Specific class to manage an Alarm Hour.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("633ACCF7-3EB3-4FB3-9CE6-ECE61C3BCF9F")]
    public class AlarmHour {

        /// <summary>
        /// The days are numbered from Sunday = 0 to Saturday = 6, so a day can be cast to and from
        /// a 0–6 integer.
        /// </summary>
        public enum EWeekDay : int { Sunday = 0, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday };
        private int _hour;
        private int _minute;

        #region # Attribures Encapsulation

        /// <summary>
        /// The setter stores any integer unchanged.
        /// </summary>
        public int Hour {
            get { return _hour; }
            set { _hour = value; }
        }

        public int Minute {
            get { return _minute; }
            set { _minute = value; }
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AlarmHour() {
        }

    }
}

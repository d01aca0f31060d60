using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Represents an alarm ring in MicroPointIP
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CE3F931F-5324-43f2-A9BA-47B5221420D8")]
    public class MicroPointIpAlarmRings : AbstractAlarmRings
    {
        /// <summary>
        /// Week Day
        /// </summary>
        public EWeekDay WeekDay { get; set; }

        /// <summary>
        /// Alarm time
        /// </summary>
        public string TimeAlarm { get; set; }

        /// <summary>
        /// Duration time
        /// </summary>
        public byte Duration { get; set; }
    }
}

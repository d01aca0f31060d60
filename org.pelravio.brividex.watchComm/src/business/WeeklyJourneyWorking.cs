/*
 * Describes a weekly work schedule: one short value for each day of the week and one for holidays,
 * on top of the shared JourneyWorking base. The constructor marks the instance as
 * TypeWorking.Weekly so code holding it as the base type can tell the kinds apart, and the day
 * values are stored exactly as given, with no range checks.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("178117DF-1E72-4a5a-8F5F-8515F8A6CF64")]
    public class WeeklyJourneyWorking : JourneyWorking
    {
        private short sunday;

        /// <summary>
        /// Setting TypeWorking here means every instance built through this constructor is already
        /// tagged Weekly before any day is filled in.
        /// </summary>
        public WeeklyJourneyWorking()
        {
            TypeWorking = TypeWorking.Weekly;
        }
        public short Sunday
        {
            get { return sunday; }
            set { sunday = value; }
        }
        private short monday;

        public short Monday
        {
            get { return monday; }
            set { monday = value; }
        }
        private short tuesday;

        public short Tuesday
        {
            get { return tuesday; }
            set { tuesday = value; }
        }
        private short wednesday;

        public short Wednesday
        {
            get { return wednesday; }
            set { wednesday = value; }
        }
        private short thursday;

        public short Thursday
        {
            get { return thursday; }
            set { thursday = value; }
        }
        private short friday;

        public short Friday
        {
            get { return friday; }
            set { friday = value; }
        }
        private short saturday;

        public short Saturday
        {
            get { return saturday; }
            set { saturday = value; }
        }
        private short holiday;

        public short Holiday
        {
            get { return holiday; }
            set { holiday = value; }
        }
    }
}

namespace org.pelravio.brividex.watchComm.api {
    using org.pelravio.brividex.watchComm.business;
    using org.pelravio.brividex.watchComm.impl;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Abstract class to manage a journey working.
    /// </summary>
    [GuidAttribute("9F699E00-2F74-423a-A065-1751A87D3275")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractJourneyWorking : AbstractMessage {

        /// <summary>
        /// Working of the journey.
        /// </summary>
        protected JourneyWorking working;

        /// <summary>
        /// Constructor with work.
        /// </summary>
        public AbstractJourneyWorking(JourneyWorking Work) {
            // The working is stored by reference, not copied.
            working = Work;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AbstractJourneyWorking() {
        }

        /// <summary>
        /// The journey working. 
        /// </summary>
        public JourneyWorking Working {
            get { return this.working; }
        }

        /// <summary>
        /// Factory method to create a journey work.
        /// </summary>
        /// <param name="journeyWorking">Journey Work.</param>
        /// <returns>Abstract Journey Working</returns>
        public static AbstractJourneyWorking CreatJourneyWorking(JourneyWorking journeyWorking) {
            // Weekly and Monthly get their own classes. Every other type falls through to the
            // periodic handler.
            switch (journeyWorking.TypeWorking) {
                case TypeWorking.Weekly:
                    return new impl.WeeklyJourneyWorking(journeyWorking);
                case TypeWorking.Monthly:
                    return new impl.MonthlyJourneyWorking(journeyWorking);
                default:
                    return new impl.PeriodicJourneyWorking(journeyWorking);
            }
        }
    }
}

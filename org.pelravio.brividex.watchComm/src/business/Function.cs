/*
 * Describes one configurable function as a COM-visible set of flags plus an id and a label. Every
 * flag starts false, the id starts at 0 and the label starts empty until a caller sets them.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed Guid keeps the COM class identity stable, and AutoDual exposes the public
    /// properties to both early-bound and late-bound COM callers.
    /// </summary>
    [Guid("A61C8FA3-E04D-416a-88A8-2A4D4FE05051")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Function
    {
        public Int32 Id { get; set; }

        public String Label { get; set; }

        public Boolean Enabled { get; set; }

        public Boolean RequesTypingKeyboard { get; set; }

        public Boolean Protected { get; set; }

        public Boolean CheckCredentialList { get; set; }
        public Boolean TriggerOut { get; set; }
        public Boolean StoresRecordBlocked { get; set; }
        public Boolean CheckCardCopyNumber { get; set; }
        public Boolean CheckMessage { get; set; }
        public Boolean CheckPassword { get; set; }
        public Boolean CheckJourney { get; set; }
        public Boolean CheckInquiry { get; set; }
        public Boolean StoresRecordInvalid { get; set; }
        public Boolean ReturnFunction { get; set; }
        public Boolean Permanent { get; set; }

        /// <summary>
        /// Setting each property explicitly gives every new instance a known blank state, with
        /// Label as an empty string rather than null.
        /// </summary>
        public Function()
        {
            Id = 0;
            Label = "";
            Enabled = false;
            RequesTypingKeyboard = false;
            Protected = false;
            CheckCredentialList = false;
            TriggerOut = false;
            StoresRecordBlocked = false;
            CheckCardCopyNumber = false;
            CheckMessage = false;
            CheckPassword = false;
            CheckJourney = false;
            CheckInquiry = false;
            StoresRecordInvalid = false;
            ReturnFunction = false;
            Permanent = false;
        }
    }
}

/*
 * Adds an event timestamp and an event type to the base record. ToString writes every field as
 * labelled lines, one field per line.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// MRP Record for Sensitive Events.
    /// </summary>
    [GuidAttribute("522C6987-EFFE-4139-9B02-DA66C1B2A4E7")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_SensitiveEvent : MRPRecord {
        DateTime _eventDateTime;
        ESensitiveEventType _sensitiveEventType;

        public DateTime EventDateTime {
            get { return _eventDateTime; }
            // Only code in this assembly can set the timestamp; outside callers can only read it.
            internal set { _eventDateTime = value; }
        }

        public ESensitiveEventType SensitiveEventType {
            get { return _sensitiveEventType; }
            set { _sensitiveEventType = value; }
        }

        /// <summary>
        /// Overriding the default ToString() to display the object values inherited of the MRP record.
        /// </summary>
        public override string ToString() {
            string ret = "MRP Record - Sensitve Event";
            ret += "\nNSR: " + this.NSR;
            // The short date and time formats follow the current culture, so the text changes with
            // the machine's locale.
            ret += "\nEvent DateTime: " + this._eventDateTime.ToShortDateString() + " " + this._eventDateTime.ToShortTimeString();
            ret += "\nSensitive Event Type: " + this._sensitiveEventType.ToString();
            ret += "\nIs Valid: " + IsValid;
            // The raw DataArea bytes are passed to Util.ConvertMonitoringMessage to produce the
            // text shown here.
            ret += "\nData Area: " + impl.Util.ConvertMonitoringMessage(DataArea);
            return ret;
        }
    }
}

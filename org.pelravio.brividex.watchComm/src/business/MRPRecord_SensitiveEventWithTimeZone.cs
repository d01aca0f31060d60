/*
 * Holds a sensitive-event record that carries a GMT time zone offset. Its ToString output is a
 * multi-line text that adds the NSR, validity and raw data area inherited from MRPRecord.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("0D6E702A-81B5-4220-9AFD-B57B56D81BBF")]

    public class MRPRecord_SensitiveEventWithTimeZone : MRPRecord
	{
		private DateTime _eventDateTime;
		public DateTime EventDateTime
		{
			get { return _eventDateTime; }
			// The event time can be set only from inside this assembly.
			internal set { _eventDateTime = value; }
		}

		private ESensitiveEventType _sensitiveEventType;
		public ESensitiveEventType SensitiveEventType
		{
			get { return _sensitiveEventType; }
			set { _sensitiveEventType = value; }
		}

		private int _timeZoneGmt;
		public int TimeZoneGmt
		{
			get { return _timeZoneGmt; }
			set { _timeZoneGmt = value; }
		}

		/// <summary>
		/// Date and time use the current culture's short formats, and DataArea is rendered through
		/// Util.ConvertMonitoringMessage.
		/// </summary>
		public override string ToString()
		{
			String message = "MRP Record - Sensitve Event with TimeZone";
            message += "\nNSR: " + this.NSR;
			message += "\nEvent DateTime: " + EventDateTime.ToShortDateString() + " " + _eventDateTime.ToShortTimeString();
			message += "\nSensitive Event Type: " + _sensitiveEventType;
            message += "\nTimeZone Gmt: " + TimeZoneGmt.ToString();
            message += "\nIs Valid: " + IsValid;
            message += "\nData Area: " + org.pelravio.brividex.watchComm.impl.Util.ConvertMonitoringMessage(DataArea);
			return message;
		}

	}
}

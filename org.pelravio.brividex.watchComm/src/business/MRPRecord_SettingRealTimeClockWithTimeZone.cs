/*
 * Describes one clock change with time zone: the date and time and the GMT offset before and after
 * the change, plus a CPF for the person responsible, on top of the NSR, validity flag and data
 * area inherited from MRPRecord. ToString turns all of it except the CPF into readable multi-line
 * text.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("5F1284C1-BF3D-4B25-B0F2-BC53DA2EFA27")]
    public class MRPRecord_SettingRealTimeClockWithTimeZone : MRPRecord
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a record whose CPF was never set still
        /// reads as "".
        /// </summary>
        private string _responsibleCPF = "";

        private DateTime _dateTimeBeforeSetting;
        /// <summary>
		/// Date Time before setting 
		/// </summary>
		public DateTime DateTimeBeforeSetting 
        { 
            get { return _dateTimeBeforeSetting;}
            set { _dateTimeBeforeSetting = value;}
        }
         
        private DateTime _dateTimeSetting;
        /// <summary>
		/// Date Time setting 
		/// </summary>
		public DateTime DateTimeSetting 
        { 
            get { return _dateTimeSetting;}
            set { _dateTimeSetting = value;}
        }

        /// <summary>
        /// Offsets are plain ints, and neither setter checks their range.
        /// </summary>
        private int _timeZoneGmtBeforeSetting;
        /// <summary>
		/// TimeZone before setting 
		/// </summary>
		public int TimeZoneGmtBeforeSetting 
        { 
            get { return _timeZoneGmtBeforeSetting;}
            set { _timeZoneGmtBeforeSetting = value;}
        }
         
        private int _timeZoneGmtSetting;
        /// <summary>
		/// TimeZone setting 
		/// </summary>
		public int TimeZoneGmtSetting 
        { 
            get { return _timeZoneGmtSetting;}
            set { _timeZoneGmtSetting = value;}
        }
       

        /// <summary>
        /// Responsible CPF 
        /// </summary>
        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }
       
        /// <summary>
        /// Internal, so outside callers cannot create these records; only code in this assembly
        /// builds them.
        /// </summary>
        internal MRPRecord_SettingRealTimeClockWithTimeZone()
        {
        }

        public override string ToString()
        {
            string record = "MRP Record - Setting RealTime Clock with TimeZone";
            record = record + "\nNSR: " + this.NSR;
            // Dates and times use the current culture's short formats, so this text changes with
            // the culture of the running thread.
            record = record + "\nDate Time Before Setting: " + this._dateTimeBeforeSetting.ToShortDateString() + " " + this._dateTimeBeforeSetting.ToShortTimeString();
            record = record + "\nDate Time Setting: " + this._dateTimeSetting.ToShortDateString() + " " + this._dateTimeSetting.ToShortTimeString();
            record = record + "\nTimeZone Gmt Before Setting: " + this._timeZoneGmtBeforeSetting.ToString();
            record = record + "\nTimeZone Gmt Setting: " + this._timeZoneGmtSetting.ToString();
            record = record + "\nIs Valid: " + this.IsValid;
            record = record + "\nData Area: " + Util.ConvertMonitoringMessage(this.DataArea);
            return record;
        }

    }
}

/*
 * Represents a record of the real-time clock being set. It carries the clock value before the
 * change, the value that was set and a CPF string, on top of the NSR, validity flag and data area
 * inherited from MRPRecord.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("80F74117-796D-4d6b-9FF1-CE5B8C6CCF7A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_SettingRealTimeClock : MRPRecord
    {
        private DateTime _dateTimeBeforeSetting;
        private DateTime _dateTimeSetting;
        private String _cpf = "";

        public DateTime DateTimeBeforeSetting
        {
            get
            {
                return _dateTimeBeforeSetting;
            }
            set
            {
                _dateTimeBeforeSetting = value;
            }
        }

        public DateTime DateTimeSetting
        {
            get
            {
                return _dateTimeSetting;
            }
            set
            {
                _dateTimeSetting = value;
            }
        }

        public String CPF
        {
            get
            {
                return _cpf;
            }
            set
            {
                _cpf = value;
            }
        }
        

        /// <summary>
        /// The constructor is internal, so only code inside this assembly can create instances; the
        /// properties are filled after construction.
        /// </summary>
        internal MRPRecord_SettingRealTimeClock()
        {
        }

        /// <summary>
        /// Dates use the current culture's short date and short time formats, so the text varies
        /// with culture. CPF is not printed, and the data area is formatted by
        /// Util.ConvertMonitoringMessage.
        /// </summary>
        public override string ToString()
        {
            String tmp = "MRP Record - Setting RealTime Clock";
            tmp += "\nNSR: " + NSR;
            tmp += "\nDate Time Before Setting: " + _dateTimeBeforeSetting.ToShortDateString() + " " + _dateTimeBeforeSetting.ToShortTimeString();
            tmp += "\nDate Time Setting: " + _dateTimeSetting.ToShortDateString() + " " + _dateTimeSetting.ToShortTimeString();
            tmp += "\nIs Valid: " + IsValid;
            tmp += "\nData Area: " + impl.Util.ConvertMonitoringMessage(this.DataArea);

            return tmp;
        }
    }
}

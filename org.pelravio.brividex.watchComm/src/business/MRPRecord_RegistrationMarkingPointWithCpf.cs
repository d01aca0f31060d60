/*
 * Record subtype of MRPRecord that adds a marking point's date and time, a GMT time-zone offset, a
 * CPF and a credential. ToString combines these with the inherited NSR, IsValid and DataArea into
 * a multi-line text dump.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("C8875CF4-8380-459F-9C4D-01E0B0633BEC")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_RegistrationMarkingPointWithCpf : MRPRecord
    {
        private DateTime _dateTimeMarkingPoint;
        private String _cpf;
        private string _credential;
        private int _timeZoneGmt; 

        public string Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        public DateTime DateTimeMarkingPoint
        {
            get { return _dateTimeMarkingPoint; }
            set { _dateTimeMarkingPoint = value; }
        }

        public String Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        public int TimeZoneGmt
        {
            get { return _timeZoneGmt; }
            set { _timeZoneGmt = value; }
        }

        /// <summary>
        /// Internal constructor, so only code in this assembly can create these records.
        /// </summary>
        internal MRPRecord_RegistrationMarkingPointWithCpf()
            : base()
        {
        }

        public override string ToString()
        {
            String re = "MRP Record - Registration Marking Point with CPF";
            re = re + "\nNSR: " + this.NSR;
            // Short date and short time formats follow the current culture, so the text varies by
            // machine locale and leaves out seconds.
            re = re + "\nDateTime Marking Point: " + _dateTimeMarkingPoint.ToShortDateString() + " " + _dateTimeMarkingPoint.ToShortTimeString();
            re = re + "\nTimeZone Gmt: " + _timeZoneGmt.ToString();
            re = re + "\nCPF: " + _cpf;
            re = re + "\nCredential: " + _credential;
            re = re + "\nIs Valid: " + this.IsValid;
            // The raw data area is rendered as text by Util.ConvertMonitoringMessage.
            re = re + "\nData Area: " + org.pelravio.brividex.watchComm.impl.Util.ConvertMonitoringMessage(this.DataArea);
            return re;                   
        }
    }
}

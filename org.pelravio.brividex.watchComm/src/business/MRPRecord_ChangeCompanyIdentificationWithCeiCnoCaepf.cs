/*
 * Holds the fields of a device record that reports a change of company identification with a
 * CEI/CNO/CAEPF value. It builds on the NSR, validity flag and raw data area it gets from
 * MRPRecord. Most setters are internal, so only code inside this assembly fills a record; callers
 * can also set CPF and TimeZoneGmt. ToString gathers the fields into a multi-line text dump and
 * passes the data area through Util.ConvertMonitoringMessage.
 */
using System;
using System.Runtime.InteropServices;

using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed Guid and the AutoDual class interface give COM clients a stable identity and a
    /// generated dual interface covering every public member.
    /// </summary>
    [Guid("2FCE308E-5F19-4384-952A-095955728A76")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_ChangeCompanyIdentificationWithCeiCnoCaepf : MRPRecord
    {
        private DateTime _recordingDateTime;
        public DateTime RecordingDateTime
        {
            get { return _recordingDateTime; }
            internal set { _recordingDateTime = value; }
        }

        private EmployeerType _employerType;
        public EmployeerType EmployerType
        {
            get { return _employerType; }
            internal set { _employerType = value; }
        }

        private String _cpf_cnpj;
        public String Cpf_cnpj
        {
            get { return _cpf_cnpj; }
            internal set { _cpf_cnpj = value; }
        }

        private String _cei_cno_caepf;
        public String Cei_cno_caepf
        {
            get { return _cei_cno_caepf; }
            internal set { _cei_cno_caepf = value; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            internal set { _address = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so reading CPF before it is set yields "".
        /// </summary>
        private String _cpf = "";
        public String CPF
        {
            get { return _cpf; }
            set { _cpf = value; }
        }


        /// <summary>
        /// Plain int with no range check; any value passes through to ToString unchanged.
        /// </summary>
        private int _timeZoneGmt;
        public int TimeZoneGmt
        {
            get { return _timeZoneGmt; }
            set { _timeZoneGmt = value; }
        }

        /// <summary>
        /// Internal, so code outside this assembly cannot create these records and only receives
        /// them already filled in.
        /// </summary>
        internal MRPRecord_ChangeCompanyIdentificationWithCeiCnoCaepf()
        {

        }

        public override String ToString()
        {
            String str = "MRP Record - Change Company Identification with";
            str += "\nNSR: " + NSR;
            // Date and time use the current culture's short formats, so the text can differ
            // between machines.
            str += "\nRecording DateTime: " + _recordingDateTime.ToShortDateString() + " " + _recordingDateTime.ToShortTimeString();
            str += "\nTimeZone GMT: " + _timeZoneGmt.ToString();
            str += "\nEmployer Type: " + _employerType.ToString();
            str += "\nCPF / CNPJ: " + Cpf_cnpj;
            str += "\nCEI / CNO / CAEPF: " + Cei_cno_caepf;
            str += "\nName: " + Name;
            str += "\nAddress: " + Address;
            str += "\nIs Valid: " + IsValid;
            str += "\nData Area: " + Util.ConvertMonitoringMessage(DataArea);
            return str;
        }
    }
}

using System;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.ZD2911;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// MRP Record - Change Company Identification
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Guid("C507F070-2BFD-4ca4-B466-5CD6BEA624BA")]
    public class MRPRecord_ChangeCompanyIdentification : MRPRecord
    {
        /// <summary>
        /// Date time that the employee record.
        /// </summary>
        private DateTime _recordingDateTime;

        /// <summary>
        /// Employer type.
        /// </summary>
        private EmployeerType _employerType;

        /// <summary>
        /// CPF / CNPJ. Document's employee record.
        /// </summary>
        private String _cpf_cnpj;

        /// <summary>
        /// CEI. Employee registered in the corporate payroll environment.
        /// </summary>
        private String _cei;

        /// <summary>
        /// Name of person who was recorded.
        /// </summary>
        private String _name;

        /// <summary>
        /// Address of the person who was recorded.
        /// </summary>
        private String _address;

        /// <summary>
        /// Date time that the employee record.
        /// </summary>
        public DateTime RecordingDateTime
        {
            get { return _recordingDateTime; }
            // Setters are internal so that only this library fills the record while reading it
            // from the device; callers only read the fields.
            internal set { _recordingDateTime = value; }
        }

        /// <summary>
        /// Employer type.
        /// </summary>
        public EmployeerType EmployerType
        {
            get { return _employerType; }
            internal set { _employerType = value; }
        }

        /// <summary>
        /// CPF / CNPJ. Document's employee record.
        /// </summary>
        public String Cpf_cnpj
        {
            get { return _cpf_cnpj; }
            internal set { _cpf_cnpj = value; }
        }

        /// <summary>
        /// CEI. Employee registered in the corporate payroll environment.
        /// </summary>
        public String Cei
        {
            get { return _cei; }
            internal set { _cei = value; }
        }

        /// <summary>
        /// Name of person who was recorded.
        /// </summary>
        public String Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        /// <summary>
        /// Address of the person who was recorded.
        /// </summary>
        public String Address
        {
            get { return _address; }
            internal set { _address = value; }
        }

        /// <summary>
        /// Employee document
        /// </summary>
        public String CPF
        {
            set { _cpf = value; }
            get { return _cpf; }
        }


        /// <summary>
        /// Starts as an empty string; unlike the other fields, CPF has a public setter.
        /// </summary>
        private String _cpf = "";

        /// <summary>
        /// The constructor. Forces external instantiation by the comm object.
        /// </summary>
        internal MRPRecord_ChangeCompanyIdentification()
        {

        }

        /// <summary>
        /// Override to string.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            // CPF is not included in this text; the fields are printed in a fixed order.
            string message = "MRP Record - Change Company Identification";
            message += "\nNSR: " + this.NSR;
            // Seconds are dropped and the date format follows the current culture.
            message += "\nRecording DateTime: " + this._recordingDateTime.ToShortDateString() + " " + this._recordingDateTime.ToShortTimeString();
            message += "\nEmployer Type: " + this._employerType.ToString();
            message += "\nCPF / CNPJ: " + this.Cpf_cnpj;
            message += "\nCEI: " + this.Cei;
            message += "\nName: " + this.Name;
            message += "\nAddress: " + this.Address;
            message += "\nIs Valid: " + IsValid;
            message += "\nData Area: " + Util.ConvertMonitoringMessage(DataArea);
            return message;
        }
    }
}

using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.ZD2911;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// MRP Record - Change Employee
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Guid("A9E7FE2F-1D4F-4afd-AC2D-E1958FD3BEF4")]
    public class MRPRecord_ChangeEmployee : MRPRecord
    {
        /// <summary>
        /// Change datetime recording registry
        /// </summary>
        private DateTime _dateTimeRecordingRegistry;

        /// <summary>
        /// Change employee type.
        /// </summary>
        private ChangeEmployeeType _changeEmployeeType;

        /// <summary>
        /// PIS
        /// </summary>
        private String _pis;

        /// <summary>
        /// Change name
        /// </summary>
        private String _name;

        /// <summary>
        /// Change datetime recording registry
        /// </summary>
        public DateTime DateTimeRecordingRegistry
        {
            get { return _dateTimeRecordingRegistry; }
            set { _dateTimeRecordingRegistry = value; }
        }

        /// <summary>
        /// Change employee type.
        /// </summary>
        public ChangeEmployeeType ChangeEmployeeType
        {
            get { return _changeEmployeeType; }
            set { _changeEmployeeType = value; }
        }

        /// <summary>
        /// PIS
        /// </summary>
        public String Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        /// <summary>
        /// Change name
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { _name = value; }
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
        /// Starts as an empty string, so CPF is never null unless a caller sets it to null.
        /// </summary>
        private String _cpf = "";

        /// <summary>
        /// The constructor. Forces external instantiation by the comm object.
        /// </summary>
        internal MRPRecord_ChangeEmployee()
        {

        }

        /// <summary>
        /// Override to string.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            // CPF is not part of this text, so two records that differ only in CPF print the same.
            string message = "MRP Record - Change Employee";
            message += "\nNSR: " + this.NSR;
            // Only the short date and short time are printed, so seconds do not appear and the
            // format follows the current culture.
            message += "\nDate Time Recording Registry: " + this._dateTimeRecordingRegistry.ToShortDateString() + " " + this._dateTimeRecordingRegistry.ToShortTimeString();
            message += "\nChange Employee Type: " + this._changeEmployeeType.ToString();
            message += "\nPIS: " + this._pis;
            message += "\nName: " + this._name;
            message += "\nIs Valid: " + IsValid;
            // DataArea is passed through the monitoring formatter rather than printed as raw
            // bytes.
            message += "\nData Area: " + Util.ConvertMonitoringMessage(DataArea);
            return message;
        }
    }
}

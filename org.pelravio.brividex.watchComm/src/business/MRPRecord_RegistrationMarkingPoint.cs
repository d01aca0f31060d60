/*
 * Holds one registration marking-point record: the date and time of the mark and a PIS string, on
 * top of the NSR, validity flag and raw data area inherited from MRPRecord. Instances can only be
 * created inside the assembly, and ToString produces a multi-line text dump.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("70A4AE95-F503-4911-B94F-3B2EED132B1F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_RegistrationMarkingPoint : MRPRecord
    {
        private DateTime _dateTimeMarkingPoint;
        private String _pis;

        public DateTime DateTimeMarkingPoint
        {
            get { return _dateTimeMarkingPoint; }
            set { _dateTimeMarkingPoint = value; }
        }

        public String Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        internal MRPRecord_RegistrationMarkingPoint()
            : base()
        {
        }

        public override String ToString()
        {
            String stringDump = "MRP Record - Registration Marking Point";
            stringDump += "\nNSR: " + this.NSR;
            // The short date and time patterns follow the current culture and omit seconds, so two
            // marks within the same minute print alike.
            stringDump += "\nDateTime Marking Point: " + this._dateTimeMarkingPoint.ToShortDateString() + " " + this._dateTimeMarkingPoint.ToShortTimeString();
            stringDump += "\nPIS: " + this.Pis;
            stringDump += "\nIs Valid: " + this.IsValid;
            stringDump += "\nData Area: " + Util.ConvertMonitoringMessage(this.DataArea);
            return stringDump;
        }
    }
}

/*
 * Holds one log record that pairs an employee identifier with the date and time of a marking
 * point. Both values are stored and returned unchanged, with no validation.
 */
using System;
using System.Runtime.InteropServices;
using Inttelix.Device.FaceAccess;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// AutoDual exposes the class to COM through both dispatch and vtable interfaces. The fixed
    /// Guid keeps its COM identity the same from build to build.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("98C78AAB-DD68-4A62-B4E8-D0C5FEE578E4")]
    public class FaceLogRecord
    {
        #region Fields
        private string _employeeId;

        private DateTime _dateTimeMarkingPoint;
        #endregion


        #region Properties

        public string EmployeeId
        {
            get
            {
                return _employeeId;
            }
            set
            {
                _employeeId = value;
            }
        }
        public DateTime DateTimeMarkingPoint
        {
            get
            {
                return _dateTimeMarkingPoint;
            }
            set
            {
                _dateTimeMarkingPoint = value;
            }
        }


        #endregion
    }
}

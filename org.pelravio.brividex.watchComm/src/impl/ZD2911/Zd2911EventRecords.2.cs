/*
 * Holds one ZD2911 log entry: employee id text, the time of the record, an array of log types and
 * an in/out mode. All setters are public and unchecked, and GLogTypeList hands back the same array
 * it was given, so changes to its elements are seen by every holder of that array.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("4B38A418-2296-4fbe-9073-D118BBDB0621")]
    public class Zd2911EventRecords
    {
        private string _employeeId;
        private DateTime _dateTimeRecord;
        /// <summary>
        /// Null until set, because arrays are reference types.
        /// </summary>
        private ZD2911GLogType[] _gLogTypeList;
        private ZD2911IOModeType _iOModeType;

        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        public DateTime DateTimeRecord
        {
            get { return _dateTimeRecord; }
            set { _dateTimeRecord = value; }
        }

        public ZD2911GLogType[] GLogTypeList
        {
            get { return _gLogTypeList; }
            set { _gLogTypeList = value; }
        }

        public ZD2911IOModeType IOModeType
        {
            get { return _iOModeType; }
            set { _iOModeType = value; }
        }
    }
}

/*
 * Plain data holder that pairs an employee id string and a date and time with an array of GLog
 * types and an IOModeType value; no setter validates anything.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [Guid("4B38A418-2296-4fbe-9073-D118BBDB0621")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Zd2911EventRecords 
    {
        
        private string _employeeId;

        public string EmployeeId
        {
            get { return _employeeId;}
            set { _employeeId = value;}
        }

        private DateTime _dateTimeRecord;

        public DateTime DateTimeRecord
        {
            get { return _dateTimeRecord;}
            set { _dateTimeRecord = value;}
        }

        private ZD2911GLogType[] _gLogTypeList;

        /// <summary>
        /// The array is stored and returned as the same reference, so the caller and this object
        /// share it and changes through either show in both; it stays null until set.
        /// </summary>
        public ZD2911GLogType[] GLogTypeList
        {
            get { return _gLogTypeList;}
            set { _gLogTypeList = value;}
        }
        private ZD2911IOModeType _iOModeType;

        public ZD2911IOModeType IOModeType
        {
            get { return _iOModeType;}
            set { _iOModeType = value;}
        }
       

        public Zd2911EventRecords()
        {

        }

    }
}

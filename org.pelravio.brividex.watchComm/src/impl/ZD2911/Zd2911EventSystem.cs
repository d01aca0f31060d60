/*
 * COM-visible holder for one ZD2911 system log entry: the employee and supervisor ids, the log and
 * enrollment types, and the time it was recorded. Every property is a plain read-write field with
 * no checks. The enum properties start at their zero value and the strings at null.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("BA5BEA84-ECAA-4e20-8D25-5F35DD1A5FE2")]
    public class Zd2911EventSystem
    {
        /// <summary>
        /// Public parameterless constructor, which COM needs in order to create the class.
        /// </summary>
        public Zd2911EventSystem() 
        {
        
        }

        private string _employeeId;
        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        private string _supervisorId;
        public string SupervisorId
        {
            get { return _supervisorId; }
            set { _supervisorId = value; }
        }

        private ZD2911SystemLogType _systemLogType;
        public ZD2911SystemLogType SystemLogType
        {
            get { return _systemLogType; }
            set { _systemLogType = value; }
        }

        private ZD2911EnrollType _enrollType;
        public ZD2911EnrollType EnrollType
        {
            get { return _enrollType; }
            set { _enrollType = value; }
        }

        private DateTime _dateTimeRecord;
        public DateTime DateTimeRecord
        {
            get { return _dateTimeRecord; }
            set { _dateTimeRecord = value; }
        }
    }
}

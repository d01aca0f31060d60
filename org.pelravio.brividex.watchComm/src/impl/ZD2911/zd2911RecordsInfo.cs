/*
 * Carries counts for a ZD2911 device: employees, supervisors, fingerprints, cards and passwords,
 * plus current and history counts for system logs and record logs. Each value is an independent
 * settable UInt32 with no validation that starts at zero, so readers see zero for any count that
 * was never assigned.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// AutoDual exposes the properties to COM clients through a generated dual interface, and the
    /// fixed Guid gives the class a constant COM identity.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("1BDD656B-AB8B-48ff-A0D4-561CCA7DDE6A")]

    public class Zd2911RecordsInfo
    {
        private UInt32 _employeesCount;
        public UInt32 EmployeesCount
        {
            get { return _employeesCount; }
            set { _employeesCount = value; }
        }

        private UInt32 _supervisorsCount;
        public UInt32 SupervisorsCount
        {
            get { return _supervisorsCount; }
            set { _supervisorsCount = value; }
        }

        private UInt32 _fingerprintsCount;
        public UInt32 FingerprintsCount
        {
            get { return _fingerprintsCount; }
            set { _fingerprintsCount = value; }
        }

        private UInt32 _cardsCount;
        public UInt32 CardsCount
        {
            get { return _cardsCount; }
            set { _cardsCount = value; }
        }

        private UInt32 _passwordsCount;
        public UInt32 PasswordsCount
        {
            get { return _passwordsCount; }
            set { _passwordsCount = value; }
        }

        private UInt32 _systemLogsCount;
        public UInt32 SystemLogsCount
        {
            get { return _systemLogsCount; }
            set { _systemLogsCount = value; }
        }

        private UInt32 _recordsLogsCount;
        public UInt32 RecordsLogsCount
        {
            get { return _recordsLogsCount; }
            set { _recordsLogsCount = value; }
        }

        /// <summary>
        /// History counts are stored apart from the current system and record log counts, and
        /// nothing here ties the two together.
        /// </summary>
        private UInt32 _historySystemLogsCount;
        public UInt32 HistorySystemLogsCount
        {
            get { return _historySystemLogsCount; }
            set { _historySystemLogsCount = value; }
        }

        private UInt32 _historyRecordsLogsCount;
        public UInt32 HistoryRecordsLogsCount
        {
            get { return _historyRecordsLogsCount; }
            set { _historyRecordsLogsCount = value; }
        }

    }
}

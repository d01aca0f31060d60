/*
 * Carries a device status snapshot: capacities for records, fingerprints and users, occupation
 * counts for master, user, fingerprint and password entries, a record total, firmware and MRP
 * version strings and the device clock. Every property pairs a public getter with an internal
 * setter, so callers outside the assembly can only read what the library filled in.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;


namespace org.pelravio.brividex.watchComm.impl.printpointli
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
     System.Runtime.InteropServices.Guid("01475796-3364-4A9C-8FCC-ADD713548B8E")]
    public class PrintPointLiStatus
    {
        #region Constants

        /// <summary>
        /// Position constants for the status fields; the class itself only carries values set from
        /// inside the library.
        /// </summary>
        internal const short STATUS_RECORD_CAPACITY = 9;
        internal const short STATUS_FINGERPRINT_CAPACITY = 7;
        internal const short STATUS_USERS_CAPACITY = 8;
        internal const short STATUS_MASTER_OCCUPATION = 1;
        internal const short STATUS_PASSWORD_OCCUPATION = 4;
        internal const short STATUS_FINGERPRINT_OCCUPATION = 3;
        internal const short STATUS_USER_OCCUPATION = 2;
        /// <summary>
        /// The eight constants take distinct values from 1 to 9, skipping 5; FirmwareVersion,
        /// MRPVersion and DeviceDateTime have no constant of their own.
        /// </summary>
        internal const short STATUS_RECORDS_TOTAL = 6;

        #endregion

        #region getters e setters

        /// <summary>
        /// Until library code sets them, the counts read 0, the version strings null and the clock
        /// DateTime.MinValue, so a zero cannot be told apart from an unfilled field.
        /// </summary>
        private Int32 _recordsCapacity;
        private Int32 _fingerprintCapacity;
        private Int32 _usersCapacity;
        private Int32 _masterOccupation;
        private Int32 _passwordOccupation;
        private Int32 _fingerprintOccupation;
        private Int32 _userOccupation;
        private String _firmwareVersion;
        private String _mrpVersion;
        private Int32 _recordsTotal;
        private DateTime _deviceDateTime;

        public Int32 RecordsCapacity
        {
            get { return _recordsCapacity; }
            internal set { _recordsCapacity = value; }
        }

        public Int32 FingerprintCapacity
        {
            get { return _fingerprintCapacity; }
            internal set { _fingerprintCapacity = value; }
        }

        public Int32 UsersCapacity
        {
            get { return _usersCapacity; }
            internal set { _usersCapacity = value; }
        }

        /// <summary>
        /// The occupation properties hold counts as plain Int32 values with no range check, so
        /// negative values are stored as given.
        /// </summary>
        public Int32 MasterOccupation
        {
            get { return _masterOccupation; }
            internal set { _masterOccupation = value; }
        }

        public Int32 PasswordOccupation
        {
            get { return _passwordOccupation; }
            internal set { _passwordOccupation = value; }
        }

        public Int32 FingerprintOccupation
        {
            get { return _fingerprintOccupation; }
            internal set { _fingerprintOccupation = value; }
        }

        public Int32 UserOccupation
        {
            get { return _userOccupation; }
            internal set { _userOccupation = value; }
        }

        /// <summary>
        /// Kept as text, so it passes through exactly as assigned, with no parsing or format check.
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            internal set { _firmwareVersion = value; }
        }

        public string MRPVersion
        {
            get { return _mrpVersion; }
            internal set { _mrpVersion = value; }
        }

        /// <summary>
        /// Held apart from RecordsCapacity; nothing here checks that the total stays within the
        /// capacity.
        /// </summary>
        public Int32 RecordsTotal
        {
            get { return _recordsTotal; }
            internal set { _recordsTotal = value; }
        }

        /// <summary>
        /// Clock reading reported by the device when its status was read.
        /// </summary>
        public DateTime DeviceDateTime
        {
            get { return _deviceDateTime; }
            internal set { _deviceDateTime = value; }
        }

        #endregion
    }
}

/*
 * Holds one status snapshot of a device: capacity and occupation counts for records, fingerprints
 * and users, occupation counts for masters and passwords, the firmware version text and the device
 * clock. Every setter is internal, so only code in this assembly fills a snapshot and other
 * callers can only read it. The internal short constants give numeric codes for status items that
 * code in this assembly can use when it reads values into the matching properties.
 */
using System;

namespace org.pelravio.brividex.watchComm.api
{
    public abstract class AbstractCHstatus
    {
        /// <summary>
        /// Internal constants, so code outside this assembly cannot use them; their names pair them
        /// with the properties below.
        /// </summary>
        internal const short STATUS_MASTER_OCCUPATION   = 1;
        internal const short STATUS_USERS_OCCUPATION    = 2;
        internal const short STATUS_FINGERPRINT_OCCUPATION = 3;
        internal const short STATUS_PASSWORD_OCCUPATION = 4;

        internal const short STATUS_RECORD_OCCUPATION   = 6; 
        internal const short STATUS_FINGERPRINT_CAPACITY = 7;
        internal const short STATUS_USERS_CAPACITY = 8;
        internal const short STATUS_RECORD_CAPACITY = 9;
                                                  

        /// <summary>
        /// Until set, the int fields read 0, the firmware string reads null and the device time
        /// reads DateTime.MinValue.
        /// </summary>
        private int _recordsCapacity;
        private int _recordsOccupation;
        private int _fingerprintCapacity;
        private int _usersCapacity;
        private int _usersOccupation;
        private int _masterOccupation;

        private int _passwordOccupation;
        private int _fingerprintOccupation;
        private string _firmwareVersion;
        private DateTime _deviceDateTime;


        /// <summary>
        /// Each public property reads its backing field directly, and its internal setter writes it
        /// without any range check.
        /// </summary>
        public int RecordsCapacity
        {
            get { return _recordsCapacity; }
            internal set { _recordsCapacity = value; }
        }
        public int RecordsOccupation
        {
            get { return _recordsOccupation; }
            internal set { _recordsOccupation = value; }
        }
        public int FingerprintCapacity
        {
            get { return _fingerprintCapacity; }
            internal set { _fingerprintCapacity = value; }
        }
        public int UsersCapacity
        {
            get { return _usersCapacity; }
            internal set { _usersCapacity = value; }
        }
        public int UsersOccupation
        {
            get { return _usersOccupation; }
            internal set { _usersOccupation = value; }
        }
        public int MasterOccupation
        {
            get { return _masterOccupation; }
            internal set { _masterOccupation = value; }
        }
        public int PasswordOccupation
        {
            get { return _passwordOccupation; }
            internal set { _passwordOccupation = value; }
        }
        public int FingerprintOccupation
        {
            get { return _fingerprintOccupation; }
            internal set { _fingerprintOccupation = value; }
        }
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            internal set { _firmwareVersion = value; }
        }
        public DateTime DeviceDateTime
        {
            get { return _deviceDateTime; }
            internal set { _deviceDateTime = value; }
        }
    }
}

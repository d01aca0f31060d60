/*
 * Holds a device's identity, clock, volume, network settings and storage capacity figures as plain
 * properties, pairing each maximum with a current count such as Max_faceregist with
 * Real_faceregist. formatIPAddress is the only behavior: it turns a run of digits into dotted
 * form, works on its argument only and leaves the stored Ip untouched.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class FaceInfo
    {
        private string _dev_id;
        public string Dev_id
        {
            get { return _dev_id; }
            set { _dev_id = value; }
        }

        private DateTime _time;
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        private int _volume;
        public int Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        private string _edition;
        public string Edition
        {
            get { return _edition; }
            set { _edition = value; }
        }

        private int _weigen;
        public int Weigen
        {
            get { return _weigen; }
            set { _weigen = value; }
        }

        private string _ip;
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        private string _gateway;
        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        private string _netmask;
        public string Netmask
        {
            get { return _netmask; }
            set { _netmask = value; }
        }

        private string _mac;
        public string Mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private int _max_managernum;
        public int Max_managernum
        {
            get { return _max_managernum; }
            set { _max_managernum = value; }
        }

        private int _managernum;
        public int Managernum
        {
            get { return _managernum; }
            set { _managernum = value; }
        }

        /// <summary>
        /// The Max_ and Real_ pairs have independent setters; nothing keeps a Real_ value at or
        /// below its Max_ value.
        /// </summary>
        private long _max_faceregist;
        public long Max_faceregist
        {
            get { return _max_faceregist; }
            set { _max_faceregist = value; }
        }

        private long _real_faceregist;
        public long Real_faceregist
        {
            get { return _real_faceregist; }
            set { _real_faceregist = value; }
        }

        private long _max_facerecord;
        public long Max_facerecord
        {
            get { return _max_facerecord; }
            set { _max_facerecord = value; }
        }

        private long _real_facerecord;
        public long Real_facerecord
        {
            get { return _real_facerecord; }
            set { _real_facerecord = value; }
        }

        private long _max_cardregist;
        public long Max_cardregist
        {
            get { return _max_cardregist; }
            set { _max_cardregist = value; }
        }

        private long _real_cardregist;
        public long Real_cardregist
        {
            get { return _real_cardregist; }
            set { _real_cardregist = value; }
        }

        private long _max_photorecord;

        public long Max_photorecord
        {
            get { return _max_photorecord; }
            set { _max_photorecord = value; }
        }

        private long _real_photorecord;

        public long Real_photorecord
        {
            get { return _real_photorecord; }
            set { _real_photorecord = value; }
        }

        public string formatIPAddress(string ip)
        {

            // A string shorter than nine characters makes one of the Insert calls throw
            // ArgumentOutOfRangeException, and leading zeros inside each octet are kept, not
            // trimmed.
            ip = ip.Insert(3, ".");
            ip = ip.Insert(7, ".");
            ip = ip.Insert(11, ".");

            return ip;
        }
    }
}

/*
 * Base record with an NSR string, a validity flag and a raw data byte array. Derived records such
 * as the sensitive-event record add typed fields on top.
 */
namespace org.pelravio.brividex.watchComm.business {
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("79A02533-D650-40a1-B7F2-E784083D69F5")]
    public class MRPRecord {
        private string _nsr;
        /// <summary>
        /// A new record counts as valid until a caller sets IsValid to false.
        /// </summary>
        private bool _isValid = true;
        private byte[] _dataArea;

        public string NSR {
            get { return _nsr; }
            set { _nsr = value; }
        }

        public bool IsValid {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public byte[] DataArea {
            get { return _dataArea; }
            set { _dataArea = value; }
        }
    }
}

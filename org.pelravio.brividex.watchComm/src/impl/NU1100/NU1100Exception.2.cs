/*
 * Exception for NU1100 device errors that COM clients can see, built on COMException so the error
 * code is kept as its HResult. Only the two-argument constructor also sets ErrorType from that
 * code; the others leave it at zero, which no named member uses. GetErrorDescription turns a
 * numeric code into English text, and AddIdError collects messages per ID in IdsWithError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [Guid("707287AC-0639-4c29-B695-27D8D7EE287A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]

    public class NU1100Exception : COMException
    {
        public NU1100Exception() : base() { }
        public NU1100Exception(string message) : base(message) { }
        /// <summary>
        /// Passing 3 stores 3 as the HResult and sets ErrorType to ERR_READ_FAIL; an unlisted code
        /// such as 42 still casts without error, leaving an unnamed value.
        /// </summary>
        public NU1100Exception(string message, int errorCode) : base(message, errorCode) { this.ErrorType = (TypeErrorCode)errorCode; }

        public enum TypeErrorCode
        {
            ERR_COMPORT_ERROR = 1,
            ERR_WRITE_FAIL = 2,
            ERR_READ_FAIL = 3,
            ERR_INVALID_PARAM = 4,
            ERR_NON_CARRYOUT = 5,
            ERR_LOG_END = 6,
            ERR_MEMORY = 7,
            ERR_MULTIUSER = 8,

            ERR_NO_DEVICE = 100,

            ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID = 101,
            ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID = 102
        };

        /// <summary>
        /// Only settable from inside this class; the constructor with an error code sets it from
        /// that code.
        /// </summary>
        public TypeErrorCode ErrorType { get; private set; }
        public Dictionary<int, String> IdsWithError = new Dictionary<int,string>();

        /// <summary>
        /// Takes any int, not only enum values: 7 gives "Memory error.", while 0 or 42 fall to the
        /// default text.
        /// </summary>
        public static String GetErrorDescription(int ErrorCode)
        {

            switch (ErrorCode)
            {
                case (int)TypeErrorCode.ERR_COMPORT_ERROR: return "Comport error.";
                case (int)TypeErrorCode.ERR_WRITE_FAIL: return "Write fail error.";
                case (int)TypeErrorCode.ERR_READ_FAIL: return "Read fail error.";
                case (int)TypeErrorCode.ERR_INVALID_PARAM: return "Invalid param error.";
                case (int)TypeErrorCode.ERR_NON_CARRYOUT: return "Non carryout error.";
                case (int)TypeErrorCode.ERR_LOG_END: return "Log end error.";
                case (int)TypeErrorCode.ERR_MEMORY: return "Memory error.";
                case (int)TypeErrorCode.ERR_MULTIUSER: return "Mult user error.";
                case (int)TypeErrorCode.ERR_NO_DEVICE: return "No Device error.";
                case (int)TypeErrorCode.ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID: return "Biometric data length invalid.";
                case (int)TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID: return "Biometric id invalid.";
                default: return "Error not reported by manufacturer.";
            }
        }

        /// <summary>
        /// A repeated ID makes Add throw and the empty catch swallows it, so each ID keeps its
        /// first message.
        /// </summary>
        public void AddIdError(int id, String error)
        {
            try
            {
                IdsWithError.Add(id, error);
            }
            catch { }
        }
    }
}

/*
 * Carries a COM-visible device error with a typed error code, a static lookup from code to message
 * text, and a per-instance map of ids to their error messages. Callers build it with a message and
 * a numeric code, then may add per-id errors before throwing it.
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
        public NU1100Exception()
        {
        }

        public NU1100Exception(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Only this constructor sets ErrorType. The other two leave it at 0, which matches no enum
        /// member.
        /// </summary>
        public NU1100Exception(string message, int errorCode)
            : base(message, errorCode)
        {
            // The cast does not validate the number. An unlisted code such as 9 becomes an unnamed
            // enum value instead of failing.
            this.ErrorType = (TypeErrorCode)errorCode;
        }

        public enum TypeErrorCode
        {
            ERR_COMPORT_ERROR = 0x1,
            ERR_WRITE_FAIL = 0x2,
            ERR_READ_FAIL = 0x3,
            ERR_INVALID_PARAM = 0x4,
            ERR_NON_CARRYOUT = 0x5,
            ERR_LOG_END = 0x6,
            ERR_MEMORY = 0x7,
            ERR_MULTIUSER = 0x8,
            ERR_NO_DEVICE = 0x64,
            ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID = 0x65,
            ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID = 0x66
        }

        public TypeErrorCode ErrorType { get; private set; }

        /// <summary>
        /// Matches the raw number against each enum value. For example, 0x64 (100) returns "No
        /// Device error.", while 9 or 0 falls to the default text. The lookup does not depend on
        /// any instance.
        /// </summary>
        public static string GetErrorDescription(int ErrorCode)
        {
            int errorCode = ErrorCode;

            switch (errorCode)
            {
                case (int)NU1100Exception.TypeErrorCode.ERR_COMPORT_ERROR: return "Comport error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_WRITE_FAIL: return "Write fail error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_READ_FAIL: return "Read fail error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_INVALID_PARAM: return "Invalid param error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_NON_CARRYOUT: return "Non carryout error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_LOG_END: return "Log end error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_MEMORY: return "Memory error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_MULTIUSER: return "Mult user error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_NO_DEVICE: return "No Device error.";
                case (int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID: return "Biometric data length invalid.";
                case (int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID: return "Biometric id invalid.";
                default: return "Error not reported by manufacturer.";
            }

        }

        /// <summary>
        /// Public and created with each exception instance, so every thrown exception carries its
        /// own id-to-message map.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> IdsWithError = new System.Collections.Generic.Dictionary<int, string>();

        public void AddIdError(int id, string error)
        {
            // Dictionary.Add throws on a duplicate key, and the empty catch discards that. The
            // first message recorded for an id is kept, and later ones for the same id are dropped
            // without notice.
            try
            {
                this.IdsWithError.Add(id, error);
            }
            catch
            {
            }
        }

    }
}

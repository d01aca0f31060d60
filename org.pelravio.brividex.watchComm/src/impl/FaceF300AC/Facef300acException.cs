/*
 * Defines the exception for failures on the FaceF300AC device. It is a COMException that can carry
 * one of the TypeErrorCode values both as its HRESULT and as the typed ErrorType property, so COM
 * clients and .NET callers see the same number.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.FaceF300AC
{
    [Guid("ECAEECB9-B0A8-43da-936D-5AAC52ED7E78")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceF300ACException : COMException
    {
        /// <summary>
        /// The codes are negative and grouped by origin. Each value from -1001 to -1072 names one
        /// failed device operation, -2000 is a command timeout, and -5000 and -5001 cover an
        /// unsupported command and a lost connection. The numbering has gaps (-1004 and -1006 have
        /// no member), so casting an arbitrary int can give an unnamed value.
        /// </summary>
        public enum TypeErrorCode
        {
            /* Erro do ZKLIB  */
            QUERYROOMID = -1001,
            QUARTONOCONFIGURED = -1002,
            INITCAPTURE = -1003,
            CONNNEGOTIATED = -1005,
            SETDATETIME = -1007,
            RESET = -1008,
            VERIFYERROR = -1009,
            UNLOCKDOOR = -1010,
            KEYCRYPTINVALID = -1011,
            CLEARDATA = -1012,
            GETSYSTEMLOG = -1013,
            GETPERSONALLDATA = -1014,
            SETCAPTURESTATE = -1015,
            GETDATETIME = -1016,
            GETLANGUAGE = -1017,
            SETLANGUAGE = -1018,
            GETSOUNDVOLUME = -1019,
            SETSOUNDVOLUME = -1020,
            SETREVERIFYTIME = -1021,
            GETREVERIFYTIME = -1022,
            SETMASTERPIN = -1023,
            GETMASTERPIN = -1024,
            CLEARALLREGISTERS = -1025,
            CLEARRANGEREGISTERS = -1026,
            QUERYIDRANGEREGISTERS = -1027,
            SETVERIFICATIONLOGWARN = -1028,
            GETVERIFICATIONLOGWARN = -1029,
            GETALLREGISTERS = -1030,
            UPDATEFIRMWARE = -1031,
            SETSYNCPERIOD = -1032,
            GETSYNCPERIOD = -1033,
            SETAUTOSLEEP = -1034,
            GETAUTOSLEEP = -1035,
            GETSYSTEMLOGWARN = -1036,
            SETSYSTEMLOGWARN = -1037,
            GETLOCKRELEASETIME = -1038,
            SETLOCKRELEASETIME = -1039,
            GETDOOROPENTIMEOUT = -1040,
            SETDOOROPENTIMEOUT = -1041,
            SETDOORSENSORTYPE = -1042,
            GETDOORSENSORTYPE = -1043,
            SETWATCHTAMPER = -1044,
            GETWATCHTAMPER = -1045,
            SETWIEGANDTYPE = -1046,
            GETWIEGANDTYPE = -1047,
            RESTART = -1048,
            SETVERIFYMODE = -1049,
            GETVERIFYMODE = -1050,
            SETCAMERALED = -1051,
            SETPHOTOSETTING = -1052,
            GETPHOTOSETTING = -1053,
            SETBELLS = -1054,
            GETBELLS = -1055,
            SETAUTOCHANGETIMEMODE = -1056,
            GETAUTOCHANGETIMEMODE = -1057,
            GETFIRMWAREVERSION = -1058,
            QUERYIDRANGESYSLOGS = -1059,
            PING = -1060,
            SLEEP = -1061,
            TASKDISPATCHPERSON = -1062,
            GETVOLTAGE = -1063,
            GETALLPERSONS = -1064,
            EXCLUDEPERSON = -1065,
            TASKEXCLUDEPERSONLIST = -1066,
            INCLUDEFACEBYID = -1067,
            EXCLUDEFACEBYID = -1068,
            DELETEREGISTERBYID = -1069,
            DOWNLOADALTERFACEDATA = -1070,
            DELETESYSLOGSBYID = -1071,
            CLEARALLSYSLOGS = -1072,


            /* Erros gerados por nos */
            TIMEOUT_CMD = -2000,

            COMMAND_NO_SUPPORTED = -5000,
            DISCONNECTED = -5001,
        }

        /// <summary>
        /// Only the message-and-code constructor sets this. The other three leave it at the default
        /// 0, which is not a member of TypeErrorCode.
        /// </summary>
        public TypeErrorCode ErrorType { get; private set; }

        public FaceF300ACException() { }
        public FaceF300ACException(string message) : base(message) { }
        public FaceF300ACException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Passes the code on as the HRESULT, so the base ErrorCode equals (int)ErrorType, for
        /// example -5001 for DISCONNECTED.
        /// </summary>
        public FaceF300ACException(string message, TypeErrorCode ErrorCode) : base(message, (int)ErrorCode) { ErrorType = ErrorCode; }
    }
}

/*
 * Declares entry points of the native SBXPC.dll as static extern methods through P/Invoke, which
 * NU1100Protocol calls directly, passing its watchAddress as dwMachineNumber. The functions come
 * in two patterns: single get or set calls that return a success flag, and list readers, where a
 * Read… call loads data in the DLL and a Get… call returns one item per call until it returns
 * false. Buffers are arrays the caller allocates, sized by the constants below.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    /// <summary>
    /// Calls into the NU1100 device DLL (SBXPC). Only the functions the library calls are declared.
    /// Every call names the device by the machine number it was connected with; a false result
    /// leaves the reason in GetLastError (the codes of NU1100Exception.TypeErrorCode).
    /// </summary>
    public class NU1100SBXPCDLLImport
    {
        /// <summary>
        /// The DLL is looked up by this file name when a method is first called, not when the class
        /// is loaded; if it cannot be found, that call throws DllNotFoundException.
        /// </summary>
        const String Dll = "SBXPC.dll";

        /// <summary>Size in bytes of one fingerprint template (backup numbers 0 to 9).</summary>
        public const int TemplateSize = 1404;

        /// <summary>Number of values in a long-info block (LongStructTypeEnum).</summary>
        public const int LongInfoSize = 256;

        [DllImport(Dll, EntryPoint = "ConnectTcpip")]
        public static extern bool ConnectTcpip(int dwMachineNumber, string lpszIPAddress, int dwPortNumber, int dwPassWord);

        [DllImport(Dll, EntryPoint = "Disconnect")]
        public static extern void Disconnect(int dwMachineNumber);

        /// <summary>
        /// Only meaningful right after a call has returned false; Check reads it at that point.
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetLastError")]
        public static extern void GetLastError(ref int dwErrorCode);

        [DllImport(Dll, EntryPoint = "GetDeviceStatus")]
        public static extern bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue);

        [DllImport(Dll, EntryPoint = "GetDeviceInfo")]
        public static extern bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue);

        [DllImport(Dll, EntryPoint = "SetDeviceInfo")]
        public static extern bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue);

        [DllImport(Dll, EntryPoint = "GetDeviceTime")]
        public static extern bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond);

        [DllImport(Dll, EntryPoint = "SetDeviceTime1")]
        public static extern bool SetDeviceTime1(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond);

        [DllImport(Dll, EntryPoint = "GetSerialNumber")]
        public static extern bool GetSerialNumber(int dwMachineNumber, byte[] lpszSerialNumber);

        [DllImport(Dll, EntryPoint = "GetProductCode")]
        public static extern bool GetProductCode(int dwMachineNumber, byte[] lpszProductCode);

        /// <summary>
        /// Returns the value itself rather than a success flag, so there is no failure result to
        /// check.
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetBackupNumber")]
        public static extern int GetBackupNumber(int dwMachineNumber);

        /// <summary>
        /// A C# bool is marshalled by default as a 4-byte Win32 BOOL, both for this argument and
        /// for the return values.
        /// </summary>
        [DllImport(Dll, EntryPoint = "ReadGeneralLogData")]
        public static extern bool ReadGeneralLogData(int dwMachineNumber, bool bReadMark);

        /// <summary>
        /// Returns false when no record is left; the ref arguments are overwritten on each
        /// successful call.
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetGeneralLogData")]
        public static extern bool GetGeneralLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode,
            ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond);

        [DllImport(Dll, EntryPoint = "ReadSuperLogData")]
        public static extern bool ReadSuperLogData(int dwMachineNumber);

        [DllImport(Dll, EntryPoint = "GetSuperLogData")]
        public static extern bool GetSuperLogData(int dwMachineNumber, ref int dwTMachineNumber, ref int dwSEnrollNumber, ref int dwManipulation, ref int dwBackupNumber,
            ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond);

        [DllImport(Dll, EntryPoint = "EmptySuperLogData")]
        public static extern bool EmptySuperLogData(int dwMachineNumber);

        [DllImport(Dll, EntryPoint = "ReadAllUserID")]
        public static extern bool ReadAllUserID(int dwMachineNumber);

        [DllImport(Dll, EntryPoint = "GetAllUserID")]
        public static extern bool GetAllUserID(int dwMachineNumber, ref int dwEnrollNumber, ref int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnable);

        /// <summary>
        /// dwEnrollData may be null when only the password or card value is wanted; a C# long is 64
        /// bits.
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetEnrollData")]
        public static extern bool GetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwBackupNumber, ref int dwMachinePrivilege, byte[] dwEnrollData, ref long dwPassWord);

        [DllImport(Dll, EntryPoint = "SetEnrollData")]
        public static extern bool SetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, byte[] dwEnrollData, long dwPassWord);

        [DllImport(Dll, EntryPoint = "DeleteEnrollData")]
        public static extern bool DeleteEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwBackupNumber);

        [DllImport(Dll, EntryPoint = "EmptyEnrollData")]
        public static extern bool EmptyEnrollData(int dwMachineNumber);

        [DllImport(Dll, EntryPoint = "ClearKeeperData")]
        public static extern bool ClearKeeperData(int dwMachineNumber);

        /// <summary>
        /// The byte array is passed as a pointer to its first element, so the caller fixes its size
        /// (64 in NU1100Protocol).
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetUserName")]
        public static extern bool GetUserName(int dwMachineNumber, int dwEnrollNumber, byte[] lpszUserName);

        [DllImport(Dll, EntryPoint = "SetUserName")]
        public static extern bool SetUserName(int dwMachineNumber, int dwEnrollNumber, byte[] lpszUserName);

        [DllImport(Dll, EntryPoint = "GetUserCtrl")]
        public static extern bool GetUserCtrl(int dwMachineNumber, int dwEnrollNumber, ref int dwWeek1, ref int dwWeek2);

        [DllImport(Dll, EntryPoint = "SetUserCtrl")]
        public static extern bool SetUserCtrl(int dwMachineNumber, int dwEnrollNumber, int dwWeek1, int dwWeek2);

        [DllImport(Dll, EntryPoint = "GetDoorStatus")]
        public static extern bool GetDoorStatus(int dwMachineNumber, int dwDoorNumber, ref int dwStatus);

        [DllImport(Dll, EntryPoint = "SetDoorStatus")]
        public static extern bool SetDoorStatus(int dwMachineNumber, int dwDoorNumber, int dwStatus);

        /// <summary>
        /// dwValues must hold LongInfoSize ints; slot 0 is the entry count.
        /// </summary>
        [DllImport(Dll, EntryPoint = "GetDeviceLongInfo")]
        public static extern bool GetDeviceLongInfo(int dwMachineNumber, int dwInfo, int[] dwValues);

        [DllImport(Dll, EntryPoint = "SetDeviceLongInfo")]
        public static extern bool SetDeviceLongInfo(int dwMachineNumber, int dwInfo, int[] dwValues);
    }
}

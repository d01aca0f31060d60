/*
 * Exposes the functions of the native plcommpro.dll as static methods. Each export is declared
 * twice, once from an X86 path and once from an X64 path. Every public wrapper picks the matching
 * declaration at call time from the process pointer size, so only the library for the running
 * bitness gets loaded. Each wrapper turns an AccessViolationException from native code into a
 * plain Exception with the message "Unknown error" and rethrows any other exception unchanged.
 * Connect and Disconnect share one static handle, so at most one cached connection exists per
 * process.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.InBio {

    public class InBioDLLImport : IDisposable
    {
        /// <summary>
        /// These hold the result of the last native Connect and the parameter string it was opened
        /// with, shared by every caller in the process.
        /// </summary>
        static IntPtr pointer;
        static string pointerParameters;
        /// <summary>
        /// Only the path that matches the process bitness is ever called through the wrappers
        /// below.
        /// </summary>
        const String Dll64 = @"ZkemkeeperAnyCpu//X64//plcommpro.dll";
        const String Dll32 = @"ZkemkeeperAnyCpu//X86//plcommpro.dll";

        /// <summary>
        /// No CharSet is given, so string arguments are marshaled with the default ANSI character
        /// set.
        /// </summary>
        [DllImport(Dll32, EntryPoint = "Connect")]
        static extern IntPtr _Connect(string Parameters);

        [DllImport(Dll64, EntryPoint = "Connect")]
        static extern IntPtr _Connect64(string Parameters);

        [DllImport(Dll32, EntryPoint = "PullLastError")]
        static extern int _PullLastError();

        [DllImport(Dll64, EntryPoint = "PullLastError")]
        static extern int _PullLastError64();

        /// <summary>
        /// A ref byte parameter passes the address of a single byte. Callers pass the first element
        /// of a buffer array, and its length goes in the size argument.
        /// </summary>
        [DllImport(Dll32, EntryPoint = "GetDeviceParam")]
        static extern int _GetDeviceParam(IntPtr h, ref byte buffer, int buffersize, string itemvalues);

        [DllImport(Dll64, EntryPoint = "GetDeviceParam")]
        static extern int _GetDeviceParam64(IntPtr h, ref byte buffer, int buffersize, string itemvalues);

        [DllImport(Dll32, EntryPoint = "Disconnect")]
        static extern void _Disconnect(IntPtr h);

        [DllImport(Dll64, EntryPoint = "Disconnect")]
        static extern void _Disconnect64(IntPtr h);

        [DllImport(Dll32, EntryPoint = "SetDeviceParam")]
        static extern int _SetDeviceParam(IntPtr h, string itemvalues);

        [DllImport(Dll64, EntryPoint = "SetDeviceParam")]
        static extern int _SetDeviceParam64(IntPtr h, string itemvalues);

        [DllImport(Dll32, EntryPoint = "ControlDevice")]
        static extern int _ControlDevice(IntPtr h, int operationid, int param1, int param2, int param3, int param4, string options);

        [DllImport(Dll64, EntryPoint = "ControlDevice")]
        static extern int _ControlDevice64(IntPtr h, int operationid, int param1, int param2, int param3, int param4, string options);

        [DllImport(Dll32, EntryPoint = "GetDeviceDataCount")]
        static extern int _GetDeviceDataCount(IntPtr h, string tablename, string filter, string options);

        [DllImport(Dll64, EntryPoint = "GetDeviceDataCount")]
        static extern int _GetDeviceDataCount64(IntPtr h, string tablename, string filter, string options);

        [DllImport(Dll32, EntryPoint = "GetDeviceData")]
        static extern int _GetDeviceData(IntPtr h, ref byte buffer, int buffersize, string tablename, string filename, string filter, string options);

        [DllImport(Dll64, EntryPoint = "GetDeviceData")]
        static extern int _GetDeviceData64(IntPtr h, ref byte buffer, int buffersize, string tablename, string filename, string filter, string options);

        [DllImport(Dll32, EntryPoint = "SetDeviceData")]
        static extern int _SetDeviceData(IntPtr h, string tablename, string data, string options);
        
        [DllImport(Dll64, EntryPoint = "SetDeviceData")]
        static extern int _SetDeviceData64(IntPtr h, string tablename, string data, string options);
        
        [DllImport(Dll32, EntryPoint = "GetRTLog")]
        static extern int _GetRTLog(IntPtr h, ref byte buffer, int buffersize);

        [DllImport(Dll64, EntryPoint = "GetRTLog")]
        static extern int _GetRTLog64(IntPtr h, ref byte buffer, int buffersize);

        [DllImport(Dll32, EntryPoint = "SearchDevice")]
        static extern int _SearchDevice(string commtype, string address, ref byte buffer);

        [DllImport(Dll64, EntryPoint = "SearchDevice")]
        static extern int _SearchDevice64(string commtype, string address, ref byte buffer);

        [DllImport(Dll32, EntryPoint = "ModifyIPAddress")]
        static extern int _ModifyIPAddress(string commtype, string address, string buffer);

        [DllImport(Dll64, EntryPoint = "ModifyIPAddress")]
        static extern int _ModifyIPAddress64(string commtype, string address, string buffer);

        /// <summary>
        /// Here the size is passed by reference, so the native function can both read it and change
        /// it.
        /// </summary>
        [DllImport(Dll32, EntryPoint = "GetDeviceFileData")]
        static extern int _GetDeviceFileData(IntPtr h, ref byte buffer, ref int buffersize, string filename, string options);

        [DllImport(Dll64, EntryPoint = "GetDeviceFileData")]
        static extern int _GetDeviceFileData64(IntPtr h, ref byte buffer, ref int buffersize, string filename, string options);

        [DllImport(Dll32, EntryPoint = "SetDeviceFileData")]
        static extern int _SetDeviceFileData(IntPtr h, string filename, ref byte buffer, int buffersize, string options);

        [DllImport(Dll64, EntryPoint = "SetDeviceFileData")]
        static extern int _SetDeviceFileData64(IntPtr h, string filename, ref byte buffer, int buffersize, string options);

        [DllImport(Dll32, EntryPoint = "DeleteDeviceData")]
        static extern int _DeleteDeviceData(IntPtr h, string tablename, string data, string options);

        [DllImport(Dll64, EntryPoint = "DeleteDeviceData")]
        static extern int _DeleteDeviceData64(IntPtr h, string tablename, string data, string options);

        /// <summary>
        /// The data array is marshaled as a pointer to its contents, with fileLen passed alongside
        /// it.
        /// </summary>
        [DllImport(Dll32, EntryPoint = "ProcessBackupData")]
        static extern int _ProcessBackupData(byte[] data, int fileLen, ref byte Buffer, int BufferSize);

        [DllImport(Dll64, EntryPoint = "ProcessBackupData")]
        static extern int _ProcessBackupData64(byte[] data, int fileLen, ref byte Buffer, int BufferSize);

        /// <summary>
        /// IntPtr is 8 bytes in a 64-bit process and 4 bytes in a 32-bit one, and the wrappers
        /// check this on every call.
        /// </summary>
        public static bool Is64BitProcess()
        {
            return Marshal.SizeOf(typeof(IntPtr)) == 8;
        }

        /// <summary>
        /// Reuses the cached handle when it is non-zero and the parameters match; otherwise it
        /// opens a new native connection. Example: calling Connect("A") twice makes one native
        /// call, and a later Connect("B") replaces the cache. A zero result is cached too, so the
        /// next call tries again.
        /// </summary>
        public static IntPtr Connect(string Parameters) {
            try {
                if (pointer == IntPtr.Zero || Parameters != pointerParameters) {
                    pointerParameters = Parameters;
                    if (Is64BitProcess()) {
                        pointer = InBioDLLImport._Connect64(Parameters);

                    } else {
                        pointer = InBioDLLImport._Connect(Parameters);
                    } 
                }
                return pointer;
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Forwards to PullLastError with no arguments and returns the result unchanged; nothing is
        /// kept on the managed side.
        /// </summary>
        public static int PullLastError() {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._PullLastError64();
                } else {
                    return InBioDLLImport._PullLastError();
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Passes the handle, buffer address, size and item string straight through and returns the
        /// native result unchanged.
        /// </summary>
        public static int GetDeviceParam(IntPtr h, ref byte buffer, int buffersize, string itemvalues) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._GetDeviceParam64(h, ref buffer, buffersize, itemvalues);
                } else {
                    return InBioDLLImport._GetDeviceParam(h, ref buffer, buffersize, itemvalues);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Clears the cached handle whatever h was, so the next Connect opens a new connection even
        /// with the same parameters. If the native call throws, the cache stays set.
        /// </summary>
        public static void Disconnect(IntPtr h) {
            try {
                if (Is64BitProcess()) {
                    InBioDLLImport._Disconnect64(h);
                } else {
                    InBioDLLImport._Disconnect(h);
                }
                pointer = IntPtr.Zero;
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Does not touch the cached handle, so h can be any handle the caller holds.
        /// </summary>
        public static int SetDeviceParam(IntPtr h, string itemvalues) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._SetDeviceParam64(h, itemvalues);
                } else {
                    return InBioDLLImport._SetDeviceParam(h, itemvalues);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// The four integer arguments and the options string reach the native call unchanged.
        /// </summary>
        public static int ControlDevice(IntPtr h, int operationid, int param1, int param2, int param3, int param4, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._ControlDevice64(h, operationid, param1, param2, param3, param4, options);
                } else {
                    return InBioDLLImport._ControlDevice(h, operationid, param1, param2, param3, param4, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Returns whatever int the native call gives, without translating it.
        /// </summary>
        public static int GetDeviceDataCount(IntPtr h, string tablename, string filter, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._GetDeviceDataCount64(h, tablename, filter, options);
                } else {
                    return InBioDLLImport._GetDeviceDataCount(h, tablename, filter, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// The buffer has to be at least buffersize bytes long, because the native call receives
        /// only that size and the address of the buffer's first byte.
        /// </summary>
        public static int GetDeviceData(IntPtr h, ref byte buffer, int buffersize, string tablename, string filename, string filter, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._GetDeviceData64(h, ref buffer, buffersize, tablename, filename, filter, options);
                } else {
                    return InBioDLLImport._GetDeviceData(h, ref buffer, buffersize, tablename, filename, filter, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        public static int SetDeviceData(IntPtr h, string tablename, string data, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._SetDeviceData64(h, tablename, data, options);
                } else {
                    return InBioDLLImport._SetDeviceData(h, tablename, data, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Uses the same buffer convention as GetDeviceData, but without table or filter arguments.
        /// </summary>
        public static int GetRTLog(IntPtr h, ref byte buffer, int buffersize) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._GetRTLog64(h, ref buffer, buffersize);
                } else {
                    return InBioDLLImport._GetRTLog(h, ref buffer, buffersize);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Takes no connection handle, so it can run before Connect.
        /// </summary>
        public static int SearchDevice(string commtype, string address, ref byte buffer) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._SearchDevice64(commtype, address, ref buffer);
                } else {
                    return InBioDLLImport._SearchDevice(commtype, address, ref buffer);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Also takes no handle; all three arguments are strings passed as ANSI text.
        /// </summary>
        public static int ModifyIPAddress(string commtype, string address, string buffer) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._ModifyIPAddress64(commtype, address, buffer);
                } else {
                    return InBioDLLImport._ModifyIPAddress(commtype, address, buffer);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Because buffersize is passed by reference, after return the caller's variable holds
        /// whatever value the native call left in it.
        /// </summary>
        public static int GetDeviceFileData(IntPtr h, ref byte buffer, ref int buffersize, string filename, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._GetDeviceFileData64(h, ref buffer, ref buffersize, filename, options);
                } else {
                    return InBioDLLImport._GetDeviceFileData(h, ref buffer, ref buffersize, filename, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Sends buffersize bytes starting at buffer, and the size goes by value here, unlike in
        /// GetDeviceFileData.
        /// </summary>
        public static int SetDeviceFileData(IntPtr h, string filename, ref byte buffer, int buffersize, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._SetDeviceFileData64(h, filename, ref buffer, buffersize, options);
                } else {
                    return InBioDLLImport._SetDeviceFileData(h, filename, ref buffer, buffersize, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Takes the same arguments as SetDeviceData: a handle, a table name, a data string and
        /// options.
        /// </summary>
        public static int DeleteDeviceData(IntPtr h, string tablename, string data, string options) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._DeleteDeviceData64(h, tablename, data, options);
                } else {
                    return InBioDLLImport._DeleteDeviceData(h, tablename, data, options);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Uses no connection handle. data goes as a whole array, while Buffer goes as the address
        /// of one byte with BufferSize beside it.
        /// </summary>
        public static int ProcessBackupData(byte[] data, int fileLen, ref byte Buffer, int BufferSize) {
            try {
                if (Is64BitProcess()) {
                    return InBioDLLImport._ProcessBackupData64(data, fileLen, ref Buffer, BufferSize);
                } else {
                    return InBioDLLImport._ProcessBackupData(data, fileLen, ref Buffer, BufferSize);
                } 
            } catch (AccessViolationException) {
                throw new Exception("Unknown error");
            } catch (Exception) {
                throw;
            } finally {
            }
        }

        /// <summary>
        /// Only writes "Dispose" to the console and leaves the static handle alone, so Disconnect
        /// is still needed to close a connection.
        /// </summary>
        public void Dispose(){
            Console.WriteLine("Dispose");
        }
    }
}

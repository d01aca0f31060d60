/*
 * Exposes device-specific operations for two clock protocols, ZD2911 and NU1100, as methods of the
 * shared WatchComm class. Each method passes its call through to the method of the same name on
 * the protocol field. Every method first requires protocol and its Comm channel to be non-null,
 * then requires protocol.Type to match the method's clock family, throwing
 * InvalidOperationException or ArgumentException otherwise. Device calls then follow one pattern.
 * When connectionType is DisconnectedMode, a connection is opened before the request and closed in
 * a finally block afterward; in other modes the existing connection is used as is. The channel
 * timeout is set to generalTimeout before each device request, while the four pen-drive file
 * conversions skip both the connection and timeout steps.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.ZD2911;
using org.pelravio.brividex.watchComm.impl.NU1100;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        #region ZD2911 protocol

        /// <summary>
        /// Switches the ZD2911 alarm-in-standby setting on or off, forwarding the bool unchanged.
        /// It uses the shared open, set timeout, call, close sequence, so in DisconnectedMode each
        /// call costs one full connect and disconnect.
        /// </summary>
        public void Zd2911EnableAlarmInStandBy(bool enable)
        {
            // The null test comes before the type test because reading protocol.Type on a null
            // protocol would throw NullReferenceException instead of the InvalidOperationException
            // raised here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // A wrong clock family raises ArgumentException, while a missing protocol or channel
            // raises InvalidOperationException, so a caller catching only one of these types will
            // not see the other.
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                // Opening sits inside try, so the finally block also runs when
                // OpenConnectionDisconnectedMode throws, and CloseConnectionDisconnectedMode is
                // then still called after the failed open.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                // The timeout is set after the open and right before the request, so the request
                // runs with generalTimeout whatever value the channel held before.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911EnableAlarmInStandBy(enable);
            }
            finally
            {
                // connectionType is read again here rather than cached at the start, so the close
                // decision uses its value at the moment the finally block runs.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Sends a standby time in minutes to the ZD2911 clock. The byte parameter limits the value
        /// to 0–255 by its type; no further range check is done here, and zero is forwarded like
        /// any other value.
        /// </summary>
        public void Zd2911SetStandbyTime(byte timeMinutes)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetStandbyTime(timeMinutes);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Same sequence as Zd2911SetStandbyTime, but the minutes arrive as an int and go to
        /// protocol without any range or sign check, so negative or large values reach the protocol
        /// layer unchanged.
        /// </summary>
        public void Zd2911SetReverifyTime(int timeMinutes)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetReverifyTime(timeMinutes);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads record information from the ZD2911 clock and returns the protocol's result object
        /// exactly as received.
        /// </summary>
        public Zd2911RecordsInfo Zd2911GetRecordsInformation()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                // The return value is computed before the finally block runs, so in
                // DisconnectedMode the connection is closed only after the device has answered. An
                // exception from the request still passes through finally and triggers the close.
                return protocol.Zd2911GetRecordsInformation();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads a pen-drive fingerprint file at filePath into a list via protocol. No connection
        /// is opened and no timeout is set, yet protocol.Comm must still be non-null to pass the
        /// guard. filePath is not checked here.
        /// </summary>
        public List<Zd2911EmployeeFingerPrintList> ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(string filePath)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            // Because this path skips the connection steps, it runs the same way in every
            // connection mode.
            return protocol.ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(filePath);
        }

        /// <summary>
        /// Writes the given employee fingerprint lists to a pen-drive file at filePath through
        /// protocol, the reverse of ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList. Both
        /// arguments are forwarded without checks.
        /// </summary>
        public void ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(string filePath, List<Zd2911EmployeeFingerPrintList> listEmployeeFingerPrintList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            protocol.ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(filePath, listEmployeeFingerPrintList);
        }

        /// <summary>
        /// Reads a single pen-drive DB file into one employee fingerprint list. Unlike the fps
        /// variant above, which returns a List, this returns a single object.
        /// </summary>
        public Zd2911EmployeeFingerPrintList ConvertPenDriveDBFileToEmployeeFingerPrintList(string filePath)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            return protocol.ConvertPenDriveDBFileToEmployeeFingerPrintList(filePath);
        }

        /// <summary>
        /// Writes one employee fingerprint list to a pen-drive DB file, the counterpart of
        /// ConvertPenDriveDBFileToEmployeeFingerPrintList. filePath and employeeFingerPrintList go
        /// to protocol unchecked.
        /// </summary>
        public void ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(string filePath, Zd2911EmployeeFingerPrintList employeeFingerPrintList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            protocol.ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(filePath, employeeFingerPrintList);
        }

        #endregion

        #region NU1100 protocol        

        /// <summary>
        /// Queries the NU1100 clock's status. The NU1100 methods repeat the ZD2911 guard and
        /// connection pattern, except that the type test compares against WatchProtocolType.NU1100.
        /// </summary>
        public NU1100Status NU1100GetStatus()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Calling an NU1100 method on an instance configured for ZD2911 fails here with
            // ArgumentException before any connection is opened, so no device traffic happens for
            // the wrong clock family.
            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                { 
                    OpenConnectionDisconnectedMode();
                }
              
                // The same generalTimeout value is used for both clock families and for every
                // device operation in this file, whether it reads or writes.
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetStatus();

            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                { 
                    CloseConnectionDisconnectedMode();
                }   
            }            
        }

        /// <summary>
        /// Retrieves log records from the NU1100 clock and returns the NU1100LogRecord array from
        /// protocol unchanged.
        /// </summary>
        public NU1100LogRecord[] NU1100InquiryLogRecord() 
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100InquiryLogRecord();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }            
        }               

        /// <summary>
        /// Reads the NU1100 system information and returns protocol's object unchanged. Paired with
        /// NU1100SetSystemInfo, a caller can read, change and write back the settings, but in
        /// DisconnectedMode each of the two calls opens and closes its own connection.
        /// </summary>
        public NU1100SystemInfo NU1100SystemInfo() 
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100SystemInfo();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }        

        /// <summary>
        /// Writes system information to the NU1100 clock. systemInfo is forwarded without a null
        /// check, so a null argument reaches protocol.NU1100SetSystemInfo as is.
        /// </summary>
        public void NU1100SetSystemInfo(NU1100SystemInfo systemInfo) 
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100SetSystemInfo(systemInfo);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Downloads the employees stored on the NU1100 clock in a single protocol call. In
        /// DisconnectedMode the whole download happens inside one open/close span.
        /// </summary>
        public NU1100Employee[] NU1100GetAllEmployees()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                // The returned array comes straight from protocol; no copying, filtering or
                // sorting happens in this wrapper.
                return protocol.NU1100GetAllEmployees();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Sends an employee array to the NU1100 clock in one protocol call. Null or empty arrays
        /// are forwarded unchanged, so any handling of those cases lies with protocol.
        /// </summary>
        public void NU1100SetEmployeesList(NU1100Employee[] employees)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100SetEmployeesList(employees);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Sends verification-mode time-zone entries to the NU1100 clock. The array, including a
        /// null or empty one, is passed unchanged.
        /// </summary>
        public void NU1100SetVerificationModeTimeZoneList(NU1100VerificationModeTimeZone[] verificationModeTimeZoneList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100SetVerificationModeTimeZoneList(verificationModeTimeZoneList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Calls protocol.NU1100CleanVerificationModeTimeZoneList. It takes no arguments and asks
        /// for no confirmation; one call is forwarded straight to protocol.
        /// </summary>
        public void NU1100CleanVerificationModeTimeZoneList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100CleanVerificationModeTimeZoneList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }
        
        /// <summary>
        /// Reads the verification-mode time-zone list back. It is the read side of
        /// NU1100SetVerificationModeTimeZoneList and NU1100CleanVerificationModeTimeZoneList above.
        /// </summary>
        public NU1100VerificationModeTimeZone[] NU1100GetVerificationModeTimeZoneList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                // Any exception from the read propagates to the caller after the finally block has
                // run; nothing is caught or translated here.
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetVerificationModeTimeZoneList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Reads the NU1100 holiday list. The matching setter, NU1100SetHolidayList, appears
        /// further down in the file rather than next to this method.
        /// </summary>
        public NU1100Holiday[] NU1100GetHolidayList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetHolidayList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }                        
        }

        /// <summary>
        /// Calls protocol.NU1100CleanHolidayList with no arguments, under the same guard and
        /// connection handling as the other NU1100 methods.
        /// </summary>
        public void NU1100CleanHolidayList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100CleanHolidayList();            
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Sends a time-zone access array to the NU1100 clock. It pairs with
        /// NU1100CleanTimeZoneAccessList and NU1100GetTimeZoneAccessList just below.
        /// </summary>
        public void NU1100SetTimeZoneAccessList(NU1100TimeZoneAccess[] timeZoneAccessList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                // timeZoneAccessList is handed over as the same array reference, without a null or
                // length check.
                protocol.NU1100SetTimeZoneAccessList(timeZoneAccessList);                            
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }   
            }
        }

        /// <summary>
        /// Calls protocol.NU1100CleanTimeZoneAccessList. This wrapper sends no argument of its own.
        /// </summary>
        public void NU1100CleanTimeZoneAccessList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100CleanTimeZoneAccessList();
            }            
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads the NU1100 time-zone access list and returns the NU1100TimeZoneAccess array from
        /// protocol unchanged.
        /// </summary>
        public NU1100TimeZoneAccess[] NU1100GetTimeZoneAccessList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetTimeZoneAccessList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Sends one employee to the NU1100 clock, the single-item form of NU1100SetEmployeesList.
        /// employee is not null-checked here.
        /// </summary>
        public void NU1100SetEmployee(NU1100Employee employee)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100SetEmployee(employee);                
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Calls protocol.NU1100ExcludeEmployeeById for one id. The id is not range-checked, so
        /// zero or negative values reach protocol unchanged.
        /// </summary>
        public void NU1100ExcludeEmployeeById(int id)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeEmployeeById(id);                
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Names one fingerprint template by both an employee id and a fingerprint id. The two ints
        /// are forwarded in that order, so swapping the arguments would address a different
        /// template.
        /// </summary>
        public void NU1100ExcludeTemplateByEmployeeId(int idEmployee, int idFingerPrint)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeTemplateByEmployeeId(idEmployee, idFingerPrint);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Passes the whole fingerPrintList to protocol in one call, the batch form of
        /// NU1100ExcludeTemplateByEmployeeId.
        /// </summary>
        public void NU1100ExcludeTemplateList(NU1100FingerPrint[] fingerPrintList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeTemplateList(fingerPrintList);                
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads a fingerprint array from the NU1100 clock. Its items have the NU1100FingerPrint
        /// type that NU1100ExcludeTemplateList accepts, so the result can be passed back to that
        /// method.
        /// </summary>
        public NU1100FingerPrint[] NU1100GetFingerPrintNewList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetFingerPrintNewList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Calls protocol.NU1100ExcludeAllLogsSystem under the shared connection pattern. It takes
        /// no arguments.
        /// </summary>
        public void NU1100ExcludeAllLogsSystem()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeAllLogsSystem();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads system logs as an NU1100LogSystem array. These are separate from the records
        /// returned by NU1100InquiryLogRecord, which use the NU1100LogRecord type.
        /// </summary>
        public NU1100LogSystem[] NU1100GetAllLogsSystem()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.NU1100GetAllLogsSystem();                
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Sends several employee ids in one protocol call. The ids array is forwarded as is, so
        /// duplicates, a null or an empty array are left for protocol to handle.
        /// </summary>
        public void NU1100ExcludeEmployeeListIds(int[] ids)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeEmployeeListIds(ids);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Calls protocol.NU1100ExcludeAllEmployees with no arguments. It is the bulk counterpart
        /// of NU1100ExcludeEmployeeListIds and NU1100ExcludeEmployeeById.
        /// </summary>
        public void NU1100ExcludeAllEmployees()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ExcludeAllEmployees();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Sends a holiday array to the NU1100 clock. NU1100GetHolidayList and
        /// NU1100CleanHolidayList above are its read and clear counterparts.
        /// </summary>
        public void NU1100SetHolidayList(NU1100Holiday[] holidayList)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100SetHolidayList(holidayList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Asks protocol to set the door numbered doorNumber to status. Neither argument is
        /// validated here: doorNumber goes on as an int and status as a DoorStatusTypeEnum value.
        /// </summary>
        public void NU1100DoorChangeStatus(int doorNumber, DoorStatusTypeEnum status)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100DoorChangeStatus(doorNumber, status);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Reads the state of one door. The result is a DoorStatusReturnTypeEnum, a different enum
        /// type from the DoorStatusTypeEnum that NU1100DoorChangeStatus takes, so a value read here
        /// needs an explicit conversion before it can be passed back as a new status.
        /// </summary>
        public DoorStatusReturnTypeEnum NU1100GetDoorStatus(int doorNumber)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                // doorNumber goes to protocol without any range check, the same as in
                // NU1100DoorChangeStatus.
                return protocol.NU1100GetDoorStatus(doorNumber);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }        

        /// <summary>
        /// Calls protocol.NU1100ClearAllData, the widest of the clearing calls here by name. Like
        /// the rest, it runs under the shared guard and connection pattern.
        /// </summary>
        public void NU1100ClearAllData()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.NU1100)
            {
                throw new ArgumentException("This function is supported only by NU1100 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.NU1100ClearAllData();
            }
            finally
            {
                // CloseConnectionDisconnectedMode is called here even when the clear request
                // throws, because the close sits in finally.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        #endregion
    }
}

/*
 * Forwards clock commands from this part of WatchComm to the shared protocol object and its Comm
 * channel. These cover date and time setting, list clearing, punch collection, card, message and
 * master configuration, and fingerprint handling. Most methods follow one sequence: require
 * protocol and protocol.Comm to be non-null, open a connection when connectionType is
 * DisconnectedMode, set the channel timeout, issue one protocol call, and close the
 * disconnected-mode connection in a finally block. Overloads without a responsible CPF pass
 * ResponsibleCPFOrEmpty to the overload that takes one, and those overloads run the CPF through
 * Util.OnlyNumbers_RemoveOthers before anything else. Three maintenance methods also require
 * privateFunctionsAccessKey to equal PRIVATE_FUNCTIONS_ACCESS_KEY before they reach the device.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl {
    public partial class WatchComm : IWatchComm {

        /// <summary>
        /// Sends the protocol's Set1To1 command under generalTimeout, using the same guard, open,
        /// timeout, command and close sequence as the methods below.
        /// </summary>
        public void Set1To1() {
            // The guard runs before any connection is opened, so a missing protocol or Comm fails
            // with InvalidOperationException without touching the device.
            if (this.protocol == null || this.protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            // OpenConnectionDisconnectedMode sits inside the try, so the finally block still calls
            // CloseConnectionDisconnectedMode when opening fails or the command throws. In other
            // connection modes the connection is left as the caller set it.
            try {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                    this.OpenConnectionDisconnectedMode();

                // Comm is shared by all these methods, so each one sets the timeout it needs right
                // before its command. It does not rely on whatever an earlier call, such as
                // CollectAll with collectTimeout, left behind.
                this.protocol.Comm.SetTimeOut(generalTimeout);
                this.protocol.Set1To1();
            }
            finally {
                // Tests connectionType again instead of using a saved flag, so the close is paired
                // with the open above only in disconnected mode.
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Receives the date and time to be programmed.
        /// </summary>
        /// <param name="date"></param>
        public void SetDateTime( DateTime date ) {
            // Delegates with ResponsibleCPFOrEmpty, so this date travels through the CPF-aware
            // overload below rather than the nullable-date overload.
            this.SetDateTime( date, ResponsibleCPFOrEmpty );
        }

        /// <summary>
        /// Sends a nullable date to protocol.SetDateTime with no responsible CPF. A null value is
        /// passed on as is, because nothing here checks it.
        /// </summary>
        public void SetDateTime(DateTime? date ) {
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.SetDateTime( date );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }

        }

        /// <summary>
        /// Receives the date and time to be programmed.
        /// </summary>
        /// <param name="date"></param>
        public void SetDateTime( DateTime date, string responsibleCPF ) {
            // The CPF goes through Util.OnlyNumbers_RemoveOthers before the protocol guard, so
            // this call runs even when the method then throws InvalidOperationException.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // Wraps the non-nullable date in DateTime? to reach the protocol overload that
                // takes a nullable date together with the CPF.
                this.protocol.SetDateTime( new DateTime?( date ), responsibleCPF );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }

        }

        /// <summary>
        /// Same flow as the CPF overload above, plus a gmt value that reaches the protocol
        /// unchanged. No range check on gmt is made here.
        /// </summary>
        public void SetDateTime( DateTime date, int gmt, string responsibleCPF ) {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // This call passes the plain DateTime, not the DateTime? wrapper used by the
                // two-argument overload.
                this.protocol.SetDateTime( date, gmt, responsibleCPF );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Programms the total-employees list. All employeees added after execution of this method will be included in this list.
        /// </summary>
        public void EmployeesTotalProgrammingBegin() {
            // Opens the total-employees programming mode on the clock. In disconnected mode, Begin
            // and EmployeesTotalProgrammingEnd each open and close their own connection, and
            // nothing in this class links the two calls. The caller must therefore invoke End
            // itself after adding the employees.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.EmployeesTotalProgrammingBegin();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Closes the total-employees programming mode. In this mode all employees added will be included in a list of Clock.
        /// </summary>
        public void EmployeesTotalProgrammingEnd() {
            // Counterpart of EmployeesTotalProgrammingBegin, with the same guard, generalTimeout
            // and connection handling. It has no state of its own that would show whether Begin
            // was called first.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.EmployeesTotalProgrammingEnd();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the master credential list.
        /// </summary>
        public void ClearMasterList() {
            // Issues protocol.CleanMasterList under generalTimeout. This clear takes no
            // responsible CPF, unlike the credential and employee clears below.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanMasterList();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the list of credentials.
        /// </summary>
        public void ClearClockCredentialsList() {
            // Passes ResponsibleCPFOrEmpty, so callers without a CPF share the single
            // implementation below.
            this.ClearClockCredentialsList( ResponsibleCPFOrEmpty );
        }

        /// <summary>
        /// Clears the list of credentials.
        /// </summary>
        public void ClearClockCredentialsList(string responsibleCPF) {
            // Runs the CPF through Util.OnlyNumbers_RemoveOthers before the guard, the same order
            // used by every CPF overload in this file.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanCredentialsList(responsibleCPF);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the credentials of a specific employee.
        /// </summary>
        public void ClearCredentialsListOfSpecificEmployee(string pis) {
            // Passes ResponsibleCPFOrEmpty, so the employee's pis reaches the same implementation
            // as an explicit-CPF call.
            this.ClearCredentialsListOfSpecificEmployee( pis, ResponsibleCPFOrEmpty );
        }

        /// <summary>
        /// Clears the credentials of a specific employee.
        /// </summary>
        public void ClearCredentialsListOfSpecificEmployee(string pis, string responsibleCPF) {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // pis goes to the protocol exactly as received; only the CPF is run through
                // Util.OnlyNumbers_RemoveOthers.
                this.protocol.ClearCredentialsListOfSpecificEmployee(pis, responsibleCPF);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        public void ClearClockEmployeesList() {
            // Passes ResponsibleCPFOrEmpty on to the CPF overload, which does the guard and
            // connection work.
            this.ClearClockEmployeesList( ResponsibleCPFOrEmpty );
        }

        public void ClearClockEmployeesList(string responsibleCPF) {
            // The CPF is run through Util.OnlyNumbers_RemoveOthers first, as in the other CPF
            // overloads, before the protocol guard.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanEmployeesList(responsibleCPF);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the display messages.
        /// </summary>
        public void ClearDisplayMessage() {
            // Issues protocol.CleanDisplayMessage under generalTimeout, with no arguments and no
            // result.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanDisplayMessage();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the list of variables cost center.
        /// </summary>
        public void ClearCostCenterList() {
            // Issues protocol.CleanCostCenterList under generalTimeout. Unlike ClearProgramming,
            // it never switches to PRE_DEFINED_CLEARLIST_TIMEOUT.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanCostCenterList();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Collects all punchs stored.
        /// </summary>
        /// <returns>Returns a vector of <see cref="AbstractMessage"/> with the message type of wich one of the punchs.</returns>
        public ArrayList CollectAll() {
            // Returns whatever protocol.CollectAll returns. If that call throws, the exception
            // propagates after the finally block has closed a disconnected-mode connection, and
            // nothing is returned.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            ArrayList response = null;

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                // collectTimeout replaces generalTimeout here. CollectAll is the only method in
                // this file that uses it.
                this.protocol.Comm.SetTimeOut(this.collectTimeout);
                response = this.protocol.CollectAll();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
            // The return follows the finally block, so a disconnected-mode connection is already
            // closed when the caller receives the list.
            return response;
        }

        /// <summary>
        /// Gets the current punch
        /// </summary>
        /// <returns>Returns a instance of <see cref="AbstractMessage"/> with the message type of wich one of the punchs.</returns>
        public AbstractMessage GetCurrentPunch() {
            // Reads a single message through protocol.GetCurrentPunch under generalTimeout rather
            // than the collection timeout used by CollectAll.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            AbstractMessage response = null;

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // The AbstractMessage from the protocol is handed back unchanged. It is null here
                // only if the protocol returned null.
                response = this.protocol.GetCurrentPunch();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
            return response;
        }

        /// <summary>
        /// Salva o ponteiro da columna na memória eeprom do RELÓGIO
        /// </summary>
        public void SaveBufferPoint() {
            // Issues protocol.SaveBufferPoint with no arguments and no result, so the pointer
            // value that gets saved is chosen by the protocol, not by this class.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);

                this.protocol.SaveBufferPoint();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Gets the current punch without removing it
        /// </summary>
        /// <returns>Returns a instance of <see cref="AbstractMessage"/> with the message type of wich one of the punchs.</returns>
        public AbstractMessage CollectWithoutRemoving() {
            // Performs the same single-message read as GetCurrentPunch, but through
            // protocol.CollectWithoutRemoving. Removal is a separate call, RemoveCurrentPunch,
            // further below.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            AbstractMessage response = null;

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                response = this.protocol.CollectWithoutRemoving();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
            return response;
        }

        /// <summary>
        /// Programms an employee to print its ticket
        /// </summary>
        /// <param name="cardCode"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        public void ProgrammPrinterTicket( string cardCode, string name, string id ) {
            // cardCode, name and id are forwarded without validation, trimming or length checks.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ProgrammPrinterTicket( cardCode, name, id );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Removes the current punch
        /// </summary>
        /// <returns>Returns a instance of <see cref="AbstractMessage"/> with the message type of wich one of the punchs.</returns>
        public AbstractMessage RemoveCurrentPunch() {
            // Asks the protocol to remove the current punch and returns the AbstractMessage it
            // reports, under generalTimeout.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            AbstractMessage response = null;

            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                response = this.protocol.RemoveCurrentPunch();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
            return response;
        }

        /// <summary>
        /// Enables/Disables the "negacao de acesso log".
        /// </summary>
        /// <param name="enable">inform true to enable otherwise false.</param>
        public void EnableLogDeniedAccess( bool enable ) {
            // The flag goes straight to protocol.EnableLogDeniedAccess; true and false travel the
            // same path.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.EnableLogDeniedAccess( enable );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Excludes all fingerprints from the clock.
        /// </summary>
        public void ExcludeFingerPrintList() {
            // The default protocol type and HenryHexa and HenryPrisma are handled inline, and any
            // other type falls to the else branch. The outer test reads protocol.Type, while the
            // inner tests read protocol.type.
            if ( this.protocol.Type == default(WatchProtocolType) ||
                 this.protocol.type == WatchProtocolType.HenryHexa ||
                 this.protocol.type == WatchProtocolType.HenryPrisma )
                try {
                    if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                        this.OpenConnectionDisconnectedMode();

                    // Chooses PRE_DEFINED_CLEARLIST_TIMEOUT when the type is the default or
                    // MicroPoint, and generalTimeout otherwise. ClearProgramming makes the same
                    // choice.
                    if ( this.protocol.type == default(WatchProtocolType) ||
                         this.protocol.type == WatchProtocolType.MicroPoint )
                        this.protocol.Comm.SetTimeOut(PRE_DEFINED_CLEARLIST_TIMEOUT);
                    else
                        this.protocol.Comm.SetTimeOut(this.generalTimeout);
                    // The inline path calls the protocol's parameterless ExcludeFingerPrintList,
                    // so no responsible CPF is sent for these protocol types.
                    this.protocol.ExcludeFingerPrintList();
                }
                finally {
                    if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                        this.CloseConnectionDisconnectedMode();
                }
            else {
                // The CPF overload does its own guard, its own connection handling and its own
                // generalTimeout, so nothing is opened twice on this path.
                this.ExcludeFingerPrintList( ResponsibleCPFOrEmpty );
            }
        }

        /// <summary>
        /// Excludes all fingerprints from the clock.
        /// </summary>
        public void ExcludeFingerPrintList(string responsibleCPF) {
            // Runs the CPF through Util.OnlyNumbers_RemoveOthers, then follows the common
            // sequence. Unlike the parameterless inline path, it has no protocol-type branch.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                // Always uses generalTimeout, even for protocol types that get
                // PRE_DEFINED_CLEARLIST_TIMEOUT in the parameterless overload.
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ExcludeFingerPrintList( responsibleCPF );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Excludes all face from the clock.
        /// </summary>
        public void ExcludeFaceList(string responsibleCPF) {
            // Runs the CPF through Util.OnlyNumbers_RemoveOthers, then sends
            // protocol.ExcludeFaceList under generalTimeout. There is no overload here that
            // supplies ResponsibleCPFOrEmpty.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ExcludeFaceList( responsibleCPF );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Excludes the fingerprints that belong to no employee.
        /// </summary>
        public void ExcludeFingerPrintWithoutEmployee() {
            // Issues protocol.ExcludeFingerPrintWithoutEmployee under generalTimeout, with no CPF
            // and no protocol-type branch.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ExcludeFingerPrintWithoutEmployee();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        ///  Sets the device's sample rate and sensor.
        /// </summary>
        /// <param name="rate"> inform the sample rate.</param>
        /// <param name="inout"> inform the sensor. Value can be 'I' to inside or 'o' to outside.</param>
        public void ProgramLotterySampleRate(byte rate, byte inout) {
            // Both bytes reach the protocol unchanged. The sensor values named in the summary are
            // not checked here, so any byte value is sent.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ProgramLotterySampleRate(rate, inout);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        ///  Programs the device release type
        /// </summary>
        /// <param name="type">release type 0-card 1-are time.</param>
        /// <param name="time">seconds the door will wait.</param>
        public void ProgramTriggerType(byte type, int time) {
            // type is passed unchanged, and the int time is converted for the protocol call below.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // The (uint) cast reinterprets the int. In an unchecked context, a time of 30
                // stays 30, while -1 becomes 4294967295.
                this.protocol.ProgramTriggerType(type, (uint) time);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        ///  Retreaves the HardwareTest logs.
        /// </summary>
        /// <returns>returns an array with all logs readed from the device.</returns>
        public HardwareTestCollectionResponse[] HardwareTestCollection() {
            // The list is created before the guard, but it is returned only from inside the try
            // block below.
            List<HardwareTestCollectionResponse> values = new List<HardwareTestCollectionResponse>();
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);

                // Pointer 1 is read first, because its LogsCount gives the number of entries to
                // fetch. A null response or a LogsCount of 0 produces an empty array.
                HardwareTestCollectionResponse response = protocol.HardwareTestCollection(1);
                if ( response != null && response.LogsCount > 0 ) {
                    values.Add(response);
                    int logsCount = response.LogsCount;
                    // Reads pointers 2 through logsCount, one protocol request each. With
                    // LogsCount 3, the device is asked for 1, 2 and 3, giving three entries,
                    // unless a null response ends the loop early and keeps only what was read
                    // before it.
                    for ( short pointer = 2; pointer <= logsCount; pointer++ ) {
                        response = protocol.HardwareTestCollection(pointer);
                        if ( response == null )
                            break;
                        values.Add(response);
                    }
                }
                // Returning inside try still runs the finally block, so a disconnected-mode
                // connection closes before the array reaches the caller. An exception raised
                // mid-loop discards the partial list.
                return values.ToArray();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sets the quantity of zeros of the access card.
        /// </summary>
        /// <param name="idLength">inform the new card format.</param>
        /// <param name="hasChecking">inform true to enable card's format checking otherwise false.</param>
        public void ConfigureCard(int idLength, bool hasChecking) {
            // idLength is cast to uint with no range check. In an unchecked context, 10 stays 10
            // and a negative length wraps to a large value.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ConfigureCard((uint)idLength, hasChecking);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sets the  card structure.
        /// </summary>
        /// <param name="format">62 bytes containing the format of card.</param>
        public void ConfigureCard(string format) {
            // format is forwarded as given. The 62-byte length described in the summary is not
            // checked here.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ConfigureCard(format);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sets the quantity of zeros of the access card.
        /// </summary>
        public void ConfigureCard(int idLenghtMinimum, int idLenghtMaximum, bool hasChecking, bool way) {
            // Both lengths are cast to uint with no check that the minimum is at most the maximum.
            // For example, 12 and 8 are sent exactly in that order.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ConfigureCard((uint)idLenghtMinimum, (uint)idLenghtMaximum, hasChecking, way);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sets the alarm of PTR.
        /// </summary>
        /// <param name="active">inform true to active otherwise false.</param>
        /// <param name="controlled">do not used yet.</param>
        public void Activation(bool active, bool controlled) {
            // Both flags go to protocol.Activation unchanged, including controlled.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.Activation(active, controlled);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Configures a messages.
        /// </summary>
        /// <param name="MessageType"></param>
        /// <param name="MessageCode"></param>
        /// <param name="Description"></param>
        public void ConfigureMessage( TypeMessageConfigurantion MessageType, byte MessageCode, string Description ) {
            // Supplies default(TypeActionFunction) as the function type, so both overloads reach
            // the device through one protocol call.
            this.ConfigureMessage( MessageType, MessageCode, Description, default(TypeActionFunction) );
        }



        /// <summary>
        /// Configure message in the new homolagation, whereby can configure und message with function type, to use a only method, calling the other.
        /// </summary>
        /// <param name="MessageType">kind of message programming that will be programming</param>
        /// <param name="MessageCode"></param>
        /// <param name="Description"></param>
        /// <param name="typeFunction">Type of asociate message in function key F1 to F7.</param>
        public void ConfigureMessage( TypeMessageConfigurantion MessageType, byte MessageCode, string Description, TypeActionFunction typeFunction ) {
            // MessageType, MessageCode, Description and typeFunction are forwarded without checks;
            // a null Description is passed on as is.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ConfigureMessage( MessageType, MessageCode, Description, typeFunction );
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sets the clock as master.
        /// </summary>
        /// <param name="PenDriveProgramming"></param>
        /// <param name="DateTimeUpdated"></param>
        public void Master(int Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical) {
            // Id, PassWord and the three flags go to protocol.Master unchanged, under
            // generalTimeout.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.Master(Id, PassWord, PenDriveProgramming, DateTimeUpdated, ProgrammingTechnical);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Clears the clock's programming.
        /// </summary>
        /// <param name="ClearProgramming"></param>
        public void ClearProgramming( TypeClearProgramming ClearProgramming ) {
            // Sends the requested TypeClearProgramming value to the protocol, with the timeout
            // chosen by protocol type below.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                // The default type and MicroPoint get PRE_DEFINED_CLEARLIST_TIMEOUT, and every
                // other type gets generalTimeout. The type is read after the connection is opened.
                if ( this.protocol.type == default(WatchProtocolType) ||
                     this.protocol.type == WatchProtocolType.MicroPoint )
                    this.protocol.Comm.SetTimeOut(PRE_DEFINED_CLEARLIST_TIMEOUT);
                else
                    this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ClearProgramming(ClearProgramming);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Repositions the MRP records' pointer
        /// </summary>
        public void RepositioningMRPRecordsPointer() {
            // Issues protocol.RepositioningMRPRecordsPointer under generalTimeout, with no
            // arguments and no result.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.RepositioningMRPRecordsPointer();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Repositions the pointers to maintenance process.
        /// </summary>
        /// <remarks>ESTE MÉTODO NÃO FAZ PARTE DA INTERFACE PÚBLICA</remarks>
        public void REPPlacesInMaintenance() {
            // Besides the usual guard, this method requires privateFunctionsAccessKey to match
            // PRIVATE_FUNCTIONS_ACCESS_KEY.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            // The key check comes after the null check and before the connection is opened, so a
            // missing or mismatched key throws without contacting the clock.
            if ( this.privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY )
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.REPPlacesInMaintenance();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Cleans all essential variables of clock.
        /// </summary>
        /// <remarks>
        /// ESTE MÉTODO NÃO FAZ PARTE DA INTERFACE PÚBLICA
        /// TODOS OS DADOS DO RELÓGIO SERÃO PERDIDOS
        /// UTILIZE ESTE MÉTODO SOMENTE COM EXTREMA CERTEZA DE QUE OS DADOS DEVEM SER REMOVIDOS DO RELÓGIO
        /// </remarks>
        public void CleanEssentialVariables() {
            // Gated like REPPlacesInMaintenance: the protocol guard first, then the access-key
            // comparison, and only then the connection and the command.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            // A mismatched key throws InvalidOperationException here, before
            // CleanEssentialVariables can reach the device.
            if ( this.privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY )
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleanEssentialVariables();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Rebuilds the entire table of employees in the clock.
        /// </summary>
        /// <remarks>
        /// ESTE MÉTODO NÃO FAZ PARTE DA INTERFACE PÚBLICA
        /// TODOS OS DADOS DO RELÓGIO SERÃO PERDIDOS
        /// UTILIZE ESTE MÉTODO SOMENTE COM EXTREMA CERTEZA DE QUE OS DADOS DEVEM SER REMOVIDOS DO RELÓGIO
        /// </remarks>
        public void RebuildEmployeesTable() {
            // Uses the same protocol and access-key gating as the two methods above, then calls
            // protocol.RebuildEmployeesTable under generalTimeout.
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            if ( this.privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY )
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.RebuildEmployeesTable();
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// This method includes and update the iris for a given employee.
        /// </summary>
        /// <param name="pis">workcard of employee.</param>
        /// <param name="eye">inform the eye type (0 to left (UL) e 1 to right (UR)).</param>
        public void IncludeIris(string pis, EFingerPrintEye eye, string iris) {
            // Reuses the fingerprint path. eye is cast to EFingerPrintType as the primary type,
            // LeftIndicator fills the secondary slot, and the sensor is Ilock. The CPF argument is
            // an empty literal rather than ResponsibleCPFOrEmpty.
            this.IncludeFingerPrint(pis, iris, (EFingerPrintType)eye, EFingerPrintType.LeftIndicator, EfingerPrintSensor.Ilock, "" );
        }

        /// <summary>
        /// This method includes and update the finger of an employee.
        /// </summary>
        /// <param name="pis">workcard of employee.</param>
        /// <param name="fingerPrint">string of the finger print</param>
        /// <param name="fingerPrintTypeOne">primary finger.</param>
        /// <param name="fingerPrintTypeTwo">secundary finger.</param>
        /// <param name="sensor">sensor's type.</param>
        public void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor) {
            // Passes ResponsibleCPFOrEmpty, so fingerprints added without an explicit CPF go
            // through the same checks as the overload below.
            this.IncludeFingerPrint( pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, sensor, ResponsibleCPFOrEmpty );
        }

        /// <summary>
        /// This method includes and update the finger of an employee.
        /// </summary>
        /// <param name="pis">workcard of employee.</param>
        /// <param name="fingerPrint">string of the finger print</param>
        /// <param name="fingerPrintTypeOne">primary finger.</param>
        /// <param name="fingerPrintTypeTwo">secundary finger.</param>
        /// <param name="sensor">sensor's type.</param>
        public void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, string responsibleCPF) {
            // The CPF is run through Util.OnlyNumbers_RemoveOthers before the guard, including the
            // empty literal passed by IncludeIris.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if ( this.protocol == null || this.protocol.Comm == null )
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            // Fugitsu is rejected with ArgumentException after the protocol guard and before the
            // connection opens. Every other sensor value, including Ilock from IncludeIris,
            // proceeds.
            if ( sensor == EfingerPrintSensor.Fugitsu )
                throw new ArgumentException("Invalid sensor for this method.");
            try {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.OpenConnectionDisconnectedMode();

                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // Include is the only CredentialListActionType this file passes to
                // HandlesFingerPrint. pis, fingerPrint and both finger types are forwarded
                // unchanged.
                this.protocol.HandlesFingerPrint(CredentialListActionType.Include, pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, sensor, responsibleCPF);
            }
            finally {
                if ( this.connectionType == WatchConnectionType.DisconnectedMode )
                    this.CloseConnectionDisconnectedMode();
            }
        }
    }
}

/*
 * Pushes data to a time clock through the protocol object held by this class: biometric templates,
 * cost centers, credential and employee lists, holidays, access permissions, display messages,
 * settings, master lists and employer data. Every public method first throws
 * InvalidOperationException if the protocol or its Comm channel is null, before any connection
 * work. In DisconnectedMode it opens a connection just for the call and closes it in a finally
 * block. It then sets the Comm timeout and hands the work to a protocol Handles… or Send… method.
 * List senders use queues or lists already held on the instance, subscribe a progress listener
 * only for the transfer, and empty the queue in finally, so each batch goes out once whether the
 * send succeeds or throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Adds one fingerprint keyed by CPF, with finger types and a sensor. The Fugitsu sensor is
        /// rejected here, unlike the hand-based CPF overload further down, which takes no sensor at
        /// all.
        /// </summary>
        public void IncludeFingerPrintWithCpf(string cpf, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, string responsibleCPF)
        {
            // Runs the responsible CPF through Util.OnlyNumbers_RemoveOthers before the guards, so
            // the protocol gets it in that form; the employee cpf argument is passed through
            // untouched.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            // This guard comes before the sensor check, so a missing protocol reports
            // InvalidOperationException even when the sensor is also invalid.
            if(this.protocol == null || this.protocol.Comm == null){ throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if(sensor == EfingerPrintSensor.Fugitsu) { throw new ArgumentException("Invalid sensor for this method."); }

            try
            {
                // If opening throws, the finally below still calls
                // CloseConnectionDisconnectedMode, because the open sits inside the try.
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                // The timeout is set on every call because another method may have left the
                // collect timeout in place on the shared Comm object.
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // The Include action selects insertion inside the shared HandlesFingerPrintWithCpf
                // routine, which takes a CredentialListActionType.
                this.protocol.HandlesFingerPrintWithCpf(CredentialListActionType.Include, cpf, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, sensor, responsibleCPF);
            }
            finally{ if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode();} }
        }

        /// <summary>
        /// Asks a Henry clock for the list the protocol returns and passes it back unchanged. Any
        /// exception from the protocol propagates after the connection is closed, so the method
        /// never returns the initial null when a call fails.
        /// </summary>
        public ArrayList InquireRefPersonListForFingerPrintList()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            // Only HenryHexa and HenryPrisma are allowed; every other protocol type gets
            // ArgumentException before any connection is opened.
            if (this.protocol.Type != WatchProtocolType.HenryHexa && this.protocol.Type != WatchProtocolType.HenryPrisma) { throw new ArgumentException("This function is supported only by Henry clocks."); }
            ArrayList returnObject = null;
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                // This is the only method here that uses collectTimeout instead of generalTimeout,
                // since it reads data back from the clock rather than sending it.
                this.protocol.Comm.SetTimeOut(this.collectTimeout);
                returnObject = this.protocol.InquireRefPersonListForFingerPrintList();
            }
            finally{ if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }

            return returnObject;
        }

        /// <summary>
        /// Convenience overload that fills the responsible CPF from ResponsibleCPFOrEmpty and then
        /// runs the full overload below, including its normalization.
        /// </summary>
        public void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo)
        {
            this.IncludeFingerPrint(pis, fingerPrint, fingerPrintHandOne, fingerPrintHandTwo, this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Adds a fingerprint keyed by PIS with two hand values. It follows the same guard, open,
        /// timeout, send and close sequence as the other single-item senders.
        /// </summary>
        public void IncludeFingerPrint(string pis, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesFingerPrint(CredentialListActionType.Include, pis, fingerPrint, fingerPrintHandOne, fingerPrintHandTwo, responsibleCPF);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// CPF-keyed variant using hands instead of finger types. It has no sensor parameter, so
        /// the Fugitsu rejection in the other CPF overload does not apply here.
        /// </summary>
        public void IncludeFingerPrintWithCpf(string cpf, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesFingerPrintWithCpf(CredentialListActionType.Include, cpf, fingerPrint, fingerPrintHandOne, fingerPrintHandTwo, responsibleCPF);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Sends a face template for a PIS in the given template format. The template string goes
        /// to HandlesFaceTemplate exactly as received.
        /// </summary>
        public void IncludeFace(string pis, string faceTemplate, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesFaceTemplate(CredentialListActionType.Include, pis, faceTemplate, faceTemplateFormat, responsibleCPF);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Same as IncludeFace but keyed by CPF, routed to HandlesFaceTemplateWithCpf.
        /// </summary>
        public void IncludeFaceWithCpf(string cpf, string faceTemplate, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesFaceTemplateWithCpf(CredentialListActionType.Include, cpf, faceTemplate, faceTemplateFormat, responsibleCPF);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Integer employee-ID overload, with no responsible CPF argument at all. The protocol gets
        /// only the ID, one finger type and the template.
        /// </summary>
        public void IncludeFingerPrint(int employeeID, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesFingerPrint(CredentialListActionType.Include, employeeID, fingerPrintType, fingerPrint);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Sends one cost center with its description using the Include action. No protocol type is
        /// checked, so support depends on the protocol object.
        /// </summary>
        public void IncludeCostCenter(int costCenterID, string costCenterDescription)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.HandlesCostCenter(CredentialListActionType.Include, costCenterID, costCenterDescription);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Overload that uses ResponsibleCPFOrEmpty as the responsible CPF.
        /// </summary>
        public void IncludeCredentialList(bool usesVersion)
        {
            this.IncludeCredentialList(usesVersion, this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Sends the queued credentials in one transfer. The queue is picked by protocol type: REPC
        /// uses CredentialWithCpf entries and all other types use plain Credential entries.
        /// </summary>
        public void IncludeCredentialList(bool usesVersion, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            // The delegate is kept in a local so the exact same instance can be removed in
            // finally; without that the listener would stay attached and report progress for later
            // transfers too.
            AbstractProtocol.CredentialListTransmissionProgress transmissionProgressHandle = new AbstractProtocol.CredentialListTransmissionProgress(this.CredentialsListTransmissionProgressListener);
            // Subscription happens after the null guard, so a failed guard leaves no handler
            // attached.
            this.protocol.credentialListTransmissionProgress += transmissionProgressHandle;

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                if (this.protocol.type == WatchProtocolType.REPC)
                {
                    // The queue is replaced by a copy reordered by credential number before
                    // sending, so the protocol receives entries in that order rather than in
                    // insertion order.
                    this.repCCredentialQueue = this.CredentialWithCpfOrderedByCredentialNumber(this.repCCredentialQueue, true);
                    // The fixed value 20 and the usesVersion flag are passed straight to the
                    // protocol; this method does not interpret them.
                    this.protocol.HandlesCredential(CredentialListActionType.Include, 20, usesVersion, this.repCCredentialQueue, responsibleCPF);
                }
                else
                {
                    this.printPointCredentialQueue = this.CredentialOrderedByCredentialNumber(this.printPointCredentialQueue, true);
                    this.protocol.HandlesCredential(CredentialListActionType.Include, 20, usesVersion, this.printPointCredentialQueue, responsibleCPF);
                }
            }
            finally
            {
                // Unsubscribes before closing the connection, so a close failure cannot leave the
                // listener attached.
                this.protocol.credentialListTransmissionProgress -= transmissionProgressHandle;
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }

                // The reset branch tests the protocol type again and clears the same queue the
                // send branch used. Clear also empties the object itself, so any other reference
                // to the old queue sees it empty, and a fresh queue is then assigned.
                if (this.protocol.Type == WatchProtocolType.REPC)
                {
                    this.repCCredentialQueue.Clear();
                    this.repCCredentialQueue = new Queue<CredentialWithCpf>();
                }
                else
                {
                    this.printPointCredentialQueue.Clear();
                    this.printPointCredentialQueue = new Queue<Credential>();
                }
            }
        }

        /// <summary>
        /// Overload that supplies ResponsibleCPFOrEmpty.
        /// </summary>
        public void IncludeEmployeesList(bool usesPassword, bool isTotalProgramming)
        {
            this.IncludeEmployeesList(usesPassword, isTotalProgramming, this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Sends the queued employee cards. TimePointCV9814 ignores usesPassword,
        /// isTotalProgramming and responsibleCPF. REPC sends REPCEmployee cards sorted by CPF.
        /// Every other type sends PrintPointEmployee cards sorted by PIS. isTotalProgramming only
        /// chooses between the TotalProgramming and Include actions.
        /// </summary>
        public void IncludeEmployeesList(bool usesPassword, bool isTotalProgramming, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            // This uses the employees-list progress event, not the credential one, so progress
            // goes to EmployeesListTransmissionProgressListener.
            AbstractProtocol.EmployeesListTransmissionProgress transmissionProgressHandle = new AbstractProtocol.EmployeesListTransmissionProgress(this.EmployeesListTransmissionProgressListener);
            this.protocol.employeesListTransmissionProgress += transmissionProgressHandle;

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                if (this.protocol.Type == WatchProtocolType.TimePointCV9814)
                {
                    // TimePoint also uses printPointCardQueue, but through a dedicated handler
                    // that takes no password or CPF.
                    this.printPointCardQueue = this.PrintPointEmployeeOrderedByPis(this.printPointCardQueue, true);
                    this.protocol.HandlesTimePointCV9814EmployeesList(EmployeeListActionType.Include, this.printPointCardQueue);
                }
                else if (this.protocol.Type == WatchProtocolType.REPC)
                {
                    // REPC cards are sorted by CPF, not by PIS as in the other branches.
                    this.repCCardQueue = this.REPCEmployeeOrderedByCpf(this.repCCardQueue, true);
                    if (isTotalProgramming)
                    {
                        this.protocol.HandlesCardList(EmployeeListActionType.TotalProgramming, usesPassword, this.repCCardQueue, responsibleCPF);
                    }
                    else
                    {
                        this.protocol.HandlesCardList(EmployeeListActionType.Include, usesPassword, this.repCCardQueue, responsibleCPF);
                    }
                }
                else
                {
                    this.printPointCardQueue = this.PrintPointEmployeeOrderedByPis(this.printPointCardQueue, true);
                    if (isTotalProgramming)
                    {
                        this.protocol.HandlesCardList(EmployeeListActionType.TotalProgramming, usesPassword, this.printPointCardQueue, responsibleCPF);
                    }
                    else
                    {
                        this.protocol.HandlesCardList(EmployeeListActionType.Include, usesPassword, this.printPointCardQueue, responsibleCPF);
                    }
                }
            }
            finally 
            { 
                this.protocol.employeesListTransmissionProgress -= transmissionProgressHandle;
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }

                // TimePoint falls into the else branch, which matches the printPointCardQueue it
                // sent. Only REPC resets repCCardQueue.
                if (this.protocol.Type == WatchProtocolType.REPC)
                {
                    this.repCCardQueue.Clear();
                    this.repCCardQueue = new Queue<REPCEmployee>();
                }
                else
                {
                    this.printPointCardQueue.Clear();
                    this.printPointCardQueue = new Queue<PrintPointEmployee>();
                }
            }
        }

        /// <summary>
        /// Sends the PrintPoint card queue to a TimePoint CV9814 clock through
        /// IncludeEmployeesList. The false flags and empty CPF passed here are ignored on that
        /// clock's branch anyway.
        /// </summary>
        public void IncludeTimePointCV9814EmployeesList()
        {
            // The type check reads this.protocol directly, ahead of the null guard inside
            // IncludeEmployeesList.
            if (this.protocol.Type != WatchProtocolType.TimePointCV9814) { throw new ArgumentException("This function is supported only by TimePoint CV9814 clock."); }
            this.IncludeEmployeesList(false, false, "");
        }

        /// <summary>
        /// Overload that supplies ResponsibleCPFOrEmpty.
        /// </summary>
        public void IncludeFullEmployeesList(bool usesPassword)
        {
            this.IncludeFullEmployeesList(usesPassword, this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Sends the full employee list from printPointCardQueue for every protocol type, including
        /// REPC, which here does not use repCCardQueue. TimePoint uses its dedicated handler; all
        /// others use HandlesFullEmployeeList.
        /// </summary>
        public void IncludeFullEmployeesList(bool usesPassword, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            AbstractProtocol.EmployeesListTransmissionProgress transmissionProgressHandle = new AbstractProtocol.EmployeesListTransmissionProgress(this.EmployeesListTransmissionProgressListener);
            this.protocol.employeesListTransmissionProgress += transmissionProgressHandle;

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // Sorting by PIS happens before the type branch, so both paths receive the sorted
                // queue.
                this.printPointCardQueue = this.PrintPointEmployeeOrderedByPis(this.printPointCardQueue, true);
                if (this.protocol.Type == WatchProtocolType.TimePointCV9814)
                {
                    this.protocol.HandlesTimePointCV9814EmployeesList(EmployeeListActionType.Include, this.printPointCardQueue);
                }
                else
                {
                    this.protocol.HandlesFullEmployeeList(EmployeeListActionType.Include, usesPassword, this.printPointCardQueue, responsibleCPF);
                }
            }
            finally
            {
                this.protocol.employeesListTransmissionProgress -= transmissionProgressHandle;
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }

                // Always resets printPointCardQueue, since that is the only queue this method
                // sends.
                this.printPointCardQueue.Clear();
                this.printPointCardQueue = new Queue<PrintPointEmployee>();                
            }
        }

        /// <summary>
        /// Sends printPointCardQueue, sorted by PIS, with cost-center data through
        /// HandlesCardListWithCostCenter. It takes no password flag or responsible CPF, and does no
        /// protocol type check.
        /// </summary>
        public void IncludeEmployeesListWithCostCenter()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            AbstractProtocol.EmployeesListTransmissionProgress transmissionProgressHandle = new AbstractProtocol.EmployeesListTransmissionProgress(this.EmployeesListTransmissionProgressListener);
            this.protocol.employeesListTransmissionProgress += transmissionProgressHandle;

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.printPointCardQueue = this.PrintPointEmployeeOrderedByPis(this.printPointCardQueue, true);
                this.protocol.HandlesCardListWithCostCenter(EmployeeListActionType.Include, this.printPointCardQueue);
            }
            finally
            {
                this.protocol.employeesListTransmissionProgress -= transmissionProgressHandle;
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }

                this.printPointCardQueue.Clear();
                this.printPointCardQueue = new Queue<PrintPointEmployee>();                
            }
        }

        /// <summary>
        /// Parameterless employee-list sender that picks one of three queues by protocol type and,
        /// unlike the other list senders, sends them without sorting. Face sends FaceEmployee
        /// cards. Henry sends PrintPointEmployee cards with password off and an empty CPF. Every
        /// other type sends PrintPointLiEmployee cards.
        /// </summary>
        public void IncludeEmployeesList()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            AbstractProtocol.EmployeesListTransmissionProgress transmissionProgressHandle = new AbstractProtocol.EmployeesListTransmissionProgress(this.EmployeesListTransmissionProgressListener);
            this.protocol.employeesListTransmissionProgress += transmissionProgressHandle;

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                if (this.protocol.Type == WatchProtocolType.Face)
                {
                    this.protocol.HandlesCardList(EmployeeListActionType.Include, this.faceCardQueue);
                }
                else if (this.protocol.Type == WatchProtocolType.HenryPrisma || this.protocol.Type == WatchProtocolType.HenryHexa)
                {
                    // Henry clocks share printPointCardQueue with the parameterized
                    // IncludeEmployeesList, so cards queued for one method are consumed by
                    // whichever of the two runs first.
                    this.protocol.HandlesCardList(EmployeeListActionType.Include, false, this.printPointCardQueue, "");
                }
                else
                {
                    // Every type other than Face and Henry lands here, including REPC and
                    // TimePoint, and sends printPointLiCardQueue.
                    this.protocol.HandlesCardList(EmployeeListActionType.Include, this.printPointLiCardQueue);
                }
            }
            finally
            {
                this.protocol.employeesListTransmissionProgress -= transmissionProgressHandle;
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }

                // The reset branches mirror the send branches, so only the queue that was just
                // sent gets emptied and replaced.
                if (this.protocol.Type == WatchProtocolType.Face)
                {
                    this.faceCardQueue.Clear();
                    this.faceCardQueue = new Queue<FaceEmployee>();
                }
                else if (this.protocol.Type == WatchProtocolType.HenryPrisma || this.protocol.Type == WatchProtocolType.HenryHexa)
                {
                    this.printPointCardQueue.Clear();
                    this.printPointCardQueue = new Queue<PrintPointEmployee>();
                }
                else
                {
                    this.printPointLiCardQueue.Clear();
                    this.printPointLiCardQueue = new Queue<PrintPointLiEmployee>();
                }
            }
        }

        /// <summary>
        /// Sends holiday dates to a TimePoint CV9814 clock; other types get ArgumentException
        /// before any connection is opened. The array goes to the protocol as given.
        /// </summary>
        public void IncludeHolidaysList(DateTime[] holidays)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.protocol.Type != WatchProtocolType.TimePointCV9814) { throw new ArgumentException("This function is supported only by TimePoint CV9814 clock."); }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.IncludeHolidaysList(holidays);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Defines access permission permissionCode on a TimePoint CV9814 clock with up to 14 time
        /// slots.
        /// </summary>
        public void IncludePermission(Int16 permissionCode, TimeSlot[] permissionSlots)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.protocol.Type != WatchProtocolType.TimePointCV9814) { throw new ArgumentException("This function is supported only by TimePoint CV9814 clock."); }
            // A null array becomes 14 default elements, so the protocol always gets an array. A
            // shorter array, for example 3 slots, is passed as a 3-element array without padding;
            // 15 or more throws before any connection is made.
            if (permissionSlots == null) { permissionSlots = new TimeSlot[14]; }
            else if (permissionSlots.Length > 14) { throw new ArgumentException("The permissionSlots argument supports only 14 elements."); }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.IncludePermission(permissionCode, permissionSlots);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Removes one permission by code; TimePoint CV9814 only.
        /// </summary>
        public void RemovePermission(Int16 permissionCode)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.protocol.Type != WatchProtocolType.TimePointCV9814) { throw new ArgumentException("This function is supported only by TimePoint CV9814 clock."); }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.RemovePermission(permissionCode);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Clears the permission table on a TimePoint CV9814 clock, with the same type restriction
        /// as the other permission calls.
        /// </summary>
        public void CleansPermissionList()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.protocol.Type != WatchProtocolType.TimePointCV9814) { throw new ArgumentException("This function is supported only by TimePoint CV9814 clock."); }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.CleansPermissionList();
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Sends a coded text message for the clock display. No type check or message validation
        /// happens here.
        /// </summary>
        public void SendDisplayMessage(Int16 code, string message)
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.SendDisplayMessage(code, message);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }

        /// <summary>
        /// Sends the accumulated printPointConfigurationList. A null or empty list throws a plain
        /// Exception before any connection is opened.
        /// </summary>
        public void SendSettings()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.printPointConfigurationList == null || this.printPointConfigurationList.Count == 0) { throw new Exception("There are no settings to be sent to the clock."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.SendSettings(this.printPointConfigurationList);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }
                // The list is cleared even if sending fails, so the caller must add the settings
                // again before retrying. Unlike the queues, the same list object is kept.
                this.printPointConfigurationList.Clear();
            }
        }

        /// <summary>
        /// Partial-settings counterpart of SendSettings, reading and clearing
        /// printPointParcialConfigurationList under the same empty-list rule.
        /// </summary>
        public void SendParcialSettings()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }
            if (this.printPointParcialConfigurationList == null || this.printPointParcialConfigurationList.Count == 0) { throw new Exception("There are no settings to be sent to the clock."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.SendParcialSettings(this.printPointParcialConfigurationList);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }
                this.printPointParcialConfigurationList.Clear();
            }
        }

        /// <summary>
        /// Sends master entries from a queue chosen by protocol type: HenryHexa and HenryPrisma use
        /// henryMasterQueue, REPC uses repCMasterQueue, and every other type uses
        /// printPointMasterQueue. Each branch checks only its own queue for null or empty, so
        /// entries in the other queues are neither sent nor cleared.
        /// </summary>
        public void SendMasterList()
        {
            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            if(this.protocol.Type == WatchProtocolType.HenryHexa || this.protocol.Type == WatchProtocolType.HenryPrisma)
            {
                if (this.henryMasterQueue == null || this.henryMasterQueue.Count == 0) { throw new Exception("There are no masters to be sent to the clock."); }
                try
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                    this.protocol.Comm.SetTimeOut(this.generalTimeout);
                    this.protocol.SendMasterList(this.henryMasterQueue);
                }
                finally
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }
                    // The master queue is cleared in place, not replaced, so the field keeps the
                    // same object for the next batch.
                    this.henryMasterQueue.Clear();
                }
            }
            else if (this.protocol.Type == WatchProtocolType.REPC)
            {
                if (this.repCMasterQueue == null || this.repCMasterQueue.Count == 0) { throw new Exception("There are no masters to be sent to the clock."); }
                try
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                    this.protocol.Comm.SetTimeOut(this.generalTimeout);
                    this.protocol.SendMasterList(this.repCMasterQueue);
                }
                finally
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }
                    this.repCMasterQueue.Clear();
                }
            }
            else
            {
                if (this.printPointMasterQueue == null || this.printPointMasterQueue.Count == 0) { throw new Exception("There are no masters to be sent to the clock."); }
                try
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                    this.protocol.Comm.SetTimeOut(this.generalTimeout);
                    this.protocol.SendMasterList(this.printPointMasterQueue);
                }
                finally
                {
                    if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); }
                    this.printPointMasterQueue.Clear();
                }
            }
        }

        /// <summary>
        /// Overload that supplies ResponsibleCPFOrEmpty.
        /// </summary>
        public void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address)
        {
            this.ChangeEmployer(employerType, cpf_cnpj, cei, name, address, this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Changes the employer data stored on the clock. The three document fields are normalized
        /// here, while name and address are passed to the protocol exactly as given.
        /// </summary>
        public void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address, string responsibleCPF)
        {
            // cpf_cnpj and cei both go through Util.OnlyNumbers_RemoveOthers before the null
            // guard, like the responsible CPF.
            cpf_cnpj = Util.OnlyNumbers_RemoveOthers(cpf_cnpj);
            cei = Util.OnlyNumbers_RemoveOthers(cei);
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (this.protocol == null || this.protocol.Comm == null) { throw new InvalidOperationException("Protocol or comunication interface is null."); }

            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode) { OpenConnectionDisconnectedMode(); }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ChangeEmployer(employerType, cpf_cnpj, cei, name, address, responsibleCPF);
            }
            finally { if (this.connectionType == WatchConnectionType.DisconnectedMode) { this.CloseConnectionDisconnectedMode(); } }
        }
    }
}

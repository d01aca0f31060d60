/*
 * Wraps a device protocol object behind one facade with three jobs: relay protocol callbacks to
 * public events, sort employee and credential queues before transfer, and run device commands. The
 * commands come in two forms. Most MicroPoint-style commands run inside a wrapper that checks for
 * a protocol and transport, opens a connection in disconnected mode, applies generalTimeout, calls
 * the protocol, and closes again in a finally block. The face-device and list-management methods
 * call the protocol directly with none of those steps, so they need a connection that is already
 * open. The connectionType field is the state shared by every wrapped call, and it decides whether
 * each call owns its own connection.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Collections.Generic;
using Riss.Devices;
using System.Collections;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Sends the terminate command through the standard wrapper. A missing protocol or
        /// transport fails fast with InvalidOperationException. Otherwise a connection is opened
        /// only in disconnected mode, generalTimeout is applied, the protocol is called, and the
        /// connection is closed again in finally.
        /// </summary>
        public void TerminateModemConnection()
        {
            // The check sits before the try, so a missing protocol or transport throws without any
            // open or close attempt, and the finally block never runs for it.
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                // In disconnected mode no link is kept between calls, so each command opens its
                // own connection here. In every other mode the existing connection is used as it
                // is.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                // The timeout is set on every call, so this command runs under generalTimeout
                // whatever value the transport held before.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.TerminateModemConnection();
            }
            finally
            {
                // The finally block runs whether the protocol call returns or throws, so in
                // disconnected mode the per-call connection is released even after a failed
                // command. In other modes the connection is left open for later calls.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        
        #region EventListeners
        /// <summary>
        /// Relays employee list transfer progress from the protocol to the public event without
        /// changing it. The null test skips the raise when nobody has subscribed, because invoking
        /// a null delegate would throw NullReferenceException.
        /// </summary>
        private void EmployeesListTransmissionProgressListener(int employeesTotal, int employeeForwarded,
                EmployeeListActionType employeeListActionType, String[] currentBlockData)
        {
            if (progressOFEmployeesListTransmission != null)
            {
                progressOFEmployeesListTransmission(employeesTotal, employeeForwarded, employeeListActionType,
                        currentBlockData);
            }
        }

        /// <summary>
        /// Same relay for credential list progress. Totals and counts pass through raw, so a
        /// subscriber works out any percentage itself: for example, CredentialTotal 200 with
        /// CredentialForwarded 40 gives 20 percent.
        /// </summary>
        private void CredentialsListTransmissionProgressListener(int CredentialTotal, int CredentialForwarded,
                CredentialListActionType listActionType, String[] currentBlockData)
        {
            if (progressOFCredentialsListTransmission != null)
            {
                progressOFCredentialsListTransmission(CredentialTotal, CredentialForwarded, listActionType,
                        currentBlockData);
            }
        }

        /// <summary>
        /// Relays monitoring text for traffic in either direction. The MonitoringSendReceiveType
        /// argument tells subscribers which direction the text belongs to.
        /// </summary>
        private void MonitoringSendReceiveMessageListener(MonitoringSendReceiveType monitoringSendReceiveType,
                string monitoring)
        {
            if (MonitoringSendReceiveMessageEvent != null)
            {
                MonitoringSendReceiveMessageEvent(monitoringSendReceiveType, monitoring);
            }
        }

        /// <summary>
        /// Passes the calling method name, the line text and the exception to
        /// SendDebugMessageEvent. With no subscriber, the debug data is simply dropped.
        /// </summary>
        private void SendDebugMessageEventListener(string method_call, string line, Exception ex)
        {
            if (SendDebugMessageEvent != null)
            {
                SendDebugMessageEvent(method_call, line, ex);
            }
        }

        #endregion

        #region EventListeners para Relogios F300AC
        #region Eventos dos deviceS Face e PIN
        /// <summary>
        /// Passes the TCPComm instance of a newly connected face/PIN device straight to
        /// subscribers, so they receive the same object the protocol used.
        /// </summary>
        private void OnDeviceConected(TCPComm tcpCommFace)
        {
            if (OnDeviceConectedEvent != null)
            {
                OnDeviceConectedEvent(tcpCommFace);
            }
        }

        /// <summary>
        /// Capture events carry the watchID so that a subscriber serving several devices can tell
        /// which one produced the PIN.
        /// </summary>
        private void OnCapturePin(int watchID, string pin)
        {
            if (OnCapturePinEvent != null)
            {
                OnCapturePinEvent(watchID, pin);
            }
        }

        /// <summary>
        /// Relays a captured face template together with the watchID of the device that read it.
        /// </summary>
        private void OnCaptureFace(int watchID, TemplateF300AC template)
        {
            if (OnCaptureFaceEvent != null)
            {
                OnCaptureFaceEvent(watchID, template);
            }
        }

        /// <summary>
        /// Relays a captured card together with the originating watchID. Like the other capture
        /// relays, it does nothing when the event has no subscribers.
        /// </summary>
        private void OnCaptureCard(int watchID, CardF300AC card)
        {
            if (OnCaptureCardEvent != null)
            {
                OnCaptureCardEvent(watchID, card);
            }
        }
        #endregion
        #region Event Listeners do protocolo
        #region Listeners de eventos do verify log
        /// <summary>
        /// Relays only the identifier of a new verification log entry with its watchID. A
        /// subscriber that wants the record must fetch it separately.
        /// </summary>
        private void OnVerificationLogEv(int watchID, int log_id)
        {
            if (OnVerificationLogEvent != null)
            {
                OnVerificationLogEvent(watchID, log_id);
            }
        }


        #endregion

        #region Listener de evento de processamento de system log
        /// <summary>
        /// System log counterpart of the verification log relay. Again, only the log identifier is
        /// passed on.
        /// </summary>
        private void OnSystemLogEv(int watchID, int log_id)
        {
            if (OnSystemLogEvent != null)
            {
                OnSystemLogEvent(watchID, log_id);
            }
        }

        #endregion
        #region Listeners de eventos para controle do equipamento
        /// <summary>
        /// Device control events carry nothing but the watchID of the device where the PIN entry
        /// was cancelled.
        /// </summary>
        private void OnPinCancelEv(int watchID)
        {
            if (OnPinCancelEvent != null)
            {
                OnPinCancelEvent(watchID);
            }
        }

        /// <summary>
        /// Relays a power key press, identified only by the watchID.
        /// </summary>
        private void OnPowerKeyEventEv(int watchID)
        {
            if (OnPowerKeyEvent != null)
            {
                OnPowerKeyEvent(watchID);
            }
        }
        #endregion

        #region Listeners de eventos de conexao do equipamento
        /// <summary>
        /// Transport errors pass along the FaceF300ACException from the protocol, so subscribers
        /// can inspect the failure. A plain disconnect, relayed below, carries no exception.
        /// </summary>
        private void OnTransportErrorEv(int watchID, FaceF300ACException error)
        {
            if (OnTransportErrorEvent != null)
            {
                OnTransportErrorEvent(watchID, error);
            }
        }

        /// <summary>
        /// Relays a transport disconnect for the given watchID with no error detail.
        /// </summary>
        private void OnTransportDisconnectEv(int watchID)
        {
            if (OnTransportDisconnectEvent != null)
            {
                OnTransportDisconnectEvent(watchID);
            }
        }

        #endregion

        #region Listeners de eventos para exclusao multipla

        /// <summary>
        /// Progress for multiple-person exclusion: personsTotal is the batch size and
        /// personForwarded is how many have been processed so far.
        /// </summary>
        private void OnPersonsListExcludeProgressEv(int watchID, int personsTotal, int personForwarded)
        {
            if (OnPersonsListExcludeProgressEvent != null)
            {
                OnPersonsListExcludeProgressEvent(watchID, personsTotal, personForwarded);
            }
        }

        /// <summary>
        /// Exclusion errors report the position reached (personForwarded) and the exception, so a
        /// subscriber knows where in the batch the failure happened.
        /// </summary>
        private void OnPersonListExcludeErrorEv(int watchID, int personForwarded, FaceF300ACException error)
        {
            if (OnPersonListExcludeErrorEvent != null)
            {
                OnPersonListExcludeErrorEvent(watchID, personForwarded, error);
            }
        }

        #endregion

        #region Listeners de eventos para inclusao multipla
        /// <summary>
        /// Inclusion progress mirrors the exclusion progress relay, with the same meaning for the
        /// total and the forwarded count.
        /// </summary>
        private void OnPersonsListTransmissionProgressEv(int watchID, int personsTotal, int personForwarded)
        {
            if (OnPersonsListTransmissionProgressEvent != null)
            {
                OnPersonsListTransmissionProgressEvent(watchID, personsTotal, personForwarded);
            }
        }

        /// <summary>
        /// Inclusion errors carry the forwarded count at the moment of failure together with the
        /// exception.
        /// </summary>
        private void OnPersonListTransmissionErrorEv(int watchID, int personForwarded, FaceF300ACException error)
        {
            if (OnPersonListTransmissionErrorEvent != null)
            {
                OnPersonListTransmissionErrorEvent(watchID, personForwarded, error);
            }
        }

        #endregion

        #region Listeners de eventos para atualizacao de firmware
        /// <summary>
        /// A firmware update reports two phases through separate events: data transfer progress
        /// here, then write progress below, and finally a completion event.
        /// </summary>
        private void OnTranferFirmwareDataProgressEv(int watchID, int dataTotal, int dataForwarded)
        {
            if (OnTranferFirmwareDataProgressEvent != null)
            {
                OnTranferFirmwareDataProgressEvent(watchID, dataTotal, dataForwarded);
            }
        }

        /// <summary>
        /// Progress of writing firmware data on the device, as a total and a forwarded count.
        /// </summary>
        private void OnWriteFirmwareDataProgressEv(int watchID, int dataTotal, int dataForwarded)
        {
            if (OnWriteFirmwareDataProgressEvent != null)
            {
                OnWriteFirmwareDataProgressEvent(watchID, dataTotal, dataForwarded);
            }
        }

        /// <summary>
        /// Signals that the firmware update finished for the given watchID. No further data is
        /// attached.
        /// </summary>
        private void OnUpdateFirmwareCompletedEv(int watchID)
        {
            if (OnUpdateFirmwareCompletedEvent != null)
            {
                OnUpdateFirmwareCompletedEvent(watchID);
            }
        }

        #endregion

        #region Listeners de eventos para Collector Record Run Time
        /// <summary>
        /// Relays one collected access record: the person id, card number, timestamp and
        /// verification status, plus the LogTo and LogFrom values supplied by the protocol.
        /// </summary>
        private void OnCollectorRecordsEv(int watchID, int LogTo, int LogFrom, string IdPerson, string CardNumber, DateTime RecordDateTime, FaceLogRecordF300AC.VerificationStatus status)
        {
            if (OnCollectorRecordsEvent != null)
            {
                OnCollectorRecordsEvent(watchID, LogTo, LogFrom, IdPerson, CardNumber, RecordDateTime, status);
            }
        }

        /// <summary>
        /// Relays one processed system log together with the related person data and the log type,
        /// again with the LogTo and LogFrom values passed through unchanged.
        /// </summary>
        private void OnProccessSystemLogsEv(int watchID, int LogTo, int LogFrom, PersonAllDataF300AC PersonData, SystemLogF300AC.SystemLogType LogType)
        {
            if (OnProccessSystemLogsEvent != null)
            {
                OnProccessSystemLogsEvent(watchID, LogTo, LogFrom, PersonData, LogType);
            }
        }
        #endregion

        #region EventListeners para Printpoint
        /// <summary>
        /// Relays a completed real-time log transaction along with a flag telling subscribers
        /// whether it ended in error.
        /// </summary>
        private void RtLogCompletedEvent(Transaction rtLog, bool error)
        {
            if (OnRtLogCompletedEvent != null)
            {
                OnRtLogCompletedEvent(rtLog, error);
            }
        }

        #endregion

        #region EventListeners para REPC
        /// <summary>
        /// Cancellation goes straight to the protocol field, with no null check or
        /// disconnected-mode handling, so a protocol must already be assigned.
        /// </summary>
        public void CancelEmployeeTransmission()
        {
            protocol.CancelEmployeeTransmission();
        }
        /// <summary>
        /// Same direct forwarding as the employee cancel, here for credential transmission.
        /// </summary>
        public void CancelCredentialTransmission()
        {
            protocol.CancelCredentialTransmission();
        }
        /// <summary>
        /// Returns a new queue holding the same employees in sorted order. The input queue is
        /// drained and left empty, so callers must use the returned queue. An empty input yields an
        /// empty queue.
        /// </summary>
        private Queue<PrintPointEmployee> PrintPointEmployeeOrderedByPis(Queue<PrintPointEmployee> printPointEmployeeQueue, bool crescentOrder)
        {
            ArrayList printPointEmployeeArrayList = new ArrayList();
            Queue<PrintPointEmployee> printPointEmployeeTempQueue = new Queue<PrintPointEmployee>();

            // Dequeuing moves every element out of the caller's queue. Each element object is
            // reused, not copied.
            while (printPointEmployeeQueue.Count > 0)
            {
                PrintPointEmployee printPointEmployee = printPointEmployeeQueue.Dequeue();
                // Every element gets the same crescentOrder value before sorting, so all
                // comparisons made during the sort see one consistent flag.
                printPointEmployee._crescentOrder = crescentOrder;
                printPointEmployeeArrayList.Add(printPointEmployee);
            }

            // ArrayList.Sort relies on each element's IComparable implementation and is not a
            // stable sort, so elements that compare equal may come back in any relative order.
            // Elements without IComparable make it throw InvalidOperationException.
            printPointEmployeeArrayList.Sort();

            // Refills a queue in sorted order. For example, if the sort places C before A before
            // B, the returned queue dequeues C first, then A, then B.
            foreach (PrintPointEmployee printPointEmployee in printPointEmployeeArrayList)
            {
                printPointEmployeeTempQueue.Enqueue(printPointEmployee);
            }

            return printPointEmployeeTempQueue;
        }

        /// <summary>
        /// REPC counterpart of the employee sort. It drains the input queue, applies the same
        /// crescentOrder flag to every element, sorts by the elements' own comparison, and returns
        /// a fresh queue.
        /// </summary>
        private Queue<REPCEmployee> REPCEmployeeOrderedByCpf(Queue<REPCEmployee> repCEmployeeQueue, bool crescentOrder)
        {
            ArrayList repCEmployeeArrayList = new ArrayList();
            Queue<REPCEmployee> repCEmployeeTempQueue = new Queue<REPCEmployee>();

            while (repCEmployeeQueue.Count > 0)
            {
                REPCEmployee repCEmployee = repCEmployeeQueue.Dequeue();
                repCEmployee._crescentOrder = crescentOrder;
                repCEmployeeArrayList.Add(repCEmployee);
            }

            // The sort order depends entirely on the REPCEmployee comparison. As with the other
            // helpers, elements that compare equal may change relative position.
            repCEmployeeArrayList.Sort();
            foreach (REPCEmployee repCEmployee in repCEmployeeArrayList)
            {
                repCEmployeeTempQueue.Enqueue(repCEmployee);
            }
            return repCEmployeeTempQueue;
        }

        /// <summary>
        /// Sorts plain credentials the same way. The input queue ends up empty, and only the
        /// returned queue holds the elements.
        /// </summary>
        private Queue<Credential> CredentialOrderedByCredentialNumber(Queue<Credential> credentialQueue,
                bool crescentOrder)
        {
            ArrayList credentialArrayList = new ArrayList();
            Queue<Credential> credentialTempQueue = new Queue<Credential>();

            while (credentialQueue.Count > 0)
            {
                Credential credential = credentialQueue.Dequeue();
                credential._crescentOrder = crescentOrder;
                credentialArrayList.Add(credential);
            }

            // Sorting uses Credential's own comparison, after every element has been given the
            // same direction flag.
            credentialArrayList.Sort();
            foreach (Credential credential in credentialArrayList)
            {
                credentialTempQueue.Enqueue(credential);
            }

            return credentialTempQueue;
        }

        /// <summary>
        /// Same drain, flag, sort and refill sequence for CredentialWithCpf elements. An empty
        /// input gives back an empty queue.
        /// </summary>
        private Queue<CredentialWithCpf> CredentialWithCpfOrderedByCredentialNumber(
                Queue<CredentialWithCpf> credentialQueue, bool crescentOrder)
        {
            ArrayList credentialArrayList = new ArrayList();
            Queue<CredentialWithCpf> credentialTempQueue = new Queue<CredentialWithCpf>();

            while (credentialQueue.Count > 0)
            {
                CredentialWithCpf credential = credentialQueue.Dequeue();
                credential._crescentOrder = crescentOrder;
                credentialArrayList.Add(credential);
            }

            // Unstable sort: credentials that compare equal can swap relative position in the
            // returned queue.
            credentialArrayList.Sort();
            foreach (CredentialWithCpf credential in credentialArrayList)
            {
                credentialTempQueue.Enqueue(credential);
            }

            return credentialTempQueue;
        }
        #endregion
        #endregion
        #endregion


        #region funcs of interface IWatchComm

        #region funcs of interface IWatchComm

        /// <summary>
        /// Reports false rather than throwing when no protocol or transport is set. Otherwise the
        /// result comes straight from the transport's Connected property.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (protocol != null && protocol.Comm != null)
                {
                    bool isConnected = protocol.Comm.Connected;
                    return protocol.Comm.Connected;
                }
                return false;
            }
        }

        /// <summary>
        /// Assigns a new empty queue instead of clearing the old one, so any other reference to the
        /// previous queue still sees its items.
        /// </summary>
        public void ClearCredencialList()
        {
            printPointCredentialQueue = new Queue<Credential>();
        }

        /// <summary>
        /// Resets the employee queues for all three device families at once, each to a new empty
        /// instance.
        /// </summary>
        public void ClearEmployeeList()
        {
            printPointCardQueue = new Queue<PrintPointEmployee>();
            faceCardQueue = new Queue<FaceEmployee>();
            repCCardQueue = new Queue<REPCEmployee>();
        }

        /// <summary>
        /// Forwarded directly to the protocol field without the connection wrapper.
        /// </summary>
        public void ServerControlStart()
        {
            protocol.ServerControlStart();
        }

        /// <summary>
        /// Returns whatever room identifier the protocol reports. There is no null check or
        /// connection handling here.
        /// </summary>
        public string QueryRoomId()
        {
            return protocol.QueryRoomId();
        }

        #endregion
        #region methods of impl

        /// <summary>
        /// This face-device method and the ones after it delegate through the Protocol property
        /// with no open, close or timeout step. They therefore depend on a connection that is
        /// already established.
        /// </summary>
        public void InitCapture(TypeModeFaceF300AC mode,
                bool withPrompt)
        {
            Protocol.InitCapture(mode, withPrompt);
        }

        public void UnlockDoor(int timeout)
        {
            Protocol.UnlockDoor(timeout);
        }

        public void VerifyError(int timeout)
        {
            Protocol.VerifyError(timeout);
        }

        public void Reset() 
        {
            Protocol.Reset();
        }

        public void SetDateTimeF300AC(DateTime datetime) 
        {
            Protocol.SetDateTimeF300AC(datetime);
        }

        public System.DateTime GetDateTimeF300AC() 
        {
            return Protocol.GetDateTimeF300AC();
        }

        public void SetVerifyMode(TypeStatusF300AC capture_state) 
        {
            Protocol.SetVerifyMode(capture_state);
        }

        public TypeStatusF300AC GetVerifyMode() 
        {
            return Protocol.GetVerifyMode();
        }

        public void AddPersonAllDataInList(ListPersonAllDataF300AC persons) 
        {
            Protocol.AddPersonAllDataInList(persons);
        }

        public void StartDispatchPersonInList() 
        {
            Protocol.StartDispatchPersonInList();
        }

        public void StopDispatchPersonInList() 
        {
            Protocol.StopDispatchPersonInList();
        }

        public void ClearPersonsData() 
        {
            Protocol.ClearPersonsData();
        }

        /// <summary>
        /// Returns the protocol's list of system logs between start and end as it comes.
        /// </summary>
        public System.Collections.Generic.List<SystemLogF300AC> GetSystemLogs(long start, long end) 
        {
            return Protocol.GetSystemLogs(start, end);
        }

        /// <summary>
        /// int bounds widen implicitly to long for the shared protocol call. ToArray then copies
        /// the resulting list into a new array on every call.
        /// </summary>
        public SystemLogF300AC[] GetSystemLogsVb6(int start, int end)
        {
            return Protocol.GetSystemLogs(start, end).ToArray();
        }

        /// <summary>
        /// Looks up all stored data for one person by its id string.
        /// </summary>
        public PersonAllDataF300AC GetPersonAllData(string PersonId) 
        {
            return Protocol.GetPersonAllData(PersonId);
        }

        public void SetLanguage(TypeLanguage language) 
        {
            Protocol.SetLanguage(language);
        }

        public TypeLanguage GetLanguage() 
        {
            return Protocol.GetLanguage();
        }

        public void SetSoundVolume(int vol) 
        {
            Protocol.SetSoundVolume(vol);
        }

        public int GetSoundVolume() 
        {
            return Protocol.GetSoundVolume();
        }

        public void SetReverifyTime(int minutes) 
        {
            Protocol.SetReverifyTime(minutes);
        }

        public int GetReverifyTime() 
        {
            return Protocol.GetReverifyTime();
        }

        public string GetMasterPin() 
        {
            return Protocol.GetMasterPin();
        }

        public void SetMasterPin(string pin) 
        {
            Protocol.SetMasterPin(pin);
        }

        /// <summary>
        /// Returns the range of register ids held on the device. That range can then be passed to
        /// DeleteRegisterByRange.
        /// </summary>
        public RangeID QueryRangeIDRegisters()
        {
            return Protocol.QueryRangeIDRegisters();
        }

        public RangeID QueryRangeIDSystemLogs()
        {
            return Protocol.QueryRangeIDSystemLogs();
        }

        public void ClearAllRegisters() 
        {
            Protocol.ClearAllRegisters();
        }

        public int GetVerificationLogWarnings() 
        {
            return Protocol.GetVerificationLogWarnings();
        }

        public void SetVerificationLogWarnings(int max_log) 
        {
            Protocol.SetVerificationLogWarnings(max_log);
        }

        /// <summary>
        /// Returns every access register from the device as a list.
        /// </summary>
        public System.Collections.Generic.List<FaceLogRecordF300AC> GetALLRegisters() 
        {
            return Protocol.GetALLRegisters();
        }

        /// <summary>
        /// Array form of GetALLRegisters. A new array is built from the list on each call.
        /// </summary>
        public FaceLogRecordF300AC[] GetALLRegistersVb6()
        {
            return Protocol.GetALLRegisters().ToArray();
        }

        public void SetAutoSleep(int value) 
        {
            Protocol.SetAutoSleep(value);
        }

        public int GetAutoSleep() 
        {
            return Protocol.GetAutoSleep();
        }

        public void SetSystemLogWarnings(int value)
        {
            Protocol.SetSystemLogWarnings(value);
        }

        public int GetSystemLogWarnings()
        {
            return Protocol.GetSystemLogWarnings();
        }

        public void SetLockReleaseTime(int value) 
        {
            Protocol.SetLockReleaseTime(value);
        }

        public int GetLockReleaseTime() 
        {
            return Protocol.GetLockReleaseTime();
        }

        public void SetDoorOpenTimeout(int value) 
        {
            Protocol.SetDoorOpenTimeout(value);
        }

        public int GetDoorOpenTimeout() 
        {
            return Protocol.GetDoorOpenTimeout();
        }

        public void SetDoorSensorType(TypeDoorSensor value) 
        {
            Protocol.SetDoorSensorType(value);
        }

        public TypeDoorSensor GetDoorSensorType() 
        {
            return Protocol.GetDoorSensorType();
        }

        public void SetWatchTamper(bool value) 
        {
            Protocol.SetWatchTamper(value);
        }

        public bool GetWatchTamper() 
        {
            return Protocol.GetWatchTamper();
        }

        public void SetWiegandType(TypeWiegand value) 
        {
            Protocol.SetWiegandType(value);
        }

        public TypeWiegand GetWiegandType() 
        {
            return Protocol.GetWiegandType();
        }

        public void RestartDevice() 
        {
            Protocol.RestartDevice();
        }

        public void SetCameraLed(bool isOn) 
        {
            Protocol.SetCameraLed(isOn);
        }

        public void SetPhotoShowSetting(TypePhotoSetting setting) 
        {
            Protocol.SetPhotoShowSetting(setting);
        }

        public TypePhotoSetting GetPhotoShowSetting() 
        {
            return Protocol.GetPhotoShowSetting();
        }

        /// <summary>
        /// The bell array is handed to the protocol as it is. What counts as a valid array is
        /// decided there.
        /// </summary>
        public void SetBells(BellF300AC[] bells) 
        {
            Protocol.SetBells(bells);
        }

        public BellF300AC[] GetBells() 
        {
            return Protocol.GetBells();
        }

        /// <summary>
        /// Because of params, callers may pass any number of attendance times. A call with none
        /// arrives as an empty array, not null.
        /// </summary>
        public void SetAutoChangeTimeMode(params AttendanceTimeF300AC[] attendances)
        {
            Protocol.SetAutoChangeTimeMode(attendances);
        }

        public AttendanceTimeF300AC[] GetAutoChangeTimeMode() 
        {
            return Protocol.GetAutoChangeTimeMode();
        }

        public VersionInfoF300AC GetFirmwareVersion() 
        {
            return Protocol.GetFirmwareVersion();
        }

        public void Sleep() 
        {
            Protocol.Sleep();
        }

        
        #endregion


        /// <summary>
        /// This method and the ones after it use the protocol field directly. Like the Protocol
        /// calls above, they do not open or close the connection themselves.
        /// </summary>
        public List<PersonAllDataF300AC> GetAllPersons()
        {
            return protocol.GetAllPersons();
        }

        public void ExcludePerson(string idPerson)
        {
            protocol.ExcludePerson(idPerson);
        }

        /// <summary>
        /// Sends a person record that includes face data.
        /// </summary>
        public void AddUserWithFace(PersonAllDataF300AC p)
        {
            protocol.AddUserWithFace(p);
        }

        public void StopExcludePersonInList()
        {
            protocol.StopExcludePersonInList();
        }

        /// <summary>
        /// Starts the list exclusion run. Progress and errors come back through
        /// OnPersonsListExcludeProgressEv and OnPersonListExcludeErrorEv.
        /// </summary>
        public void StartExcludePersonInList()
        {
            protocol.StartExcludePersonInList();
        }

        public void ExcludeFaceById(string idPerson)
        {
            protocol.ExcludeFaceById(idPerson);
        }

        /// <summary>
        /// Attaches the given face template to an existing person id.
        /// </summary>
        public void IncludeFaceById(string idPerson, TemplateF300AC template)
        {
            protocol.IncludeFaceById(idPerson, template);
        }

        /// <summary>
        /// Deletes registers in the given range. Use QueryRangeIDRegisters to learn the range that
        /// is present.
        /// </summary>
        public void DeleteRegisterByRange(RangeID range)
        {
            protocol.DeleteRegisterByRange(range);
        }

        /// <summary>
        /// Starts record collection. Results arrive asynchronously through OnCollectorRecordsEv
        /// rather than as a return value.
        /// </summary>
        public void BeginTaskCollectorRecords()
        {
            protocol.BeginTaskCollectorRecords();
        }

        /// <summary>
        /// Starts system log processing. Each processed log is reported through
        /// OnProccessSystemLogsEv.
        /// </summary>
        public void BeginProccessSystemLogs()
        {
            protocol.BeginProccessSystemLogs();
        }

        public void DeleteSystemLogsByRange(RangeID range)
        {
            protocol.DeleteSystemLogsByRange(range);
        }

        public void ClearAllSystemLogs()
        {
            Protocol.ClearAllSystemLogs();
        }

        /// <summary>
        /// Sends card reader settings through the standard wrapper: null check, a per-call
        /// connection in disconnected mode, generalTimeout, then close in finally.
        /// </summary>
        public void SendSettings(int numberDigit, bool hasChecking,
                                 bool hasCopyNumber, EEntryDirection entryDirection, ETriggerType triggerType,
                                 int personalizationCode, ENumberCardReaders numberCardReaders)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                Protocol.SendSettings(numberDigit, hasChecking, hasCopyNumber, entryDirection, triggerType, personalizationCode, numberCardReaders);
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
        /// The return statement sits inside the try, so the status is read from the device first.
        /// The disconnected-mode close in finally runs after that, before the caller receives the
        /// value.
        /// </summary>
        public MicroPointIpStatusMessage GetMicroPointIpStatus() 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetMicroPointIpStatus();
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
        /// Activation flag sent through the wrapper, so in disconnected mode the call opens and
        /// closes its own connection.
        /// </summary>
        public void Activation(bool active) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Activation(active);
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
        /// MessageCode is a byte, so only codes 0 to 255 can be expressed. The description goes to
        /// the protocol unchanged.
        /// </summary>
        public void ConfigureMessage(byte MessageCode,
                string Description) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ConfigureMessage(MessageCode, Description);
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
        /// Toggles message display through the same wrapper, under generalTimeout.
        /// </summary>
        public void Message(bool active) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Message(active);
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
        /// Sends the whole function collection in one wrapped call, so one connection cycle in
        /// disconnected mode.
        /// </summary>
        public void setFunction(FunctionCollection functionCollection) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.setFunction(functionCollection);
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
        /// The clear scope is chosen by the ETypeClearProgramming value. The call is wrapped like
        /// the other commands.
        /// </summary>
        public void ClearProgramming(ETypeClearProgramming ClearProgramming)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ClearProgramming(ClearProgramming);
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
        /// Sets the credential list header used by the calls below. SendCredential,
        /// GetCredentialFromList and ChangeInquiry also take a header with each call.
        /// </summary>
        public void SetCredentialListHeader(MicroPointIpCredentialListHeader credentialListHeader)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetCredentialListHeader(credentialListHeader);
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
        /// Enables or disables the credential list through the wrapper.
        /// </summary>
        public void CredentialList(bool active) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.CredentialList(active);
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
        /// Sends one credential under the given header and digit count. Each call opens and closes
        /// its own connection in disconnected mode, so sending many credentials that way repeats
        /// the cycle for each one.
        /// </summary>
        public void SendCredential(
            MicroPointIpCredentialListHeader CredentialListHeader,
            int NumberDigit, MicroPointIpCredential Credential)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SendCredential(CredentialListHeader, NumberDigit, Credential);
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
        /// Credential numbers are long, so values beyond the int range are accepted. NumberDigit is
        /// passed along with the number to the protocol.
        /// </summary>
        public void RemoveCredentialFromList(int NumberDigit, long CredentialNumber) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.RemoveCredentialFromList(NumberDigit, CredentialNumber);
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
        /// Returns the device's credential from inside the try. The finally close therefore runs
        /// after the value is obtained.
        /// </summary>
        public MicroPointIpCredential GetCredentialFromList(
            MicroPointIpCredentialListHeader CredentialListHeader,
            int NumberDigit, long CredentialNumber) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetCredentialFromList(CredentialListHeader, NumberDigit, CredentialNumber);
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
        /// Changes the inquiry text for one credential, identified by its header, digit count and
        /// number.
        /// </summary>
        public void ChangeInquiry(
            MicroPointIpCredentialListHeader CredentialListHeader,
            int NumberDigit, long CredentialNumber, string Inquiry) 
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ChangeInquiry(CredentialListHeader, NumberDigit, CredentialNumber, Inquiry);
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
        /// Sends the new communication user and password through the wrapper. The values are handed
        /// to the protocol unchanged.
        /// </summary>
        public void UpdateCommunicationUser(string user, string password)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.UpdateCommunicationUser(user, password);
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
        /// Sends client connection settings in one wrapped call: DNS servers, address, TCP port,
        /// reconnection and idle timeouts, watch id and the webservice flag.
        /// </summary>
        public void SendClientConnectionConfiguration(EClientConnectionType connectionType,
            bool enabledConnection, int reconnectionTimeout, int iddleTimeout,
            bool enabledDNS, string primaryDNSServer, string secundaryDNSServer,
            string connectionAddressDNS, string connectionAddressIP,
            int connectionTcpPort, long watchIdentification, bool enabledWebservice) 
        {
            // The protocol type is checked first. Only PrintPointIII and REPC pass, and any other
            // type throws ArgumentException before a connection is attempted.
            if (protocol.Type != WatchProtocolType.PrintPointIII
                && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException(
                        "This function is supported only by PrintPoint III clock.");
            }

            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                // this. is required here because the connectionType parameter, an
                // EClientConnectionType, hides the field of the same name. The field picks the
                // connection mode, while the parameter is the value sent to the device.
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SendClientConnectionConfiguration(connectionType,
                    enabledConnection, reconnectionTimeout, iddleTimeout,
                    enabledDNS, primaryDNSServer, secundaryDNSServer,
                    connectionAddressDNS, connectionAddressIP,
                    connectionTcpPort, watchIdentification, enabledWebservice);
            }
            finally
            {
                // Uses the field again, not the parameter, so the close mirrors the open decision
                // made above.
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        #endregion
    }
}

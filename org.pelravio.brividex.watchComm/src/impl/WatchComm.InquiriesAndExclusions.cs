/*
 * Exposes the clock's record queries and its exclusion and inclusion operations on the WatchComm
 * facade. Each one forwards to the active protocol object after preparing the link. Every
 * forwarding method follows one shape: in DisconnectedMode it first opens the connection, then
 * sets the shared generalTimeout on protocol.Comm, makes one protocol call, and closes the
 * connection in a finally block so it is released even when the call throws. The many
 * InquiryMRPRecords, ExcludeFingerPrint, ExcludeFace and ExcludeCredentialList overloads only fill
 * in defaults and funnel into one fuller variant. Some methods also reject protocol types or
 * search options, and ExcludeCredentialList consumes and resets the credential queues held on the
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Convenience overload that passes an empty start NSR and a null start date and leaves
        /// sensitive events out. The four category flags go unchanged to the seven-argument
        /// variant.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            return InquiryMRPRecords("", null, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, false);
        }

        /// <summary>
        /// Same as the overload above but lets the caller include sensitive events. The start point
        /// is still an empty NSR and a null date, so neither bounds the query.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
        {
            return InquiryMRPRecords("", null, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, inquirySensitiveEvents);
        }

        /// <summary>
        /// Bounds the query by a start date and leaves the NSR empty. startDate fills the full
        /// overload's date parameter, which also accepts null, and sensitive events are excluded.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            return InquiryMRPRecords("", startDate, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, false);
        }

        /// <summary>
        /// Date-bounded query with the sensitive-events flag chosen by the caller.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(DateTime startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
        {
            return InquiryMRPRecords("", startDate, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, inquirySensitiveEvents);
        }

        /// <summary>
        /// Bounds the query by a starting NSR string with a null date, and sensitive events are
        /// excluded.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            return InquiryMRPRecords(startNSR, null, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, false);
        }

        /// <summary>
        /// NSR-bounded query with the sensitive-events flag chosen by the caller. Across these six
        /// shorter forms the full variant never receives both a non-empty NSR and a date at once.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
        {
            return InquiryMRPRecords(startNSR, null, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, inquirySensitiveEvents);
        }

        /// <summary>
        /// Returns marking-point records read from startNSR onward. errorOccurredInProcess is
        /// passed by ref straight to the protocol, so the protocol can raise the flag while still
        /// returning records. The caller must therefore check the flag and not rely on an exception
        /// alone.
        /// </summary>
        public MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess)
        {
            try
            {
                // In disconnected mode the link is not kept between calls, so each operation opens
                // it here and the finally block closes it. In any other mode no open or close
                // happens in this method.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                // The timeout is set on the shared Comm object on every call, so this request
                // always runs under generalTimeout whatever value the object held before.
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryMRPRecords(startNSR, ref errorOccurredInProcess);
            }
            finally
            {
                // Runs whether the protocol call returned or threw, so a failed read does not
                // leave a disconnected-mode link open.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Date-bounded query capped at quantRecords records. Unlike the overloads above, it calls
        /// the protocol directly rather than going through the seven-argument variant, and it has
        /// no sensitive-events flag.
        /// </summary>
        public MRPRecord[] InquiryMRPRecords(DateTime startDate, long quantRecords, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryMRPRecords(startDate, quantRecords, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification);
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
        /// Reads the event records kept by a TimePoint CV9814 clock. Any other protocol type raises
        /// ArgumentException before any request is sent.
        /// </summary>
        public TimePointCV9814EventRecords[] InquiryTimePointCV9814EventRecords()
        {
            try
            {
                if (protocol.Type != org.pelravio.brividex.watchComm.api.WatchProtocolType.TimePointCV9814)
                {
                    throw new ArgumentException("This function is supported only by TimePoint CV9814.");
                }
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // The protocol returns a List, which is copied to an array for the public API. A
                // null list comes back as null rather than as an empty array, so callers must
                // handle both cases.
                List<TimePointCV9814EventRecords> records = protocol.InquiryTimePointCV9814EventRecords();
                if (records == null)
                {
                    return null;
                }
                return records.ToArray();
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
        /// Reads all face log records from the device and returns the protocol's array as produced,
        /// null included.
        /// </summary>
        public FaceLogRecord[] InquiryFaceLogRecords()
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFaceLogRecords();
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
        /// Same as InquiryFaceLogRecords but limited to the range fromDateTime to toDateTime. The
        /// bounds are passed on unchanged, so their order and inclusiveness are decided by the
        /// protocol.
        /// </summary>
        public FaceLogRecord[] InquiryFaceLogRecordsByInterval(DateTime fromDateTime, DateTime toDateTime)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFaceLogRecordsByInterval(fromDateTime, toDateTime);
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
        /// Removes every face log record on the device; this method applies no range and asks for
        /// no confirmation.
        /// </summary>
        public void DeleteFaceLogRecords()
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.DeleteFaceLogRecords();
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
        /// Removes face log records within the given interval. The two dates are forwarded without
        /// any check here.
        /// </summary>
        public void DeleteFaceLogRecordsByInterval(DateTime fromDateTime, DateTime toDateTime)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.DeleteFaceLogRecordsByInterval(fromDateTime, toDateTime);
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
        /// Fetches the face template stored for employeeID, returned as a string.
        /// </summary>
        public string InquiryFaceTemplate(long employeeID)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFaceTemplate(employeeID);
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
        /// Sends faceTemplate to the device for employeeID. It takes the same string type that
        /// InquiryFaceTemplate returns.
        /// </summary>
        public void IncludeFaceTemplate(long employeeID, string faceTemplate)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.IncludeFaceTemplate(employeeID, faceTemplate);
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
        /// Removes the face template of employeeID.
        /// </summary>
        public void ExcludeFaceTemplate(long employeeID)
        {
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ExcludeFaceTemplate(employeeID);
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
        /// Restricted call that checks two things before touching the link: protocol and its Comm
        /// must be non-null, and privateFunctionsAccessKey must equal PRIVATE_FUNCTIONS_ACCESS_KEY.
        /// If either check fails it throws InvalidOperationException and no connection is opened.
        /// </summary>
        public RandomNumberResponse InquiryRandomNumber()
        {
            // Checked outside the try, so a missing protocol or Comm fails with a clear
            // InvalidOperationException and the finally block's close is never reached.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryRandomNumber();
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
        /// Reads the employee list as PrintPoint employees. The protocol's List is copied to an
        /// array, and null passes through unchanged.
        /// </summary>
        public PrintPointEmployee[] InquiryEmployeeList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                List<PrintPointEmployee> employees = protocol.InquiryEmployeeList();
                if (employees == null)
                {
                    return null;
                }
                return employees.ToArray();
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
        /// Looks up the credentials for one PIS. REP C models are rejected up front with
        /// ArgumentException, before any connection is opened.
        /// </summary>
        public List<PrintPointCredential> InquiryCredentialsList(string pis)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type == WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function not supported for REP C model.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // Passes null for the search option and pis as the filter; the overload below does
                // the reverse. The list is returned as given, null included.
                List<PrintPointCredential> credentials = protocol.InquiryCredentialsList(null, pis);
                if (credentials == null)
                {
                    return null;
                }
                return credentials;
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
        /// Lists credentials by search option, with no PIS. On REP C only AllOrderedByCredential is
        /// accepted, so any other option there throws ArgumentException before the link is opened.
        /// On other models every option is forwarded.
        /// </summary>
        public List<PrintPointCredential> InquiryCredentialsList(InquiryCredentialListSearchType searchOption)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type == WatchProtocolType.REPC && searchOption != InquiryCredentialListSearchType.AllOrderedByCredential)
            {
                throw new ArgumentException("Value informed in searchOption not supported for REP C, only AllOrderedByCredential");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                List<PrintPointCredential> credentials = protocol.InquiryCredentialsList(searchOption, null);
                if (credentials == null)
                {
                    return null;
                }
                return credentials;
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
        /// Reads the employees registered for face recognition. Null from the protocol is returned
        /// as null; otherwise the list is copied into an array.
        /// </summary>
        public FaceEmployee[] InquiryFaceEmployeeList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                List<FaceEmployee> faceEmployees = protocol.InquiryFaceEmployeeList();
                if (faceEmployees == null)
                {
                    return null;
                }
                return faceEmployees.ToArray();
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
        /// Defaults the sensor to Sagem. The next overload then supplies ResponsibleCPFOrEmpty as
        /// the responsible CPF.
        /// </summary>
        public void ExcludeFingerPrint(string pis)
        {
            ExcludeFingerPrint(pis, EfingerPrintSensor.Sagem);
        }

        public void ExcludeFingerPrint(string pis, EfingerPrintSensor sensor)
        {
            ExcludeFingerPrint(pis, sensor, ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Excludes the fingerprints of the employee identified by pis. The responsible CPF goes
        /// through Util.OnlyNumbers_RemoveOthers first, and this happens before the protocol null
        /// check.
        /// </summary>
        public void ExcludeFingerPrint(string pis, EfingerPrintSensor sensor, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // An exclusion sends no template, so the template argument is empty and the two
                // finger types are fixed values. Only pis, sensor and responsibleCPF vary from
                // call to call.
                protocol.HandlesFingerPrint(CredentialListActionType.Exclude, pis, string.Empty, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, sensor, responsibleCPF);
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
        /// Same exclusion as above, except the employee is identified by CPF and the protocol's
        /// WithCpf handler is used.
        /// </summary>
        public void ExcludeFingerPrintWithCpf(string cpf, EfingerPrintSensor sensor, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.HandlesFingerPrintWithCpf(CredentialListActionType.Exclude, cpf, string.Empty, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, sensor, responsibleCPF);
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
        /// Supplies the configured ResponsibleCPFOrEmpty for a face exclusion keyed by PIS.
        /// </summary>
        public void ExcludeFace(string pis, EFaceTemplateFormat faceTemplateFormat)
        {
            ExcludeFace(pis, faceTemplateFormat, ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Defaults the template format to Visica, then goes through the overload above to pick up
        /// the responsible CPF.
        /// </summary>
        public void ExcludeFace(string pis)
        {
            ExcludeFace(pis, EFaceTemplateFormat.Visica);
        }

        /// <summary>
        /// Excludes the face template of the employee identified by pis in the given format. The
        /// template string is empty because no face data is sent.
        /// </summary>
        public void ExcludeFace(string pis, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.HandlesFaceTemplate(CredentialListActionType.Exclude, pis, string.Empty, faceTemplateFormat, responsibleCPF);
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
        /// CPF-keyed counterpart of the face exclusion overloads, supplying ResponsibleCPFOrEmpty.
        /// </summary>
        public void ExcludeFaceWithCpf(string cpf, EFaceTemplateFormat faceTemplateFormat)
        {
            ExcludeFaceWithCpf(cpf, faceTemplateFormat, ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Defaults the template format to Visica before adding the responsible CPF.
        /// </summary>
        public void ExcludeFaceWithCpf(string cpf)
        {
            ExcludeFaceWithCpf(cpf, EFaceTemplateFormat.Visica);
        }

        /// <summary>
        /// Sends the CPF-keyed face exclusion through HandlesFaceTemplateWithCpf, with an empty
        /// template and the responsible CPF after it has passed through the Util call.
        /// </summary>
        public void ExcludeFaceWithCpf(string cpf, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.HandlesFaceTemplateWithCpf(CredentialListActionType.Exclude, cpf, string.Empty, faceTemplateFormat, responsibleCPF);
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
        /// Numeric-ID variant that removes one finger type for employeeID through the four-argument
        /// HandlesFingerPrint. It passes an empty string as the last argument and takes no
        /// responsible CPF or sensor.
        /// </summary>
        public void ExcludeFingerPrint(int employeeID, EFingerPrintType fingerPrintType)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.HandlesFingerPrint(CredentialListActionType.Exclude, employeeID, fingerPrintType, "");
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
        /// Removes the cost center costCenterID using the Exclude action; the trailing empty string
        /// is passed as given.
        /// </summary>
        public void ExcludeCostCenter(int costCenterID)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.HandlesCostCenter(CredentialListActionType.Exclude, costCenterID, "");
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
        /// Removes the BioPoint fingerprint tied to cardNumber.
        /// </summary>
        public void ExcludeBioPointFingerPrint(string cardNumber)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ExcludeBioPointFingerPrint(cardNumber);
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
        /// Asks the device to remove all fingerprints it marks as blocked; this method applies no
        /// filter.
        /// </summary>
        public void ExcludeAllBlockedFingerPrints()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ExcludeAllBlockedFingerPrints();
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
        /// Sends a BioPoint fingerprint for cardNumber along with two finger types, all forwarded
        /// unchanged.
        /// </summary>
        public void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.IncludeBioPointFingerPrint(cardNumber, fingerprint, fingerprintTypeOne, fingerprintTypeTwo);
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
        /// Uses ResponsibleCPFOrEmpty as the responsible CPF.
        /// </summary>
        public void ExcludeCredentialList()
        {
            ExcludeCredentialList(ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Sends the queued credentials to the device as one exclusion batch. The protocol decides
        /// which queue is used: REP C uses repCCredentialQueue of CredentialWithCpf, and every
        /// other type uses printPointCredentialQueue of Credential. The matching queue must be
        /// filled before this call.
        /// </summary>
        public void ExcludeCredentialList(string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // The callback is attached before the transfer so
            // CredentialsListTransmissionProgressListener receives progress events during
            // HandlesCredential. It is detached in finally so repeated calls do not pile up
            // duplicate subscriptions.
            AbstractProtocol.CredentialListTransmissionProgress callback = new AbstractProtocol.CredentialListTransmissionProgress(CredentialsListTransmissionProgressListener);
            protocol.credentialListTransmissionProgress += callback;
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                if (protocol.type == WatchProtocolType.REPC)
                {
                    // The queue is reordered by credential number before sending, and the false
                    // argument is passed to the ordering helper as given. The 20 and false in the
                    // next call are forwarded unchanged to HandlesCredential.
                    repCCredentialQueue = CredentialWithCpfOrderedByCredentialNumber(repCCredentialQueue, false);
                    protocol.HandlesCredential(CredentialListActionType.Exclude, 20, false, repCCredentialQueue, responsibleCPF);
                }
                else
                {
                    printPointCredentialQueue = CredentialOrderedByCredentialNumber(printPointCredentialQueue, false);
                    protocol.HandlesCredential(CredentialListActionType.Exclude, 20, false, printPointCredentialQueue, responsibleCPF);
                }
            }
            finally
            {
                // Detaching first keeps the handler list balanced even when the open or the
                // transfer throws.
                protocol.credentialListTransmissionProgress -= callback;
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
                // The queue for the current protocol type is replaced with a new empty one
                // whatever the outcome. Credentials queued for this batch are therefore dropped
                // after a failure too, and they must be queued again before a retry.
                if (protocol.type == WatchProtocolType.REPC)
                {
                    repCCredentialQueue = new Queue<CredentialWithCpf>();
                }
                else
                {
                    printPointCredentialQueue = new Queue<Credential>();
                }
            }
        }

        /// <summary>
        /// Only a TimePoint CV9814 protocol passes the check. The employee-list exclusion then runs
        /// with an empty responsible CPF rather than ResponsibleCPFOrEmpty.
        /// </summary>
        public void ExcludeTimePointCV9814EmployeesList()
        {
            if (protocol.Type != org.pelravio.brividex.watchComm.api.WatchProtocolType.TimePointCV9814)
            {
                throw new ArgumentException("This function is supported only by TimePoint CV9814 clock.");
            }
            ExcludeEmployeesList("");
        }

        /// <summary>
        /// Uses ResponsibleCPFOrEmpty as the responsible CPF for the employee-list exclusion.
        /// </summary>
        public void ExcludeEmployeesList()
        {
            ExcludeEmployeesList(ResponsibleCPFOrEmpty);
        }
    }
}

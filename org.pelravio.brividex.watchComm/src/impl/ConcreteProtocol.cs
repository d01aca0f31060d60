/*
 * Runs request and reply exchanges with a watch for the protocol variant this class implements.
 * Each working method asks the ConcreteFactory singleton for a packet built from this.Type, the
 * request's MessageType and this.watchAddress. Where the request takes parameters, it fills fields
 * of the packet's Data message, then hands the packet to SendReceiveData with a list of reply
 * MessageTypes it accepts. Query methods cast the reply's Data to the expected message type. Most
 * command methods return nothing and throw InvalidOperationException unless the reply's Function
 * is OK. Operations this variant does not carry out throw NotSupportedException before any packet
 * is built.
 */
using System;
using System.Collections;
using System.Timers;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.ZD2911;

using org.pelravio.brividex.watchComm.impl.NU1100;
using org.pelravio.brividex.watchComm.impl.face;
using org.pelravio.brividex.watchComm.impl.biolite;

using org.pelravio.brividex.watchComm.impl.faceHanvon;
using org.pelravio.brividex.watchComm.impl.printpointli;


namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Implementation of a Communication Protocol
    /// </summary>
    /// @see org.pelravio.brividex.watchComm.AbstractProtocol
    internal partial class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// Cancel employee transmission
        /// </summary>
        private bool _cancelEmployeeTransmission = false;
        /// <summary>
        /// Cancel credential transmission
        /// </summary>
        private bool _cancelCredentialTransmission = false;

        private bool _exitEquipmentUnavailableMessage = false;
        private bool _exitFinishedProcessingMessage = false;
        private bool _exitFinishedBusyTerminalMessage = false;

        /// <summary>
        /// Each timer is created with an interval of 20000 ms, which is 20 seconds. A
        /// System.Timers.Timer built this way stays disabled until Start is called or Enabled is
        /// set, so constructing the protocol does not start any of the three.
        /// </summary>
        private System.Timers.Timer _exitFinishedProcessingTimer = new System.Timers.Timer(20000);
        private System.Timers.Timer _exitEquipmentUnavailableTimer = new System.Timers.Timer(20000);
        private System.Timers.Timer _exitFinishedBusyTerminalTimer = new System.Timers.Timer(20000);

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetMemoryFormat()
        /// </summary>
        public override AbstractMemoryFormat GetMemoryFormat()
        {
            // Names the reply types handed to SendReceiveData as acceptable for this request. The
            // constructor argument is only the starting capacity, so adding more entries still
            // works. Only MemoryFormatResponse is listed, and the method makes no Function check
            // on the reply.
            ArrayList aList = new ArrayList(1);
            aList.Add(MessageType.MemoryFormatResponse);

            // The factory builds the packet from this protocol's Type, the request type and the
            // configured watch address. The packet's Data object is the message body, which
            // methods further down fill before sending when their request has parameters.
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryMemoryFormat,
                                                                          this.watchAddress);

            // Uses the five-argument overload, passing false, 8192L and the request packet's own
            // TimeStamp. GetStatus, InquiryCardFormat and SetDateTime(date, responsibleCPF) call
            // it the same way, while the other requests here use the three-argument form.
            AbstractPacket r = this.SendReceiveData(p, aList, false, 8192L, p.TimeStamp);

            // The result is whatever the reply carries in Data, cast directly. If Data holds
            // another type, the cast raises InvalidCastException. If it is null, null is returned.
            return (AbstractMemoryFormat)r.Data;
        }

        public override void RestoreCollectBufferPoint()
        {
            // OK and Invalid are both named as accepted replies. The Function check after the call
            // then treats only OK as success.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type,
                                                                          MessageType.RestoreCollectBufferPoint,
                                                                          this.watchAddress);

            AbstractPacket r = this.SendReceiveData(p, aList, false);

            // Any Function other than OK, Invalid included, ends the call with
            // InvalidOperationException. On OK the method simply returns, since the request has no
            // payload to read back.
            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }
        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetOldStatus()
        /// </summary>
        public override void GetOldStatus()
        {
            // Accepts OldStatusResponse or Invalid as the reply type. The reply's Data is never
            // read, so the method reports only success or failure.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OldStatusResponse);
            aList.Add(MessageType.Invalid);
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.GetOldStatus,
                                                                          this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            // Success here is a Function of either OldStatusResponse or Punch. Every other
            // Function, such as Invalid, throws InvalidOperationException.
            if (r.Function.Equals(MessageType.OldStatusResponse) == false && r.Function.Equals(MessageType.Punch) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.StartBackupCollect()
        /// </summary>
        public override void StartBackupCollect()
        {
            // Same OK/Invalid acceptance and OK-only success rule as RestoreCollectBufferPoint.
            // The request differs only in the message type and the Data field set below.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StartBackupCollect,
                                                                          this.watchAddress);
            // The StartBackupCollect packet's Data is cast to GenericStartBackupCollectMessage.
            // Total is chosen here, and no StartDate is assigned, unlike the date overload below.
            GenericStartBackupCollectMessage message = (GenericStartBackupCollectMessage)p.Data;
            message.GenericStartBackupCollectType = GenericStartBackupCollectType.Total;
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.StartBackupCollect(DateTime startDate)
        /// </summary>
        public override void StartBackupCollect(DateTime startDate)
        {
            // Builds the same StartBackupCollect request as the parameterless overload, so the two
            // differ only in the message fields set next.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StartBackupCollect,
                                                                          this.watchAddress);
            GenericStartBackupCollectMessage message = (GenericStartBackupCollectMessage)p.Data;
            // ByDate is paired with StartDate. The caller's startDate is copied into the message
            // unchanged, with no range check in this method.
            message.GenericStartBackupCollectType = GenericStartBackupCollectType.ByDate;
            message.StartDate = startDate;
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override GenericCardFormatMessage InquiryCardFormat()
        {
            // Same pattern as GetMemoryFormat: one accepted reply type, the five-argument
            // SendReceiveData call, and a direct cast of Data with no Function check.
            ArrayList aList = new ArrayList(1);
            aList.Add(MessageType.CardFormatResponse);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryCardFormat, watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false, 8192L, p.TimeStamp);

            return (GenericCardFormatMessage) r.Data;
        }
        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetStatus()
        /// </summary>
        public override AbstractStatusMessage GetStatus()
        {
            // Only StatusResponse is accepted, so the reply is cast to AbstractStatusMessage
            // without examining Function.
            ArrayList aList = new ArrayList(1);
            aList.Add(MessageType.StatusResponse);
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StatusInquiry,
                                                                          this.watchAddress);

            // Sends StatusInquiry through the five-argument overload with 8192L and the request's
            // TimeStamp. GetPrintPointStatus sends the same inquiry through the three-argument
            // form.
            AbstractPacket r = this.SendReceiveData(p, aList, false, 8192L, p.TimeStamp);

            return (AbstractStatusMessage)r.Data;
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetMAC()
        /// </summary>
        public override GetMACResponse GetMAC()
        {
            // Lists Invalid alongside GetMACResponse as acceptable replies.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.Invalid);
            aList.Add(MessageType.GetMACResponse);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.GetMAC,
                                                                          this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            // The reply's Function is not checked here; the cast alone decides the outcome. A Data
            // object that is not a GetMACResponse raises InvalidCastException, and a null Data is
            // returned as null.
            return (GetMACResponse) r.Data;
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetImmediateStatus()
        /// </summary>
        public override ImmediateStatusResponse GetImmediateStatus()
        {
            // Accepts InquiryImediateStatusResponse or Invalid. As in GetMAC, the reply is cast
            // without a Function check.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.InquiryImediateStatusResponse);
            aList.Add(MessageType.Invalid);
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryImediateStatus,
                                                                          this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            return (ImmediateStatusResponse)r.Data;
        }

        public override PrintPointStatusMessage GetPrintPointStatus()
        {
            // Same request as GetStatus, but Invalid is also accepted, and the three-argument
            // SendReceiveData form is used.
            ArrayList aList = new ArrayList(2);

            aList.Add(MessageType.Invalid);
            aList.Add(MessageType.StatusResponse);


            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StatusInquiry, this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            // The same StatusResponse Data that GetStatus casts to AbstractStatusMessage is cast
            // here to PrintPointStatusMessage instead.
            return (PrintPointStatusMessage)r.Data;
        }

        public override org.pelravio.brividex.watchComm.impl.printpointli.PrintPointLiStatus GetPrintPointLiStatus()
        {
            // This override and every one below it, down to UpdateFirmware, throw
            // NotSupportedException at once. They do not touch the factory, the watch address or
            // SendReceiveData.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.GetBioLiteStatus()
        /// </summary>
        public override BioLiteStatus GetBioLiteStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override Zd2911Status Zd2911GetStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceStatus GetFaceStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100Status NU1100GetStatus()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// The whole NU1100 group, including log, employee, holiday, time-zone and door operations,
        /// is refused the same way. Callers must not route NU1100 work through this protocol type.
        /// </summary>
        public override NU1100.NU1100LogRecord[] NU1100InquiryLogRecord()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100SystemInfo NU1100SystemInfo()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetSystemInfo(NU1100.NU1100SystemInfo systemInfo)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100Employee[] NU1100GetAllEmployees()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetEmployeesList(NU1100.NU1100Employee[] employees)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetVerificationModeTimeZoneList(NU1100.NU1100VerificationModeTimeZone[] verificationModeTimeZoneList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100CleanVerificationModeTimeZoneList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100VerificationModeTimeZone[] NU1100GetVerificationModeTimeZoneList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100Holiday[] NU1100GetHolidayList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100CleanHolidayList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetTimeZoneAccessList(NU1100.NU1100TimeZoneAccess[] timeZoneAccessList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100CleanTimeZoneAccessList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100TimeZoneAccess[] NU1100GetTimeZoneAccessList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetEmployee(NU1100.NU1100Employee employee)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeEmployeeById(int id)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeTemplateByEmployeeId(int idEmployee, int idFingerPrint)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100.NU1100FingerPrint[] NU1100GetFingerPrintNewList()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeAllLogsSystem()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override NU1100LogSystem[] NU1100GetAllLogsSystem()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeTemplateList(NU1100FingerPrint[] fingerPrintList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeEmployeeListIds(int[] ids)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ExcludeAllEmployees()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100SetHolidayList(NU1100.NU1100Holiday[] holidayList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100ClearAllData()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void NU1100DoorChangeStatus(int doorNumber, DoorStatusTypeEnum status)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override DoorStatusReturnTypeEnum NU1100GetDoorStatus(int doorNumber)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Reads status information
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol#GetFaceHanvonStatus()
        /// </summary>
        /// <returns>Watch status</returns>
        public override FaceHanvonStatus GetFaceHanvonStatus()
        {
            // Like every other status reader for another device family in this class, the face
            // status request is refused before anything is sent.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Network, relay, schedule, alarm, volume, MAC/serial, door and device-initialisation
        /// settings are all refused with NotSupportedException. Arguments are not validated first.
        /// </summary>
        public override void SetNetInfo(string ipAddress, string mask, string gateway, string key)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetRelayTime(short seconds)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetOnOffSchedule(bool turnOnEnabled, bool turnOffEnabled, DateTime turnOnTime, DateTime turnOffTime)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetAttendanceInterval(short minutes)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetVolume(short volume)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetMagneAlarm(bool dsaEnable, short dsaDelay, short dsaPeriod)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetFRAlarm(bool fraEnabled, short fraTimes, short fraPeriod)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetRemoveAlarm(bool enableAlarm)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetMAC_SN(string macAddress, string serialNumber)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void OpenDoor()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void InitDevice()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// The long Wiegand output signature is accepted only to satisfy the base class. None of
        /// its fields are read, because the method throws immediately.
        /// </summary>
        public override void SetWiegandOut(short areaBit, int areaValue, short cardBit, FaceHanvonWiegandContentType contentType, short evenEnd, short evenStart, short interval, short oddEnd, short oddStart, short oemBit, int oemValue, FaceHanvonWiegandPatternType patternType, short pulseWidth, short siteCode)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetBell(FaceHanvonBell[] bells)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Both overloads of InquiryFaceHanvonLogRecords throw, as do the master, employee and log
        /// deletion members that follow.
        /// </summary>
        public override FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords(DateTime startDateTime, DateTime endDateTime)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteFaceHanvonLogRecords()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetFaceHanvonMaster(FaceHanvonMaster[] masterList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceHanvonMaster GetFaceHanvonMaster(int id)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceHanvonMaster[] GetAllFaceHanvonMaster()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteFaceHanvonMaster(int id)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteAllFaceHanvonMaster()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetFaceHanvonEmployee(FaceHanvonEmployee[] employeeList)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceHanvonEmployee GetFaceHanvonEmployee(int id)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override FaceHanvonEmployee[] GetAllFaceHanvonEmployee()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteFaceHanvonEmployee(int id)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void DeleteAllFaceHanvonEmployees()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void UpdateFirmware(byte[] fileData)
        {
            // Firmware data is ignored, and the exception is thrown before any transfer begins.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            // Only date is required. A null date throws ArgumentNullException before a packet is
            // created, so nothing reaches the watch.
            if (date == null)
            {
                throw new ArgumentNullException();
            }

            // OK and Invalid are accepted, and only OK counts as success after the exchange.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateAndDST,
                                                                          watchAddress);
            GenericSetDateTimeAndDSTMessage m;
            // The SetDateAndDST packet's Data is a GenericSetDateTimeAndDSTMessage. After the null
            // check, the nullable date can be cast to DateTime without failing.
            m = (GenericSetDateTimeAndDSTMessage)p.Data;
            m.Date = (DateTime)date;
            // dstBegin and dstEnd are copied as nullable values with no null check. Either may be
            // null, and the two are not checked against each other.
            m.DSTBegining = dstBegin;
            m.DSTEnding = dstEnd;

            // Uses the three-argument overload, unlike SetDateTime(date, responsibleCPF), which
            // passes 8192L and the TimeStamp.
            AbstractPacket r = SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            // Daylight-saving periods reach this protocol only through SetDateTimeAndDST. The
            // standalone SetDST and RemoveDST overrides both refuse.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void RemoveDST()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void Set1ToN()
        {
            // Set1ToN and Set1To1 are both refused, so switching between these modes cannot be
            // done here.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void Set1To1()
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        public override void SetDateTime(DateTime? date)
        {
            // Forwards to the two-argument overload with an empty string as responsibleCPF. The
            // same null check and success rule therefore apply.
            SetDateTime(date, "");
        }
       
        public override void SetDateTime(DateTime? date, string responsibleCPF)
        {
            // A null date throws ArgumentNullException before any packet is built.
            if (date == null)
            {
                throw new ArgumentNullException();
            }

            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateTime,
                                                                          watchAddress);
            PrintPointDateTimeMessage m;
            // The SetDateTime packet's Data is cast to PrintPointDateTimeMessage. responsibleCPF
            // is stored as given, including null or an empty string, without validation.
            m = (PrintPointDateTimeMessage)p.Data;
            m.Date = (DateTime)date;
            m.ResponsibleCPF = responsibleCPF;

            // This exchange uses the five-argument overload with 8192L and the request's
            // TimeStamp, matching GetStatus and the inquiry methods above.
            AbstractPacket r = SendReceiveData(p, aList, false, 8192L, p.TimeStamp);

            // Any reply Function other than OK, Invalid included, ends the call with
            // InvalidOperationException.
            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");

        }

        public override void SetDateTime(DateTime date, int gmt, string responsibleCPF)
        {
            // The overload carrying a gmt offset is refused. Callers must use one of the two
            // nullable-date overloads above.
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.RepositioningMRPRecordsPointer()
        /// </summary>
        public override void RepositioningMRPRecordsPointer()
        {
            // The parameterless form sends RepositioningMRPRecordsPointer without setting Date or
            // NSR in the message. The overloads below set one field each.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p =
                ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RepositioningMRPRecordsPointer,
                                                           this.watchAddress);
            // Three-argument exchange. Success requires an OK Function, and anything else throws
            // InvalidOperationException.
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.REPPlacesInMaintenance()
        /// </summary>
        public override void REPPlacesInMaintenance()
        {
            // REPPlacesInMaintenance follows the same shape: OK or Invalid accepted, no message
            // fields set, and OK required.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p =
                ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.REPPlacesInMaintenance,
                                                           this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.CleanEssentialVariables()
        /// </summary>
        public override void CleanEssentialVariables()
        {
            // CleanEssentialVariables sends a bare request of its own message type and treats only
            // an OK reply as success.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p =
                ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanEssentialVariables,
                                                           this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.RebuildEmployeesTable()
        /// </summary>
        public override void RebuildEmployeesTable()
        {
            // RebuildEmployeesTable is also a bare request with the OK-only success rule. No reply
            // data is read.
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type,
                                                                          MessageType.RebuildEmployeesTable,
                                                                          this.watchAddress);
            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.RepositioningMRPRecordsPointer(DateTime date)
        /// </summary>
        public override void RepositioningMRPRecordsPointer(DateTime date)
        {
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            // Uses the same message type as the parameterless overload. The packet's Data is then
            // treated as a PrintPointRepositioningMRPRecordsPointerMessage.
            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RepositioningMRPRecordsPointer, this.watchAddress);

            PrintPointRepositioningMRPRecordsPointerMessage message = (PrintPointRepositioningMRPRecordsPointerMessage)p.Data;
            // Only Date is assigned here, and NSR is left as the factory created it.
            message.Date = date;

            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// @see org.pelravio.brividex.watchComm.AbstractProtocol.RepositioningMRPRecordsPointer(string nsr)
        /// </summary>
        public override void RepositioningMRPRecordsPointer(string nsr)
        {
            ArrayList aList = new ArrayList(2);
            aList.Add(MessageType.OK);
            aList.Add(MessageType.Invalid);

            AbstractPacket p = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RepositioningMRPRecordsPointer, this.watchAddress);

            PrintPointRepositioningMRPRecordsPointerMessage message = (PrintPointRepositioningMRPRecordsPointerMessage)p.Data;
            // Only NSR is assigned, and Date is left as the factory created it. The nsr string is
            // passed through without a check for null or format.
            message.NSR = nsr;

            AbstractPacket r = this.SendReceiveData(p, aList, false);

            if (r.Function.Equals(MessageType.OK) == false)
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis,
                                                string fingerPrint, EFingerPrintType fingerPrintTypeOne,
                                                EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor)
        {
            // Forwards to the nine-argument overload. Both hands are set to
            // EFingerPrintHand.Without, the caller's finger types and sensor are kept, and
            // responsibleCPF is an empty string.
            HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, EFingerPrintHand.Without, EFingerPrintHand.Without, sensor, "");
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis,
                                                string fingerPrint, EFingerPrintType fingerPrintTypeOne,
                                                EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor,
                                                string responsibleCPF)
        {
            // Same as the overload above, except that the caller's responsibleCPF is passed
            // through instead of an empty string.
            HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, EFingerPrintHand.Without, EFingerPrintHand.Without, sensor, responsibleCPF);
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis,
                                                string fingerPrint, EFingerPrintHand fingerPrintHandOne,
                                                EFingerPrintHand fingerPrintHandTwo)
        {
            // The hand-based overloads fix the finger types to LeftIndicator and LeftMinimo and
            // the sensor to Fugitsu. They forward the caller's two hands and an empty
            // responsibleCPF.
            HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, fingerPrintHandOne, fingerPrintHandTwo, EfingerPrintSensor.Fugitsu, "");
        }

        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis,
                                                string fingerPrint, EFingerPrintHand fingerPrintHandOne,
                                                EFingerPrintHand fingerPrintHandTwo, string responsibleCPF)
        {
            // Same fixed finger types and sensor as the overload above, but the caller's
            // responsibleCPF is forwarded.
            HandlesFingerPrint(fingerPrintHandlesType, pis, fingerPrint, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, fingerPrintHandOne, fingerPrintHandTwo, EfingerPrintSensor.Fugitsu, responsibleCPF);
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.face;
using org.pelravio.brividex.watchComm.impl.faceHanvon;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.NU1100;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
using org.pelravio.brividex.watchComm.impl.ZD2911;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// AutoDual exposes every public member to COM through a dual interface whose layout follows
	/// member order. Reordering, removing or inserting public members changes that layout for
	/// early-bound COM clients, so keep the fixed Guid and the member order stable.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.Guid("639C8761-BD77-4648-9DB4-154C130707F8")]
	public abstract class AbstractProtocol
	{
		#region String

		/// <summary>
		/// These are static, so the timestamp window is shared by every protocol instance in the
		/// process, not kept per device.
		/// </summary>
		protected static byte timeStampStart;
		/// <summary>
		/// This is the exclusive upper bound of the timestamp window. GetTimeStamp can still return
		/// this exact value once before wrapping.
		/// </summary>
		protected static byte timeStampStop = 0xFF;

		#endregion
		#region Variables

		/// <summary>
		/// This is the shared sequence counter behind GetTimeStamp. Zero means it has not been
		/// seeded yet.
		/// </summary>
		private static byte timeStampControl = 0;
		/// <summary>
		/// These statics keep only the last value stored. One instance's Set call is seen by all
		/// instances.
		/// </summary>
		private static byte lastTimeStampRecive = 0;
		private static byte lastPunchTimestampReceive = 0;
		/// <summary>
		/// This is a public static field, so any instance or caller can overwrite it. It starts as
		/// MessageType.Null.
		/// </summary>
		public static MessageType LastSentMessage = MessageType.Null;

		internal WatchProtocolType type;


		protected IComm comm;
		/** 0 – 255 */
		protected int watchAddress = 0;

		/// <summary>
		/// This is static, so the firmware version stored here is shared across all instances.
		/// </summary>
		internal static System.Version firmwareVersion;
		protected byte lastTimeStampSent;

		/// <summary>
		/// These public fields start as empty strings, and the class reads none of them. Subclasses
		/// decide how they are used.
		/// </summary>
		public String RSAPublicKey = "";
		public String RSAExponent = "";
		public String AESKey = "";
		public String AESVectorIV = "";
		public String user = "";
		public String password = "";

		/// <summary>
		/// Each concrete protocol supplies the memory format that matches its device.
		/// </summary>
		public abstract AbstractMemoryFormat GetMemoryFormat();

		#endregion
		#region Events

		/// <summary>
		/// Reports progress as a total, the count forwarded so far, the action being performed, and
		/// the identifiers in the current block, as built by ConvertToStringArray.
		/// </summary>
		public delegate void CredentialListTransmissionProgress(int CredentialTotal, int CredentialForwarded,
			CredentialListActionType listActionType, String[] currentBlockData);

		public event CredentialListTransmissionProgress
			credentialListTransmissionProgress;

		public delegate void DelCollectorRecords(int watchID,
			int LogTo, int LogFrom, string IdPerson, string CardNumber,
			DateTime RecordDateTime, FaceLogRecordF300AC.VerificationStatus status);

		public delegate void DelDeviceOnCaptureCard(int watchID, CardF300AC card);

		public delegate void DelDeviceOnCaptureFace(int watchID, TemplateF300AC template);

		public delegate void DelDeviceOnCapturePin(int watchID, string pin);

		public delegate void DelOnDeviceConected(TCPComm tcpCommFace);

		public delegate void DelOnDeviceEvent(int watchID, TypeFaceLockEventF300AC event_type);

		public delegate void DelOnPinCancelEvent(int watchID);

		public delegate void DelOnPowerKeyEvent(int watchID);

		public delegate void DelOnSystemLogEvent(int watchID, int log_id);

		public delegate void DelOnTransportDisconnect(int watchID);

		public delegate void DelOnTransportError(int watchID, FaceF300ACException error);

		public delegate void DelOnVerificationLogEvent(int watchID, int log_id);

		public delegate void DelPersonListExcludeErrorEvent(int watchID, int personForwarded, FaceF300ACException error);

		public delegate void DelPersonListExcludeProgressEvent(int watchID, int personsTotal, int personForwarded);

		public delegate void DelPersonListTransmissionErrorEvent(int watchID, int personForwarded, FaceF300ACException error);

		public delegate void DelPersonListTransmissionProgressEvent(int watchID, int personsTotal, int personForwarded);

		public delegate void DelProccessSystemLogs(int watchID,
			int LogTo, int LogFrom, PersonAllDataF300AC PersonData, SystemLogF300AC.SystemLogType LogType);

		/// <summary>
		/// The error flag tells the handler whether rtLog came from a failed read.
		/// </summary>
		public delegate void DelRtLog(Transaction rtLog, bool error);

		public delegate void DelTranferFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);

		public delegate void DelUpdateFirmwareCompleted(int watchID);

		public delegate void DelWriteFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);

		/// <summary>
		/// Same shape as the credential progress delegate, but for employee lists.
		/// </summary>
		public delegate void EmployeesListTransmissionProgress(int employeesTotal, int employeeForwarded,
			EmployeeListActionType employeeListActionType, String[] currentBlockData);

		public event EmployeesListTransmissionProgress
			employeesListTransmissionProgress;

		public delegate void MonitoringSendReceiveMessage(MonitoringSendReceiveType monitoringSendReceiveType,
			String monitoring);

		public delegate void SendDebugMessage(String method_call, String line, System.Exception ex);

		public event DelOnDeviceConected OnDeviceConectedEvent;

		public event DelDeviceOnCapturePin OnCapturePinEvent;

		public event DelDeviceOnCaptureFace OnCaptureFaceEvent;

		public event DelDeviceOnCaptureCard OnCaptureCardEvent;

		public event DelOnDeviceEvent OnDeviceEvent;

		public event DelOnTransportError OnTransportErrorEvent;

		public event DelOnTransportDisconnect OnTransportDisconnectEvent;

		public event DelOnPinCancelEvent OnPinCancelEvent;

		public event DelOnSystemLogEvent OnSystemLogEvent;

		public event DelOnVerificationLogEvent OnVerificationLogEvent;

		public event DelOnPowerKeyEvent OnPowerKeyEvent;


		public event DelPersonListExcludeProgressEvent OnPersonsListExcludeProgressEvent;

		public event DelPersonListExcludeErrorEvent OnPersonListExcludeErrorEvent;

		public event DelPersonListTransmissionProgressEvent OnPersonsListTransmissionProgressEvent;

		public event DelPersonListTransmissionErrorEvent OnPersonListTransmissionErrorEvent;

		public event DelTranferFirmwareDataProgressEvent OnTranferFirmwareDataProgressEvent;

		public event DelWriteFirmwareDataProgressEvent OnWriteFirmwareDataProgressEvent;

		public event DelUpdateFirmwareCompleted OnUpdateFirmwareCompletedEvent;

		public event DelCollectorRecords OnCollectorRecordsEvent;

		public event DelProccessSystemLogs OnProccessSystemLogsEvent;

		public event DelRtLog OnRtLogCompletedEvent;

		/// <summary>
		/// Each RaiseEvent helper below does nothing when no handler is attached. Handlers run on
		/// the caller's thread, so an exception thrown by a handler reaches the protocol method
		/// that raised it.
		/// </summary>
		protected void PersonListExcludeProgressRaiseEvent(int watchID, int personsTotal, int personForwarded)
		{
			if (this.OnPersonsListExcludeProgressEvent != null)
			{
				this.OnPersonsListExcludeProgressEvent(watchID, personsTotal, personForwarded);
			}
		}

		protected void PersonListExcludeErrorRaiseEvent(int watchID, int personForwarded, FaceF300ACException error)
		{
			if (this.OnPersonListExcludeErrorEvent != null)
			{
				this.OnPersonListExcludeErrorEvent(watchID, personForwarded, error);
			}
		}

		protected void PersonListTransmissionProgressRaiseEvent(int watchID, int personsTotal, int personForwarded)
		{
			if (this.OnPersonsListTransmissionProgressEvent != null)
			{
				this.OnPersonsListTransmissionProgressEvent(watchID, personsTotal, personForwarded);
			}
		}

		protected void PersonListTransmissionErrorRaiseEvent(int watchID, int personForwarded,
			FaceF300ACException error)
		{
			if (this.OnPersonListTransmissionErrorEvent != null)
			{
				this.OnPersonListTransmissionErrorEvent(watchID, personForwarded, error);
			}
		}

		protected void EmployeesListTransmissionProgressRaiseEvent(int employeesTotal, int employeeForwarded,
			EmployeeListActionType employeeListActionType, String[] currentBlockData)
		{
			if (this.employeesListTransmissionProgress != null)
			{
				this.employeesListTransmissionProgress(employeesTotal, employeeForwarded,
					employeeListActionType, currentBlockData);
			}
		}

		protected void CredentialListTransmissionProgressRaiseEvent(int CredentialTotal, int CredentialForwarded,
			CredentialListActionType listActionType, String[] currentBlockData)
		{
			if (this.credentialListTransmissionProgress != null)
			{
				this.credentialListTransmissionProgress(CredentialTotal, CredentialForwarded, listActionType,
					currentBlockData);
			}
		}

		/// <summary>
		/// Takes raw bytes and converts them to text through Util.ConvertMonitoringMessage before
		/// raising the event. The conversion runs only when there is a subscriber.
		/// </summary>
		protected void MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType monitoringSendReceiveType,
			byte[] monitoring)
		{
			if (this.MonitoringSendReceiveMessageEvent != null)
			{
				// The delegate is copied to a local and invoked through that copy.
				MonitoringSendReceiveMessage monitoringSendReceiveMessageEvent =
					this.MonitoringSendReceiveMessageEvent;
				MonitoringSendReceiveType monitoringSendReceiveType2 = monitoringSendReceiveType;
				monitoringSendReceiveMessageEvent(monitoringSendReceiveType2,
					Util.ConvertMonitoringMessage(monitoring));
			}
		}

		protected void SendDebugMessageRaiseEvent(String method_call, String line, System.Exception ex)
		{
			if (this.SendDebugMessageEvent != null)
			{
				this.SendDebugMessageEvent(method_call, line, ex);
			}
		}

		public event MonitoringSendReceiveMessage MonitoringSendReceiveMessageEvent;

		public event SendDebugMessage SendDebugMessageEvent;

		protected void OnDeviceConectedRaiseEvent(TCPComm tcpCommFace)
		{
			if (this.OnDeviceConectedEvent != null)
			{
				this.OnDeviceConectedEvent(tcpCommFace);
			}
		}

		protected void OnCapturePinRaiseEvent(int watchID, string pin)
		{
			if (this.OnCapturePinEvent != null)
			{
				this.OnCapturePinEvent(watchID, pin);
			}
		}

		protected void OnCaptureFaceRaiseEvent(int watchID, TemplateF300AC template)
		{
			if (this.OnCaptureFaceEvent != null)
			{
				this.OnCaptureFaceEvent(watchID, template);
			}
		}

		protected void OnCaptureCardRaiseEvent(int watchID, CardF300AC card)
		{
			if (this.OnCaptureCardEvent != null)
			{
				this.OnCaptureCardEvent(watchID, card);
			}
		}

		protected void OnDeviceRaiseEvent(int watchID, TypeFaceLockEventF300AC event_type)
		{
			if (this.OnDeviceEvent != null)
			{
				this.OnDeviceEvent(watchID, event_type);
			}
		}

		protected void OnTransportErrorRaiseEvent(int watchID, FaceF300ACException error)
		{
			if (this.OnTransportErrorEvent != null)
			{
				this.OnTransportErrorEvent(watchID, error);
			}
		}

		protected void OnTransportDisconnectRaiseEvent(int watchID)
		{
			if (this.OnTransportDisconnectEvent != null)
			{
				this.OnTransportDisconnectEvent(watchID);
			}
		}

		protected void OnPinCancelRaiseEvent(int watchID)
		{
			if (this.OnPinCancelEvent != null)
			{
				this.OnPinCancelEvent(watchID);
			}
		}

		protected void OnSystemLogRaiseEvent(int watchID, int log_id)
		{
			if (this.OnSystemLogEvent != null)
			{
				this.OnSystemLogEvent(watchID, log_id);
			}
		}

		protected void OnVerificationLogRaiseEvent(int watchID, int log_id)
		{
			if (this.OnVerificationLogEvent != null)
			{
				this.OnVerificationLogEvent(watchID, log_id);
			}
		}

		protected void OnPowerKeyRaiseEvent(int watchID)
		{
			if (this.OnPowerKeyEvent != null)
			{
				this.OnPowerKeyEvent(watchID);
			}
		}

		protected void OnTranferFirmwareDataProgressRaiseEvent(int watchID, int dataTotal, int dataForwarded)
		{
			if (this.OnTranferFirmwareDataProgressEvent != null)
			{
				this.OnTranferFirmwareDataProgressEvent(watchID, dataTotal, dataForwarded);
			}
		}

		protected void OnWriteFirmwareDataProgressRaiseEvent(int watchID, int dataTotal, int dataForwarded)
		{
			if (this.OnWriteFirmwareDataProgressEvent != null)
			{
				this.OnWriteFirmwareDataProgressEvent(watchID, dataTotal, dataForwarded);
			}
		}

		protected void OnUpdateFirmwareCompletedRaiseEvent(int watchID)
		{
			if (this.OnUpdateFirmwareCompletedEvent != null)
			{
				this.OnUpdateFirmwareCompletedEvent(watchID);
			}
		}

		protected void OnCollectorRecordsRaiseEvent(int watchID,
			int LogTo, int LogFrom, string IdPerson, string CardNumber, DateTime RecordDateTime,
			FaceLogRecordF300AC.VerificationStatus status)
		{
			if (this.OnCollectorRecordsEvent != null)
			{
				this.OnCollectorRecordsEvent(watchID,
					LogTo, LogFrom, IdPerson, CardNumber, RecordDateTime, status);
			}
		}

		protected void OnProccessSystemLogsRaiseEvent(int watchID,
			int LogTo, int LogFrom, PersonAllDataF300AC PersonData, SystemLogF300AC.SystemLogType LogType)
		{
			if (this.OnProccessSystemLogsEvent != null)
			{
				this.OnProccessSystemLogsEvent(watchID, LogTo, LogFrom, PersonData, LogType);
			}
		}

		/// <summary>
		/// Raises OnRtLogCompletedEvent with the transaction and its error flag.
		/// </summary>
		protected void OnRtLogCompletedRiseEvent(Transaction rtLog, bool error)
		{
			if (this.OnRtLogCompletedEvent != null)
			{
				this.OnRtLogCompletedEvent(rtLog, error);
			}
		}
		#endregion
		#region Properties

		public IComm Comm
		{
			get
			{
				return this.comm;
			}
			// A null value is rejected with InvalidOperationException and the current comm is
			// kept.
			set
			{
				if (value != null)
				{
					this.comm = value;
					return;
				}
				throw new System.InvalidOperationException("Invalid IComm parameter.");
			}
		}
		/** 0 – 255 */
		public int WatchAddress
		{
			get
			{
				return this.watchAddress;
			}
			// The value is stored as given, with no range check.
			set
			{
				this.watchAddress = value;
			}
		}

		public WatchProtocolType Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// The setter writes the static field, so changing it on one instance moves the timestamp
		/// window for every instance.
		/// </summary>
		public byte TimeStampStart
		{
			get
			{
				return AbstractProtocol.timeStampStart;
			}
			set
			{
				AbstractProtocol.timeStampStart = value;
			}
		}

		/// <summary>
		/// Same as TimeStampStart: this changes the shared upper bound for all instances.
		/// GetTimeStamp's first seed uses Random.Next(1, stop), so the value feeds straight into
		/// that call.
		/// </summary>
		public byte TimeStampStop
		{
			get
			{
				return AbstractProtocol.timeStampStop;
			}
			set
			{
				AbstractProtocol.timeStampStop = value;
			}
		}

		#endregion
		#region DeviceMethods

		/// <summary>
		/// Each abstract member below must be overridden by every concrete protocol, even when the
		/// device family it belongs to does not use it.
		/// </summary>
		public abstract void RestoreCollectBufferPoint();


		public abstract void GetOldStatus();
		public abstract void StartBackupCollect();
		public abstract void StartBackupCollect(DateTime startDate);


		public abstract AbstractStatusMessage GetStatus();

		public abstract org.pelravio.brividex.watchComm.business.GetMACResponse GetMAC();

		public abstract ImmediateStatusResponse GetImmediateStatus();

		public abstract PrintPointStatusMessage GetPrintPointStatus();

		public abstract PrintPointLiStatus GetPrintPointLiStatus();

		public abstract GenericCardFormatMessage InquiryCardFormat();

		public abstract BioLiteStatus GetBioLiteStatus();

		public abstract Zd2911Status Zd2911GetStatus();

		public abstract FaceStatus GetFaceStatus();

		public abstract FaceHanvonStatus GetFaceHanvonStatus();

		#endregion

		#region REP-P

		public abstract void SetNetInfo(String ipAddress, String mask, String gateway, String key);

		public abstract void SetRelayTime(short seconds);

		public abstract void SetOnOffSchedule(bool turnOnEnabled, bool turnOffEnabled, DateTime turnOnTime,
			DateTime turnOffTime);

		public abstract void SetAttendanceInterval(short minutes);

		public abstract void SetVolume(short volume);

		public abstract void SetMagneAlarm(bool dsaEnable, short dsaDelay, short dsaPeriod);

		public abstract void SetFRAlarm(bool fraEnabled, short fraTimes, short fraPeriod);

		public abstract void SetRemoveAlarm(bool enableAlarm);

		public abstract void SetMAC_SN(String macAddress, String serialNumber);

		#endregion

		#region FaceHanvonIP

		public abstract void OpenDoor();

		public abstract void InitDevice();

		public abstract void SetWiegandOut(short areaBit, int areaValue, short cardBit,
			FaceHanvonWiegandContentType contentType, short evenEnd, short evenStart, short interval, short oddEnd,
			short oddStart, short oemBit, int oemValue, FaceHanvonWiegandPatternType patternType, short pulseWidth,
			short siteCode);

		public abstract void SetBell(FaceHanvonBell[] bells);

		public abstract FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords(DateTime startDateTime, DateTime endDateTime);

		public abstract FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords();

		public abstract void DeleteFaceHanvonLogRecords();

		public abstract void SetFaceHanvonMaster(FaceHanvonMaster[] masterList);

		public abstract FaceHanvonMaster GetFaceHanvonMaster(int id);

		public abstract FaceHanvonMaster[] GetAllFaceHanvonMaster();

		public abstract void DeleteFaceHanvonMaster(int id);

		public abstract void DeleteAllFaceHanvonMaster();

		public abstract void SetFaceHanvonEmployee(FaceHanvonEmployee[] employeeList);

		public abstract FaceHanvonEmployee GetFaceHanvonEmployee(int id);

		public abstract FaceHanvonEmployee[] GetAllFaceHanvonEmployee();

		public abstract void DeleteFaceHanvonEmployee(int id);

		public abstract void DeleteAllFaceHanvonEmployees();

		#endregion

		#region Henry

		public abstract ArrayList CollectAll();

		public abstract void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd);

		public abstract void SetDST(DateTime dstBegin, DateTime dstEnd);

		public abstract void RemoveDST();

		public abstract void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2,
			int verify1, int verify2);

		public abstract void Set1ToN();

		public abstract void Set1To1();

		public abstract void SetDateTime(DateTime? date);

		public abstract void SetDateTime(DateTime? date, String responsibleCPF);

		public abstract void SetDateTime(DateTime date, int gmt, String responsibleCPF);

		public abstract void EmployeesTotalProgrammingBegin();

		public abstract void EmployeesTotalProgrammingEnd();

		public abstract void CleanCredentialsList();
		public abstract void ClearCredentialsListOfSpecificEmployee(String pis, String responsibleCPF);

		public abstract void CleanCredentialsList(String responsibleCPF);

		public abstract void CleanEmployeesList(String responsibleCPF);

		public abstract void CleanDisplayMessage();

		public abstract void CleanCostCenterList();

		public abstract void RepositioningMRPRecordsPointer();

		public abstract void RepositioningMRPRecordsPointer(DateTime date);

		public abstract void RepositioningMRPRecordsPointer(String nsr);

		public abstract void REPPlacesInMaintenance();

		public abstract void CleanEssentialVariables();

		public abstract void RebuildEmployeesTable();

		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, String pis,
			String fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo,
			EfingerPrintSensor sensor);

		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, String pis,
			String fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo,
			EfingerPrintSensor sensor, String responsibleCPF);

		public abstract void HandlesFingerPrintWithCpf(CredentialListActionType fingerPrintHandlesType, String cpf,
			String fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo,
			EfingerPrintSensor sensor, String responsibleCPF);

		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, String pis,
			String fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo);

		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, String pis,
			String fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo,
			String responsibleCPF);

		public abstract void HandlesFingerPrintWithCpf(CredentialListActionType fingerPrintHandlesType, String cpf,
			String fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo,
			String responsibleCPF);

		public abstract void HandlesFaceTemplate(CredentialListActionType handlesType, String pis,
			String faceTemplate, EFaceTemplateFormat faceTemplateFormat, String responsibleCPF);

		public abstract void HandlesFaceTemplateWithCpf(CredentialListActionType handlesType, String cpf,
			String faceTemplate, EFaceTemplateFormat faceTemplateFormat, String responsibleCPF);

		public abstract ArrayList InquireRefPersonListForFingerPrintList();

		public abstract void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID,
			EFingerPrintType fingerPrintType, String fingerPrint);

		public abstract void ExcludeBioPointFingerPrint(String cardNumber);

		public abstract void ExcludeAllBlockedFingerPrints();

		public abstract void IncludeBioPointFingerPrint(String cardNumber, String fingerprint,
			EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo);

		public abstract void HandlesCostCenter(CredentialListActionType actionTypeList, int costCenterID,
			String costCenterDescription);

		public abstract void HandlesCredential(CredentialListActionType actionTypeList, short credentialSize,
			bool usesVersion, Queue<Credential> credentialQueue, String responsibleCPF);
		public abstract void HandlesCredential(CredentialListActionType actionTypeList, short credentialSize,
			bool usesVersion, Queue<CredentialWithCpf> credentialQueue, String responsibleCPF);

		public abstract void CancelEmployeeTransmission();

		public abstract void HandlesCardList(EmployeeListActionType actionTypeEmployeeList, bool usesPassword,
			Queue<PrintPointEmployee> cardQueue, String responsibleCPF);

		public abstract void HandlesCardList(EmployeeListActionType employeeListActionType, bool usesPassword,
			Queue<REPCEmployee> cardQueue, String responsibleCPF);

		public abstract void HandlesFullEmployeeList(EmployeeListActionType actionTypeEmployeeList, bool usesPassword,
			Queue<PrintPointEmployee> employeeQueue, String responsibleCPF);

		public abstract void HandlesTimePointCV9814EmployeesList(
			org.pelravio.brividex.watchComm.business.EmployeeListActionType employeeListActionType,
			Queue<PrintPointEmployee> employeesQueue);

		public abstract void HandlesCardListWithCostCenter(EmployeeListActionType actionTypeEmployeeList,
			Queue<PrintPointEmployee> cardQueue);

		public abstract void HandlesCardList(EmployeeListActionType actionTypeEmployeeList,
			Queue<PrintPointLiEmployee> cardQueue);

		public abstract void HandlesCardList(EmployeeListActionType actionTypeEmployeeList,
			Queue<FaceEmployee> cardQueue);

		public abstract void IncludeHolidaysList(DateTime[] holidays);

		public abstract void IncludePermission(short permissionCode, TimeSlot[] permissionSlots);

		public abstract void RemovePermission(short permissionCode);

		public abstract void CleansPermissionList();

		public abstract void CancelCredentialTransmission();

		public abstract void SendDisplayMessage(short code, String message);

		public abstract void SendSettings(System.Collections.Generic.List<Configuration> configurationList);

		public abstract void SendParcialSettings(System.Collections.Generic.List<ParcialConfiguration> configurationList);

		public abstract void SendMasterList(Queue<Master> masterQueue);

		public abstract void SendMasterList(Queue<HenryMaster> masterQueue);

		public abstract void SendMasterList(Queue<MasterWithCpf> masterQueue);

		public abstract void ChangeEmployer(EmployeerType employerType, String cpf_cnpj, String cei, String name,
			String address);

		public abstract void ChangeEmployer(EmployeerType employerType, String cpf_cnpj, String cei, String name,
			String address, String responsibleCPF);

		public abstract void ActivateBootLoader();

		public abstract void ProgramListCapability(int size);

		public abstract RandomNumberResponse InquiryRandomNumberForUpdateListCapability();

		public abstract void SendUpdateListCapability(long serialNumber, RandomNumberResponse randomNumber,
			int sizeList);

		public abstract void FirstActivation(String serialNumber, String password, String repModel);

		public abstract void Activation(String password);

		public abstract void Activation();

		public abstract void ExchangeSealREP(String password);

		public abstract void ReplaceMRP(String serialNumber, String password, String repModel);

		public abstract void SendMacAddress(String macAddressPart1,
			String macAddressPart2,
			String macAddressPart3,
			String macAddressPart4,
			String macAddressPart5,
			String macAddressPart6);

		public abstract PrintPointFingerPrintMessage InquiryIris(
			InquiryFingerPrintType inquiryFingerPrintType);

		public abstract PrintPointFingerPrintMessage InquiryFingerPrint(
			InquiryFingerPrintType inquiryFingerPrintType);

		public abstract PrintPointFaceTemplateMessage InquiryFace(InquiryFaceType inquiryFaceType);
		public abstract RepCFaceTemplateMessage InquiryFaceWithCpf(InquiryFaceType inquiryFaceType);

		public abstract List<PrintPointLiFingerPrint>
			InquiryFingerPrint(int employeeID);

		public abstract List<PrintPointLiFingerPrint>
			InquiryFingerPrint(long employeeID);

		public abstract List<Template>
			InquiryFingerPrint(String referenceId);

		public abstract void IncludeFingerPrint(String referenceId,
			EFingerPrintType fingerPrintType, String fingerPrint);

		public abstract BioPointFingerPrintMessage InquiryBioPointFingerPrint();

		public abstract List<FaceFingerPrint>
			InquiryFaceFingerPrint(long employeeID);

		public abstract PrintPointEvent InquiryPrintPointEvent();

		public abstract PrintPointEvent ConfirmReceiptPrintPointEvent();

		public abstract PrintPointMRPEventLog InquiryPrintPointMRPEventLog();


		public abstract PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint();
		public abstract PrintPointFaceTemplateMessage ConfirmationReceiptFace();
		public abstract RepCFaceTemplateMessage ConfirmationReceiptFaceWithCpf();

		public abstract BioPointFingerPrintMessage ConfirmationReceiptFingerPrint(short totalPackets,
			short packetNumber, short packetsCounter);

		public abstract List<MRPRecord> ConfirmationReceiptMRPRecords();

		public abstract List<TimePointCV9814EventRecords> ConfirmationReceiptTimePointCV9814EventRecords();

		public abstract List<PrintPointEmployee> ConfirmationReceiptEmployeeList();

		public abstract List<PrintPointCredential>
			ConfirmationReceiptCredentialsList();

		public abstract PrintPointEmployerMessage InquiryEmployeer();

		public abstract RandomNumberResponse InquiryRandomNumber();

		public abstract List<PrintPointEmployee> InquiryEmployeeList();

		public abstract List<PrintPointCredential>
			InquiryCredentialsList(InquiryCredentialListSearchType? searchOption, String pis);

		public abstract List<FaceEmployee> InquiryFaceEmployeeList();

		public abstract
			PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory();

		public abstract String InquirySerialNumber();

		public abstract List<MRPRecord> InquiryMRPRecords(
			DateTime? startDate, String startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock,
			bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification,
			bool inquirySensitiveEvents);

		public abstract List<TimePointCV9814EventRecords>
			InquiryTimePointCV9814EventRecords();

		public abstract MRPRecord_RegistrationMarkingPoint[]
			InquiryMRPRecords(String startNSR, ref bool errorOccurredInProcess);

		public abstract MRPRecord[] InquiryMRPRecords(DateTime startDate,
			long quantRecords, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock,
			bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification);

		public abstract FaceLogRecord[] InquiryFaceLogRecords();

		public abstract FaceLogRecord[] InquiryFaceLogRecordsByInterval(
			DateTime fromDateTime, DateTime toDateTime);

		public abstract void DeleteFaceLogRecordsByInterval(DateTime fromDateTime,
			DateTime toDateTime);

		public abstract void DeleteFaceLogRecords();

		public abstract String InquiryFaceTemplate(long employeeID);

		public abstract void IncludeFaceTemplate(long employeeID, String faceTemplate);

		public abstract void ExcludeFaceTemplate(long employeeID);

		public abstract void CleanMasterList();

		public abstract void EnableLogDeniedAccess(bool enable);

		public abstract void ExcludeFingerPrintList();

		public abstract void ExcludeFingerPrintList(String responsibleCPF);

		public abstract void ExcludeFaceList(String responsibleCPF);

		public abstract void ExcludeFingerPrintWithoutEmployee();

		public abstract void ProgramLotterySampleRate(byte rate, byte inout);

		public abstract AbstractMessage GetCurrentPunch();

		public abstract void SaveBufferPoint();

		public abstract AbstractMessage CollectWithoutRemoving();

		public abstract void ProgrammPrinterTicket(String cardCode,
			String name,
			String id
			);

		public abstract AbstractMessage RemoveCurrentPunch();

		public abstract void ProgramTriggerType(byte type, uint time);

		public abstract HardwareTestCollectionResponse HardwareTestCollection(short sequenceNumber);

		public abstract void ConfigureCard(uint idLength, bool hasChecking);

		public abstract void ConfigureCard(String format);

		public abstract void ConfigureCard(uint idLenghtMinimum, uint idLenghtMaximum,
			bool hasChecking, bool way);

		public abstract void Activation(bool active, bool controlled);

		public abstract void ConfigureMessage(TypeMessageConfigurantion MessageType,
			byte MessageCode, String Description);

		public abstract void ConfigureMessage(TypeMessageConfigurantion MessageType,
			byte MessageCode, String Description, TypeActionFunction typeFunction);

		public abstract void Master(long Id, int PassWord,
			bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical);

		public abstract void AddMaster(
			String cpf,
			String login,
			String password,
			String reference,
			bool permissionEmployee,
			bool permissionContributors,
			bool permissionConfig,
			bool permissionDateTime,
			bool permissionEvents,
			bool permissionManageData);

		public abstract void setCardList(Card myCard);

		public abstract void eraseMarkingPoints();

		public abstract void eraseCardList(Card myCard);

		public abstract void includeFingerPrintBioLite(
			Card myCard, Template template);

		public abstract void excludeFingerPrintBioLite(String cardCore, Template template);

		public abstract void ClearProgramming(TypeClearProgramming ClearProgramming);

		public abstract void setHoliday(byte day, byte month);

		public abstract void sendEmptyMessage();

		public abstract void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber,
			long mrpSealNumber);

		public abstract void SendSerialNumber(String serialNumber);

		public abstract void RemoveItemCardList(long Code);

		public abstract void UpdateShiftTable(ShiftTableCollection shiftTableCollection);

		public abstract void UpdateFirmware(String filePath);

		public abstract void UpdateFirmware(byte[] fileData);

		public abstract void AlarmRing(AlarmRingsCollection AlarmRing);

		public abstract void EraseBioLiteDailyAlarm(int idAlarm);

		public abstract void SetBioLiteDailyAlarm(int idAlarm, int hour, int minute);

		public abstract void EraseBioLiteWeeklyAlarm(int idAlarm,
			AlarmHour.EWeekDay weekDay);

		public abstract void SetBioLiteWeeklyAlarm(AlarmHour[] listAlarms,
			AlarmHour.EWeekDay weekDay);

		public abstract void setMemoryFormat(MemoryFormat MemoryFormat);

		public abstract void SetExportFormat(String exportFormat);

		public abstract void setAlternativeCode(int AlternativeCode, long Code);

		public abstract void removeAlternativeCode(int AlternativeCode);

		public abstract void setJourneyWorking(JourneyWorking journeyWorking);

		public abstract void ProgramBiometricReaderUse(bool reader1, bool reader2);

		public abstract void ClearData();

		public abstract String GetUnlockCode(String lockCode);

		public abstract CardCollection getCard();

		public abstract org.pelravio.brividex.watchComm.impl.modem.
			ModemSoftwareIdentificationMessage GetModemStatus();

		public abstract void TerminateModemConnection();

		/// <summary>
		/// Searches the list for the message of the given type and returns its bytes. It is
		/// internal, so only this assembly can implement or call it.
		/// </summary>
		internal abstract byte[] FindSpecificMessage(ArrayList list, MessageType type);

		public abstract void ServerControlStart();

		public abstract String QueryRoomId();

		#endregion

		#region multimax

		/// <summary>
		/// initialize command
		/// </summary>
		/// <param name="mode">working mode</param>
		/// <param name="withPrompt">with / without enable capture tip messages</param>
		public abstract void InitCapture(TypeModeFaceF300AC mode, bool withPrompt);

		/// <summary>
		/// Operate unlocker releasing the locker during timeout.
		/// when stop to operate, it locks the door again.
		/// </summary>
		/// <param name="timeout">timeout (seconds)</param>
		public abstract void UnlockDoor(int timeout);

		/// <summary>
		/// It verifies device operation status
		/// </summary>
		/// <param name="timeout">timeout (seconds)</param>
		public abstract void VerifyError(int timeout);

		/// <summary>
		/// Restart the device by a program.
		/// </summary>
		public abstract void Reset();

		/// <summary>
		/// Sets the date and time of the device
		/// </summary>
		/// <param name="datetime">datetime</param>
		public abstract void SetDateTimeF300AC(DateTime datetime);

		/// <summary>
		/// Reads the device date and time.
		/// </summary>
		/// <returns>
		/// Device date and time
		/// </returns>
		public abstract DateTime GetDateTimeF300AC();

		/// <summary>
		/// Waits to get events from the FaceLock.
		/// when event occurs,
		/// OnFaceLockEvent or OnCaptureFaceEvent or OnCapturePinEvent is called.
		/// </summary>
		public abstract void ListeningEvents();

		/// <summary>
		/// Reads the setting capture status of a device from the Face Lock.
		/// </summary>
		/// <returns>Capture status</returns>
		public abstract TypeStatusF300AC GetVerifyMode();

		/// <summary>
		/// Sets capture state of  the device.
		/// </summary>
		/// <param name="capture_state">
		/// Capture status
		/// </param>
		public abstract void SetVerifyMode(TypeStatusF300AC capture_state);

		#endregion

		#region multimax_list

		/// <param name="persons">Person data list</param>
		public abstract void AddPersonAllDataInList(ListPersonAllDataF300AC persons);

		/// <summary>
		/// Starts and stops sending the persons queued by AddPersonAllDataInList. Progress and
		/// errors come back through OnPersonsListTransmissionProgressEvent and
		/// OnPersonListTransmissionErrorEvent.
		/// </summary>
		public abstract void StartDispatchPersonInList();
		public abstract void StopDispatchPersonInList();

		/// <summary>
		/// Deletes all data.
		/// </summary>
		public abstract void ClearPersonsData();

		/// <summary>
		/// Reads the system logs ID range.
		/// </summary>
		/// <param name="start">start</param>
		/// <param name="end">end</param>
		/// <returns>
		/// List of log.
		/// </returns>
		public abstract List<SystemLogF300AC> GetSystemLogs(long start, long end);

		/// <summary>
		/// This is an int-range variant of GetSystemLogs that returns an array rather than a List.
		/// </summary>
		public abstract SystemLogF300AC[] GetSystemLogsVb6(int start, int end);

		/// <summary>
		/// Reads a specific person's data.
		/// </summary>
		/// <param name="PersonId">User registration. Registered ID or card number</param>
		/// <returns>
		/// The 'PersonAllData' structure,
		/// There is the user data and the face template data of the person.
		/// </returns>
		public abstract PersonAllDataF300AC GetPersonAllData(String PersonId);

		#endregion

		#region multimax_single

		/// <summary>
		/// Sets the language of the device
		/// </summary>
		/// <param name="language">
		/// language
		/// </param>
		/// <seealso>GetLanguage()</seealso>
		public abstract void SetLanguage(TypeLanguage language);

		/// <summary>
		/// Gets the language of the device
		/// </summary>
		/// <returns>
		/// language
		/// </returns>
		/// <seealso>SetLanguage(int language)</seealso>
		public abstract TypeLanguage GetLanguage();

		/// <summary>
		/// Sets the sound volume of the device
		/// </summary>
		/// <param name="vol">
		/// 0:off, 1~100: on</param>
		/// <seealso>GetSoundVolume()</seealso>
		public abstract void SetSoundVolume(int vol);

		/// <returns>
		/// 0:off, 1~100: on
		/// </returns>
		/// <seealso>SetSoundVolume(int vol)</seealso>
		public abstract int GetSoundVolume();

		/// <seealso>GetReverifyTime()</seealso>
		public abstract void SetReverifyTime(int minutes);

		/// <seealso>SetReverifyTime(int minutes)</seealso>
		public abstract int GetReverifyTime();

		/// <summary>
		/// Sets the master password of the device
		/// </summary>
		/// <param name="Pin">
		/// The length must be less than 10
		/// </param>
		/// <seealso>GetMasterPin()</seealso>
		public abstract void SetMasterPin(String Pin);

		/// <summary>
		/// Reads the configured  master password of the device
		/// </summary>
		/// <seealso>SetMasterPin(String Pin)</seealso>
		public abstract String GetMasterPin();

		/// <summary>
		/// Deletes all verification registers(use this carefully)
		/// </summary>
		public abstract void ClearAllRegisters();

		/// <summary>
		/// Reads the IDs of the verification logs
		/// </summary>
		public abstract RangeID QueryRangeIDRegisters();

		/// <summary>
		/// Reads the IDs of the system logs
		/// </summary>
		public abstract RangeID QueryRangeIDSystemLogs();

		/// <summary>
		/// Reads the maximum count of verification logs to warned as full
		/// </summary>
		/// <returns>
		/// Max verification logs, 0: warning disabled
		/// </returns>
		/// <seealso>SetVerificationLogWarnings(int max_log)</seealso>
		public abstract int GetVerificationLogWarnings();

		/// <summary>
		/// Sets the maximum count of verification logs to warned as full
		/// </summary>
		/// <param name="max_log">max_log</param>
		/// <seealso>GetVerificationLogWarnings()</seealso>
		public abstract void SetVerificationLogWarnings(int max_log);

		/// <summary>
		/// Reads all verification logs.
		/// </summary>
		public abstract List<FaceLogRecordF300AC> GetALLRegisters();

		/// <summary>
		/// Sets the dimming time.
		/// </summary>
		/// <param name="value">
		/// Dimming time(minute) 0:disable, 1~99:enable.
		/// </param>
		/// <seealso>GetAutoSleep()</seealso>
		public abstract void SetAutoSleep(int value);

		/// <summary>
		/// Reads the dimming time.
		/// </summary>
		/// <returns>
		/// Dimming time(minute) 0:disable, 1~99:enable.
		/// </returns>
		/// <seealso>SetAutoSleep(int value)</seealso>
		public abstract int GetAutoSleep();

		/// <summary>
		/// Sets the maximum count of system logs to warned as full
		/// </summary>
		/// <param name="value">
		/// Max system logs, 0: warning disabled
		/// </param>
		/// <seealso>GetSystemLogWarnings()</seealso>
		public abstract void SetSystemLogWarnings(int value);

		/// <summary>
		/// Reads the maximum count of system logs to warned as full
		/// </summary>
		/// <returns>
		/// Max system logs, 0: warning disabled
		/// </returns>
		/// <seealso>SetSystemLogWarnings(int value)</seealso>
		public abstract int GetSystemLogWarnings();

		/// <summary>
		/// Sets the releasing time when verification successes.
		/// </summary>
		/// <param name="value">
		/// 0~99(second)
		/// </param>
		/// <seealso>GetLockReleaseTime()</seealso>
		public abstract void SetLockReleaseTime(int value);

		/// <summary>
		/// Reads the releasing time when verification successes.
		/// </summary>
		/// <returns>
		/// 0~99(second)
		/// </returns>
		/// <seealso>SetLockReleaseTime(int value)</seealso>
		public abstract int GetLockReleaseTime();

		/// <summary>
		/// Sets the timeout to warn that the door has not been closed
		/// </summary>
		/// <param name="value">
		/// 0:disable, 1~99: enable
		/// </param>
		/// <seealso>GetDoorOpenTimeout()</seealso>
		public abstract void SetDoorOpenTimeout(int value);

		/// <summary>
		/// Reads the timeout to warn that the door has not been closed
		/// </summary>
		/// <returns>
		/// 0:disable, 1~99: enable
		/// </returns>
		/// <seealso>SetDoorOpenTimeout(int value)</seealso>
		public abstract int GetDoorOpenTimeout();

		/// <summary>
		/// Sets the configuration of door sensor
		/// </summary>
		/// <param name="value">
		/// 0: normally open, 1: normally closed
		/// </param>
		/// <seealso>GetDoorSensorType()</seealso>
		public abstract void SetDoorSensorType(TypeDoorSensor value);

		/// <summary>
		/// Reads the configuration of door sensor
		/// </summary>
		/// <returns>
		/// 0: normally open, 1: normally closed
		/// </returns>
		/// <seealso>SetDoorSensorType(int value)</seealso>
		public abstract TypeDoorSensor GetDoorSensorType();

		/// <summary>
		/// Sets whether to use  the tamper switch of the device or not
		/// </summary>
		/// <param name="value">
		/// true:enable, false:disable
		/// </param>
		/// <seealso>GetWatchTamper()</seealso>
		public abstract void SetWatchTamper(bool value);

		/// <summary>
		/// Gets whether to use  the tamper switch of the device or not
		/// </summary>
		/// <returns>
		/// true:enable, false:disable
		/// </returns>
		/// <seealso>SetWatchTamper(bool value)</seealso>
		public abstract bool GetWatchTamper();

		/// <summary>
		/// Sets the Wiegand output type
		/// </summary>
		/// <param name="value">
		/// 26bits or 34bits
		/// 0:disable, 1:Wiegand26, 2:Wiegand34
		/// </param>
		/// <seealso>GetWiegandType()</seealso>
		public abstract void SetWiegandType(TypeWiegand value);

		/// <summary>
		/// Gets the Wiegand output type
		/// </summary>
		/// <returns>
		/// 26bits or 34bits
		/// 0:disable, 1:Wiegand26, 2:Wiegand34
		/// </returns>
		/// <seealso>SetWiegandType(int value)</seealso>
		public abstract TypeWiegand GetWiegandType();

		/// <summary>
		/// Restarts the device
		/// </summary>
		public abstract void RestartDevice();

		/// <summary>
		/// Turns on/off the camera led
		/// </summary>
		/// <param name="isOn">
		/// true:on, false:off
		/// </param>
		public abstract void SetCameraLed(bool isOn);

		/// <summary>
		/// Shows multi faces or  displays one face at once
		/// </summary>
		/// <param name="setting">
		/// Multiple display or single display
		/// </param>
		public abstract void SetPhotoShowSetting(TypePhotoSetting setting);

		/// <summary>
		/// Gets the configuration of photo type show or not.
		/// </summary>
		/// <returns>
		/// Multiple display or single display
		/// </returns>
		public abstract TypePhotoSetting GetPhotoShowSetting();

		/// <summary>
		/// Sets the configuration of alarm.
		/// </summary>
		/// <param name="bells">
		/// Configuration of alarm
		/// </param>
		/// <seealso>GetBells()</seealso>
		public abstract void SetBells(BellF300AC[] bells);

		/// <summary>
		/// Sets the configuration of alarm.
		/// </summary>
		/// <returns>
		/// Configuration of alarm
		/// </returns>
		/// <seealso>SetBells(Bell[] bells)</seealso>
		public abstract BellF300AC[] GetBells();

		/// <summary>
		/// Gets the configuration of auto change by time.
		/// </summary>
		public abstract AttendanceTimeF300AC[] GetAutoChangeTimeMode();

		/// <summary>
		/// Sets the configuration of auto change by time.
		/// </summary>
		/// <param name="attendances">
		/// any number of AttendanceTime, maximum count is 8.
		/// </param>
		public abstract void SetAutoChangeTimeMode(params AttendanceTimeF300AC[] attendances);

		/// <summary>
		/// Reads the firmware version of FaceLock.
		/// </summary>
		/// <returns>
		/// Version information.
		/// </returns>
		public abstract VersionInfoF300AC GetFirmwareVersion();

		/// <summary>
		/// Tests if it can connect with device or not.
		/// </summary>
		public abstract void Ping();

		/// <summary>
		/// Gets the device sleeping.
		/// </summary>
		public abstract void Sleep();

		/// <summary>
		/// Read the all users.
		/// </summary>
		/// <returns>
		/// array of users.
		/// </returns>
		public abstract List<PersonAllDataF300AC> GetAllPersons();

		/// <summary>
		/// Excludes a specific user.
		/// </summary>
		/// <param name="idPerson">Card id</param>
		public abstract void ExcludePerson(String idPerson);

		/// <summary>
		/// Adds a user.
		/// </summary>
		/// <param name="p">Information about the user</param>
		public abstract void AddUserWithFace(PersonAllDataF300AC p);

		/// <summary>
		/// Stops and starts the bulk person exclusion. Progress and errors are reported through
		/// OnPersonsListExcludeProgressEvent and OnPersonListExcludeErrorEvent.
		/// </summary>
		public abstract void StopExcludePersonInList();
		public abstract void StartExcludePersonInList();

		/// <summary>
		/// Excludes the face template of a specific user.
		/// </summary>
		public abstract void ExcludeFaceById(String idPerson);

		public abstract void IncludeFaceById(String idPerson, TemplateF300AC template);

		/// <summary>
		/// Deletes the verification logs.
		/// </summary>
		/// <param name="range">
		/// IDs to delete.
		/// </param>
		public abstract void DeleteRegisterByRange(RangeID range);

		/// <summary>
		/// Starts to collect the verification logs.
		/// </summary>
		public abstract void BeginTaskCollectorRecords();

		/// <summary>
		/// Results are delivered through OnProccessSystemLogsEvent rather than a return value.
		/// </summary>
		public abstract void BeginProccessSystemLogs();

		/// <summary>
		/// Deletes the system logs.
		/// </summary>
		/// <param name="range">
		/// IDs to delete.
		/// </param>
		public abstract void DeleteSystemLogsByRange(RangeID range);

		/// <summary>
		/// Deletes the all system logs.
		/// </summary>
		public abstract void ClearAllSystemLogs();

		#endregion

		#region Bio Point

		public abstract void SendSettings(Int32 numberDigit,
			Boolean hasChecking,
			Boolean hasWay,
			EEntryDirection entryDirection,
			ETriggerType triggerType,
			Int32 personalizationCode,
			ENumberCardReaders numberCardReaders);

		public abstract MicroPointIpStatusMessage GetMicroPointIpStatus();

		public abstract void Activation(bool active);

		public abstract void AlarmRing(bool active);

		public abstract void setHoliday(HolidayCollection holidayCollection);

		public abstract void ConfigureMessage(byte MessageCode, String Description);

		public abstract void Message(bool active);

		public abstract void setFunction(FunctionCollection functionCollection);

		public abstract void ClearProgramming(ETypeClearProgramming ClearProgramming);

		public abstract void SetCredentialListHeader(
			MicroPointIpCredentialListHeader credentialListHeader);

		public abstract void UpdateAESParametersMessage();

		public abstract void CredentialList(bool active);

		public abstract void SendCredential(MicroPointIpCredentialListHeader CredentialListHeader,
			int NumberDigit, MicroPointIpCredential Credential);

		public abstract void RemoveCredentialFromList(int NumberDigit, long CredentialNumber);

		public abstract MicroPointIpCredential GetCredentialFromList(
			MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit,
			long CredentialNumber);

		public abstract void ChangeInquiry(MicroPointIpCredentialListHeader CredentialListHeader,
			int NumberDigit, long CredentialNumber, String Inquiry);

		public abstract void UpdateCommunicationUser(String user, String password);

		#endregion

		#region Timepoint

		public abstract void SendClientConnectionConfiguration(
			EClientConnectionType connectionType, Boolean enabledConnection,
			Int32 reconnectionTimeout, Int32 iddleTimeout, Boolean enabledDNS,
			String primaryDNSServer, String secundaryDNSServer, String connectionAddressDNS,
			String connectionAddressIP, Int32 connectionTcpPort, Int64 watchIdentification,
			Boolean enabledWebservice);

		public abstract void SendClientIdentification(String clientIdentification);

		public abstract PrintPointClientConnectionConfigurationResponseMessage
			GetClientConnectionConfiguration();

		public abstract PrintPointNewClientConnectionConfigurationResponseMessage
			GetNewClientConnectionConfiguration(EClientConnectionType type);

		public abstract SystemEventRecord[] InquirySystemEventRecords(
			ESystemEventInquiryType systemEventInquiryType, Int32 data);

		public abstract SystemEventRecord[] ConfirmationReceiptSystemEventRecords();

		#endregion
		#region InBio

		public abstract void SetBells(Zd2911Bell[] bells);

		public abstract Zd2911Bell[] Zd2911GetBells();

		#endregion

		#region ZD2911

		public abstract ArrayList CollectNewRecordsPerInteval(DateTime dateBegin,
			DateTime dateEnd, bool deleteAfter);

		public abstract ArrayList CollectPerInteval(DateTime dateBegin, DateTime dateEnd,
			bool deleteAfter);

		public abstract List<Zd2911EventSystem> Zd2911GetEventsSystem(DateTime dateBegin,
			DateTime dateEnd, bool deleteAfter, bool onlyNews);

		public abstract Zd2911FingerPrint Zd2911InquireFingerPrint(UInt64 employeeID,
			ZD2911FingerPrintType fingerPrintType);

		public abstract List<Zd2911Employee>
			Zd2911InquireEmployeeList();

		public abstract void SetIpAddress(String ipAddress);

		public abstract void SetDefaultGate(String defaultGate);

		public abstract void SetSubNetAddress(String subNet);

		//Podemos mudar os valores do AntiPassback + Acionamentos Simultaneos
		// 0 Nenhum antipassback e nenhum disparo, 1 Nenhum antipass e dois disparos
		// 2 Hard Softb o Primeiro dispara com ou sem o segund 3 Hard e Soft
		// os 2 tem q estar ligado senao havera apenas um disparo
		public abstract void SetAntiPassBackRule(bool twoWayReader, byte value);

		// 0 Default 1 Porta1 e porta2 , 2 Porta 3 e porta 4
		// 4Portas - Para q saiam duas portas e necessita q esse 
		// modulo esteja habilitado (SetDoor4ToDoor2)
		public abstract void SetInterLock(short value);

		//habilita o WatchDog para q se o microprocessador
		//travar ou alguma coisa assim, ele se reinicia automaticamente 
		public abstract void SetMCUWatchDog(bool active);

		//Habilita o modulo de 4Portas que pode ser apresentado
		//como porta1 e porta2 ou como porta 3 e porta 4
		public abstract void SetDoor4ToDoor2(bool enabled);

		//Configuração de Backup que no momento está não implementado no firmware
		public abstract void SetBackupTime(short hour);

		//torna habilitada uma porta, ela deve sempre ser habilitada
		//após a configuração do ultimo timeZone
		//id da porta
		//numero da porta = 1, 2 , 3 ou 4
		//senha de coação
		//senha opcional
		//Necessita fechar e trancar a porta novamente? 
		//Tipo de Sensor, 0 N.o, 1 N.C
		//Tempo para ficar aberta
		//Tempo para ficar na realidade quando habilitado é 50% desse tempo.
		//Cuidado com o tempo de acionamento da porta, pois passado esse tempo o
		//firmware simplismente para de mandar acionar isso pode causar problemas
		//nos equipamentos acionados pela porta.
		//Tipo de leitura, 0 Nenhum Modo, 1 Cartao, 2 Senha
		//3 PIS, 4 Cartã+Senha, 5 Cartã+PIS
		//Precisa passar o cartão de cada um
		//Precisa passar os dois cartões
		//Precisa passar somente o primeiro cartão, os demais não precisa
		//Id do TimeZone para porta, quantas portas existem para se devidir a jornada.
		//Precisa realmente passar o cartao diversas vezes para continuar aberto
		//Intervalo entre dois cartoes

		public abstract void SetDoorConfig(short doorNumber, String forcePassWord, String supperPassWord,
			bool closeAndLock, impl.InBio.DoorSensorTypeEnum doorSensorType, byte driverTime, byte detectorTime,
			VerifyModeTypeEnum verifyMode, bool multiCardOpenDoor, bool firtCardOpenDoor, int idTimeZoneForDoor,
			bool keepOpenTimeZone, int punchInterTime);

		/// <summary>
		/// The optional parameter's default is compiled into the caller. Changing it does not
		/// affect callers that are already built.
		/// </summary>
		public abstract Dictionary<String, Object> GetStatusInDictionary(String inParams = "");

		public abstract void AddPersonAuthorize(
			String personId,
			Int32 timezoneId,
			Int16 doorId);

		public abstract void RemovePersonAuthorize(String personId);

		public abstract PersonAuthorize[] GetPersonAuthorize(String personId);

		public abstract PersonAuthorize[] GetAllPersonsAuthorizes();

		public abstract Transaction[] GetTransactions(Boolean onlyNews);

		public abstract Transaction[] GetTransactions(DateTime begin, DateTime end);

		public abstract void DeleteAllTransactions();

		public abstract InBioTimeZone[] GetInBioTimeZone();

		public abstract void SetInBioTimeZone(InBioTimeZone timeZone);

		public abstract void SetInBioTimeZoneList(InBioTimeZone[] timeZones);

		public abstract void DeleteInBioTimeZone(Int32 timeZoneId);

		public abstract void DeleteAllInBioTimeZones();

		public abstract PrintPointLiFingerPrint[] InquiryFingerPrints(bool onlyNews);

		public abstract void SetUdpPort(Int32 port);

		public abstract void SetDevicePassword(String password);

		public abstract void SetIpAddressServer(String ipAddress);

		public abstract void SetUdpPortServer(Int32 port);

		/// <summary>
		/// Realiza a consulta de um usuário na lista do pendrive
		/// </summary>
		public abstract Zd2911Employee Zd2911InquiryEmployeeById(UInt64 id);

		/// <summary>
		/// Insere ou altera um usuário ao importar
		/// </summary>
		public abstract void Zd2911SetEmployee(Zd2911Employee employee);

		public abstract void Zd2911SetEmployeeList(List<Zd2911Employee> employeeList);

		public abstract void Zd2911ExcludeEmployee(UInt64 id);

		public abstract void Zd2911ExcludeEmployeeList(List<UInt64> employeeIdList);

		public abstract void Zd2911ExcludeAllEmployee();

		public abstract void Zd2911EmployeeSetPassword(UInt64 id, String password);

		public abstract void Zd2911EmployeeSetName(UInt64 id, String name);

		public abstract void Zd2911EmployeeSetPrivilege(UInt64 id, ZD2911PrivilegeType privilege);

		public abstract void Zd2911EmployeeSetCardId(UInt64 id, UInt64 cardId);

		/// <summary>
		/// Insere ou altera uma digital ao importar
		/// </summary>
		public abstract void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint);

		/// <summary>
		/// Insere ou altera uma lista de digitais ao importar
		/// </summary>
		public abstract void Zd2911SetFingerPrintList(List<Zd2911FingerPrint> fingerPrintList);

		public abstract void Zd2911ExcludeFingerPrint(UInt64 employeeID,
			ZD2911FingerPrintType fingerPrintType);

		public abstract void Zd2911SetTimerOnOffList(List<Zd2911TimerOnOff> timerOnOffList);

		public abstract List<Zd2911TimerOnOff> Zd2911GetTimerOnOffList();

		public abstract void Zd2911SetMessageUserList(List<Zd2911MessageUser> messageUserList);

		public abstract List<Zd2911MessageUser> Zd2911GetMessageUserList();

		public abstract void ResetFactorySettings();

		public abstract void Zd2911SetSecurityLevelBiometricOneToOne(byte level);

		public abstract void Zd2911SetSecurityLevelBiometricOneToN(byte level);

		public abstract void Zd2911SetVerifyMode(ZD2911VerificationModeType mode);

		public abstract void Zd2911SetLanguage(ZD2911LanguageType language);

		public abstract void Zd2911SetSystemMessages(ZD2911SystemMessagesType systemMessagesType,
			String message);

		public abstract String Zd2911GetSystemMessages(
			ZD2911SystemMessagesType systemMessagesType);

		public abstract void Zd2911SetAmountForLogsWarning(ZD2911LogsType logType, Int32 amount);

		/// <summary>
		/// Qtd de supervisores simultany during session
		/// </summary>
		public abstract void Zd2911SetMaxAmountSupervisor(byte amount);

		public abstract void Zd2911EnableAlarmInStandBy(bool enable);

		public abstract void Zd2911SetStandbyTime(byte timeMinutes);

		public abstract void Zd2911SetReverifyTime(Int32 timeMinutes);

		public abstract Zd2911RecordsInfo Zd2911GetRecordsInformation();

		public abstract List<Zd2911EmployeeFingerPrintList>
			ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(String filePath);

		public abstract void ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(String filePath,
			List<Zd2911EmployeeFingerPrintList> listEmployeeFingerPrintList);

		public abstract Zd2911EmployeeFingerPrintList
			ConvertPenDriveDBFileToEmployeeFingerPrintList(String filePath);

		public abstract void ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(String filePath,
			Zd2911EmployeeFingerPrintList employeeFingerPrintList);
		#endregion

		#region NU1100

		public abstract NU1100Status NU1100GetStatus();

		public abstract NU1100SystemInfo NU1100SystemInfo();

		public abstract void NU1100SetSystemInfo(NU1100SystemInfo systemInfo);

		public abstract NU1100LogRecord[] NU1100InquiryLogRecord();

		public abstract NU1100Employee[] NU1100GetAllEmployees();

		public abstract void NU1100SetEmployeesList(NU1100Employee[] employees);

		public abstract void NU1100SetEmployee(NU1100Employee employee);

		public abstract void NU1100ExcludeEmployeeById(int id);

		public abstract void NU1100ExcludeEmployeeListIds(int[] ids);

		public abstract void NU1100ExcludeAllEmployees();

		public abstract void NU1100ExcludeTemplateByEmployeeId(int idEmployee, int idFingerPrint);

		public abstract void NU1100ExcludeTemplateList(NU1100FingerPrint[] fingerPrintList);

		public abstract NU1100FingerPrint[] NU1100GetFingerPrintNewList();

		public abstract void NU1100ExcludeAllLogsSystem();

		public abstract NU1100LogSystem[] NU1100GetAllLogsSystem();

		public abstract void NU1100ClearAllData();

		public abstract void NU1100DoorChangeStatus(int doorNumber, DoorStatusTypeEnum status);

		public abstract DoorStatusReturnTypeEnum NU1100GetDoorStatus(int doorNumber);

		public abstract void NU1100SetHolidayList(NU1100Holiday[] holidayList);

		public abstract NU1100Holiday[] NU1100GetHolidayList();

		public abstract void NU1100CleanHolidayList();

		public abstract void NU1100SetVerificationModeTimeZoneList(
			NU1100VerificationModeTimeZone[] verificationModeTimeZoneList);

		public abstract void NU1100CleanVerificationModeTimeZoneList();

		public abstract NU1100VerificationModeTimeZone[] NU1100GetVerificationModeTimeZoneList();

		public abstract void NU1100SetTimeZoneAccessList(
			NU1100TimeZoneAccess[] timeZoneAccessList);

		public abstract void NU1100CleanTimeZoneAccessList();

		public abstract NU1100TimeZoneAccess[] NU1100GetTimeZoneAccessList();

		public abstract void OpenDoorInBio(OutputType outType, Int16 doorId, Byte timeOpenSeconds);
		#endregion
		#region Outros

		public abstract RandomNumberResponse InquiryRandomNumberV2();

		public abstract OperationLogRecord[] InquiryOperationLogRecords();

		public abstract void DeleteOperationLogRecords();

		/// <summary>
		/// Results are delivered through OnRtLogCompletedEvent with an error flag rather than a
		/// return value.
		/// </summary>
		public abstract void GetRTLog();
		#endregion

		/// <summary>
		/// Maps a credential, employee or card object, or an array of one of these, to the
		/// identifier strings used in progress events: CardCode, Pis, Credential, CardNumber or
		/// Code. The checks run in sequence without else, so the last type that matches decides the
		/// result. An empty array gives an empty result. An unrecognised type or null gives a
		/// one-element array whose element is null.
		/// </summary>
		public string[] ConvertToStringArray(Object obj)
		{
			// This default is returned unchanged when obj matches none of the types below.
			string[] arr = new string[1];
			if (obj is Credential[])
			{
				Credential[] credentials = (Credential[]) obj;
				arr = new string[credentials.Length];
				// The output has the same length and order as the input, one identifier per
				// element.
				for (int i = 0; i < credentials.Length; i++)
				{
					arr[i] = credentials[i].CardCode;
				}
			}
			if (obj is Credential)
			{
				arr = new string[1] {((Credential) obj).CardCode};
			}

			if (obj is PrintPointEmployee[])
			{
				PrintPointEmployee[] employes = (PrintPointEmployee[]) obj;
				arr = new string[employes.Length];
				for (int i = 0; i < employes.Length; i++)
				{
					arr[i] = employes[i].Pis;
				}
			}
			if (obj is PrintPointEmployee)
			{
				arr = new string[1] {((PrintPointEmployee) obj).Pis};
			}

			if (obj is FaceEmployee[])
			{
				FaceEmployee[] employes = (FaceEmployee[]) obj;
				arr = new string[employes.Length];
				for (int i = 0; i < employes.Length; i++)
				{
					arr[i] = employes[i].Credential;
				}
			}
			if (obj is FaceEmployee)
			{
				arr = new string[1] {((FaceEmployee) obj).Credential};
			}

			if (obj is FaceHanvonEmployee[])
			{
				FaceHanvonEmployee[] employes = (FaceHanvonEmployee[]) obj;
				arr = new string[employes.Length];
				for (int i = 0; i < employes.Length; i++)
				{
					arr[i] = employes[i].CardNumber;
				}
			}
			if (obj is FaceHanvonEmployee)
			{
				arr = new string[1] {((FaceHanvonEmployee) obj).CardNumber};
			}

			if (obj is Card[])
			{
				Card[] cards = (Card[]) obj;
				arr = new string[cards.Length];
				for (int i = 0; i < cards.Length; i++)
				{
					arr[i] = cards[i].Code;
				}
			}
			if (obj is Card)
			{
				arr = new string[1] {((Card) obj).Code};
			}
			return arr;
		}

		/// <summary>
		/// Hands out the next one-byte message timestamp from a counter that every AbstractProtocol
		/// instance in the process shares. The first call seeds the counter with a random value in
		/// [1, timeStampStop). The loop then pulls the counter back whenever it falls outside
		/// [timeStampStart, timeStampStop). The value is always increased before it is returned, so
		/// a caller never gets the raw counter. Example with the defaults start = 0 and stop = 255:
		/// the seed is 1..254 and the first value returned is 2..255. When the counter reaches 255
		/// on a later call, it is outside the range. With start = 0, NextDouble()*0 + 0 gives 0, so
		/// the next value returned is 1. The sequence therefore wraps to 1.
		/// </summary>
		internal static byte GetTimeStamp()
		{
			// Zero marks "not yet seeded". A counter that is in use never rests at zero, because
			// the value is increased before every return.
			if (AbstractProtocol.timeStampControl == 0)
			{
				// Random.Next excludes its upper bound, so the seed is at most timeStampStop - 1.
				// After the increment below, the first returned value can equal timeStampStop.
				AbstractProtocol.timeStampControl =
					(byte) new Random().Next(1, AbstractProtocol.timeStampStop);
			}
			// A counter equal to timeStampStop (left by the previous increment) counts as out of
			// range. It is re-drawn here, which is how the sequence wraps.
			while (AbstractProtocol.timeStampControl < AbstractProtocol.timeStampStart ||
				AbstractProtocol.timeStampControl >= AbstractProtocol.timeStampStop)
			{
				// The re-drawn value lies in [timeStampStart, 2 * timeStampStart), and the byte
				// cast truncates it. When timeStampStart is 0 this always gives 0.
				AbstractProtocol.timeStampControl = (byte) (new Random().NextDouble()*
					AbstractProtocol.timeStampStart + AbstractProtocol.timeStampStart);
				// If the re-draw lands on the last value below the stop, the increment would take
				// it straight to timeStampStop. It is snapped back to the start instead.
				if (AbstractProtocol.timeStampControl ==
					AbstractProtocol.timeStampStop - 1)
				{
					AbstractProtocol.timeStampControl = AbstractProtocol.timeStampStart;
				}
			}
			// Increasing here means a value equal to timeStampStop - 1 before this line comes back
			// as timeStampStop.
			AbstractProtocol.timeStampControl++;
			return AbstractProtocol.timeStampControl;
		}

		/// <summary>
		/// Returns the value most recently handed out by GetTimeStamp. It does not advance the
		/// counter, so repeated calls return the same byte.
		/// </summary>
		internal static byte GetLastTimeStamp()
		{
			return AbstractProtocol.timeStampControl;
		}

		internal static void SetLastTimeStampReceive(byte timestamp)
		{
			AbstractProtocol.lastTimeStampRecive = timestamp;
		}

		internal static byte GetLastTimeStampReceive()
		{
			return AbstractProtocol.lastTimeStampRecive;
		}

		internal static byte GetLastPunchTimestampReceive()
		{
			return AbstractProtocol.lastPunchTimestampReceive;
		}

		internal static void SetLastPunchTimeStampReceive(byte timestamp)
		{
			AbstractProtocol.lastPunchTimestampReceive = timestamp;
		}
	}
}

/*
 * Sends inquiry, confirmation, cleaning and programming commands to a watch and reads back its
 * replies. Each operation first lists the reply message types it will accept. It then asks the
 * ConcreteFactory singleton for a request packet built for the current protocol Type and
 * watchAddress, writes any argument fields into that packet's Data message, and passes the packet
 * and the list to SendReceiveData. Command methods check the returned packet's Function and throw
 * InvalidOperationException when the watch does not confirm. Inquiry methods cast the returned
 * Data to a response type and hand back its list, or null. GetCurrentPunch chains a buffer-pointer
 * save before a non-removing collect, and CollectAll keeps polling until the watch answers Empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.facepoint;

namespace org.pelravio.brividex.watchComm.impl {
	/// <summary>
	/// Classe que implementa a especificação do protocolo de comunicação.
	/// </summary>
	internal partial class ConcreteProtocol : AbstractProtocol {
		#region IProtocol Members
		
		/// <summary>
		/// Faz a rotina de confirmação de recebimento dos registros MRP do Relógio.
		/// </summary>
		public override List<MRPRecord> ConfirmationReceiptMRPRecords() {
			
			// The list holds every reply type SendReceiveData may accept for this request; the
			// capacity of 3 is only an initial size. Besides the records response, the
			// end-of-records marker and Invalid are accepted.
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.MRPRegistersResponse);
			tmpACKs.Add(MessageType.EndMRPRegisters);
			tmpACKs.Add(MessageType.Invalid);

			// This confirmation request carries no argument fields, so the packet is sent exactly
			// as the factory builds it for this protocol type and address.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptMRPRecords, watchAddress);
			// The returned Data is cast straight to PrintPointMRPRecordsResponse with no check of
			// Function first.
			PrintPointMRPRecordsResponse cmt = (PrintPointMRPRecordsResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
			// A null Data yields null rather than an empty list, so callers must test for null
			// before iterating.
			if (cmt == null)
				return null;
			return cmt.MRPRecords;
		}
		
		/// <summary>
		/// Follows the same confirm-and-read pattern for CV9814 event records: it accepts the
		/// records response, the end marker or Invalid, and returns EventRecords or null when Data
		/// is null.
		/// </summary>
		public override List<TimePointCV9814EventRecords> ConfirmationReceiptTimePointCV9814EventRecords() {
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.TimePointCV9814InquiryEventRecordsResponse);
			tmpACKs.Add(MessageType.TimePointCV9814EventRecordsEnd);
			tmpACKs.Add(MessageType.Invalid);

			// The request type is ConfirmationReceiptTimePointCV9814EventRecords, and its reply is
			// read as a TimePointCV9814InquiryEventRecordsResponse.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptTimePointCV9814EventRecords, watchAddress);
			TimePointCV9814InquiryEventRecordsResponse cmt = (TimePointCV9814InquiryEventRecordsResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
			if (cmt == null)
				return null;
			return cmt.EventRecords;
		}

		/// <summary>
		/// Faz a rotina de confirmação de recebimento da lista de colaboradores do Relógio.
		/// </summary>
		public override List<PrintPointEmployee> ConfirmationReceiptEmployeeList() {
			// The accepted replies match those of InquiryEmployeeList, so a confirmation is
			// answered with the same employee-record messages as the original inquiry.
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.SendEmployeeRecords);
			tmpACKs.Add(MessageType.EndEmployeeRecords);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptEmployeeList, watchAddress);
			// As in the other confirmations, Function is not checked before the cast, and a null
			// Data returns null.
			PrintPointInquiryEmployeeListResponse cmt = (PrintPointInquiryEmployeeListResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
			if (cmt == null)
				return null;
			return cmt.Employees;
		}

		/// <summary>
		/// Faz a rotina de confirmação de recebimento, para consulta da lista de credenciais.
		/// </summary>
		public override List<PrintPointCredential> ConfirmationReceiptCredentialsList() {
			// The accepted replies match InquiryCredentialsList: the record message, its end
			// marker and Invalid.
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.SendCredentialsRecord);
			tmpACKs.Add(MessageType.EndCredentialsRecord);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfirmationReceiptCredentialsList, watchAddress);
			PrintPointInquiryCredentialListResponse cmt = (PrintPointInquiryCredentialListResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
			if (cmt == null)
				return null;
			return cmt.Credentials;
		}

		/// <summary>
		/// Faz a rotina de inquisição dos dados do empregador do Relógio.
		/// </summary>
		public override PrintPointEmployerMessage InquiryEmployeer() {
			// Only two replies are accepted here, the employer response or Invalid; no end-of-list
			// marker is expected.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.InquiryEmployerResponse);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryEmployer, watchAddress);
			// Data is returned after the cast with no Function check, and a null Data passes
			// through as null.
			PrintPointEmployerMessage cmt = (PrintPointEmployerMessage)SendReceiveData(pktRequest, tmpACKs, false).Data;
			return cmt;
		}

		/// <summary>
		/// Faz a rotina de inquisição de um número aleatório do Relógio.
		/// </summary>
		public override RandomNumberResponse InquiryRandomNumber() {
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.InquiryRandomNumberResponse);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryRandomNumber, watchAddress);
			// Function is checked before casting, so an Invalid reply becomes an
			// InvalidOperationException rather than a cast of the wrong message type.
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function == MessageType.Invalid) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
			
			return (RandomNumberResponse)cmt.Data;
		}

		/// <summary>
		/// Faz a rotina de inquisição da lista de colaboradores do Relógio.
		/// </summary>
		public override List<PrintPointEmployee> InquiryEmployeeList()
		{
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.SendEmployeeRecords);
			tmpACKs.Add(MessageType.EndEmployeeRecords);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryEmployeeList, watchAddress);
			// The try covers both the exchange and the cast, so any exception from either, whether
			// a communication error or a Data of the wrong type, is replaced by an
			// InvalidOperationException with this fixed text and the original exception is not
			// attached.
			try {
				PrintPointInquiryEmployeeListResponse cmt = (PrintPointInquiryEmployeeListResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
				// A null Data is not an error here; it returns null without throwing.
				if (cmt == null)
					return null;
				return cmt.Employees;
			} catch {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de inquisição da lista de credenciais do Relógio, filtrando por PIS se informado.
		/// </summary>
		public override List<PrintPointCredential> InquiryCredentialsList(InquiryCredentialListSearchType? searchOption, string pis)
		{
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.SendCredentialsRecord);
			tmpACKs.Add(MessageType.EndCredentialsRecord);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryCredentialsList, watchAddress);
			// The factory-made request already holds a PrintPointInquiryCredentialsListMessage;
			// the filter has to be written into it before SendReceiveData is called, because that
			// packet object is what gets sent.
			PrintPointInquiryCredentialsListMessage mtr = (PrintPointInquiryCredentialsListMessage)pktRequest.Data;
			// Both the nullable searchOption and pis are copied as given, with no validation here,
			// so a null filter and a null PIS reach the message unchanged.
			mtr.CredentialListSearchType = searchOption;
			mtr.Pis = pis;
			try {
				// As in InquiryEmployeeList, every exception raised by the exchange or the cast is
				// turned into the same InvalidOperationException.
				PrintPointInquiryCredentialListResponse cmt = (PrintPointInquiryCredentialListResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
				if (cmt == null)
					return null;
				return cmt.Credentials;
			} catch {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Face employee lists are not handled by this class; the call throws NotSupportedException
		/// without sending anything.
		/// </summary>
		public override List<FaceEmployee> InquiryFaceEmployeeList()
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Faz a rotina de inquisição do número de série do REP e da Memória.
		/// </summary>
		public override PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory()
		{
			// A single response or Invalid is accepted; there is no end-of-list marker for this
			// inquiry.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.InquirySerialNumberOfREPAndMemoryResponse);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquirySerialNumberOfREPAndMemory, watchAddress);
			// The result is returned after the cast with no Function check, so a null Data comes
			// back as null.
			PrintPointInquirySerialNumberOfREPAndMemoryResponse cmt = (PrintPointInquirySerialNumberOfREPAndMemoryResponse)SendReceiveData(pktRequest, tmpACKs, false).Data;
			return cmt;
		}

		/// <summary>
		/// Throws NotSupportedException without contacting the watch;
		/// InquirySerialNumberOfREPAndMemory above is the supported inquiry.
		/// </summary>
		public override string InquirySerialNumber()
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}
		
		/// <summary>
		/// Faz a rotina de inquisição dos registros MRP do Relógio, a partir de uma data ou NSR.
		/// </summary>
		public override List<MRPRecord> InquiryMRPRecords(DateTime? startDate, string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
		{
			// The accepted replies are the same three used by ConfirmationReceiptMRPRecords, so
			// later confirmations read the same message type.
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.MRPRegistersResponse);
			tmpACKs.Add(MessageType.EndMRPRegisters);
			tmpACKs.Add(MessageType.Invalid);

			// Check MRP Types
			if (!(inquiryChangeEmployed || inquirySettingRealTimeClock || inquiryRegistrationMarkingPoint || inquiryChangeCompanyIdentification || inquirySensitiveEvents)) {
				// The flag check runs before any packet is built, so a call with all five flags
				// false fails at once without contacting the watch.
				throw new ArgumentException("At least one MRP Record Type must be informed.");
			}

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryMRPRegisters, watchAddress);
			// The request's Data is cast to PrintPointMRPRecordsMessage so the start point and
			// record-type flags can be written into it.
			PrintPointMRPRecordsMessage mpr = (PrintPointMRPRecordsMessage)pktRequest.Data;
			// startDate takes precedence: when it is set, startNSR is ignored even if filled. When
			// startDate is null and startNSR is "000123", only NSR is set. When startNSR is empty,
			// neither field is written and the message keeps its factory defaults. A null startNSR
			// is not equal to "", so NSR is then set to null.
			if (startDate != null)
				mpr.Date = (DateTime)startDate;
			else if (startNSR != "")
				mpr.NSR = startNSR;
				
			// All five flags are copied whatever their values, so the watch receives exactly the
			// combination the caller asked for.
			mpr.InquiryChangeCompanyIdentification = inquiryChangeCompanyIdentification;
			mpr.InquiryChangeEmployed = inquiryChangeEmployed;
			mpr.InquiryRegistrationMarkingPoint = inquiryRegistrationMarkingPoint;
			mpr.InquirySettingRealTimeClock = inquirySettingRealTimeClock;
			mpr.InquirySensitiveEvents = inquirySensitiveEvents;

			// An Invalid reply throws before Data is read. Otherwise a non-null Data is cast to
			// PrintPointMRPRecordsResponse, and a null Data returns null.
			AbstractPacket cmd = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmd.Function == MessageType.Invalid) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
			if (cmd.Data != null) {
				PrintPointMRPRecordsResponse cmt = (PrintPointMRPRecordsResponse)cmd.Data;
				return cmt.MRPRecords;
			} else {
				return null;
			}
		}

		/// <summary>
		/// Same flow as InquiryMRPRecords but with no filters: it throws on an Invalid reply,
		/// returns null for a null Data, and otherwise returns the EventRecords of the CV9814
		/// response.
		/// </summary>
		public override List<TimePointCV9814EventRecords> InquiryTimePointCV9814EventRecords() {
			ArrayList tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.TimePointCV9814InquiryEventRecordsResponse);
			tmpACKs.Add(MessageType.TimePointCV9814EventRecordsEnd);
			tmpACKs.Add(MessageType.Invalid);

			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquiryTimePointCV9814EventRecords, watchAddress);
			AbstractPacket cmd = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmd.Function == MessageType.Invalid) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
			if (cmd.Data != null) {
				TimePointCV9814InquiryEventRecordsResponse cmt = (TimePointCV9814InquiryEventRecordsResponse)cmd.Data;
				return cmt.EventRecords;
			} else {
				return null;
			}
		}

		/// <summary>
		/// This NSR-only overload with an error flag throws NotSupportedException, as do the face
		/// log and face template operations that follow; none of them sends a packet.
		/// </summary>
		public override MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref bool errorOccurredInProcess)
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		public override FaceLogRecord[] InquiryFaceLogRecords()
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		public override void DeleteFaceLogRecords()
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		public override string InquiryFaceTemplate(int employeeID)
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		public override void IncludeFaceTemplate(int employeeID, string faceTemplate)
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		public override void ExcludeFaceTemplate(int employeeID)
		{
			throw new NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Faz a rotina de início da programação total de colaboradores.
		/// </summary>
		public override void EmployeesTotalProgrammingBegin()
		{
			// Command methods accept OK or Invalid and throw on anything other than OK, so a
			// normal return means the watch confirmed the command.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EmployeesTotalProgrammingBegin, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			// Comparing with != OK rather than == Invalid means any unexpected Function, not only
			// Invalid, is treated as a failure.
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de encerramento da programação.
		/// </summary>
		public override void EmployeesTotalProgrammingEnd()
		{
			// Uses the same OK-or-throw check as EmployeesTotalProgrammingBegin, with the
			// EmployeesTotalProgrammingEnd request type.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EmployeesTotalProgrammingEnd, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista de credenciais do Relógio.
		/// </summary>
		public override void CleanCredentialsList()
		{
			// Passes an empty responsible CPF to the overload below, so both overloads send the
			// same CleanCredentialsList request and differ only in that field.
			CleanCredentialsList("");
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista de credenciais do Relógio.
		/// </summary>
		public override void CleanCredentialsList(string responsibleCPF)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanCredentialsList, watchAddress);
			// The CPF is written into the packet's PrintPointOnlyCPFDataMessage before sending and
			// is not validated here.
			PrintPointOnlyCPFDataMessage mty = (PrintPointOnlyCPFDataMessage)pktRequest.Data;
			mty.ResponsibleCPF = responsibleCPF;
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista de credenciais do Relógio, para um colaborador específico.
		/// </summary>
		public override void ClearCredentialsListOfSpecificEmployee(string pis, string responsibleCPF)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// Both PIS and CPF are written into the message without checks; the watch's OK reply
			// is the only confirmation.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ClearCredentialsListOfSpecifcEmployee, watchAddress);
			PrintPointClearCredentialsListOfSpecificEmployeeMessage mty = (PrintPointClearCredentialsListOfSpecificEmployeeMessage)pktRequest.Data;
			mty.ResponsibleCPF = responsibleCPF;
			mty.PIS = pis;
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista de colaboradores do Relógio.
		/// </summary>
		public override void CleanEmployeesList(string responsibleCPF)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanEmployeesList, watchAddress);
			// Shares the PrintPointOnlyCPFDataMessage shape with CleanCredentialsList, and differs
			// only in the request type.
			PrintPointOnlyCPFDataMessage mty = (PrintPointOnlyCPFDataMessage)pktRequest.Data;
			mty.ResponsibleCPF = responsibleCPF;
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da mensagem no display do Relógio.
		/// </summary>
		public override void CleanDisplayMessage()
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// No argument fields are needed; the request is sent as built and must be answered
			// with OK.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanDisplayMessage, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista de centros de custo do Relógio.
		/// </summary>
		public override void CleanCostCenterList()
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// Same argument-free, OK-or-throw pattern as CleanDisplayMessage.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanCostCenterList, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de limpeza da lista mestre do Relógio.
		/// </summary>
		public override void CleanMasterList()
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// Same argument-free, OK-or-throw pattern, for the master list.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CleanMasterList, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}
		
		/// <summary>
		/// Faz a rotina de habilitação do log de acessos negados do Relógio.
		/// </summary>
		public override void EnableLogDeniedAccess(bool enable)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// The message built for EnableLogDeniedAccess is cast to
			// GenericEnableLogDeniedAccessMessage and its Enable flag is set from the argument, so
			// the same call both enables and disables the log.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.EnableLogDeniedAccess, watchAddress);
			((GenericEnableLogDeniedAccessMessage)pktRequest.Data).Enable = enable;
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de exclusão da lista de digitais do Relógio.
		/// </summary>
		public override void ExcludeFingerPrintList()
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeFingerPrintList, watchAddress);
			// This uses the five-argument SendReceiveData overload, passing 8192L and the
			// request's own TimeStamp; the CPF overload and both buffer-pointer saves use the same
			// pair.
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false, 8192L, pktRequest.TimeStamp);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de exclusão da lista de digitais do Relógio.
		/// </summary>
		public override void ExcludeFingerPrintList(string responsibleCPF)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeFingerPrintList, watchAddress);
			// The CPF overload differs from the parameterless one only in writing the responsible
			// CPF into the message before sending.
			PrintPointOnlyCPFDataMessage mty = (PrintPointOnlyCPFDataMessage)pktRequest.Data;
			mty.ResponsibleCPF = responsibleCPF;
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false, 8192L, pktRequest.TimeStamp);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de exclusão das digitais sem colaboradores do Relógio.
		/// </summary>
		public override void ExcludeFingerPrintWithoutEmployee()
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			// Uses the plain three-argument exchange, unlike the ExcludeFingerPrintList overloads
			// above.
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExcludeFingerPrintWithoutEmployee, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de programação da taxa de amostragem.
		/// </summary>
		public override void ProgramLotterySampleRate(byte rate, byte inout)
		{
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest;
			// The packet is created before the protocol type is tested, because both branches cast
			// the same factory-made Data to a protocol-specific message.
			pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgramLotterySampleRate, watchAddress);
			// For MicroPoint the rate byte goes through rate.ToString and Int64.Parse, which gives
			// the same number as a long, then Util.Int64ToBCD, and only element 0 of the result is
			// kept. inout is written only on this branch; other protocol types get the raw rate
			// byte and ignore inout.
			if (type == WatchProtocolType.MicroPoint) {
				((MicroPointProgramLotterySampleRateMessage)pktRequest.Data).Rate = Util.Int64ToBCD(Int64.Parse(rate.ToString()))[0];
				((MicroPointProgramLotterySampleRateMessage)pktRequest.Data).InOut = inout;
			} else {
				((GenericProgramLotterySampleRateMessage)pktRequest.Data).Rate = rate;
			}
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false);
			// Unlike the other commands in this file, only an Invalid reply throws here, and any
			// other accepted reply counts as success.
			if (cmt.Function == MessageType.Invalid) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Faz a rotina de coleta de todas as marcações do Relógio.
		/// </summary>
		public override ArrayList CollectAll()
		{
            // Holds the Data of each Punch reply in arrival order; if the first reply is Empty,
            // the result is an empty list rather than null.
            ArrayList alInfo = new ArrayList();
			
			// Only Punch and Empty are accepted in this loop; Invalid is not in the list.
			ArrayList tmpACKs2 = new ArrayList(2);
			tmpACKs2.Add(MessageType.Punch);
			tmpACKs2.Add(MessageType.Empty);
			while (true) {
				// Each pass sends a null request with true as the third argument. The loop ends
				// only on an Empty reply, so it keeps running for as long as Punch replies arrive.
				AbstractPacket cmt = SendReceiveData(null, tmpACKs2, true);
				if (cmt.Function == MessageType.Empty) {
					break;
				}
				// Data is added without a null check, so the list may contain null entries.
				alInfo.Add(cmt.Data);
			}
			
			return alInfo;
		}

		/// <summary>
		/// Faz a rotina de captura da marcação corrente do Relógio, sem efetuar a remoção da mesma.
		/// </summary>
		public override AbstractMessage GetCurrentPunch()
		{
			// Step one saves the buffer pointer and must be answered with OK; only then does step
			// two read the punch with CollectWithoutRemoving.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress);
			// Uses the same five-argument overload, with 8192L and the request TimeStamp, as
			// SaveBufferPoint.
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false, 8192L, pktRequest.TimeStamp);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
			// A new list is needed for step two, because the collect reply is a Punch, Empty or
			// Invalid rather than OK.
			tmpACKs = new ArrayList(3);
			tmpACKs.Add(MessageType.Punch);
			tmpACKs.Add(MessageType.Empty);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest_2 = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);
			AbstractPacket cmt2 = SendReceiveData(pktRequest_2, tmpACKs, false);
			// typeof equality matches the exact NoDataMessage type only, not subclasses. A null
			// Data or a NoDataMessage returns null, and any other Data is returned as the current
			// punch.
			if (cmt2.Data == null || typeof(NoDataMessage).Equals(cmt2.Data.GetType())) {
				return null;
			}
			return cmt2.Data;
		}

		/// <summary>
		/// Faz a rotina de salvamento do ponteiro do buffer de marcações do Relógio.
		/// </summary>
		public override void SaveBufferPoint()
		{
			// Sends the same request through the same overload as step one of GetCurrentPunch, and
			// throws unless the watch answers OK.
			ArrayList tmpACKs = new ArrayList(2);
			tmpACKs.Add(MessageType.OK);
			tmpACKs.Add(MessageType.Invalid);
			AbstractPacket pktRequest = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress);
			AbstractPacket cmt = SendReceiveData(pktRequest, tmpACKs, false, 8192L, pktRequest.TimeStamp);
			if (cmt.Function != MessageType.OK) {
				throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		#endregion
	}
}

/*
 * Runs the watch's inquiry, programming and cleaning commands. Every command follows the same
 * steps: it lists the reply MessageTypes it accepts, asks the ConcreteFactory singleton for a
 * packet built from the protocol Type, the command and this.watchAddress, and fills the command's
 * fields by casting packet.Data to the message class for that command. It then sends the packet
 * through SendReceiveData and reads the reply. Where reply layouts differ, the code branches on
 * the type field, with REPC using RepC response classes and every other protocol using PrintPoint
 * ones. Commands that expect OK throw InvalidOperationException on any other reply, and
 * face-related and some serial or record calls always throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
namespace org.pelravio.brividex.watchComm.impl
{
	partial class ConcreteProtocol: AbstractProtocol
	{
		/// <summary>
		/// Fetches the employee list with the ConfirmationReceiptEmployeeList command and returns
		/// the Employees of the decoded reply, or null when the reply carries no data. Unlike
		/// InquiryEmployeeList, it does not wrap failures, so a cast or transport exception reaches
		/// the caller unchanged.
		/// </summary>
		public override List<PrintPointEmployee> ConfirmationReceiptEmployeeList()
		{
			// Acceptable replies for this request are a record block, the end-of-records marker,
			// or Invalid. Any other function code is left for SendReceiveData to handle.
			ArrayList valid_response = new ArrayList (3);
			valid_response.Add (MessageType.SendEmployeeRecords);
			valid_response.Add (MessageType.EndEmployeeRecords);
			valid_response.Add (MessageType.Invalid);

			// The factory picks the concrete packet layout from this.Type, so the command code
			// alone does not fix the wire format.
			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptEmployeeList, this.watchAddress);

			// REPC watches answer with a different response class. Casting the Data of a REPC
			// reply to the PrintPoint class, or the reverse, throws InvalidCastException.
			if (this.type == WatchProtocolType.REPC)
			{
				RepCInquiryEmployeeListResponse response = (RepCInquiryEmployeeListResponse)(this.SendReceiveData (packet, valid_response, false).Data);
				if (response != null)
				{
					return response.Employees;
				}
			}
			else
			{
				PrintPointInquiryEmployeeListResponse response = (PrintPointInquiryEmployeeListResponse)(this.SendReceiveData (packet, valid_response, false).Data);
				if (response != null)
				{
					return response.Employees;
				}
			}
			// Reached when the reply's Data is null in either branch.
			return null;
		}

		/// <summary>
		/// Same flow as ConfirmationReceiptEmployeeList but for credentials. It returns the decoded
		/// Credentials list, or null when no data came back.
		/// </summary>
		public override List<PrintPointCredential> ConfirmationReceiptCredentialsList()
		{
			// Accepts a credentials record, the end-of-credentials marker, or Invalid.
			ArrayList valid_response = new ArrayList (3);
			valid_response.Add (MessageType.SendCredentialsRecord);
			valid_response.Add (MessageType.EndCredentialsRecord);
			valid_response.Add (MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptCredentialsList, this.watchAddress);

			// Branches on the protocol type so the reply Data is cast to the RepC or the
			// PrintPoint credential list response.
			if (this.type == WatchProtocolType.REPC)
			{
				RepCInquiryCredentialListResponse response = (RepCInquiryCredentialListResponse)(this.SendReceiveData (packet, valid_response, false).Data);
				if (response != null)
				{
					return response.Credentials;
				}
			}
			else
			{
				PrintPointInquiryCredentialListResponse response = (PrintPointInquiryCredentialListResponse)(this.SendReceiveData (packet, valid_response, false).Data);
				if (response != null)
				{
					return response.Credentials;
				}
			}
			// Null here means the reply carried no data. It is not the same as an empty list.
			return null;
		}

		/// <summary>
		/// Reads the employer identification from the watch and always returns a
		/// PrintPointEmployerMessage, so callers get one type whatever the protocol.
		/// </summary>
		public override PrintPointEmployerMessage InquiryEmployeer()
		{
			// Only the employer response or Invalid is accepted.
			ArrayList valid_response = new ArrayList (2);
			valid_response.Add (MessageType.InquiryEmployerResponse);
			valid_response.Add (MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryEmployer, this.watchAddress);

			// Pre-built so the REPC branch can copy fields into it. The other branch replaces it
			// outright.
			PrintPointEmployerMessage response = new PrintPointEmployerMessage();

			if (this.type == WatchProtocolType.REPC)
			{
				// A REPC reply arrives as a RepCEmployerMessage and is copied field by field into
				// the PrintPoint shape below.
				RepCEmployerMessage lResp = (RepCEmployerMessage)(this.SendReceiveData (packet, valid_response, false).Data);
				response.Address = lResp.Address;
				response.CEI = lResp.CEI;
				response.CPF_CNPJ = lResp.CPF_CNPJ;
				response.EmployerType = lResp.EmployerType;
				response.ResponsibleCPF = lResp.ResponsibleCPF;
				// LenghtMessage is copied with the other fields, so the returned object keeps the
				// length the REPC reply reported.
				response.LenghtMessage = lResp.LenghtMessage;
				response.Name = lResp.Name;
			}
			else
			{
				// For non-REPC protocols the reply's Data object is returned as it is, with no
				// copy.
				response = (PrintPointEmployerMessage)(this.SendReceiveData(packet, valid_response, false).Data);
			}
			return response;
		}

		/// <summary>
		/// Requests a random number from the watch and returns the decoded RandomNumberResponse.
		/// </summary>
		public override RandomNumberResponse InquiryRandomNumber()
		{
			ArrayList valid_response = new ArrayList (2);
			valid_response.Add (MessageType.InquiryRandomNumberResponse);
			valid_response.Add (MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryRandomNumber, this.watchAddress);
			AbstractPacket response =  this.SendReceiveData (packet, valid_response, false);
			
			// An Invalid reply is turned into an exception here, so the cast below only runs on a
			// real InquiryRandomNumberResponse.
			if (response.Function == MessageType.Invalid)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
			return (RandomNumberResponse) response.Data;
		}

		
		
		/// <summary>
		/// Requests the employee list and returns the decoded Employees, or null when the reply has
		/// no data.
		/// </summary>
		public override List<PrintPointEmployee> InquiryEmployeeList()
		{
			ArrayList valid_response = new ArrayList (3);
			valid_response.Add (MessageType.SendEmployeeRecords);
			valid_response.Add (MessageType.EndEmployeeRecords);
			valid_response.Add (MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryEmployeeList, this.watchAddress);

			// Every exception inside this block is replaced by one InvalidOperationException,
			// including cast and transport failures. The original exception is not kept as
			// InnerException, so the real cause cannot be seen.
			try
			{
				// Stays null unless a non-null response is decoded, which is how a reply without
				// data becomes a null result.
				List<PrintPointEmployee> Employees=null;
				if (this.type == WatchProtocolType.REPC)
				{
					RepCInquiryEmployeeListResponse response = (RepCInquiryEmployeeListResponse)(this.SendReceiveData(packet, valid_response, false).Data);
					if (response != null)
					{
						Employees = response.Employees;
					}
				}
				else
				{
					PrintPointInquiryEmployeeListResponse response = (PrintPointInquiryEmployeeListResponse)(this.SendReceiveData(packet, valid_response, false).Data);
					if (response != null)
					{
						Employees = response.Employees;
					}
				}
				return Employees;
			}
			catch
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Requests the credentials list. searchOption and pis are written into the outgoing
		/// message before sending, so the watch can narrow the list by search type and PIS.
		/// </summary>
		public override List<PrintPointCredential> InquiryCredentialsList(InquiryCredentialListSearchType? searchOption, string pis)
		{
			ArrayList valid_response = new ArrayList (3);
			valid_response.Add (MessageType.SendCredentialsRecord);
			valid_response.Add (MessageType.EndCredentialsRecord);
			valid_response.Add (MessageType.Invalid);
			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryCredentialsList, this.watchAddress);
			// The factory already built a PrintPointInquiryCredentialsListMessage as the packet's
			// Data for this command. Setting its fields changes what gets sent.
			PrintPointInquiryCredentialsListMessage message = (PrintPointInquiryCredentialsListMessage)packet.Data;
			
			// searchOption is nullable and is passed through as it is, so null reaches the message
			// unchanged.
			message.CredentialListSearchType = searchOption;
			message.Pis = pis;

			// As in InquiryEmployeeList, any failure while sending, receiving or casting comes out
			// as InvalidOperationException with no inner exception.
			try
			{
				List<PrintPointCredential> Credential=null;
				if (this.type == WatchProtocolType.REPC)
				{
					RepCInquiryCredentialListResponse response = (RepCInquiryCredentialListResponse)(this.SendReceiveData(packet, valid_response, false).Data);
					if (response != null)
					{
						Credential = response.Credentials;
					}
				}
				else
				{
					PrintPointInquiryCredentialListResponse response = (PrintPointInquiryCredentialListResponse)(this.SendReceiveData(packet, valid_response, false).Data);
					if (response != null)
					{
						Credential = response.Credentials;
					}
				}
				return Credential;
			}
			catch
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Face employee lists are not available through this protocol class, so the call always
		/// throws.
		/// </summary>
		public override List<FaceEmployee> InquiryFaceEmployeeList()
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Asks for the REP serial number and memory status. The reply Data is cast straight to the
		/// PrintPoint response type, with no REPC branch, and an Invalid reply is not checked for
		/// here.
		/// </summary>
		public override PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory()
		{
			ArrayList valid_response = new ArrayList (2);
			valid_response.Add (MessageType.InquirySerialNumberOfREPAndMemoryResponse);
			valid_response.Add (MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquirySerialNumberOfREPAndMemory, this.watchAddress);
			PrintPointInquirySerialNumberOfREPAndMemoryResponse response = (PrintPointInquirySerialNumberOfREPAndMemoryResponse)(this.SendReceiveData (packet, valid_response, false).Data);

			return response;
		}

		/// <summary>
		/// Always throws. Serial data has to come from InquirySerialNumberOfREPAndMemory instead.
		/// </summary>
		public override String InquirySerialNumber()
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Reads MRP records from a starting point and filters them by record category. At least
		/// one category flag must be true, and the start date takes priority over the start NSR.
		/// </summary>
		public override List<MRPRecord> InquiryMRPRecords(DateTime? startDate, string startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
		{
			// Accepts an MRP record block, the end-of-records marker, or Invalid.
			ArrayList valid_response = new ArrayList(3);
			valid_response.Add(MessageType.MRPRegistersResponse);
			valid_response.Add(MessageType.EndMRPRegisters);
			valid_response.Add(MessageType.Invalid);

			// Checked before any packet is built, so an all-false call fails fast with
			// ArgumentException and nothing is sent.
			if ((!inquiryChangeEmployed) && (!inquirySettingRealTimeClock) && (!inquiryRegistrationMarkingPoint) && (!inquiryChangeCompanyIdentification) && (!inquirySensitiveEvents))
			{
				throw new System.ArgumentException("At least one MRP Record Type must be informed.");
			}

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryMRPRegisters, this.watchAddress);
			// The packet's Data is the PrintPointMRPRecordsMessage that will be sent. The fields
			// below are written into it directly.
			PrintPointMRPRecordsMessage message = (PrintPointMRPRecordsMessage)packet.Data;
			

			// When startDate has a value, startNSR is ignored even if it is given. For example,
			// passing a date and NSR "100" sends only the date.
			if (startDate != null)
			{
				message.Date = startDate.Value;
			}
			else if (startNSR != "")
			{
				// Reached only when startDate is null. A null startNSR also passes the inequality
				// test and is assigned as null.
				message.NSR = startNSR;
			}

			// All five category flags are copied every time, so the message has them whatever
			// their values.
			message.InquiryChangeCompanyIdentification = inquiryChangeCompanyIdentification;
			message.InquiryChangeEmployed = inquiryChangeEmployed;
			message.InquiryRegistrationMarkingPoint = inquiryRegistrationMarkingPoint;
			message.InquirySettingRealTimeClock = inquirySettingRealTimeClock;
			message.InquirySensitiveEvents = inquirySensitiveEvents;

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);

			// Invalid is turned into an exception before the Data is read, so the casts below only
			// see record responses.
			if (response.Function == MessageType.Invalid)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}

			if (response.Data != null)
			{
				// The MRP list type is shared, but the container class differs between REPC and
				// the other protocols.
				if (this.type == WatchProtocolType.REPC)
				{
					RepCMRPRecordsResponse resp = (RepCMRPRecordsResponse) response.Data;
					return resp.MRPRecords;
				}
				else
				{
					PrintPointMRPRecordsResponse resp = (PrintPointMRPRecordsResponse) response.Data;
					return resp.MRPRecords;
				}
			}
			else
			{
				// Returned when an accepted reply has no Data.
				return null;
			}
		}

		/// <summary>
		/// Reads the event records of a TimePoint CV9814 watch. The reply is cast to the CV9814
		/// response type whatever the protocol type.
		/// </summary>
		public override List<TimePointCV9814EventRecords> InquiryTimePointCV9814EventRecords()
		{
			ArrayList valid_response = new ArrayList(3);
			valid_response.Add(MessageType.TimePointCV9814InquiryEventRecordsResponse);
			valid_response.Add(MessageType.TimePointCV9814EventRecordsEnd);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryTimePointCV9814EventRecords, this.watchAddress);
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);

			// An Invalid reply becomes an InvalidOperationException. A non-null Data is then cast
			// to TimePointCV9814InquiryEventRecordsResponse.
			if (response.Function == MessageType.Invalid)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}

			if (response.Data != null)
			{
				TimePointCV9814InquiryEventRecordsResponse resp = (TimePointCV9814InquiryEventRecordsResponse)response.Data;
				return resp.EventRecords;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// This overload, which takes an NSR and an error flag passed by reference, always throws,
		/// and errorOccurredInProcess is left unchanged.
		/// </summary>
		public override MRPRecord_RegistrationMarkingPoint[] InquiryMRPRecords(string startNSR, ref Boolean errorOccurredInProcess)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Face log reading is not offered by this class.
		/// </summary>
		public override FaceLogRecord[] InquiryFaceLogRecords()
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		public override FaceLogRecord[] InquiryFaceLogRecordsByInterval(DateTime fromDateTime, DateTime toDateTime)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Face log deletion, whole or by interval, always throws here.
		/// </summary>
		public override void DeleteFaceLogRecords()
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		public override void DeleteFaceLogRecordsByInterval(DateTime fromDateTime, DateTime toDateTime)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Face template queries and changes always throw NotSupportedException in this class.
		/// </summary>
		public override string InquiryFaceTemplate(Int64 employeeID)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		public override void IncludeFaceTemplate(Int64 employeeID, string faceTemplate)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		public override void ExcludeFaceTemplate(Int64 employeeID)
		{
			throw new System.NotSupportedException("This protocol type does not support this function.");
		}

		/// <summary>
		/// Sends the command that begins a full employee programming session. The watch must answer
		/// OK, and the matching EmployeesTotalProgrammingEnd call closes the session.
		/// </summary>
		public override void EmployeesTotalProgrammingBegin()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.EmployeesTotalProgrammingBegin, this.watchAddress);
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);

			// Checks for anything other than OK instead of testing for Invalid, so any non-OK
			// function code that gets through also raises.
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Sends the end of the full employee programming session begun by
		/// EmployeesTotalProgrammingBegin and requires an OK reply.
		/// </summary>
		public override void EmployeesTotalProgrammingEnd()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.EmployeesTotalProgrammingEnd, this.watchAddress);
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);

			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}
		
		/// <summary>
		/// Delegates to the overload below with an empty string as the responsible CPF, so both
		/// overloads send the same command.
		/// </summary>
		public override void CleanCredentialsList()
		{
			CleanCredentialsList("");
		}

		/// <summary>
		/// Clears the watch's credentials list. The responsible CPF is written into the outgoing
		/// message and an OK reply is required.
		/// </summary>
		public override void CleanCredentialsList(String responsibleCPF)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanCredentialsList, this.watchAddress);

			// CleanCredentialsList packets carry a PrintPointOnlyCPFDataMessage, whose single
			// field is the responsible CPF.
			PrintPointOnlyCPFDataMessage message = (PrintPointOnlyCPFDataMessage)packet.Data;
			message.ResponsibleCPF = responsibleCPF;

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Removes the credentials of one employee, identified by PIS, and records the responsible
		/// CPF. Anything but OK throws.
		/// </summary>
		public override void ClearCredentialsListOfSpecificEmployee(String pis, String responsibleCPF)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ClearCredentialsListOfSpecifcEmployee, this.watchAddress);

			// The command code ClearCredentialsListOfSpecifcEmployee is used as it stands. The
			// packet's Data is cast to its dedicated message class.
			PrintPointClearCredentialsListOfSpecificEmployeeMessage message = (PrintPointClearCredentialsListOfSpecificEmployeeMessage)packet.Data;
			message.ResponsibleCPF = responsibleCPF;
			message.PIS = pis;
			
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}
		
		/// <summary>
		/// Clears the employee list and sends the responsible CPF in the same single-field message
		/// class as the credential clearing.
		/// </summary>
		public override void CleanEmployeesList(String responsibleCPF)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanEmployeesList, this.watchAddress);

			PrintPointOnlyCPFDataMessage message = (PrintPointOnlyCPFDataMessage)packet.Data;
			message.ResponsibleCPF = responsibleCPF;

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Clears the display message. The command has no parameters, so the packet is sent as the
		/// factory built it.
		/// </summary>
		public override void CleanDisplayMessage()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanDisplayMessage, this.watchAddress);
			
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Clears the cost center list with no parameters. Only an OK reply counts as success.
		/// </summary>
		public override void CleanCostCenterList()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanCostCenterList, this.watchAddress);
			
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Clears the master list with no parameters and the same OK check.
		/// </summary>
		public override void CleanMasterList()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleanMasterList, this.watchAddress);

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Turns the logging of denied access on or off with the enable flag, and requires OK back.
		/// </summary>
		public override void EnableLogDeniedAccess(Boolean enable)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.EnableLogDeniedAccess, this.watchAddress);
			// GenericEnableLogDeniedAccessMessage is shared across protocol types, so no branch on
			// type is needed here.
			GenericEnableLogDeniedAccessMessage message = (GenericEnableLogDeniedAccessMessage)packet.Data;
			message.Enable = enable;


			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Deletes the fingerprint list without a responsible CPF. It uses the longer
		/// SendReceiveData overload and passes 8192 and the packet's TimeStamp.
		/// </summary>
		public override void ExcludeFingerPrintList()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeFingerPrintList, this.watchAddress);

			// Unlike the short calls, 8192 and packet.TimeStamp are passed as the extra arguments,
			// the same as in the other exclude-list commands.
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false, 8192, packet.TimeStamp);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Deletes the face list with a responsible CPF. It uses the same extended SendReceiveData
		/// call as the fingerprint exclusions.
		/// </summary>
		public override void ExcludeFaceList(string responsibleCPF)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeFaceList, this.watchAddress);
			PrintPointOnlyCPFDataMessage message = (PrintPointOnlyCPFDataMessage)packet.Data;
			message.ResponsibleCPF = responsibleCPF;

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false, 8192, packet.TimeStamp);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Overload of ExcludeFingerPrintList that also fills the responsible CPF in the
		/// single-field message before sending the same command code.
		/// </summary>
		public override void ExcludeFingerPrintList(string responsibleCPF)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeFingerPrintList, this.watchAddress);
			PrintPointOnlyCPFDataMessage message = (PrintPointOnlyCPFDataMessage)packet.Data;
			message.ResponsibleCPF = responsibleCPF;

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false, 8192, packet.TimeStamp);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Deletes fingerprints that have no employee linked to them. It uses the short
		/// SendReceiveData call and the usual OK check.
		/// </summary>
		public override void ExcludeFingerPrintWithoutEmployee()
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeFingerPrintWithoutEmployee, this.watchAddress);

			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			if (response.Function != MessageType.OK)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}

		/// <summary>
		/// Programs the lottery sample rate. MicroPoint watches get the rate in BCD form plus the
		/// inout byte, while other protocols get the raw rate byte and ignore inout.
		/// </summary>
		public override void ProgramLotterySampleRate(byte rate, byte inout)
		{
			ArrayList valid_response = new ArrayList(2);
			valid_response.Add(MessageType.OK);
			valid_response.Add(MessageType.Invalid);

			AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ProgramLotterySampleRate, this.watchAddress);
			// The MicroPoint rate goes through Util.Int64ToBCD and only the first byte of the
			// returned array is stored.
			if (this.type == WatchProtocolType.MicroPoint)
			{
				((MicroPointProgramLotterySampleRateMessage)packet.Data).Rate = Util.Int64ToBCD((long.Parse(rate.ToString())))[0];
				((MicroPointProgramLotterySampleRateMessage)packet.Data).InOut = inout;
			}
			else
			{
				((GenericProgramLotterySampleRateMessage)packet.Data).Rate = rate;
			}
			AbstractPacket response = this.SendReceiveData(packet, valid_response, false);
			// Unlike the other OK-type commands, only an explicit Invalid raises here. A different
			// accepted code would pass silently.
			if (response.Function == MessageType.Invalid)
			{
				throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
			}
		}
		

		/// <summary>
		/// Collects every pending punch from the watch, one reply at a time, and returns their Data
		/// objects in the order received.
		/// </summary>
		public override System.Collections.ArrayList CollectAll()
		{
			System.Collections.ArrayList AFDList = new System.Collections.ArrayList();
			ArrayList valid_response = new ArrayList(2);
			// Only Punch and Empty are acceptable. An Invalid reply is not in this list.
			valid_response.Add(MessageType.Punch);
			valid_response.Add(MessageType.Empty);

			AbstractPacket response = null;
			// No upper bound: the loop ends only when the watch answers Empty or SendReceiveData
			// throws.
			while (true)
			{
				// Sends no packet of its own and passes true, unlike every other call in this
				// class, which passes a packet and false.
				response = this.SendReceiveData(null, valid_response, true);
				if (response.Function == MessageType.Empty)
				{
					// The Empty reply ends collection and its Data is not added, so a watch with
					// no punches yields an empty list, not null.
					break;
				}
				AFDList.Add(response.Data);

			}
			return AFDList;
		}
	}
}

/*
 * Implements the activation, configuration and inquiry commands that ConcreteProtocol sends to the
 * watch at watchAddress. Each method builds a list of the reply functions it will accept, asks the
 * ConcreteFactory singleton for a request packet of the protocol's Type and the command's
 * MessageType, casts the packet's Data to the payload class it expects and fills it, then calls
 * SendReceiveData. Acknowledgement commands throw InvalidOperationException unless the reply's
 * Function is OK, while inquiries return the reply's Data cast to the expected message class.
 * Fingerprint, face and iris inquiries arrive in blocks, and the code keeps sending
 * ConfirmationReceiptFingerPrint requests and appending each block until BlockNumber reaches
 * BlocksQuantity. A few overloads are not supported by this protocol and throw
 * NotSupportedException.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    partial class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// The payload class depends on the protocol type. REPC fills a RepCEmployerMessage, and
        /// every other type fills a PrintPointEmployerMessage with the same six fields. If the
        /// factory returns a different payload class, the cast throws InvalidCastException before
        /// anything is sent.
        /// </summary>
        public override void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address, string responsibleCPF)
        {
            // Invalid is accepted alongside OK, so a refusal comes back as a reply. The Function
            // check after the exchange is what turns that reply into an exception.
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ChangeEmployer, watchAddress);
            // The branch tests the lowercase type field, while CreatePacket is given the Type
            // property.
            if (type == WatchProtocolType.REPC)
            {
                RepCEmployerMessage repCEmployer = (RepCEmployerMessage)data.Data;
                repCEmployer.EmployerType = employerType;
                repCEmployer.CPF_CNPJ = cpf_cnpj;
                repCEmployer.CEI = cei;
                repCEmployer.Name = name;
                repCEmployer.Address = address;
                repCEmployer.ResponsibleCPF = responsibleCPF;
            }
            else
            {
                PrintPointEmployerMessage RegisterEmployer = (PrintPointEmployerMessage)data.Data;
                RegisterEmployer.EmployerType = employerType;
                RegisterEmployer.CPF_CNPJ = cpf_cnpj;
                RegisterEmployer.CEI = cei;
                RegisterEmployer.Name = name;
                RegisterEmployer.Address = address;
                RegisterEmployer.ResponsibleCPF = responsibleCPF;
            }
            // Any Function other than OK, Invalid included, raises InvalidOperationException. On
            // success the method simply returns, because the acknowledgement carries nothing the
            // caller needs.
            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// Sends a bare command: no payload field is set, so the request is whatever the factory
        /// built for ActivateBootLoader.
        /// </summary>
        public override void ActivateBootLoader()
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ActivateBootLoader, watchAddress);
            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// Only SizeList is set on the payload, and the size is copied as given with no range check
        /// here.
        /// </summary>
        public override void ProgramListCapability(int size)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ProgramListCapability, watchAddress);
            PrintPointProgramListCapabilityMessage ProgramListCapability = (PrintPointProgramListCapabilityMessage)data.Data;
            ProgramListCapability.SizeList = size;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// Unlike the acknowledgement commands, success here is an InquiryRandomNumberResponse
        /// reply. The returned object has the type that SendUpdateListCapability takes as its
        /// randomNumber argument.
        /// </summary>
        public override RandomNumberResponse InquiryRandomNumberForUpdateListCapability()
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.InquiryRandomNumberResponse);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryRandomNumberForUpdateListCapability, watchAddress);

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            // Only Invalid is rejected. Any other function that SendReceiveData lets through goes
            // on to the RandomNumberResponse cast.
            if (p.Function == MessageType.Invalid)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");

            return (RandomNumberResponse)p.Data;
        }

        /// <summary>
        /// The whole RandomNumberResponse object is stored on the payload, not a number taken from
        /// it. The serial number and list size are stored beside it before the OK check.
        /// </summary>
        public override void SendUpdateListCapability(long serialNumber, RandomNumberResponse randomNumber, int sizeList)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendUpdateListCapability, watchAddress);
            PrintPointSendUpdateListCapabilityMessage sendUpdateListCapability = (PrintPointSendUpdateListCapabilityMessage)data.Data;
            sendUpdateListCapability.SerialNumber = serialNumber;
            sendUpdateListCapability.RandomNumber = randomNumber;
            sendUpdateListCapability.SizeList = sizeList;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// Serial number, password and model are copied unchanged onto the FirstActivation payload,
        /// and a non-OK reply throws.
        /// </summary>
        public override void FirstActivation(string serialNumber, string password, string repModel)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.FirstActivation, watchAddress);
            PrintPointFirstActivationMessage FirstActivation = (PrintPointFirstActivationMessage)data.Data;
            FirstActivation.SerialNumber = serialNumber;
            FirstActivation.Password = password;
            FirstActivation.RepModel = repModel;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// This overload sends MessageType.PrintPointActivation carrying only the password.
        /// </summary>
        public override void Activation(string password)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.PrintPointActivation, watchAddress);
            PrintPointActivationMessage Activation = (PrintPointActivationMessage)data.Data;
            Activation.Password = password;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// The parameterless Activation overload is not available on this protocol and always
        /// throws.
        /// </summary>
        public override void Activation()
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Only the password is set on the PrintPointExchangeSealREP payload, and a non-OK reply
        /// throws.
        /// </summary>
        public override void ExchangeSealREP(string password)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExchangeSealREP, watchAddress);
            PrintPointExchangeSealREP Activation = (PrintPointExchangeSealREP)data.Data;
            Activation.Password = password;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// Carries the same three values as FirstActivation, but under the ReplaceMRP message type
        /// and a PrintPointReplaceMRPMessage payload.
        /// </summary>
        public override void ReplaceMRP(string serialNumber, string password, string repModel)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ReplaceMRP, watchAddress);
            PrintPointReplaceMRPMessage replaceMRP = (PrintPointReplaceMRPMessage)data.Data;
            replaceMRP.Password = password;
            replaceMRP.SerialNumber = serialNumber;
            replaceMRP.RepModel = repModel;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// The six MAC parts are strings copied in order into MacAddressPart1 to MacAddressPart6.
        /// No parsing, formatting or validation happens here.
        /// </summary>
        public override void SendMacAddress(string macAddressPart1, string macAddressPart2, string macAddressPart3, string macAddressPart4, string macAddressPart5, string macAddressPart6)
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendMACAddress, watchAddress);
            PrintPointSendMACAddressMessage SendMACAddress = (PrintPointSendMACAddressMessage)data.Data;
            SendMACAddress.MacAddressPart1 = macAddressPart1;
            SendMACAddress.MacAddressPart2 = macAddressPart2;
            SendMACAddress.MacAddressPart3 = macAddressPart3;
            SendMACAddress.MacAddressPart4 = macAddressPart4;
            SendMACAddress.MacAddressPart5 = macAddressPart5;
            SendMACAddress.MacAddressPart6 = macAddressPart6;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            if (p.Function != MessageType.OK)
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
        }

        /// <summary>
        /// MiniPrint watches are asked with InquiryGenericFingerprint and all other types with
        /// InquiryFingerPrint. Both requests are cast to PrintPointInquiryFingerPrintMessage to set
        /// the inquiry type.
        /// </summary>
        public override PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType)
        {
            // Four replies are accepted: a normal or generic fingerprint block, the
            // end-of-registers marker, or Invalid.
            ArrayList validReturns = new ArrayList(4);
            validReturns.Add(MessageType.FingerPrintResponse);
            validReturns.Add(MessageType.GenericFingerPrintResponse);
            validReturns.Add(MessageType.EndFingerPrintRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data;
            if (this.type == WatchProtocolType.MiniPrint)
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryGenericFingerprint, watchAddress);
            else
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryFingerPrint, watchAddress);
            PrintPointInquiryFingerPrintMessage inquiryFingerprint = (PrintPointInquiryFingerPrintMessage)data.Data;
            inquiryFingerprint.InquiryFingerPrintType = inquiryFingerPrintType;


            AbstractPacket p = SendReceiveData(data, validReturns, false);
            // When the reply carries no data, fingerPrint is null, the loop is skipped and null is
            // returned to the caller.
            PrintPointFingerPrintMessage fingerPrint = (PrintPointFingerPrintMessage)p.Data;

            // BlocksQuantity is read only from the first reply, and the loop stops once the latest
            // block number reaches it. Example: the first reply has BlockNumber 1 and
            // BlocksQuantity 3, so two confirmations are sent, and the loop ends after BlockNumber
            // becomes 3.
            while ((fingerPrint != null) && (fingerPrint.BlockNumber < fingerPrint.BlocksQuantity))
            {
                // A fresh confirmation packet is built on each pass. The reply to each
                // ConfirmationReceiptFingerPrint request supplies the next block.
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                PrintPointFingerPrintMessage fingerPrintSeguinteBlock = (PrintPointFingerPrintMessage)SendReceiveData(data, validReturns, false).Data;
                // Each block's data is appended onto the first message, so the returned object is
                // the first reply holding every block's data in arrival order.
                fingerPrint.FingerPrint += fingerPrintSeguinteBlock.FingerPrint;
                // Copying the new block number is what moves the loop toward BlocksQuantity.
                // Without it the loop would keep requesting blocks forever.
                fingerPrint.BlockNumber = fingerPrintSeguinteBlock.BlockNumber;
            }

            return fingerPrint;
        }

        /// <summary>
        /// Uses the same block loop as the fingerprint inquiry. The follow-up requests still use
        /// ConfirmationReceiptFingerPrint, and EndFingerPrintRegisters is accepted as a reply.
        /// </summary>
        public override PrintPointFaceTemplateMessage InquiryFace(InquiryFaceType inquiryFaceType)
        {
            ArrayList validReturns = new ArrayList(4);
            validReturns.Add(MessageType.FaceResponse);        
            validReturns.Add(MessageType.EndFingerPrintRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryFace, watchAddress);
            PrintPointInquiryFaceMessage inquiryFace = (PrintPointInquiryFaceMessage)data.Data;
            inquiryFace.InquiryFaceType = inquiryFaceType;


            // A null Data skips the loop below and the length check, so null is returned.
            AbstractPacket p = SendReceiveData(data, validReturns, false);
            PrintPointFaceTemplateMessage faceTemplateMessage = (PrintPointFaceTemplateMessage)p.Data;

            while ((faceTemplateMessage != null) && (faceTemplateMessage.BlockNumber < faceTemplateMessage.BlocksQuantity))
            {
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                PrintPointFaceTemplateMessage fingerPrintSeguinteBlock = (PrintPointFaceTemplateMessage)SendReceiveData(data, validReturns, false).Data;
                faceTemplateMessage.FaceDataTemplate += fingerPrintSeguinteBlock.FaceDataTemplate;
                faceTemplateMessage.BlockNumber = fingerPrintSeguinteBlock.BlockNumber;
            }
            // After all blocks are joined, a template shorter than 2080 has IsValid set to false
            // but is still returned. Example: two blocks of 1000 give a length of 2000, which
            // marks the message invalid.
            if((faceTemplateMessage != null) && (faceTemplateMessage.FaceDataTemplate.Length < 2080))
                faceTemplateMessage.IsValid = false;

            return faceTemplateMessage;
        }

        /// <summary>
        /// Sends the same InquiryFace request as InquiryFace but reads the replies as
        /// RepCFaceTemplateMessage. There is no length check, so IsValid is left as the reply set
        /// it.
        /// </summary>
        public override RepCFaceTemplateMessage InquiryFaceWithCpf(InquiryFaceType inquiryFaceType)
        {
            ArrayList validReturns = new ArrayList(4);
            validReturns.Add(MessageType.FaceResponse);
            validReturns.Add(MessageType.EndFingerPrintRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryFace, watchAddress);
            PrintPointInquiryFaceMessage inquiryFace = (PrintPointInquiryFaceMessage)data.Data;
            inquiryFace.InquiryFaceType = inquiryFaceType;


            AbstractPacket p = SendReceiveData(data, validReturns, false);
            RepCFaceTemplateMessage faceTemplateMessage = (RepCFaceTemplateMessage)p.Data;

            while ((faceTemplateMessage != null) && (faceTemplateMessage.BlockNumber < faceTemplateMessage.BlocksQuantity))
            {
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                RepCFaceTemplateMessage fingerPrintSeguinteBlock = (RepCFaceTemplateMessage)SendReceiveData(data, validReturns, false).Data;
                faceTemplateMessage.FaceDataTemplate += fingerPrintSeguinteBlock.FaceDataTemplate;
                faceTemplateMessage.BlockNumber = fingerPrintSeguinteBlock.BlockNumber;
            }

            return faceTemplateMessage;
        }

        /// <summary>
        /// The employee-ID overload is not supported on this protocol and always throws.
        /// </summary>
        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(int employeeID)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Sends InquiryGenericFingerprint whatever the protocol type, and returns a fingerprint
        /// message assembled with the same block loop as InquiryFingerPrint.
        /// </summary>
        public override PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType)
        {
            ArrayList validReturns = new ArrayList(4);
            validReturns.Add(MessageType.FingerPrintResponse);
            validReturns.Add(MessageType.GenericFingerPrintResponse);
            validReturns.Add(MessageType.EndFingerPrintRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryGenericFingerprint, watchAddress);
            PrintPointInquiryFingerPrintMessage inquiryFingerprint = (PrintPointInquiryFingerPrintMessage)data.Data;
            inquiryFingerprint.InquiryFingerPrintType = inquiryFingerPrintType;

            AbstractPacket p = SendReceiveData(data, validReturns, false);
            PrintPointFingerPrintMessage fingerPrint = (PrintPointFingerPrintMessage)p.Data;

            while ((fingerPrint != null) && (fingerPrint.BlockNumber < fingerPrint.BlocksQuantity))
            {
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                PrintPointFingerPrintMessage fingerPrintSeguinteBlock = (PrintPointFingerPrintMessage)SendReceiveData(data, validReturns, false).Data;
                fingerPrint.FingerPrint += fingerPrintSeguinteBlock.FingerPrint;
                fingerPrint.BlockNumber = fingerPrintSeguinteBlock.BlockNumber;
            }
            
            return fingerPrint;
        }

        /// <summary>
        /// Does one exchange with no block loop. It uses the SendReceiveData overload that also
        /// takes 8192 and the request packet's TimeStamp. No payload field is set on the request.
        /// </summary>
        public override BioPointFingerPrintMessage InquiryBioPointFingerPrint()
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.BioPointFingerPrintResponse);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryBioPointFingerPrint, watchAddress);
            BioPointInquiryFingerPrintMessage inquiryFingerprint = (BioPointInquiryFingerPrintMessage)data.Data;

            // An OK reply is accepted too, and its Data goes through the same
            // BioPointFingerPrintMessage cast as a fingerprint response.
            AbstractPacket p = SendReceiveData(data, validReturns, false, 8192, data.TimeStamp);
            return (BioPointFingerPrintMessage)p.Data;
        }

        public override List<FaceFingerPrint> InquiryFaceFingerPrint(long employeeID)
        {
            throw (new NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// The reply's Function is not checked, so an Invalid reply does not throw here. Its Data
        /// is cast to PrintPointEvent and returned as is.
        /// </summary>
        public override PrintPointEvent InquiryPrintPointEvent()
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.EventRegister);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryEvent, watchAddress);
            return (PrintPointEvent)SendReceiveData(data, validReturns, false).Data;
        }

        /// <summary>
        /// Sends ConfirmEvent with the same accepted replies and the same PrintPointEvent cast as
        /// InquiryPrintPointEvent, and returns whatever event the reply carries.
        /// </summary>
        public override PrintPointEvent ConfirmReceiptPrintPointEvent()
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.EventRegister);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmEvent, watchAddress);
            return (PrintPointEvent)SendReceiveData(data, validReturns, false).Data;
        }

        /// <summary>
        /// Sends a single request, and only an MRPEventLog reply or Invalid is accepted. The Data
        /// is returned without a Function check.
        /// </summary>
        public override PrintPointMRPEventLog InquiryPrintPointMRPEventLog()
        {
            ArrayList validReturns = new ArrayList(2);
            validReturns.Add(MessageType.MRPEventLog);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryMRPEventLog, watchAddress);
            return (PrintPointMRPEventLog)SendReceiveData(data, validReturns, false).Data;
        }

        /// <summary>
        /// Works like InquiryFingerPrint but opens with a ConfirmationReceiptFingerPrint request
        /// instead of an inquiry. It then joins any further blocks with the same loop.
        /// </summary>
        public override PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint()
        {
            ArrayList validReturns = new ArrayList(4);
            validReturns.Add(MessageType.FingerPrintResponse);
            validReturns.Add(MessageType.GenericFingerPrintResponse);
            validReturns.Add(MessageType.EndFingerPrintRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);            
            AbstractPacket p = SendReceiveData(data, validReturns, false);
            PrintPointFingerPrintMessage fingerPrint = (PrintPointFingerPrintMessage)p.Data;
            
            while ((fingerPrint != null) && (fingerPrint.BlockNumber < fingerPrint.BlocksQuantity))
            {
                data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptFingerPrint, watchAddress);
                PrintPointFingerPrintMessage fingerPrintSeguinteBlock = (PrintPointFingerPrintMessage)SendReceiveData(data, validReturns, false).Data;
                fingerPrint.FingerPrint += fingerPrintSeguinteBlock.FingerPrint;
                fingerPrint.BlockNumber = fingerPrintSeguinteBlock.BlockNumber;
            }

            return fingerPrint;
        }

        /// <summary>
        /// Makes a single exchange per call. The caller supplies totalPackets, packetNumber and
        /// packetsCounter, so a multi-packet BioPoint transfer is paced by the caller rather than
        /// by a loop here.
        /// </summary>
        public override BioPointFingerPrintMessage ConfirmationReceiptFingerPrint(short totalPackets, short packetNumber, short packetsCounter)
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.BioPointFingerPrintResponse);
            validReturns.Add(MessageType.OK);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptBioPointFingerPrint, watchAddress);
            BioPointConfirmationReceiptFingerPrintMessage confirmationReceiptMessage = (BioPointConfirmationReceiptFingerPrintMessage)data.Data;
            confirmationReceiptMessage.TotalPackets = totalPackets;
            confirmationReceiptMessage.PacketNumber = packetNumber;
            confirmationReceiptMessage.PacketsCounter = packetsCounter;
            return (BioPointFingerPrintMessage)SendReceiveData(data, validReturns, false).Data;
        }

        /// <summary>
        /// Accepts a page of MRP records, the end marker or Invalid.
        /// </summary>
        public override List<MRPRecord> ConfirmationReceiptMRPRecords()
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.MRPRegistersResponse);
            validReturns.Add(MessageType.EndMRPRegisters);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type,
                                                                           MessageType.ConfirmationReceiptMRPRecords,
                                                                           watchAddress);
            // REPC replies are read as RepCMRPRecordsResponse and all other types as
            // PrintPointMRPRecordsResponse. Both branches return null when the reply carries no
            // data, otherwise the record list.
            if (type == WatchProtocolType.REPC)
            {
                RepCMRPRecordsResponse mrpRecords = (RepCMRPRecordsResponse)SendReceiveData(data, validReturns, false).Data;
                if (mrpRecords == null)
                    return null;
                return mrpRecords.MRPRecords;
            }
            else
            {
                PrintPointMRPRecordsResponse mrpRecords = (PrintPointMRPRecordsResponse)SendReceiveData(data, validReturns, false).Data;
                if (mrpRecords == null)
                    return null;
                return mrpRecords.MRPRecords;
            }
        }

        /// <summary>
        /// Accepts a page of event records, the end marker or Invalid. A reply with no data returns
        /// null, and otherwise the EventRecords list is returned directly.
        /// </summary>
        public override List<TimePointCV9814EventRecords> ConfirmationReceiptTimePointCV9814EventRecords()
        {
            ArrayList validReturns = new ArrayList(3);
            validReturns.Add(MessageType.TimePointCV9814InquiryEventRecordsResponse);
            validReturns.Add(MessageType.TimePointCV9814EventRecordsEnd);
            validReturns.Add(MessageType.Invalid);

            AbstractPacket data = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfirmationReceiptTimePointCV9814EventRecords, watchAddress);
            TimePointCV9814InquiryEventRecordsResponse timePointCV9814Records = (TimePointCV9814InquiryEventRecordsResponse)SendReceiveData(data, validReturns, false).Data;
            if (timePointCV9814Records == null)
                return null;
            return timePointCV9814Records.EventRecords;
        }
    }
}

/*
 * Sends biometric templates, credential lists and cost-center records to a time clock by building
 * request packets through ConcreteFactory, filling the typed message held in packet.Data, and
 * exchanging each packet with SendReceiveData. Every exchange accepts only its expected reply (OK,
 * or a confirmation receipt for BioPoint inclusion) and throws InvalidOperationException on
 * anything else, so a failure midway leaves earlier blocks already delivered. Large templates are
 * split into 960-unit blocks: the first packet goes out with BlockNumber 1, then the same message
 * object is reattached to fresh packets while BlockNumber climbs to BlocksQuantity. Credential
 * queues are drained in batches sized by the message itself, raising a progress event per batch
 * and checking the shared _cancelCredentialTransmission flag between batches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.RepC;

namespace org.pelravio.brividex.watchComm.impl
{
    partial class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// Forwards to the nine-argument private overload with both hands set to
        /// EFingerPrintHand.Without, so callers that only know finger types and sensor still reach
        /// the CPF-keyed block upload.
        /// </summary>
        public override void HandlesFingerPrintWithCpf(CredentialListActionType fingerPrintHandlesType, string cpf, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, string responsibleCPF)
        {
            HandlesFingerPrintWithCpf(fingerPrintHandlesType, cpf, fingerPrint, fingerPrintTypeOne, fingerPrintTypeTwo, EFingerPrintHand.Without, EFingerPrintHand.Without, sensor, responsibleCPF);
        }

        /// <summary>
        /// Forwards with fixed defaults: finger types LeftIndicator and LeftMinimo and sensor
        /// Fugitsu; only the hands come from the caller. Changing these defaults changes what every
        /// caller of this overload transmits.
        /// </summary>
        public override void HandlesFingerPrintWithCpf(CredentialListActionType fingerPrintHandlesType, string cpf, string fingerPrint, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, string responsibleCPF)
        {
            HandlesFingerPrintWithCpf(fingerPrintHandlesType, cpf, fingerPrint, EFingerPrintType.LeftIndicator, EFingerPrintType.LeftMinimo, fingerPrintHandOne, fingerPrintHandTwo, EfingerPrintSensor.Fugitsu, responsibleCPF);
        }

        /// <summary>
        /// Uploads a face template keyed by PIS in blocks. The first exchange carries BlockNumber
        /// 1, and each further block reuses the same PrintPointFaceTemplateMessage on a new packet.
        /// A null faceTemplate throws NullReferenceException at the length calculation, before
        /// anything is sent.
        /// </summary>
        public override void HandlesFaceTemplate(CredentialListActionType handlesType, string pis, string faceTemplate, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            AbstractPacket packet;
            // Reply types handed to SendReceiveData; only OK counts as success in the checks
            // below.
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFaceTemplate, watchAddress);
            // The factory has to place a PrintPointFaceTemplateMessage in Data for this packet
            // type, otherwise this cast throws InvalidCastException.
            PrintPointFaceTemplateMessage messageFaceTemplate = (PrintPointFaceTemplateMessage)packet.Data;
            messageFaceTemplate.HandlesType = handlesType;
            messageFaceTemplate.FaceDataTemplate = faceTemplate;
            messageFaceTemplate.PIS = pis;
            messageFaceTemplate.FaceTemplateFormat = faceTemplateFormat;
            // Block size is counted in units of two string characters, matching the Length / 2
            // used to size the template below.
            messageFaceTemplate.BlockSize = 960; 
            messageFaceTemplate.BlockNumber = 1;
            // Integer division gives the number of full blocks and the remainder check below
            // rounds up. Example: 4000 characters give 2000 units, 2000 / 960 = 2 full blocks with
            // remainder 80, so BlocksQuantity becomes 3.
            messageFaceTemplate.BlocksQuantity = (short)((faceTemplate.Length / 2) / messageFaceTemplate.BlockSize);
            messageFaceTemplate.ResponsibleCPF = responsibleCPF;
            
            // Empty template: 0 / 960 = 0 with no remainder, so BlocksQuantity stays 0; the first
            // packet is still sent and the loop below never runs.
            if ((faceTemplate.Length / 2) % messageFaceTemplate.BlockSize > 0)
            {
                messageFaceTemplate.BlocksQuantity += 1;
            }
            
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

            // Any non-OK reply aborts the upload; nothing here undoes blocks the watch already
            // accepted.
            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // Advancing before the loop makes it start at block 2; with BlocksQuantity 1 the loop
            // is skipped.
            messageFaceTemplate.BlockNumber += 1;

            while (messageFaceTemplate.BlockNumber <= messageFaceTemplate.BlocksQuantity)
            {
                // A new packet is built for each block, but its Data is replaced with the same
                // message object, so HandlesType, PIS, format, counts and ResponsibleCPF carry
                // over and only BlockNumber differs between sends.
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFaceTemplate, watchAddress);
                packet.Data = messageFaceTemplate;

                receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

                if (receivedPacket.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                // Incrementing after a successful reply is what ends the loop once BlockNumber
                // passes BlocksQuantity; in the 3-block example the sends are blocks 1, 2 and 3.
                messageFaceTemplate.BlockNumber += 1;
            }
        }

        /// <summary>
        /// Same block upload as HandlesFaceTemplate, but the record is keyed by CPF and carried in
        /// a RepCFaceTemplateMessage, so the factory has to return that message class for
        /// HandlesFaceTemplate packets of this protocol or the cast throws.
        /// </summary>
        public override void HandlesFaceTemplateWithCpf(CredentialListActionType handlesType, string cpf, string faceTemplate, EFaceTemplateFormat faceTemplateFormat, string responsibleCPF)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFaceTemplate, watchAddress);
            RepCFaceTemplateMessage messageFaceTemplate = (RepCFaceTemplateMessage)packet.Data;
            messageFaceTemplate.HandlesType = handlesType;
            messageFaceTemplate.FaceDataTemplate = faceTemplate;
            messageFaceTemplate.Cpf = cpf;
            messageFaceTemplate.FaceTemplateFormat = faceTemplateFormat;
            messageFaceTemplate.BlockSize = 960; 
            messageFaceTemplate.BlockNumber = 1;
            // Same round-up as the PIS variant: (Length / 2) / 960 full blocks plus one for any
            // remainder.
            messageFaceTemplate.BlocksQuantity = (short)((faceTemplate.Length / 2) / messageFaceTemplate.BlockSize);
            messageFaceTemplate.ResponsibleCPF = responsibleCPF;
            
            if ((faceTemplate.Length / 2) % messageFaceTemplate.BlockSize > 0)
            {
                messageFaceTemplate.BlocksQuantity += 1;
            }
            
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // Continuation blocks start at 2; a template of 1920 characters or fewer sends only
            // the first packet.
            messageFaceTemplate.BlockNumber += 1;

            while (messageFaceTemplate.BlockNumber <= messageFaceTemplate.BlocksQuantity)
            {
                // Fresh packet, same message object: only BlockNumber changes from one send to the
                // next.
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFaceTemplate, watchAddress);
                packet.Data = messageFaceTemplate;

                receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

                if (receivedPacket.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                messageFaceTemplate.BlockNumber += 1;
            }
        }

        /// <summary>
        /// PIS-keyed fingerprint upload. Whether the watch gets a single packet or the full block
        /// sequence depends on the protocol type and sensor, checked twice: once to pick the packet
        /// function and once after the first reply to decide on continuation blocks.
        /// </summary>
        private void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, EfingerPrintSensor sensor, string responsibleCPF)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            // PrintPoint and TimePointCV9814 use the dedicated HandlesFingerPrint packet unless
            // the sensor is Ilock; every other combination starts with HandlesFingerPrintGeneric.
            if ((type == WatchProtocolType.PrintPoint || type == WatchProtocolType.TimePointCV9814) && sensor != EfingerPrintSensor.Ilock)
            {
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFingerPrint, watchAddress);
            }
            else
            {
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFingerPrintGeneric, watchAddress);
            }

            // Both packet functions are cast to PrintPointFingerPrintMessage, so the factory has
            // to supply that message class for either one.
            PrintPointFingerPrintMessage messageFingerPrint = (PrintPointFingerPrintMessage)packet.Data;
            messageFingerPrint.FingerPrint = fingerPrint;
            messageFingerPrint.PIS = pis;
            messageFingerPrint.FingerPrintHandlesType = fingerPrintHandlesType;
            messageFingerPrint.FingerprintTypeOne = fingerPrintTypeOne;
            messageFingerPrint.FingerprintTypeTwo = fingerPrintTypeTwo;
            messageFingerPrint.FingerPrintHandOne = fingerPrintHandOne;
            messageFingerPrint.FingerPrintHandTwo = fingerPrintHandTwo;
            messageFingerPrint.FingerPrintSensor = sensor;

            messageFingerPrint.BlockSize = 960; 
            messageFingerPrint.BlockNumber = 1;
            // The divisor BlockSize * 2 gives the same result as the face-template formula.
            // Example: 1920 characters is exactly 1 block; 1921 characters leaves remainder 1 and
            // becomes 2 blocks.
            messageFingerPrint.BlocksQuantity = (short)(fingerPrint.Length / (messageFingerPrint.BlockSize * 2));
            messageFingerPrint.ResponsibleCPF = responsibleCPF;
            
            if (fingerPrint.Length % (messageFingerPrint.BlockSize * 2) > 0)
            {
                messageFingerPrint.BlocksQuantity += 1;
            }
            
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // Continuation blocks are sent only for MiniPrint, PrintPointIII or an Ilock sensor. A
            // PrintPoint or TimePointCV9814 watch with another sensor, or any other protocol type,
            // receives only the first packet whatever BlocksQuantity is.
            if (type == WatchProtocolType.MiniPrint || type == WatchProtocolType.PrintPointIII || sensor == EfingerPrintSensor.Ilock)
            {
                messageFingerPrint.BlockNumber += 1;

                while (messageFingerPrint.BlockNumber <= messageFingerPrint.BlocksQuantity)
                {
                    // Continuation packets use the generic function; every case that reaches this
                    // loop also started with a generic packet, since the dedicated one is chosen
                    // only for PrintPoint or TimePointCV9814 without Ilock.
                    packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFingerPrintGeneric, watchAddress);
                    packet.Data = messageFingerPrint;

                    receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

                    if (receivedPacket.Function != MessageType.OK)
                    {
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }

                    messageFingerPrint.BlockNumber += 1;
                }
            }
        }

        /// <summary>
        /// CPF-keyed fingerprint upload reached through both public overloads above. Unlike the PIS
        /// variant it always uses the generic packet and always sends every block, regardless of
        /// protocol type or sensor.
        /// </summary>
        private void HandlesFingerPrintWithCpf(CredentialListActionType fingerPrintHandlesType, string cpf, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EFingerPrintHand fingerPrintHandOne, EFingerPrintHand fingerPrintHandTwo, EfingerPrintSensor sensor, string responsibleCPF)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFingerPrintGeneric, watchAddress);

            // RepCFingerPrintMessage carries the CPF in place of the PIS; the cast fails if the
            // factory returns another message class for this function.
            RepCFingerPrintMessage messageFingerPrint = (RepCFingerPrintMessage)packet.Data;
            messageFingerPrint.FingerPrint = fingerPrint;
            messageFingerPrint.CPF = cpf;
            messageFingerPrint.FingerPrintHandlesType = fingerPrintHandlesType;
            messageFingerPrint.FingerprintTypeOne = fingerPrintTypeOne;
            messageFingerPrint.FingerprintTypeTwo = fingerPrintTypeTwo;
            messageFingerPrint.FingerPrintHandOne = fingerPrintHandOne;
            messageFingerPrint.FingerPrintHandTwo = fingerPrintHandTwo;
            messageFingerPrint.FingerPrintSensor = sensor;

            messageFingerPrint.BlockSize = 960;
            messageFingerPrint.BlockNumber = 1;
            // Same rounding rule: full 1920-character blocks plus one for any remainder, so an
            // empty fingerprint gives 0 blocks and only the first packet goes out.
            messageFingerPrint.BlocksQuantity = (short)(fingerPrint.Length / (messageFingerPrint.BlockSize * 2));
            messageFingerPrint.ResponsibleCPF = responsibleCPF;

            if (fingerPrint.Length % (messageFingerPrint.BlockSize * 2) > 0)
            {
                messageFingerPrint.BlocksQuantity += 1;
            }
            
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // From block 2 on, the same message object is reattached to each new packet; the loop
            // stops once BlockNumber exceeds BlocksQuantity, or throws on the first non-OK reply.
            messageFingerPrint.BlockNumber += 1;
            while (messageFingerPrint.BlockNumber <= messageFingerPrint.BlocksQuantity)
            {
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFingerPrintGeneric, watchAddress);
                packet.Data = messageFingerPrint;

                receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

                if (receivedPacket.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                messageFingerPrint.BlockNumber += 1;
            }
        }

        /// <summary>
        /// The employee-ID form is rejected outright by this protocol; callers have to use the
        /// CPF-keyed overloads.
        /// </summary>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Enables or disables each of the two biometric readers in a single exchange; a non-OK
        /// reply throws.
        /// </summary>
        public override void ProgramBiometricReaderUse(bool reader1, bool reader2)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ProgramBiometricReaderUse, watchAddress);

            BioPointProgramBiometicReaderUse messageProgramReaders = (BioPointProgramBiometicReaderUse)packet.Data;
            messageProgramReaders.Reader1 = reader1;
            messageProgramReaders.Reader2 = reader2;

            // Uses the longer SendReceiveData overload, passing 8192 and the request packet's own
            // TimeStamp, as the two exclusion commands below also do.
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false, 8192, packet.TimeStamp);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

        }

        /// <summary>
        /// Removes the fingerprint stored for one card number; the card number is sent as given,
        /// with no check here.
        /// </summary>
        public override void ExcludeBioPointFingerPrint(string cardNumber)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeBioPointFingerPrint, watchAddress);

            BioPointExcludeFingerPrintMessage messageExcludeFingerPrint = (BioPointExcludeFingerPrintMessage)packet.Data;
            messageExcludeFingerPrint.CardNumber = cardNumber;

            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false, 8192, packet.TimeStamp);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends a bare command with no message fields set; success is an OK reply.
        /// </summary>
        public override void ExcludeAllBlockedFingerPrints()
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ExcludeAllBlockedFingerPrints, watchAddress);

            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false, 8192, packet.TimeStamp);

            if (receivedPacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Registers a fingerprint for a card. Success here is
        /// ConfirmationReceiptBioPointFingerPrint rather than OK, so both the accepted reply list
        /// and the check below name that type.
        /// </summary>
        public override void IncludeBioPointFingerPrint(string cardNumber, string fingerprint, EFingerPrintType fingerprintTypeOne, EFingerPrintType fingerprintTypeTwo)
        {
            AbstractPacket packet;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            incomingMessagesType.Add(MessageType.ConfirmationReceiptBioPointFingerPrint);
            incomingMessagesType.Add(MessageType.Invalid);

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.IncludeBioPointFingerPrint, watchAddress);

            BioPointFingerPrintMessage messageFingerPrint = (BioPointFingerPrintMessage)packet.Data;
            messageFingerPrint.Card = cardNumber;
            messageFingerPrint.FingerPrint = fingerprint;
            messageFingerPrint.FingerprintTypeOne = fingerprintTypeOne;
            messageFingerPrint.FingerprintTypeTwo = fingerprintTypeTwo;

            // Uses the short SendReceiveData overload, unlike the exclusion commands above.
            AbstractPacket receivedPacket = SendReceiveData(packet, incomingMessagesType, false);

            if (receivedPacket.Function != MessageType.ConfirmationReceiptBioPointFingerPrint)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }            
        }

        /// <summary>
        /// Sends a credential list in batches. Each round copies the whole remaining queue into the
        /// message, takes the count the message reports carrying, and after an OK reply dequeues
        /// that many from the caller's queue and raises a progress event. The caller's queue is
        /// consumed in place, so after a cancellation it holds the credentials not yet sent.
        /// </summary>
        public override void HandlesCredential(CredentialListActionType actionTypeList, short credentialSize, bool usesVersion, Queue<Credential> credentialQueue, string responsibleCPF)
        {
            int totalCredentials = credentialQueue.Count;
            int credentialsTransmitted = 0;
            byte blockNumber = 0;
            Credential[] credentialVector;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            AbstractPacket responsePacket;
            AbstractPacket requestPacket;
            PrintPointCredentialMessage messageCredential;
            List<Credential> credentialList = new List<Credential>();

            // Reset at the start so a cancellation left from an earlier run does not stop this
            // one; setting it during the run stops the loop between batches.
            _cancelCredentialTransmission = false;

            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            // The vector is a snapshot of everything still queued;
            // GetCredentialsNumberInThisMessage below reports how many of them this message
            // carries.
            credentialVector = new Credential[credentialQueue.Count];
            requestPacket = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCredential, watchAddress);
            messageCredential = (PrintPointCredentialMessage)requestPacket.Data;
            messageCredential.ActionTypeList = actionTypeList;
            messageCredential.CredentialSize = credentialSize;
            messageCredential.UsesVersion = usesVersion;
            credentialQueue.CopyTo(credentialVector, 0);
            messageCredential.CredentialVector = credentialVector;
            // The first batch is block 0.
            messageCredential.BlockNumber = blockNumber;
            messageCredential.ResponsibleCPF = responsibleCPF;

            // With an empty queue an empty vector is still sent once, and the loop below never
            // starts.
            if (!_cancelCredentialTransmission)
            {
                responsePacket = SendReceiveData(requestPacket, incomingMessagesType, false);

                if (responsePacket.Function != MessageType.OK)
                {
                    // The queue is emptied before throwing, so on failure the caller cannot tell
                    // from it which credentials were already accepted.
                    credentialQueue.Clear();
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                // Dequeues only as many as this message reported carrying, and never past the end
                // of the queue; these are the credentials the watch just accepted.
                for (int indexCredential = 0; indexCredential < messageCredential.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0; indexCredential++)
                {
                    credentialList.Add(credentialQueue.Dequeue());
                }

                // Progress adds the count the message reported; the event gets the total, the
                // running count, the action and this batch's credentials converted to strings.
                credentialsTransmitted += messageCredential.GetCredentialsNumberInThisMessage();
                CredentialListTransmissionProgressRaiseEvent(totalCredentials, credentialsTransmitted, actionTypeList, ConvertToStringArray(credentialList.ToArray()));
                credentialList.Clear();

                // Continues while credentials remain and no cancellation has been requested; a
                // cancellation takes effect only after the current batch's reply.
                while (responsePacket.Function == MessageType.OK && credentialQueue.Count > 0 && !_cancelCredentialTransmission)
                {
                    // Block numbers cycle 0 to 99 and wrap: after 99 the next batch is 0 again, so
                    // a 102-batch run numbers its last three batches 99, 0 and 1.
                    if (blockNumber == 99)
                    {
                        blockNumber = 0;
                    }
                    else
                    {
                        blockNumber++;
                    }

                    // Each round rebuilds the packet from the shrunken queue, so the next message
                    // starts at the first credential not yet accepted.
                    credentialVector = new Credential[credentialQueue.Count];
                    requestPacket = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCredential, watchAddress);
                    messageCredential = (PrintPointCredentialMessage)requestPacket.Data;
                    messageCredential.ActionTypeList = actionTypeList;
                    messageCredential.CredentialSize = credentialSize;
                    messageCredential.UsesVersion = usesVersion;
                    credentialQueue.CopyTo(credentialVector, 0);
                    messageCredential.CredentialVector = credentialVector;
                    messageCredential.BlockNumber = blockNumber;
                    messageCredential.ResponsibleCPF = responsibleCPF;

                    responsePacket = SendReceiveData(requestPacket, incomingMessagesType, false);

                    if (responsePacket.Function != MessageType.OK)
                    {
                        credentialQueue.Clear();
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }
                    for (int indexCredential = 0; indexCredential < messageCredential.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0; indexCredential++)
                    {
                        credentialList.Add(credentialQueue.Dequeue());
                    }

                    credentialsTransmitted += messageCredential.GetCredentialsNumberInThisMessage();
                    CredentialListTransmissionProgressRaiseEvent(totalCredentials, credentialsTransmitted, actionTypeList, ConvertToStringArray(credentialList.ToArray()));
                    credentialList.Clear();
                }
            }
        }

        /// <summary>
        /// Same batching as the Credential overload, for CredentialWithCpf items carried in a
        /// RepCCredentialMessage; block numbering, cancellation, progress events and the
        /// clear-then-throw failure path behave identically.
        /// </summary>
        public override void HandlesCredential(CredentialListActionType actionTypeList, short credentialSize, bool usesVersion, Queue<CredentialWithCpf> credentialQueue, string responsibleCPF)
        {
            int totalCredentials = credentialQueue.Count;
            int credentialsTransmitted = 0;
            byte blockNumber = 0;
            CredentialWithCpf[] credentialVector;
            ArrayList incomingMessagesType;
            incomingMessagesType = new ArrayList(2);
            AbstractPacket responsePacket;
            AbstractPacket requestPacket;
            RepCCredentialMessage messageCredential;
            List<CredentialWithCpf> credentialList = new List<CredentialWithCpf>();

            _cancelCredentialTransmission = false;

            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            // Snapshot of the whole remaining queue; the message reports how many it carries via
            // GetCredentialsNumberInThisMessage.
            credentialVector = new CredentialWithCpf[credentialQueue.Count];
            requestPacket = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCredential, watchAddress);
            messageCredential = (RepCCredentialMessage)requestPacket.Data;
            messageCredential.ActionTypeList = actionTypeList;
            messageCredential.CredentialSize = credentialSize;
            messageCredential.UsesVersion = usesVersion;
            credentialQueue.CopyTo(credentialVector, 0);
            messageCredential.CredentialVector = credentialVector;
            messageCredential.BlockNumber = blockNumber;
            messageCredential.ResponsibleCPF = responsibleCPF;

            if (!_cancelCredentialTransmission)
            {
                responsePacket = SendReceiveData(requestPacket, incomingMessagesType, false);

                if (responsePacket.Function != MessageType.OK)
                {
                    // Clearing before the throw discards every unsent credential from the caller's
                    // queue.
                    credentialQueue.Clear();
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int indexCredential = 0; indexCredential < messageCredential.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0; indexCredential++)
                {
                    credentialList.Add(credentialQueue.Dequeue());
                }

                credentialsTransmitted += messageCredential.GetCredentialsNumberInThisMessage();
                CredentialListTransmissionProgressRaiseEvent(totalCredentials, credentialsTransmitted, actionTypeList, ConvertToStringArray(credentialList.ToArray()));
                credentialList.Clear();

                while (responsePacket.Function == MessageType.OK && credentialQueue.Count > 0 && !_cancelCredentialTransmission)
                {
                    // Same 0-to-99 wrap of the block counter as the other overload.
                    if (blockNumber == 99)
                    {
                        blockNumber = 0;
                    }
                    else
                    {
                        blockNumber++;
                    }

                    credentialVector = new CredentialWithCpf[credentialQueue.Count];
                    requestPacket = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCredential, watchAddress);
                    messageCredential = (RepCCredentialMessage)requestPacket.Data;
                    messageCredential.ActionTypeList = actionTypeList;
                    messageCredential.CredentialSize = credentialSize;
                    messageCredential.UsesVersion = usesVersion;
                    credentialQueue.CopyTo(credentialVector, 0);
                    messageCredential.CredentialVector = credentialVector;
                    messageCredential.BlockNumber = blockNumber;
                    messageCredential.ResponsibleCPF = responsibleCPF;

                    responsePacket = SendReceiveData(requestPacket, incomingMessagesType, false);

                    if (responsePacket.Function != MessageType.OK)
                    {
                        credentialQueue.Clear();
                        throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                    }
                    // Removes only the credentials this message carried, bounded by the queue
                    // size.
                    for (int indexCredential = 0; indexCredential < messageCredential.GetCredentialsNumberInThisMessage() && credentialQueue.Count > 0; indexCredential++)
                    {
                        credentialList.Add(credentialQueue.Dequeue());
                    }

                    credentialsTransmitted += messageCredential.GetCredentialsNumberInThisMessage();
                    CredentialListTransmissionProgressRaiseEvent(totalCredentials, credentialsTransmitted, actionTypeList, ConvertToStringArray(credentialList.ToArray()));
                    credentialList.Clear();
                }
            }
        }

        /// <summary>
        /// Adds, changes or removes one cost center in a single exchange, with no batching or
        /// progress event.
        /// </summary>
        public override void HandlesCostCenter(CredentialListActionType actionTypeList, int costCenterID, string costCenterDescription)
        {
            ArrayList incomingMessagesType;
            AbstractPacket responsePacket;
            AbstractPacket requestPacket;
            PrintPointCostCenterMessage messageCredential;

            incomingMessagesType = new ArrayList(2);
            // Resets the shared credential cancel flag; nothing in this method reads it.
            _cancelCredentialTransmission = false;
            incomingMessagesType.Add(MessageType.OK);
            incomingMessagesType.Add(MessageType.Invalid);

            requestPacket = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCostCenter, watchAddress);
            messageCredential = (PrintPointCostCenterMessage)requestPacket.Data;
            messageCredential.ActionTypeList = actionTypeList;
            messageCredential.CostCenterID = costCenterID;
            messageCredential.CostCenterDescription = costCenterDescription;
            responsePacket = SendReceiveData(requestPacket, incomingMessagesType, false);

            if (responsePacket.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
           
        }

        /// <summary>
        /// Sets only _cancelEmployeeTransmission; the credential loops in this file read
        /// _cancelCredentialTransmission, so this call does not stop them.
        /// </summary>
        public override void CancelEmployeeTransmission()
        {
            _cancelEmployeeTransmission = true;
        }
    }
}

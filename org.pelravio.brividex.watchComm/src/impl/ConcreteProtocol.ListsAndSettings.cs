/*
 * Sends employee and card lists, holidays, permissions, display text, settings and master lists to
 * a watch, and turns any reply other than OK into an InvalidOperationException. Each operation
 * builds a packet through ConcreteFactory for this protocol's Type and watchAddress, fills the
 * typed message held in packet.Data, and passes it to SendReceiveData with OK and Invalid as the
 * reply functions. The list methods repeat this per block, taking items from the caller's queue
 * only after the watch accepts a block, and report each accepted block through
 * EmployeesListTransmissionProgressRaiseEvent. These loops share the _cancelEmployeeTransmission
 * field, which each list method clears on entry and tests before each further block.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;

namespace org.pelravio.brividex.watchComm.impl
{
    partial class ConcreteProtocol : AbstractProtocol
    {
        /// <summary>
        /// Sends the queued cards in numbered blocks. Each packet gets a snapshot of everything
        /// still queued, and the message reports through GetCardNumberInThisMessage how many of
        /// them it carries. Only that many are dequeued after an OK reply, so the next packet
        /// starts at the first card not yet accepted. For example, if the message reports 100 per
        /// block, a 250-card queue goes out as blocks 0, 1 and 2, dequeuing 100, 100 and 50. An
        /// empty queue still sends one packet with an empty array.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, bool usesPassword, Queue<PrintPointEmployee> cardQueue, string responsibleCPF)
        {
            // The starting size is kept as the denominator for every progress event, because the
            // queue shrinks as blocks are accepted.
            int total = cardQueue.Count;
            int progress = 0;
            // Block number carried in each packet; it runs 0 to 99 and then wraps to 0, so the
            // 101st block is numbered 0 again.
            byte numberSequencer = 0;

            PrintPointEmployee[] cardArray;
            // Reply functions handed to SendReceiveData; after each call, any function other than
            // OK makes this method clear the queue and throw.
            ArrayList messageType = new ArrayList(2);
            AbstractPacket packet;

            PrintPointHandleEmployeeMessage data;

            List<PrintPointEmployee> sentList = new List<PrintPointEmployee>();

            _cancelEmployeeTransmission = false;

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            // The array is sized to the whole remaining queue because the message, not this
            // method, decides how many cards fit in one block.
            cardArray = new PrintPointEmployee[cardQueue.Count];
            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCard, watchAddress);
            // data keeps pointing at the request message after packet is replaced by the reply, so
            // GetCardNumberInThisMessage below reads the count from what was sent.
            data = (PrintPointHandleEmployeeMessage)packet.Data;

            data.ActionTypeEmployeeList = employeeListActionType;
            data.UsesPassword = usesPassword;

            // CopyTo copies the queue's references in order into a new array, so later dequeues do
            // not change the array the message already holds.
            cardQueue.CopyTo(cardArray, 0);
            data.CardVector = cardArray;

            data.BlockNumber = numberSequencer;

            data.ResponsibleCPF = responsibleCPF;

            if (!_cancelEmployeeTransmission)
            {
                // packet now holds the watch's reply; its Function decides both the error check
                // and the loop condition below.
                packet = this.SendReceiveData(packet, messageType, false);

                // On rejection the caller's queue is emptied before the throw; Queue is a
                // reference type, so the caller sees it cleared and cannot resume from where it
                // stopped.
                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                // The extra Count test stops the dequeue from running past the end of the queue
                // when the message reports more cards than remain.
                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                // Progress grows by the count the message reports, and the event receives those
                // cards converted through ConvertToStringArray; sentList is then emptied so each
                // event names only one block's cards.
                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }

            // Continues while the last reply was OK, cards remain and no cancel has been flagged;
            // a cancel takes effect only between blocks, after the current block has been
            // answered.
            while (packet.Function == MessageType.OK && cardQueue.Count > 0 && !_cancelEmployeeTransmission)
            {
                // Advances the block number before building the next packet, wrapping from 99 to 0
                // so it stays within 0 to 99.
                if (numberSequencer == 99)
                    numberSequencer = 0;
                else
                    numberSequencer++;

                // The loop body repeats the first send with a new packet and a fresh snapshot of
                // what is still queued.
                cardArray = new PrintPointEmployee[cardQueue.Count];
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCard, watchAddress);
                data = (PrintPointHandleEmployeeMessage)packet.Data;

                data.ActionTypeEmployeeList = employeeListActionType;
                data.UsesPassword = usesPassword;

                cardQueue.CopyTo(cardArray, 0);
                data.CardVector = cardArray;

                data.BlockNumber = numberSequencer;

                data.ResponsibleCPF = responsibleCPF;

                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }
        }

        /// <summary>
        /// Same block-by-block transfer as the PrintPoint overload, using RepC employees and
        /// RepCHandleEmployeeMessage: the message reports how many cards it carries, those are
        /// dequeued after OK, and the block number wraps after 99.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, bool usesPassword, Queue<REPCEmployee> cardQueue, string responsibleCPF)
        {
            int total = cardQueue.Count;
            int progress = 0;
            byte numberSequencer = 0;

            REPCEmployee[] cardArray;
            ArrayList messageType = new ArrayList(2);
            AbstractPacket packet;

            RepCHandleEmployeeMessage data;

            List<REPCEmployee> sentList = new List<REPCEmployee>();

            _cancelEmployeeTransmission = false;

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            cardArray = new REPCEmployee[cardQueue.Count];
            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCard, watchAddress);
            data = (RepCHandleEmployeeMessage)packet.Data;

            data.ActionTypeEmployeeList = employeeListActionType;
            data.UsesPassword = usesPassword;

            cardQueue.CopyTo(cardArray, 0);
            data.CardVector = cardArray;

            data.BlockNumber = numberSequencer;

            data.ResponsibleCPF = responsibleCPF;

            if (!_cancelEmployeeTransmission)
            {
                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }

            // Repeats until the queue is empty, a reply is not OK, or _cancelEmployeeTransmission
            // is set between blocks.
            while (packet.Function == MessageType.OK && cardQueue.Count > 0 && !_cancelEmployeeTransmission)
            {
                if (numberSequencer == 99)
                    numberSequencer = 0;
                else
                    numberSequencer++;

                cardArray = new REPCEmployee[cardQueue.Count];
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCard, watchAddress);
                data = (RepCHandleEmployeeMessage)packet.Data;

                data.ActionTypeEmployeeList = employeeListActionType;
                data.UsesPassword = usesPassword;

                cardQueue.CopyTo(cardArray, 0);
                data.CardVector = cardArray;

                data.BlockNumber = numberSequencer;

                data.ResponsibleCPF = responsibleCPF;

                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }
        }

        /// <summary>
        /// Sends one employee per packet as an insert or delete instruction, so progress rises by
        /// one per accepted employee and no block numbering is used.
        /// </summary>
        public override void HandlesTimePointCV9814EmployeesList(EmployeeListActionType employeeListActionType, Queue<PrintPointEmployee> employeesQueue)
        {
            int total = employeesQueue.Count;
            int progress = 0;

            ArrayList messageType = new ArrayList(2);

            _cancelEmployeeTransmission = false;

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            // The cancel flag is tested before each employee, so a cancel stops the transfer after
            // the employee currently being sent.
            while (employeesQueue.Count > 0 && !_cancelEmployeeTransmission)
            {
                AbstractPacket packetInstruction, packetAnswerBack;
                TimePointCV9814HandleEmployeeMessage data;

                // The employee leaves the queue before sending; if the watch rejects it, the queue
                // is then cleared, so neither this employee nor the rest remain queued.
                PrintPointEmployee employee = employeesQueue.Dequeue();

                packetInstruction = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InsertOrDeleteTimePointCV9814Employees, watchAddress);
                data = (TimePointCV9814HandleEmployeeMessage)packetInstruction.Data;

                data.ActionTypeEmployeeList = employeeListActionType;
                data.Employee = employee;

                packetAnswerBack = this.SendReceiveData(packetInstruction, messageType, false);

                // The reply is kept in its own variable; the instruction packet is rebuilt on
                // every pass, so nothing from it is reused.
                if (packetAnswerBack.Function != MessageType.OK)
                {
                    employeesQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                // Each event names only the single employee just accepted, with progress counted
                // against the starting total.
                progress++;
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(employee));
            }
        }
        
        /// <summary>
        /// Sends full employee records where one set of employees can span several sub-blocks.
        /// MessageNumber counts every packet and wraps after 99, while BlockNumber and
        /// BlockQuantity on the message mark the sub-block within the current set. Employees are
        /// dequeued, and progress is reported, only once a packet whose BlockNumber equals its
        /// BlockQuantity is accepted.
        /// </summary>
        public override void HandlesFullEmployeeList(EmployeeListActionType employeeListActionType, bool usesPassword, Queue<PrintPointEmployee> employeeQueue, string responsibleCPF)
        {
            int total = employeeQueue.Count;
            int progress = 0;
            // Per-packet sequence number sent as MessageNumber; it advances for every packet,
            // including sub-blocks of the same set.
            byte numberOfSequenceBlock = 0;
            // Sub-block position and count carried over from the previous message into the next
            // packet; both are 0 until a message reports more sub-blocks to come.
            byte numberOfCurrentBlock = 0, numberOfSentRequestBlock = 0;
            // Captured before sending, so the number dequeued matches the employees the sent
            // message reported.
            int employeeNumber = 0;

            PrintPointEmployee[] employeeArray;
            ArrayList messageType = new ArrayList(2);
            AbstractPacket packet;

            PrintPointHandleFullEmployeeMessage data;

            List<PrintPointEmployee> sentList = new List<PrintPointEmployee>();

            _cancelEmployeeTransmission = false;

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            employeeArray = new PrintPointEmployee[employeeQueue.Count];
            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFullEmployees, watchAddress);
            data = (PrintPointHandleFullEmployeeMessage)packet.Data;

            data.ActionTypeEmployeeList = employeeListActionType;
            data.UsesPassword = usesPassword;

            employeeQueue.CopyTo(employeeArray, 0);
            data.Employees = employeeArray;

            data.MessageNumber = numberOfSequenceBlock;

            data.ResponsibleCPF = responsibleCPF;

            if (!_cancelEmployeeTransmission)
            {
                // Read before SendReceiveData; BlockNumber and BlockQuantity are not assigned here
                // for the first packet, so their values come from the message object itself.
                employeeNumber = data.GetEmployeesQuantityInThisMessage();

                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    employeeQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                // Dequeues only when the sent message was the last sub-block of its set; for an
                // earlier sub-block nothing is removed, so the next packet snapshots the same head
                // employees.
                for (int i = 0; i < employeeNumber && employeeQueue.Count > 0 && data.BlockNumber == data.BlockQuantity; i++)
                {
                    sentList.Add(employeeQueue.Dequeue());
                    progress++;
                }

                // The progress event fires only when a whole set has been accepted, so it reports
                // the set's employees once rather than once per sub-block.
                if (data.BlockNumber == data.BlockQuantity)
                {
                    EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                    sentList.Clear();
                }
            }

            // Each pass first works out the next sub-block from the previous message, then sends
            // and dequeues only on completion of a set.
            while (packet.Function == MessageType.OK && employeeQueue.Count > 0 && !_cancelEmployeeTransmission)
            {
                if (numberOfSequenceBlock == 99)
                    numberOfSequenceBlock = 0;
                else
                    numberOfSequenceBlock++;

                // When the previous message was not the last sub-block, the prefix increment
                // raises that message's BlockNumber and copies the new value out. For example,
                // BlockNumber 1 of BlockQuantity 3 yields a next packet carrying 2 and 3. When it
                // was the last, the carried values stay as they were, which is 0 and 0 after a
                // completed set.
                if (data.BlockNumber != data.BlockQuantity)
                {
                    numberOfCurrentBlock = ++data.BlockNumber;
                    numberOfSentRequestBlock = data.BlockQuantity;
                }

                employeeArray = new PrintPointEmployee[employeeQueue.Count];
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesFullEmployees, watchAddress);
                data = (PrintPointHandleFullEmployeeMessage)packet.Data;

                data.ActionTypeEmployeeList = employeeListActionType;
                data.UsesPassword = usesPassword;

                employeeQueue.CopyTo(employeeArray, 0);
                data.Employees = employeeArray;

                data.MessageNumber = numberOfSequenceBlock;

                data.ResponsibleCPF = responsibleCPF;

                // Unlike the first packet, later packets have their sub-block fields set
                // explicitly from the carried values.
                data.BlockNumber = numberOfCurrentBlock;
                data.BlockQuantity = numberOfSentRequestBlock;

                // Taken after the block fields are assigned, so the count reflects the sub-block
                // this packet represents.
                employeeNumber = data.GetEmployeesQuantityInThisMessage();

                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    employeeQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }
                 
                for (int i = 0; i < employeeNumber && employeeQueue.Count > 0 && data.BlockNumber == data.BlockQuantity; i++)
                {
                    sentList.Add(employeeQueue.Dequeue());
                    // Completing a set resets the carried sub-block position and count to 0, so
                    // the next packet starts a new set.
                    numberOfCurrentBlock = numberOfSentRequestBlock = 0;
                    progress++;
                }

                // As on the first send, the event is raised only at the end of a set; the
                // completion test uses the sent message's own fields.
                if (data.BlockNumber == data.BlockQuantity)
                {
                    EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                    sentList.Clear();
                }
            }
        }

        /// <summary>
        /// Same block transfer as the card list methods, but with the cost-center message and
        /// without the password flag or responsible CPF. The message reports how many cards it
        /// carries, those are dequeued after OK, and the block number wraps after 99.
        /// </summary>
        public override void HandlesCardListWithCostCenter(EmployeeListActionType employeeListActionType, Queue<PrintPointEmployee> cardQueue)
        {
            int total = cardQueue.Count;
            int progress = 0;
            byte numberSequencer = 0;

            PrintPointEmployee[] cardArray;
            ArrayList messageType = new ArrayList(2);
            AbstractPacket packet;

            PrintPointHandleEmployeeWithCostCenterMessage data;

            List<PrintPointEmployee> sentList = new List<PrintPointEmployee>();

            _cancelEmployeeTransmission = false;

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            cardArray = new PrintPointEmployee[cardQueue.Count];
            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCardWithCostCenter, watchAddress);
            data = (PrintPointHandleEmployeeWithCostCenterMessage)packet.Data;

            // Only the action type, the card snapshot and the block number are set on this message
            // type.
            data.ActionTypeEmployeeList = employeeListActionType;

            cardQueue.CopyTo(cardArray, 0);
            data.CardVector = cardArray;

            data.BlockNumber = numberSequencer;

            if (!_cancelEmployeeTransmission)
            {
                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }

            // Stops on a non-OK reply, an empty queue, or a cancel flagged between blocks.
            while (packet.Function == MessageType.OK && cardQueue.Count > 0 && !_cancelEmployeeTransmission)
            {
                if (numberSequencer == 99)
                    numberSequencer = 0;
                else
                    numberSequencer++;

                cardArray = new PrintPointEmployee[cardQueue.Count];
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesCardWithCostCenter, watchAddress);
                data = (PrintPointHandleEmployeeWithCostCenterMessage)packet.Data;

                data.ActionTypeEmployeeList = employeeListActionType;

                cardQueue.CopyTo(cardArray, 0);
                data.CardVector = cardArray;

                data.BlockNumber = numberSequencer;

                packet = this.SendReceiveData(packet, messageType, false);

                if (packet.Function != MessageType.OK)
                {
                    cardQueue.Clear();
                    throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                for (int i = 0; i < data.GetCardNumberInThisMessage() && cardQueue.Count > 0; i++)
                {
                    sentList.Add(cardQueue.Dequeue());
                }

                progress += data.GetCardNumberInThisMessage();
                EmployeesListTransmissionProgressRaiseEvent(total, progress, employeeListActionType, ConvertToStringArray(sentList.ToArray()));
                sentList.Clear();
            }
        }

        /// <summary>
        /// This protocol rejects PrintPointLi card lists at once; the queue is left untouched and
        /// nothing is sent.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<PrintPointLiEmployee> cardQueue)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Face employee lists are likewise rejected before anything is sent, leaving the queue as
        /// given.
        /// </summary>
        public override void HandlesCardList(EmployeeListActionType employeeListActionType, Queue<FaceEmployee> cardQueue)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Sends the whole holiday array in a single packet; there is no splitting into blocks and
        /// no progress event.
        /// </summary>
        public override void IncludeHolidaysList(DateTime[] holidays)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.IncludeHolidaysList, watchAddress);
            TimePointCV9814HolidaysListMessage data = (TimePointCV9814HolidaysListMessage)packet.Data;

            // The caller's array is assigned as is, so its order and any duplicates pass straight
            // to the message.
            data.Holidays = holidays;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Adds one permission with its time slots in a single packet; the same message type with
        /// IncludePermission false is used by RemovePermission.
        /// </summary>
        public override void IncludePermission(Int16 permissionCode, TimeSlot[] permissionSlots)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesPermissionList, watchAddress);
            TimePointCV9814HandlePermissionMessage data = (TimePointCV9814HandlePermissionMessage)packet.Data;

            // The numeric code is stored as its decimal text, so a code of 7 becomes "7".
            data.PermissionCode = permissionCode.ToString();
            data.PermissionSlots = permissionSlots;
            data.IncludePermission = true;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Removes a permission by code using the same message type as IncludePermission; no slots
        /// are assigned, and the false flag selects removal.
        /// </summary>
        public override void RemovePermission(Int16 permissionCode)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.HandlesPermissionList, watchAddress);
            TimePointCV9814HandlePermissionMessage data = (TimePointCV9814HandlePermissionMessage)packet.Data;

            data.PermissionCode = permissionCode.ToString();
            // Setting false here is what separates removal from inclusion, as both share the
            // HandlesPermissionList message.
            data.IncludePermission = false;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends a packet with no message fields set; the message type alone asks the watch to
        /// clear its permission list.
        /// </summary>
        public override void CleansPermissionList()
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CleansPermissionList, watchAddress);

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Only sets _cancelCredentialTransmission; the list loops in this file test
        /// _cancelEmployeeTransmission, so this flag does not stop them.
        /// </summary>
        public override void CancelCredentialTransmission()
        {
            _cancelCredentialTransmission = true;
        }

        /// <summary>
        /// Sends a code and text for the watch's display in one packet and throws if the reply is
        /// not OK.
        /// </summary>
        public override void SendDisplayMessage(Int16 code, String message)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendDisplayMessage, watchAddress);
            PrintPointSendDisplayMessage_Message data = (PrintPointSendDisplayMessage_Message)packet.Data;

            data.Code = code;
            data.Message = message;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends the whole list of partial settings in one packet; the list is assigned by
        /// reference and not split.
        /// </summary>
        public override void SendParcialSettings(List<ParcialConfiguration> parcialConfigurationList)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ParcialSettings, watchAddress);
            PrintPointParcialConfigurationMessage data = (PrintPointParcialConfigurationMessage)packet.Data;

            data.ParcialConfigurationList = parcialConfigurationList;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends the full settings list in one packet, in the same way as SendParcialSettings but
        /// with a different message type and message class.
        /// </summary>
        public override void SendSettings(List<Configuration> configurationList)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Settings, watchAddress);
            PrintPointConfigurationMessage data = (PrintPointConfigurationMessage)packet.Data;

            data.ConfigurationList = configurationList;

            packet = this.SendReceiveData(packet, messageType, false);

            if (packet.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Sends the queued masters one per packet. Each message is handed the whole queue, and
        /// exactly one master is dequeued after each OK reply, so every packet starts at the next
        /// master. For example, 3 masters give 3 packets and an empty queue at the end. A rejection
        /// throws without clearing the queue, so the rejected master stays at its head.
        /// </summary>
        public override void SendMasterList(Queue<Master> masterQueue)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet, answer = null;
            PrintPointIncludeMasterMessage data;

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Master, watchAddress);
            data = (PrintPointIncludeMasterMessage)packet.Data;

            // The message receives the queue itself rather than a copy, so it sees the current
            // head on each pass.
            data.MasterQueue = masterQueue;

            answer = this.SendReceiveData(packet, messageType, false);

            if (answer.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // Dequeues the master just accepted; if the queue was empty on entry, one packet has
            // still been sent and this Dequeue throws InvalidOperationException, as
            // Queue<T>.Dequeue does on an empty queue.
            masterQueue.Dequeue();

            // Continues until every master has been accepted; there is no cancel test and no
            // progress event in this transfer.
            while (answer.Function == MessageType.OK && masterQueue.Count > 0)
            {
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Master, watchAddress);
                data = (PrintPointIncludeMasterMessage)packet.Data;

                data.MasterQueue = masterQueue;

                answer = this.SendReceiveData(packet, messageType, false);

                if (answer.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                masterQueue.Dequeue();
            }
        }
        
        /// <summary>
        /// Same one-master-per-packet transfer as the Master overload, using MasterWithCpf entries
        /// and RepCIncludeMasterMessage. One entry is dequeued after each OK reply, and the queue
        /// is left intact on rejection.
        /// </summary>
        public override void SendMasterList(Queue<MasterWithCpf> masterQueue)
        {
            ArrayList messageType = new ArrayList(2);

            messageType.Add(MessageType.OK);
            messageType.Add(MessageType.Invalid);

            AbstractPacket packet, answer = null;
            RepCIncludeMasterMessage data;

            packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Master, watchAddress);
            data = (RepCIncludeMasterMessage)packet.Data;

            data.MasterQueue = masterQueue;

            answer = this.SendReceiveData(packet, messageType, false);

            if (answer.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            // Removes the accepted entry so the next packet's message sees the following one at
            // the head of the shared queue.
            masterQueue.Dequeue();

            while (answer.Function == MessageType.OK && masterQueue.Count > 0)
            {
                packet = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Master, watchAddress);
                data = (RepCIncludeMasterMessage)packet.Data;

                data.MasterQueue = masterQueue;

                answer = this.SendReceiveData(packet, messageType, false);

                if (answer.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }

                masterQueue.Dequeue();
            }
        }
        
        /// <summary>
        /// Forwards to the six-argument overload with an empty string as the final argument, so
        /// both entry points share one implementation.
        /// </summary>
        public override void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address)
        {
            ChangeEmployer(employerType, cpf_cnpj, cei, name, address, "");
        }
    }
}

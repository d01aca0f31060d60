/*
 * Drives one watch at a fixed address through command-and-reply exchanges over the comm channel
 * supplied by the caller. Every command except RemoveCurrentPunch first calls
 * SendConnectionMessage, then builds its request through the ConcreteFactory singleton, fills the
 * typed payload and hands it to the inherited SendReceiveData. SendReceiveData gets the list of
 * reply functions the command will accept. The instance field lastTimeStampSent links the
 * exchanges: each request is created from the previous request's timestamp and then replaces it.
 * Any reply other than the expected one, including BusyTerminal and NoInitialization, becomes an
 * InvalidOperationException, and argument checks throw ArgumentException.
 */
using System;
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Linq;
using System.Text.RegularExpressions;
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Each public method is one complete exchange with the watch, and all of them share the
    /// lastTimeStampSent chain. Calls on one instance therefore have to run one after another, so
    /// that each request is built from the timestamp of the request sent just before it.
    /// </summary>
    class MicroPointIpProtocol : ConcreteProtocol
    {
        /// <summary>
        /// One message covers every rejected reply, so a caller cannot tell Invalid, BusyTerminal,
        /// NoInitialization or any other unexpected function apart by the exception text.
        /// </summary>
        private const string EXCEPTION_INVALID_OPERATION = "Watch has returned an Invalid Message response for this attempt.";

        /// <summary>
        /// Stores the channel and the watch address in base-class fields, and sets the protocol
        /// type that the factory later receives through this.Type. Nothing is sent here: the first
        /// exchange happens on the first command call.
        /// </summary>
        public MicroPointIpProtocol(IComm comm, int address)
        {
            this.comm = comm;
            this.watchAddress = address;
            this.type = WatchProtocolType.MicroPointIp;
        }

        /// <summary>
        /// Finds the reply of the requested kind in the bytes collected so far. A
        /// ConnectionResponse is matched on a single byte, while every other type is matched on a
        /// byte sequence.
        /// </summary>
        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            // For ConnectionResponse the specific message type is cast to one byte and searched
            // with the helper's third argument set to 9.
            if (type == MessageType.ConnectionResponse)
            {
                return Util.FindByteIntoList(list, (byte)MicroPointIpPacket.GenericToSpecificMessageType(type), 9);
            }

            // Other types go generic to specific to protocol string to bytes, and the whole
            // sequence is searched with 11 as the third argument. Adding a new MessageType only
            // works if both conversions in MicroPointIpPacket know about it.
            byte[] comparison = Util.StringToByteArray(MicroPointIpPacket.SpecificMessageTypeToStringProtocol(MicroPointIpPacket.GenericToSpecificMessageType(type)));
            return Util.FindByteSequenceIntoList(list, comparison, 11);
        }

        /// <summary>
        /// Opening handshake sent before nearly every command. It throws unless the watch answers
        /// with ConnectionResponse, so the command after it is never sent to a watch that refused
        /// the connection.
        /// </summary>
        protected void SendConnectionMessage()
        {
            // This is the only request built with 0 as its previous timestamp, so each command's
            // timestamp chain starts here and ignores whatever the last command left behind.
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Connection, this.watchAddress, 0);
            // The saved value becomes the previous-timestamp argument for the command request that
            // follows. Dropping this assignment would build that request from the last command's
            // timestamp instead.
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.ConnectionResponse);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);
            // The request's own timestamp is passed along with the reply list. Every call in this
            // class passes false and 8192L unchanged as the other two arguments.
            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            // Invalid, BusyTerminal and NoInitialization are listed so SendReceiveData can
            // recognise them as replies, but each of them still ends in this exception.
            if (response.Function != MessageType.ConnectionResponse)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Closes a collect that came back with NoDataToBeTransmitted; only the two punch methods
        /// call it. It needs no connection message of its own because it continues the chain of the
        /// collect request just answered.
        /// </summary>
        private void SendFinalizeCollect()
        {
            // Built from the timestamp of the collect request that just got its answer, so it
            // follows directly on that exchange.
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.FinalizeInquiry, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);
            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// The date is nullable only in the signature. The cast below needs a value, so a null date
        /// throws InvalidOperationException from Nullable, and it does so after the connection
        /// handshake has already happened.
        /// </summary>
        public override void SetDateTime(DateTime? date, string responsibleCPF)
        {
            this.SendConnectionMessage(); 
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SetDateTime, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            // The factory has to hand back a MicroPointIpDateTimeMessage payload for SetDateTime,
            // otherwise this cast throws InvalidCastException. The responsibleCPF argument is
            // never read.
            MicroPointIpDateTimeMessage message = ((MicroPointIpDateTimeMessage)request.Data);
            message.Date = (DateTime)date;

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Sends the daylight-saving start and end together in one packet after the handshake. No
        /// check is made here that dstBegin comes before dstEnd.
        /// </summary>
        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            this.SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SetDST, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            // Begin and End are written into the factory-made payload before sending, so the
            // packet carries the caller's dates.
            MicroPointIpDSTMessage message = ((MicroPointIpDSTMessage)request.Data);
            message.Begin = dstBegin;
            message.End = dstEnd;

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Same flow as SetDST, but without a payload to fill: the message type alone tells the
        /// watch what to do.
        /// </summary>
        public override void RemoveDST()
        {
            this.SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RemoveDST, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// The handshake is sent before the argument check, so a None value for numberCardReaders
        /// still produces one connection exchange before the ArgumentException.
        /// </summary>
        public override void SendSettings(int numberDigit, bool hasChecking, bool hasCopyNumber, EEntryDirection entryDirection, ETriggerType triggerType, int personalizationCode, ENumberCardReaders numberCardReaders)
        {
            //Send ConnectionMessage before
            this.SendConnectionMessage();

            // None is the one reader count rejected here. All other values, like every other
            // setting, go unchecked into the payload.
            if (numberCardReaders == ENumberCardReaders.None)
                throw new ArgumentException("numberCardReaders it cant'be set to ENumberCardReaders.None");

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Settings, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            MicroPointIpSettingsMessage message = ((MicroPointIpSettingsMessage)request.Data);
            message.NumberDigit = numberDigit;
            message.HasChecking = hasChecking;
            message.HasCopyNumber = hasCopyNumber;
            message.EntryDirection = entryDirection;
            message.TriggerType = triggerType;
            message.PersonalizationCode = personalizationCode;
            message.NumberCardReaders = numberCardReaders;

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Returns the status payload of a StatusResponse reply without copying it.
        /// </summary>
        public override MicroPointIpStatusMessage GetMicroPointIpStatus()
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StatusInquiry, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.StatusResponse);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.StatusResponse)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

            // The cast assumes the packet layer decoded the StatusResponse into a
            // MicroPointIpStatusMessage.
            return ((MicroPointIpStatusMessage)response.Data);
        }

        /// <summary>
        /// Reads the current punch without asking the watch to drop it. There are three outcomes: a
        /// punch message, or null in either of the two no-data cases below.
        /// </summary>
        public override AbstractMessage GetCurrentPunch()
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CollectWithoutRemoving, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.Punch);
            functionsToReceive.Add(MessageType.NoDataToBeTransmitted);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            // With NoDataToBeTransmitted the collect is closed by a FinalizeInquiry before null is
            // returned. A Punch whose payload has exactly the type NoDataMessage also returns
            // null, but without the finalize step. A subclass of NoDataMessage would fall through
            // to the MicroPointIpPunchMessage cast instead.
            if (response.Function == MessageType.NoDataToBeTransmitted)
            {
                this.SendFinalizeCollect();
                return null; //OK
            }
            else if (response.Function != MessageType.Punch)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
            else if (typeof(NoDataMessage).Equals(response.Data.GetType()))
                return null; //no data in current packet

            // Only a Punch reply that carries a real punch payload reaches this cast.
            return ((MicroPointIpPunchMessage)response.Data);

        }
        /// <summary>
        /// This is the only command that sends no connection message. The request is built from
        /// whatever lastTimeStampSent the previous exchange on this instance left, so it has to
        /// follow an earlier command such as GetCurrentPunch. Replies are handled exactly as in
        /// GetCurrentPunch.
        /// </summary>
        public override AbstractMessage RemoveCurrentPunch()
        {
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CollectRemoving, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.Punch);
            functionsToReceive.Add(MessageType.NoDataToBeTransmitted);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            // As in GetCurrentPunch, only the NoDataToBeTransmitted reply triggers
            // SendFinalizeCollect, while a NoDataMessage payload returns null at once.
            if (response.Function == MessageType.NoDataToBeTransmitted)
            {
                this.SendFinalizeCollect();
                return null; //OK
            }
            else if (response.Function != MessageType.Punch)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
            else if (typeof(NoDataMessage).Equals(response.Data.GetType()))
                return null; //no data in current packet

            return ((MicroPointIpPunchMessage)response.Data);
        }

        /// <summary>
        /// DateTime.MinValue stands for "no start date" in the overload, so this request asks for a
        /// Total collect.
        /// </summary>
        public override void StartBackupCollect()
        {
            StartBackupCollect(DateTime.MinValue);
        }
        /// <summary>
        /// Any startDate other than DateTime.MinValue requests a ByDate collect from that date.
        /// Passing DateTime.MinValue yourself gives the same Total request as the parameterless
        /// overload.
        /// </summary>
        public override void StartBackupCollect(DateTime startDate)
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.StartBackupCollect, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            GenericStartBackupCollectMessage message = ((GenericStartBackupCollectMessage)request.Data);
            // Equals compares ticks, so a date one tick after MinValue already counts as ByDate.
            if (!startDate.Equals(DateTime.MinValue))
            {
                message.GenericStartBackupCollectType = GenericStartBackupCollectType.ByDate;
                message.StartDate = startDate;
            }
            else
            {
                message.GenericStartBackupCollectType = GenericStartBackupCollectType.Total;
            }

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// One method covers both directions. The bool only chooses between the Activation and
        /// Deactivation message types, and neither request carries a payload.
        /// </summary>
        public override void Activation(bool active)
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            // The ternary picks the message type before the packet exists, because the factory
            // chooses the payload class from the type.
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, active ? (MessageType.Activation) : (MessageType.Deactivation), this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Sends the alarm schedule as one packet per weekday that has entries, after checking the
        /// per-day limit for every weekday first. A failing check therefore sends nothing at all.
        /// </summary>
        public override void AlarmRing(AlarmRingsCollection AlarmRing)
        {
            //Check AlarmRingsCollecion
            if (AlarmRing.Count() < 1)
                throw new ArgumentException("At least one element must be added to AlarmRingsCollection.");

            // Days 1 through 7 are cast to EWeekDay, so only entries whose WeekDay has one of
            // those seven values are ever counted or sent.
            for (int day = 1; day < 8; day++)
            {
                EWeekDay checkedWeekDay = (EWeekDay)day;
                // OfType keeps only MicroPointIpAlarmRings entries. Example: 25 entries on weekday
                // 3 fail here, while 24 pass. Entries of another type do not count toward the
                // limit.
                if (AlarmRing.OfType<MicroPointIpAlarmRings>().Where(x => x.WeekDay == checkedWeekDay).ToArray().Count() > 24)
                    throw new ArgumentException("The AlarmRingsCollection argument supports only 24 elements per weekday.");
            }

            //Send ConnectionMessage
            SendConnectionMessage();
            // The empty-collection check above counts all entries. A collection holding only
            // non-MicroPointIpAlarmRings items passes it, gets the handshake, and then finds no
            // day with entries, so no alarm packet is sent.
            for (int i = 1; i < 8; i++)
            {
                EWeekDay weekDayInt = (EWeekDay)i;
                MicroPointIpAlarmRings[] filter = AlarmRing.OfType<MicroPointIpAlarmRings>().Where(x => x.WeekDay == weekDayInt).ToArray();
                // Weekdays without entries are skipped, so a schedule covering Monday and Friday
                // only sends two packets. Days that are not sent keep whatever the watch already
                // holds.
                if (filter.Count() > 0)
                {
                    AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.AlarmRings, this.watchAddress, this.lastTimeStampSent);
                    this.lastTimeStampSent = request.TimeStamp;
                    MicroPointIpAlarmRingsMessage message = ((MicroPointIpAlarmRingsMessage)request.Data);
                    message.WeekDay = weekDayInt;
                    message.AlarmRings = filter;
                    ArrayList functionsToReceive = new ArrayList();
                    functionsToReceive.Add(MessageType.OK);
                    functionsToReceive.Add(MessageType.Invalid);
                    functionsToReceive.Add(MessageType.BusyTerminal);
                    functionsToReceive.Add(MessageType.NoInitialization);

                    AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

                    if (response.Function != MessageType.OK)
                        throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
                }
            }
        }

        /// <summary>
        /// Turns alarm rings on or off with a payload-free request. It is independent of
        /// AlarmRing(collection), which only uploads the schedule.
        /// </summary>
        public override void AlarmRing(bool active)
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, active ? (MessageType.ActivationAlarmRings) : (MessageType.DeactivationAlarmRings), this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Uploads the whole holiday list in one packet. The size is checked before any exchange,
        /// and the collection itself is put into the payload.
        /// </summary>
        public override void setHoliday(HolidayCollection holidayCollection)
        {
            //Check HolidayCollection
            if (holidayCollection.Count() > 25)
                throw new ArgumentException("The holidayCollection argument supports only 25 elements.");
            // The upper limit is tested first, so a list of 26 gets the 25-element message and an
            // empty list gets the at-least-one message.
            if (holidayCollection.Count() < 1)
                throw new ArgumentException("At least one element must be added to holidayCollection.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Holiday, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpHolidayMessage message = ((MicroPointIpHolidayMessage)request.Data);
            message.Holidays = holidayCollection;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Stores the text for one numbered message slot on the watch. Both checks run before the
        /// handshake, so a bad code or text sends nothing.
        /// </summary>
        public override void ConfigureMessage(byte MessageCode, string Description)
        {
            //Data Validations
            if (MessageCode < 1 || MessageCode > 32)
                throw new ArgumentException("MessageCode value between 1 to 32.");
            // Length counts UTF-16 chars, so 20 letters pass and 21 fail, whatever the encoding
            // used later.
            if (Description.Length > 20)
                throw new ArgumentException("Description up to 20 chars.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ConfigureMessage, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpConfigureMessageMessage message = ((MicroPointIpConfigureMessageMessage)request.Data);
            message.MessageCode = MessageCode;
            message.Description = Description;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Enables or disables the configured messages as a whole with a payload-free request. The
        /// bool only picks the message type.
        /// </summary>
        public override void Message(bool active)
        {
            //Send ConnectionMessage
            this.SendConnectionMessage();

            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, active ? (MessageType.ActivationMessages) : (MessageType.DeactivationMessages), this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Sends one shift table, identified by its Id, as a single packet after checking that the
        /// Id is between 1 and 99 and that the table has at least one entry.
        /// </summary>
        public override void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            //Check times data input
            if (shiftTableCollection.Id < 1 || shiftTableCollection.Id > 99)
                throw new ArgumentException("shiftTableCollection.Id value between 1 to 99.");
            if (shiftTableCollection.Count() < 1)
                throw new ArgumentException("At least one element must be added to shiftTableCollection.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ShiftTable, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpUpdateShiftTableMessage message = ((MicroPointIpUpdateShiftTableMessage)request.Data);
            message.ShiftsTable = shiftTableCollection;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Only the exact type WeeklyJourneyWorking is accepted, because GetType is compared for
        /// equality, so a subclass is rejected too. Every field is checked before the handshake.
        /// </summary>
        public override void setJourneyWorking(JourneyWorking journeyWorking)
        {
            //Cast to WeeklyJourneyWorking
            if (!typeof(business.WeeklyJourneyWorking).Equals(journeyWorking.GetType()))
                throw new ArgumentException("This watch only accepts Weekly journeys of work(WeeklyJourneyWorking).");
            //Field checking
            if (journeyWorking.Id < 1 || journeyWorking.Id > 32)
                throw new ArgumentException("journeyWorking.Id value between 1 to 32.");
            // Each weekday value must fall between 1 and 99, the same range UpdateShiftTable
            // accepts for shiftTableCollection.Id. Zero fails, so every day has to name a value.
            if (((business.WeeklyJourneyWorking)journeyWorking).Sunday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Sunday > 99)
                throw new ArgumentException("Sunday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Monday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Monday > 99)
                throw new ArgumentException("Monday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Tuesday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Tuesday > 99)
                throw new ArgumentException("Tuesday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Wednesday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Wednesday > 99)
                throw new ArgumentException("Wednesday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Thursday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Thursday > 99)
                throw new ArgumentException("Thursday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Friday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Friday > 99)
                throw new ArgumentException("Friday value between 1 to 99.");
            if (((business.WeeklyJourneyWorking)journeyWorking).Saturday < 1 || ((business.WeeklyJourneyWorking)journeyWorking).Saturday > 99)
                throw new ArgumentException("Saturday value between 1 to 99.");
            // Holiday must be exactly 0 for this watch, unlike the weekdays, which cannot be 0.
            if (((business.WeeklyJourneyWorking)journeyWorking).Holiday != 0)
                throw new ArgumentException("Holiday value only 0.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.JourneyWorking, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpJourneyWorkingMessage message = ((MicroPointIpJourneyWorkingMessage)request.Data);
            message.WeeklyJourneyWorking = (business.WeeklyJourneyWorking)journeyWorking;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Validates the function list, pads it to exactly Ids 1 to 20, and uploads it in four
        /// packets of five, stopping at the first rejected packet. Earlier packets stay on the
        /// watch.
        /// </summary>
        public override void setFunction(FunctionCollection functionCollection)
        {
            //Check FunctionCollection
            if (functionCollection.Count() < 1)
                throw new ArgumentException("At least one element must be added to functionCollection.");
            // Range checks come before the per-Id loop, so every Id counted there already lies
            // between 1 and 20. A null Label throws from Length at this point.
            if (functionCollection.OfType<Function>().Where(x => (x.Id < 1 || x.Id > 20)).Count() > 0)
                throw new ArgumentException("FunctionCollection.Function.Id value between 1 to 20.");
            if (functionCollection.OfType<Function>().Where(x => x.Label.Length > 20).Count() > 0)
                throw new ArgumentException("FunctionCollection.Function.Label value up to 20 chars.");
            //Check each Id is unique and fill the missing ones
            for (int i = 0; i < 20; i++)
            {
                // The loop checks duplicates and pads in the same pass. If Id 7 is duplicated,
                // defaults for any missing Ids 1 to 6 have already been added to the caller's
                // collection when the exception is thrown.
                if (functionCollection.OfType<Function>().Where(x => x.Id == i + 1).Count() > 1)
                    throw new ArgumentException("Only one Function per Id.");
                // Padding changes the caller's collection. Example: passing Ids 2 and 9 adds 18
                // default Functions, so the collection holds 20 afterwards.
                if (functionCollection.OfType<Function>().Where(x => x.Id == i + 1).Count() == 0)
                    functionCollection.Add(new Function { Id = i + 1 });
            }
            // At most one entry may be Permanent. This runs after padding, so the defaults added
            // above are counted too.
            if (functionCollection.OfType<Function>().Where(x => x.Permanent).Count() > 1)
                throw new ArgumentException("Only one Function can be Permanent.");

            //Send ConnectionMessage
            SendConnectionMessage();
            //Add breaks because watch support only 5 Functions per packet.
            ArrayList functionsToReceive = new ArrayList();
            // One reply list serves all four packets below, because each of them accepts the same
            // replies.
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            // After padding, Ids 1 to 20 each appear exactly once, so each of the four slices
            // below holds exactly five Functions, sorted by Id.
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Function1to5, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpFunctionMessage message = ((MicroPointIpFunctionMessage)request.Data);
            // Sorting by Id sends Functions in slot order, whatever order the caller added them
            // in.
            message.Functions = functionCollection.OfType<Function>().Where(x => x.Id < 6).OrderBy(x => x.Id).ToArray();
            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

            // Each block is built from the timestamp of the block before it, keeping the chain
            // across all four packets.
            request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Function6to10, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            message = ((MicroPointIpFunctionMessage)request.Data);
            message.Functions = functionCollection.OfType<Function>().Where(x => x.Id > 5 && x.Id < 11).OrderBy(x => x.Id).ToArray();
            response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

            request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Function11to15, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            message = ((MicroPointIpFunctionMessage)request.Data);
            message.Functions = functionCollection.OfType<Function>().Where(x => x.Id > 10 && x.Id < 16).OrderBy(x => x.Id).ToArray();
            response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

            request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.Function16to20, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            message = ((MicroPointIpFunctionMessage)request.Data);
            // Since Ids never exceed 20, Id greater than 15 selects exactly Ids 16 to 20.
            message.Functions = functionCollection.OfType<Function>().Where(x => x.Id > 15).OrderBy(x => x.Id).ToArray();
            response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Clears one area of the watch's programming. The enum value maps to exactly one clean
        /// message type.
        /// </summary>
        public override void ClearProgramming(ETypeClearProgramming ClearProgramming)
        {
            //Select Message by ClearProgramming
            MessageType request_message;
            // The mapping runs before the handshake, so an unmapped enum value throws without any
            // exchange.
            switch (ClearProgramming)
            {
                case ETypeClearProgramming.CredentialList:
                    request_message = MessageType.CleanCredentialList;
                    break;
                case ETypeClearProgramming.ShiftTableJourneyWorking:
                    request_message = MessageType.CleanShiftTableJourneyWorking;
                    break;
                case ETypeClearProgramming.AlarmRing:
                    request_message = MessageType.CleanAlarmRing;
                    break;
                case ETypeClearProgramming.Message:
                    request_message = MessageType.CleanMessage;
                    break;
                // Any ETypeClearProgramming value without a case, including a cast integer, ends
                // up here.
                default:
                    throw new ArgumentException("ClearProgramming unknown.");
            }

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, request_message, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Checks that the header's fields agree with each other before anything is sent. A header
        /// that passes is exactly the one SendCredential, GetCredentialFromList and ChangeInquiry
        /// must later be given.
        /// </summary>
        public override void SetCredentialListHeader(MicroPointIpCredentialListHeader credentialListHeader)
        {
            //Verify Operation Mode Input
            if (credentialListHeader.OperationMode == EOperationMode.WhiteList && credentialListHeader.BlackListBothGrantType != EGrantType.Undefined)
                throw new ArgumentException("CredentialListHeader.BlackListBothGrantType can only be set if CredentialListHeader.OperationMode is different from WhiteList.");
            // Together with the check above: WhiteList needs grant type Undefined, and any other
            // mode needs a defined grant type.
            if (credentialListHeader.OperationMode != EOperationMode.WhiteList && credentialListHeader.BlackListBothGrantType == EGrantType.Undefined)
                throw new ArgumentException("If CredentialListHeader.OperationMode setted to WhiteList then CredentialListHeader.BlackListBothGrantType can not be Undefined.");

            //Verify Grant Type
            if (credentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckJourneyWorking || credentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckShiftTable)
            {
                // Grant types that check a shift table or a journey need
                // HasShiftTableJourneyWorking set to true.
                if (!credentialListHeader.HasShiftTableJourneyWorking)
                    throw new ArgumentException("CredentialListHeader.BlackListBothGrantType can only be setted to GrantedCheckJourneyWorking or GrantedCheckShiftTable if CredentialListHeader.CredentialListHasShiftTableJourneyWorking is set to true.");
                // Shift-table Ids allow 1 to 99 and journey Ids allow 1 to 32, matching
                // UpdateShiftTable and setJourneyWorking. Example: GrantedCheckJourneyWorking with
                // Id 40 is rejected.
                if (credentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckShiftTable && (credentialListHeader.ShiftTableJourneyWorkingId < 1 || credentialListHeader.ShiftTableJourneyWorkingId > 99))
                    throw new ArgumentException("If CredentialListHeader.BlackListBothGrantType setted to GrantedCheckShiftTable then CredentialListHeader.ShiftTableJourneyWorkingId must be betweed 1 to 99.");
                if (credentialListHeader.BlackListBothGrantType == EGrantType.GrantedCheckJourneyWorking && (credentialListHeader.ShiftTableJourneyWorkingId < 1 || credentialListHeader.ShiftTableJourneyWorkingId > 32))
                    throw new ArgumentException("If CredentialListHeader.BlackListBothGrantType setted to GrantedCheckJourneyWorking then CredentialListHeader.ShiftTableJourneyWorkingId must be betweed 1 to 32.");
            }
            // Any other grant type needs the Id left at 0, so a stale Id cannot be sent.
            if (credentialListHeader.ShiftTableJourneyWorkingId != 0 && credentialListHeader.BlackListBothGrantType != EGrantType.GrantedCheckJourneyWorking && credentialListHeader.BlackListBothGrantType != EGrantType.GrantedCheckShiftTable)
                throw new ArgumentException("CredentialListHeader.ShiftTableJourneyWorkingId can only be set if CredentialListHeader.BlackListBothGrantType is GrantedCheckJourneyWorking or GrantedCheckShiftTable.");

            //Verify Inquiry
            if (credentialListHeader.HasInquiryField)
            {
                // When HasInquiryField is set, InquiryFieldLength must be between 1 and 20, and
                // SendCredential and ChangeInquiry later measure inquiries against it.
                if (credentialListHeader.InquiryFieldLength < 1 || credentialListHeader.InquiryFieldLength > 20)
                    throw new ArgumentException("If CredentialListHeader.CredentialListHasInquiryField setted to true then credentialListHeader.InquiryFieldLength must be betweed 1 to 20.");
            }
            // Without an inquiry field the length must stay 0.
            if (!credentialListHeader.HasInquiryField && credentialListHeader.InquiryFieldLength != 0)
                throw new ArgumentException("CredentialListHeader.InquiryFieldLength can only be set if CredentialListHeader.CredentialListHasInquiryField is true.");

            //Veirify cardReaderPasswordApplies
            if (!credentialListHeader.HasPassword && credentialListHeader.CardReaderPasswordApplies != ECardReader.None)
                throw new ArgumentException("CredentialListHeader.CredentialListPasswordApplies can only be set if CredentialListHeader.CredentialListHasPassword is true.");
            // Password readers must be None exactly when HasPassword is false.
            if (credentialListHeader.HasPassword && credentialListHeader.CardReaderPasswordApplies == ECardReader.None)
                throw new ArgumentException("If CredentialListHeader.CredentialListHasPassword setted to true then credentialListHeader.CredentialListPasswordApplies can not be None.");
            // CardReaderApplies is required in every mode.
            if (credentialListHeader.CardReaderApplies == ECardReader.None)
                throw new ArgumentException("CredentialListHeader.CredentialListApplies can not be None.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.CredentialListHeader, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            MicroPointIpCredentialListHeaderMessage message = ((MicroPointIpCredentialListHeaderMessage)request.Data);
            message.CredentialListHeader = credentialListHeader;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Enables or disables credential-list checking with a payload-free request, separate from
        /// uploading the header and entries.
        /// </summary>
        public override void CredentialList(bool active)
        {
            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, active ? (MessageType.ActivationCredentialList) : (MessageType.DeactivationCredentialList), this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }

        /// <summary>
        /// Uploads one credential entry. The header is passed in so the payload can be laid out to
        /// match it, and it should be the same header sent with SetCredentialListHeader.
        /// </summary>
        public override void SendCredential(
            MicroPointIpCredentialListHeader CredentialListHeader,
            Int32 NumberDigit,
            MicroPointIpCredential Credential)
        {
            //Checking fields
            if (Credential.HasCopyNumber && !CredentialListHeader.HasCopyNumber)
                throw new ArgumentException("Credential.HasCopyNumber can only be set to true if the CredentialListHeader was initialize with HasCopyNumber true.");
            if (Credential.HasMessage && !CredentialListHeader.HasMessage)
                throw new ArgumentException("Credential.HasMessage can only be set to true if the CredentialListHeader was initialize with HasMessage true.");
            if (Credential.HasPassword && !CredentialListHeader.HasPassword)
                throw new ArgumentException("Credential.HasPassword can only be set to true if the CredentialListHeader was initialize with HasPassword true.");
            if (Credential.HasShiftTableJourneyWorking && !CredentialListHeader.HasShiftTableJourneyWorking)
                throw new ArgumentException("Credential.HasShiftTableJourneyWorking can only be set to true if the CredentialListHeader was initialize with HasShiftTableJourneyWorking true.");
            if (Credential.HasInquiryField && !CredentialListHeader.HasInquiryField)
                throw new ArgumentException("Credential.HasInquiryField can only be set to true if the CredentialListHeader was initialize with HasInquiryField true.");
            // The regex needs at least one digit, so an empty Password is rejected as non-numeric,
            // and a null Password throws from IsMatch.
            if (Credential.HasPassword && !(new Regex(@"^[0-9]+$")).IsMatch(Credential.Password))
                throw new ArgumentException("Credential.Password value only numeric.");
            // Together with the regex, a password has 1 to 4 digits: "0420" passes, "12345" fails.
            if (Credential.HasPassword && Credential.Password.Length > 4)
                throw new ArgumentException("Credential.Password value up to 4 digits.");
            // Checked whenever the header has an inquiry field, even if the credential's own flag
            // is false. Example: length 10 rejects an 11-char InquiryField.
            if (CredentialListHeader.HasInquiryField && Credential.InquiryField.Length > CredentialListHeader.InquiryFieldLength)
                throw new ArgumentException("Credential.InquiryField.Length can not be higher than CredentialListHeader.InquiryFieldLength.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendCredential, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ((MicroPointIpCredentialMessage)request.Data).CredentialListHeader = CredentialListHeader;
            ((MicroPointIpCredentialMessage)request.Data).Credential = Credential;
            ((MicroPointIpCredentialMessage)request.Data).NumberDigit = NumberDigit;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

        }
        /// <summary>
        /// Deletes an entry by its number alone. No header is needed, and no argument is checked.
        /// </summary>
        public override void RemoveCredentialFromList(Int32 NumberDigit, Int64 CredentialNumber)
        {
            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.RemoveCredential, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ((MicroPointIpRemoveCredentialMessage)request.Data).CredentialNumber = CredentialNumber;
            ((MicroPointIpRemoveCredentialMessage)request.Data).NumberDigit = NumberDigit;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }
        /// <summary>
        /// Reads one entry and decodes it against the caller's header. It returns null when the
        /// watch reports that the record was not found.
        /// </summary>
        public override MicroPointIpCredential GetCredentialFromList(
            MicroPointIpCredentialListHeader CredentialListHeader,
            Int32 NumberDigit,
            Int64 CredentialNumber)
        {
            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.GetCredential, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ((MicroPointIpGetCredentialMessage)request.Data).CredentialNumber = CredentialNumber;
            ((MicroPointIpGetCredentialMessage)request.Data).NumberDigit = NumberDigit;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.ListRecordNotFound);
            functionsToReceive.Add(MessageType.RegisterFromList);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            // ListRecordNotFound and RegisterFromList are both normal outcomes, and only the other
            // replies throw.
            if (response.Function != MessageType.RegisterFromList && response.Function != MessageType.ListRecordNotFound)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);

            //picking up card received
            if (response.Function == MessageType.ListRecordNotFound)
            {
                //Not found
                return null;
            }
            // The raw record is laid out by the header that was used to store it. With a different
            // header, decoding goes past the data and the out-of-range exceptions below are
            // raised.
            try
            {
                ((MicroPointIpCredential)response.Data).FillObjectProperties(CredentialListHeader, NumberDigit);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Both index-style failures are replaced by a plain Exception that points at the
                // header mismatch, and the original exception is not attached.
                throw new Exception("Probably CredentialListHeader object had different properties from the used in SetCredentialListHeader.");
            }
            catch (IndexOutOfRangeException)
            {
                throw new Exception("Probably CredentialListHeader object had different properties from the used in SetCredentialListHeader.");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ((MicroPointIpCredential)response.Data);
        }

        /// <summary>
        /// Replaces the inquiry text of one stored credential. The header gives the layout, as in
        /// SendCredential.
        /// </summary>
        public override void ChangeInquiry(
            MicroPointIpCredentialListHeader CredentialListHeader,
            Int32 NumberDigit,
            Int64 CredentialNumber,
            String Inquiry)
        {
            // Only the length is checked, and HasInquiryField is not. A header with
            // InquiryFieldLength 0 therefore allows only an empty Inquiry, and a null Inquiry
            // throws here.
            if (Inquiry.Length > CredentialListHeader.InquiryFieldLength)
                throw new ArgumentException("Inquiry.Length can not be higher than CredentialListHeader.InquiryFieldLength.");

            //Send ConnectionMessage
            SendConnectionMessage();
            AbstractPacket request = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.ChangeInquiry, this.watchAddress, this.lastTimeStampSent);
            this.lastTimeStampSent = request.TimeStamp;
            ((MicroPointIpChangeInquiryMessage)request.Data).CredentialListHeader = CredentialListHeader;
            ((MicroPointIpChangeInquiryMessage)request.Data).NumberDigit = NumberDigit;
            ((MicroPointIpChangeInquiryMessage)request.Data).CredentialNumber = CredentialNumber;
            ((MicroPointIpChangeInquiryMessage)request.Data).Inquiry = Inquiry;
            ArrayList functionsToReceive = new ArrayList();
            functionsToReceive.Add(MessageType.OK);
            functionsToReceive.Add(MessageType.Invalid);
            functionsToReceive.Add(MessageType.BusyTerminal);
            functionsToReceive.Add(MessageType.NoInitialization);

            AbstractPacket response = this.SendReceiveData(request, functionsToReceive, false, 8192L, request.TimeStamp);

            if (response.Function != MessageType.OK)
                throw new InvalidOperationException(EXCEPTION_INVALID_OPERATION);
        }
    }
}

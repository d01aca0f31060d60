/*
 * Implements ConcreteProtocol's operations for reading punches from the watch and for programming
 * it. Each operation builds a request packet through ConcreteFactory for the current Type and
 * watchAddress, fills in its Data message, and passes it to SendReceiveData with the list of reply
 * function types it will accept. Most commands accept OK or Invalid, then throw
 * InvalidOperationException for any reply other than OK. Punch reads accept Punch, Empty or
 * Invalid and return null when the reply has no data. GetCurrentPunch depends on call order, and
 * UpdateFirmware runs a start, numbered-block, end sequence; unsupported operations throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.IO;

using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
	internal partial class ConcreteProtocol : AbstractProtocol
	{

		/// <summary>
		/// Sends a SaveBufferPointer request and, only after the watch answers OK, reads the
		/// current punch through CollectWithoutRemoving. The result is whatever that method
		/// returns, including null when the watch has no punch. An Invalid reply throws before any
		/// collect request is sent.
		/// </summary>
		public override AbstractMessage GetCurrentPunch()
		{

			// Reply function types that SendReceiveData may accept for this request. The same
			// two-entry OK/Invalid list, under the same name, recurs in most commands below, even
			// where nothing is being started.
			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetSaveBufferPoint = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress );


            // Uses the five-argument form, passing 8192 and the request's own TimeStamp, like the
            // other commands below that send their timestamp explicitly.
            AbstractPacket returnPacket = SendReceiveData(packetSaveBufferPoint, returnStartProgramming, false, 8192, packetSaveBufferPoint.TimeStamp);

            // Invalid is an accepted reply, so it comes back here instead of being rejected
            // earlier. This check turns it, or any other non-OK function, into an exception.
            if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}



            AbstractMessage response = CollectWithoutRemoving();
            
            return response;
		}

        /// <summary>
        /// Runs the same SaveBufferPointer exchange as the first half of GetCurrentPunch, without
        /// the collect that follows it. Returns normally only on an OK reply.
        /// </summary>
        public override void SaveBufferPoint()
        {

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetSaveBufferPoint = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SaveBufferPointer, watchAddress);


            AbstractPacket returnPacket = SendReceiveData(packetSaveBufferPoint, returnStartProgramming, false, 8192, packetSaveBufferPoint.TimeStamp);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }

            
        }

		/// <summary>
		/// Asks the watch for its current punch without removing it and maps the reply to a message
		/// or null. There is no Function check here, so the caller sees only the Data of whichever
		/// accepted reply arrived, whether Punch, Empty or Invalid.
		/// </summary>
		public override AbstractMessage CollectWithoutRemoving()
		{

			ArrayList returnStartProgramming = new ArrayList(3);
			returnStartProgramming.Add(MessageType.Punch);
			returnStartProgramming.Add(MessageType.Empty);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetSaveBufferPoint = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CollectWithoutRemoving, watchAddress);

			// Uses the three-argument form, so no timestamp is passed explicitly, unlike the
			// save-pointer request.
			AbstractPacket returnPacket = SendReceiveData(packetSaveBufferPoint, returnStartProgramming, false);

			// The type test is exact: Data whose runtime type is exactly NoDataMessage counts as
			// empty, while a subclass of it would be returned. For example, a reply whose Data is
			// a NoDataMessage yields null, and a Punch reply with its message yields that message.
			if ((returnPacket.Data == null) || (typeof (NoDataMessage).Equals(returnPacket.Data.GetType())))
				return null;
			else
				return returnPacket.Data;
		}

		/// <summary>
		/// Writes the card code, name and id into a printer ticket message and requires an OK
		/// reply. The cast assumes the factory builds a GenericProgrammPrinterTicketMessage for
		/// this MessageType; any other type throws InvalidCastException.
		/// </summary>
		public override void ProgrammPrinterTicket(string cardCode, string name, string id)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

			AbstractPacket packetProgrammPrinterTicket = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgrammPrinterTicket, watchAddress );
			GenericProgrammPrinterTicketMessage printerTicket = (GenericProgrammPrinterTicketMessage)packetProgrammPrinterTicket.Data;


			printerTicket.Card = cardCode;
			// Name and id are passed through Util.TirarAcentos before being stored, while the card
			// code is stored unchanged.
			printerTicket.Name = Util.TirarAcentos(name);
			printerTicket.Id = Util.TirarAcentos(id);

            AbstractPacket returnPacket = SendReceiveData(packetProgrammPrinterTicket, returnStartProgramming, false, 8192, packetProgrammPrinterTicket.TimeStamp );

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

		/// <summary>
		/// Pulls the next punch by sending Empty packets stamped with the last received punch
		/// timestamp. It repeats until the reply's timestamp differs from the one sent, then
		/// returns the reply's data, or null, using the same mapping as CollectWithoutRemoving.
		/// </summary>
		public override AbstractMessage RemoveCurrentPunch()
		{


            ArrayList returnStartProgramming = new ArrayList(3);
			returnStartProgramming.Add(MessageType.Punch);
			returnStartProgramming.Add(MessageType.Empty);
            returnStartProgramming.Add(MessageType.Invalid);


            AbstractPacket pEmpty;
            AbstractPacket packetRemovePunch;

            while (true)
            {
                // A new Empty packet is created on every pass of the loop, and its TimeStamp is
                // then replaced with the value from AbstractProtocol.GetLastPunchTimestampReceive.
                pEmpty = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Empty, watchAddress);
                
                //lastPunchTimeStamp é estático e utilizado atrav;es dos
                //projetos de coleta. Quando não há pacote de resposta, é
                //gerado um pacote Empty para saber se o relógio realmente 
                //esta sem dados e o mesmo deve ser enviado com o timestamp
                //do ultimo Punch enviado pelo relógio
                pEmpty.TimeStamp = AbstractProtocol.GetLastPunchTimestampReceive();

                // Punch, Empty and Invalid are all accepted, so the loop decides only on the
                // timestamp and never inspects the reply's Function.
                packetRemovePunch = SendReceiveData(pEmpty, returnStartProgramming, false);

                // An equal timestamp means the reply carries the same stamp that was just sent, so
                // the loop logs it and sends again. There is no attempt limit; the loop ends only
                // when the timestamps differ or SendReceiveData throws.
                if (packetRemovePunch.TimeStamp == pEmpty.TimeStamp)
                {
                    // X2 formats the timestamp as uppercase hex padded to at least two digits, so
                    // 10 prints as 0x0A. The "3754" argument is passed through as is.
                    SendDebugMessageRaiseEvent("Repeated timestamp: 0x" + packetRemovePunch.TimeStamp.ToString("X2"), "3754", null);
                }
                else
                {
                    break;
                }
            } 

			// Applies the null/NoDataMessage mapping to the first reply whose timestamp differed
			// from the one sent.
			if ((packetRemovePunch.Data == null) || (typeof (NoDataMessage).Equals(packetRemovePunch.Data.GetType())))
				return null;
			else
				return packetRemovePunch.Data;

		}

		/// <summary>
		/// Stores the trigger type byte and time in a GenericProgramTriggerTypeMessage and requires
		/// OK. The three-argument SendReceiveData form is used, so no timestamp is passed
		/// explicitly.
		/// </summary>
		public override void ProgramTriggerType(byte type, uint time)
		{

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

			AbstractPacket packetProgramTriggerType = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ProgramTriggerType, watchAddress );

			((GenericProgramTriggerTypeMessage)packetProgramTriggerType.Data).Type = type;
			((GenericProgramTriggerTypeMessage)packetProgramTriggerType.Data).TriggerTime = time;


			AbstractPacket returnPacket = SendReceiveData(packetProgramTriggerType, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
            {
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

        /// <summary>
        /// Requests one hardware test record by sequence number. The accepted replies are
        /// HardwareTestCollectionResponse and Invalid, and only the former gets through. Its Data
        /// is cast to business.HardwareTestCollectionResponse, so any other data type there throws
        /// InvalidCastException.
        /// </summary>
        public override business.HardwareTestCollectionResponse HardwareTestCollection(short sequenceNumber)
        {
            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.HardwareTestCollectionResponse);
            returnStartProgramming.Add(MessageType.Invalid);
 
            // The request data is cast to the PrintPoint hardware test message, so this method
            // assumes the factory produces that concrete type for the current Type.
            AbstractPacket packetSetConfigureCard = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.HardwareTestCollection, watchAddress );
            ((impl.printpoint.PrintPointHardwareTestCollectionMessage)packetSetConfigureCard.Data).SequenceNumber = sequenceNumber;
            
            AbstractPacket returnPacket = SendReceiveData(packetSetConfigureCard, returnStartProgramming, false);
            if (returnPacket.Function != MessageType.HardwareTestCollectionResponse)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
            return (business.HardwareTestCollectionResponse)returnPacket.Data;
        }

		/// <summary>
		/// Sends a ready-made format string as Formato and requires OK. The caller supplies the
		/// whole string, while the four-argument overload builds it from lengths and flags.
		/// </summary>
		public override void ConfigureCard(string format)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

			AbstractPacket packetSetConfigureCard = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress );

			GenericSetConfigureCard configureCard = (GenericSetConfigureCard)packetSetConfigureCard.Data;
			configureCard.Formato = format;



			AbstractPacket returnPacket = SendReceiveData(packetSetConfigureCard, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

		/// <summary>
		/// This overload is not supported by this protocol and throws before anything is sent.
		/// </summary>
		public override void ConfigureCard(uint idLength, bool hasChecking)
		{
			throw (new System.NotSupportedException("This protocol type does not support this function."));
		}

		public override void ConfigureCard(uint idLenghtMinimum, uint idLenghtMaximum, bool hasChecking, bool way)
		{

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

			AbstractPacket packetSetConfigureCard = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress );

			GenericSetConfigureCard configureCard = (GenericSetConfigureCard)packetSetConfigureCard.Data;

			String idChain = "";

			if (way)
			{
				configureCard.Formato = configureCard.Formato + "V";
			}
			// PadLeft on an empty string yields exactly the requested number of fill characters,
			// so this produces idLenghtMinimum copies of O. A value above int.MaxValue makes
			// Convert.ToInt32 throw OverflowException.
			idChain = idChain.PadLeft(Convert.ToInt32(idLenghtMinimum), Convert.ToChar("O"));
			configureCard.Formato += idChain;

			idChain = "";
			idChain += idChain.PadRight(Convert.ToInt32(idLenghtMaximum - idLenghtMinimum), Convert.ToChar("I"));
			configureCard.Formato += idChain;

			if (hasChecking)
			{
				configureCard.Formato = configureCard.Formato + "C";
			}

			AbstractPacket returnPacket = SendReceiveData(packetSetConfigureCard, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

		/// <summary>
		/// Writes both the Active and Controlled flags from the arguments into a GenericActivation
		/// message, then requires an OK reply.
		/// </summary>
		public override void Activation(bool active, bool controlled)
		{
			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

			AbstractPacket packetActivation = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Activation, watchAddress );

			((GenericActivation)packetActivation.Data).Active = active;
			((GenericActivation)packetActivation.Data).Controlled = controlled;


			AbstractPacket returnPacket = SendReceiveData((AbstractPacket)packetActivation, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

		/// <summary>
		/// Forwards to the four-argument overload, passing default(TypeActionFunction), the type's
		/// default value, as the action function.
		/// </summary>
		public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description)
        {
            ConfigureMessage(TypeMessageSystem, MessageCode, Description, default(TypeActionFunction));
        }

		/// <summary>
		/// Puts the type, code, description and action function into a GenericConfigureMessage, and
		/// only the description passes through Util.TirarAcentos. Requires an OK reply.
		/// </summary>
		public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description, TypeActionFunction typeFunction)
		{

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetConfigureMessage = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureMessage, watchAddress );

			((GenericConfigureMessage)packetConfigureMessage.Data).Type = TypeMessageSystem;
			((GenericConfigureMessage)packetConfigureMessage.Data).MessageCode = MessageCode;
			((GenericConfigureMessage)packetConfigureMessage.Data).Description = Util.TirarAcentos(Description);
            ((GenericConfigureMessage)packetConfigureMessage.Data).ActionFunction = typeFunction;

            
            AbstractPacket returnPacket = SendReceiveData(packetConfigureMessage, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

		/// <summary>
		/// Copies the id, password and three flags into a GenericMaster message and sends it with
		/// the five-argument form carrying the request's timestamp. Any reply other than OK throws.
		/// </summary>
		public override void Master(long Id, int PassWord, bool PenDriveProgramming, bool DateTimeUpdated, bool ProgrammingTechnical)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetMaster = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Master, watchAddress );

			((GenericMaster)packetMaster.Data).Id = Id;
			((GenericMaster)packetMaster.Data).PassWord = PassWord;
			((GenericMaster)packetMaster.Data).PenDriveProgramming = PenDriveProgramming;
            ((GenericMaster)packetMaster.Data).DateTimeUpdated = DateTimeUpdated;
            ((GenericMaster)packetMaster.Data).ProgrammingTechnical = ProgrammingTechnical;


			AbstractPacket returnPacket = SendReceiveData(packetMaster, returnStartProgramming, false, 8192, packetMaster.TimeStamp );

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

        /// <summary>
        /// Sends the encryption type, two vectors and two verify values. The data is converted with
        /// as, so if the factory produced another message type, each assignment would dereference
        /// null and throw NullReferenceException instead of InvalidCastException.
        /// </summary>
        public override void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2, int verify1, int verify2)
        {

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetStartProgramming = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CardEncryption, watchAddress);
            
            ((packetStartProgramming.Data) as GenericCardEncryption).EncryptionType = encryptionType;
            ((packetStartProgramming.Data) as GenericCardEncryption).Vector1 = vector1;
            ((packetStartProgramming.Data) as GenericCardEncryption).Vector2 = vector2;
            ((packetStartProgramming.Data) as GenericCardEncryption).Verify1 = verify1;
            ((packetStartProgramming.Data) as GenericCardEncryption).Verify2 = verify2;

            
            AbstractPacket returnPacket = SendReceiveData(packetStartProgramming, returnStartProgramming, false, 8192, packetStartProgramming.TimeStamp );

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }
		
		/// <summary>
		/// Sends one TypeClearProgramming value in a GenericClearProgramming message, using the
		/// timestamp form of SendReceiveData, and requires OK.
		/// </summary>
		public override void ClearProgramming(TypeClearProgramming ClearProgramming)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetStartProgramming = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ClearProgramming, watchAddress);

            ((GenericClearProgramming)packetStartProgramming.Data).TypeClearProgramming = ClearProgramming;


            AbstractPacket returnPacket = SendReceiveData(packetStartProgramming, returnStartProgramming, false, 8192, packetStartProgramming.TimeStamp );

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

        /// <summary>
        /// Sends a single day and month as a holiday. The bytes are stored as given, with no range
        /// check here, and the reply must be OK.
        /// </summary>
        public override void setHoliday(byte day, byte month)
        {

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);
            
            AbstractPacket packetEraseCardList = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Holiday, watchAddress);

            ((GenericHoliday)packetEraseCardList.Data).Day = day;
            ((GenericHoliday)packetEraseCardList.Data).Month = month;

 
            AbstractPacket returnPacket = SendReceiveData(packetEraseCardList, returnStartProgramming, false);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        /// <summary>
        /// This and the following fingerprint and erase operations are not supported by this
        /// protocol. They throw NotSupportedException without contacting the watch.
        /// </summary>
        public override void excludeFingerPrintBioLite(String cardCode, business.Template template)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void includeFingerPrintBioLite(business.Card myCard, business.Template template)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void eraseCardList(business.Card myCard)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void eraseMarkingPoints()
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Sends one business.Card in an AbstractCardList message, using the timestamp form of
        /// SendReceiveData, and requires OK.
        /// </summary>
        public override void setCardList(business.Card myCard)
        {

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);
            
            AbstractPacket packetSetCardList = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.CardList, watchAddress);
            ((AbstractCardList)packetSetCardList.Data).Card = myCard;

 
            AbstractPacket returnPacket = SendReceiveData(packetSetCardList, returnStartProgramming, false, 8192, packetSetCardList.TimeStamp );

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        /// <summary>
        /// Sends a bare Empty packet with whatever timestamp the factory assigns and expects OK
        /// rather than a punch. RemoveCurrentPunch, by contrast, restamps its Empty packets and
        /// accepts Punch or Empty replies.
        /// </summary>
        public override void sendEmptyMessage()
        {


            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetEmpty = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.Empty, watchAddress);

            AbstractPacket returnPacket = SendReceiveData(packetEmpty, returnStartProgramming, false);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        /// <summary>
        /// Writes the plate serial, MRP serial and MRP seal numbers into the PrintPoint serial
        /// number message and requires OK. The string overload below is unsupported.
        /// </summary>
        public override void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber)
        {
            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetSendSerialNumber = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendSerialNumber, watchAddress);
            impl.printpoint.PrintPointSendSerialNumberMessage messageSendSerialNumber = (impl.printpoint.PrintPointSendSerialNumberMessage)packetSendSerialNumber.Data;
            messageSendSerialNumber.PlateSerialNumber = plateSerialNumber;
            messageSendSerialNumber.MRPSerialNumber = mrpSerialNumber;
            messageSendSerialNumber.MRPSealNumber = mrpSealNumber;

            AbstractPacket returnPacket = SendReceiveData((AbstractPacket)packetSendSerialNumber, returnStartProgramming, false);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        public override void SendSerialNumber(String serialNumber)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        /// <summary>
        /// Removes one card list entry by Code, sent with the request's timestamp, and requires OK.
        /// </summary>
        public override void RemoveItemCardList(long Code)
        {

            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetRemoveItemCardList = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.RemoveItemCardList, watchAddress);

            ((GenericRemoveItemCardList)packetRemoveItemCardList.Data).Code = Code;


            AbstractPacket returnPacket = SendReceiveData(packetRemoveItemCardList, returnStartProgramming, false, 8192, packetRemoveItemCardList.TimeStamp );

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        /// <summary>
        /// Sends the whole ShiftTableCollection in one GenericUpdateShiftTable message and requires
        /// OK.
        /// </summary>
        public override void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetUpdateShiftTable = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ShiftTable, watchAddress);

            ((GenericUpdateShiftTable)packetUpdateShiftTable.Data).ShiftTable = shiftTableCollection;


            AbstractPacket returnPacket = SendReceiveData(packetUpdateShiftTable, returnStartProgramming, false);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }


        /// <summary>
        /// Transfers a firmware file in three phases. First a start packet announces the size,
        /// block size, version and block count; then numbered blocks are sent one at a time from 1;
        /// finally an end packet is sent. Each phase must be answered with OK, and the first non-OK
        /// reply throws, so no further packets are sent.
        /// </summary>
        public override void UpdateFirmware(string filePath)
        {
            AbstractPacket packetStart, packetSend;
            impl.printpoint.PrintPointFirmwareTransmissionStartMessage msgStart;
            impl.printpoint.PrintPointSendFirmwareBlockMessage msgSend;
            ArrayList returnStartFirmwareProgramming = new ArrayList(2);
            returnStartFirmwareProgramming.Add(MessageType.OK);
            returnStartFirmwareProgramming.Add(MessageType.Invalid);
            int blockNumber = 1;
            
            //Preenche as informacoes que serao enviadas no pacote de inicio da transmissao do Firmware
            packetStart = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.FirmwareTransmissionStart, watchAddress );
            msgStart = (impl.printpoint.PrintPointFirmwareTransmissionStartMessage)packetStart.Data;
            // Fills FileSize, BlockSize, FirmwareVersion and BlocksQuantity on msgStart. The block
            // loop relies on the BlockSize and BlocksQuantity set here.
            ReadFirmwareBinaryFile(filePath, ref msgStart);
            
            //Envia o pacote informando que a transmissão comeca
            packetStart = SendReceiveData(packetStart, returnStartFirmwareProgramming, false);
            if (packetStart.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }

            byte[] newCode;
            // The file is read a second time here: block contents come from this read, while the
            // sizes and block count come from the read inside ReadFirmwareBinaryFile.
            byte[] codeFile = OpenFirmwareBinaryFile(filePath);
            
            while (blockNumber <= msgStart.BlocksQuantity)
            {
                packetSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SendFirmwareBlock, watchAddress);
                msgSend = (impl.printpoint.PrintPointSendFirmwareBlockMessage)packetSend.Data;
                msgSend.BlockNumber = blockNumber;
                // Chooses the length of this block, where the last block holds only the remaining
                // bytes. With a 1300-byte file and BlockSize 512, blocks 1 and 2 take 512 bytes
                // from offsets 0 and 512. For block 3, 1300 is less than 1536, so it takes 1300 -
                // 1024 = 276 bytes from offset 1024. A 1024-byte file gives two full blocks, since
                // 1024 < 1024 is false.
                if (codeFile.Length < msgStart.BlockSize * blockNumber)
                {
                    newCode = new byte[(codeFile.Length - (msgStart.BlockSize * (blockNumber - 1)))];
                }
                else
                {
                    newCode = new byte[msgStart.BlockSize];
                }
                // The source offset is BlockSize * (blockNumber - 1) because block numbering
                // starts at 1.
                Array.Copy(codeFile, msgStart.BlockSize * (blockNumber - 1), newCode, 0, newCode.Length);

                msgSend.Block = newCode;


                packetSend = SendReceiveData(packetSend, returnStartFirmwareProgramming, false);
                if (packetSend.Function != MessageType.OK)
                {
                    throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
                }
                blockNumber++;
            }

            // The end packet is sent without any fields filled in here; it closes the transfer
            // after the last block.
            packetStart = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.FirmwareTransmissionEnd, watchAddress);
            //Nesse caso a confirmação pode demorar mais, pois concluiu o download e o firmware faz o checksum do software.
            comm.SetTimeOut(60000);
            packetStart = SendReceiveData(packetStart, returnStartFirmwareProgramming, false);
            if (packetStart.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }

        /// <summary>
        /// Derives the start message fields from the file contents. The version comes from the last
        /// four bytes in reverse order, so the final byte becomes versionArray[0], and
        /// Util.BCDtoInt32 converts that array. The file must be at least four bytes long, or the
        /// indexing throws IndexOutOfRangeException.
        /// </summary>
        private void ReadFirmwareBinaryFile(string filePath, ref impl.printpoint.PrintPointFirmwareTransmissionStartMessage msg)
        {
            byte[] versionArray;
            byte[] codeFile = OpenFirmwareBinaryFile(filePath);
            
            msg.FileSize = codeFile.Length;
            msg.BlockSize = 512;
            versionArray = new byte[4];
            versionArray[3] = codeFile[codeFile.Length - 4];
            versionArray[2] = codeFile[codeFile.Length - 3];
            versionArray[1] = codeFile[codeFile.Length - 2];
            versionArray[0] = codeFile[codeFile.Length - 1];
            
            msg.FirmwareVersion = Util.BCDtoInt32(versionArray);
            // The block count is the ceiling of FileSize / BlockSize. 1300 bytes gives 1300 / 512
            // = 2 with remainder 276, so 3 blocks, while 1024 bytes gives exactly 2.
            msg.BlocksQuantity = codeFile.Length / msg.BlockSize;
            if (codeFile.Length % msg.BlockSize > 0)
                msg.BlocksQuantity++;
        }

        /// <summary>
        /// Reads the whole file into memory. The stream length is converted through a string and
        /// int.Parse, so a file longer than int.MaxValue bytes throws OverflowException.
        /// FileMode.Open throws FileNotFoundException when the path does not exist.
        /// </summary>
        private byte[] OpenFirmwareBinaryFile(string filePath)
        {
            BinaryReader reader = new BinaryReader(File.Open(filePath, FileMode.Open));
            byte[] code = reader.ReadBytes(int.Parse(reader.BaseStream.Length.ToString()));
            reader.Close();
            reader = null;

            return code;
        }

        /// <summary>
        /// The BioLite alarm operations are unsupported here and throw NotSupportedException before
        /// anything is sent.
        /// </summary>
        public override void EraseBioLiteDailyAlarm(int idAlarm)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void EraseBioLiteWeeklyAlarm(int idAlarm, AlarmHour.EWeekDay weekDay)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetBioLiteDailyAlarm(int idAlarm, int hour, int minute)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }

        public override void SetBioLiteWeeklyAlarm(AlarmHour[] listAlarms, AlarmHour.EWeekDay weekDay)
        {
            throw (new System.NotSupportedException("This protocol type does not support this function."));
        }
        
        /// <summary>
        /// Sends each alarm in its own AlarmRings packet, in collection order. It throws at the
        /// first non-OK reply, so the alarms before it have already been sent. An empty collection
        /// sends nothing.
        /// </summary>
        public override void AlarmRing(AlarmRingsCollection AlarmRing)
		{
			ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

			foreach(AlarmRings alarm in AlarmRing)
			{
				AbstractPacket packetStartProgramming = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.AlarmRings, watchAddress );
				GenericAlarmRings alarmRings = (GenericAlarmRings)packetStartProgramming.Data;

				alarmRings.Alarms = alarm;


				AbstractPacket returnPacket = SendReceiveData(packetStartProgramming, returnStartProgramming, false);

				if (returnPacket.Function != MessageType.OK)
				{
					throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
				}
			}
		}


		/// <summary>
		/// Sends one MemoryFormat value through an AbstractMemoryFormat message and requires OK.
		/// </summary>
		public override void setMemoryFormat(MemoryFormat MemoryFormat)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetMemoryFormat = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.MemoryFormat, watchAddress);

            ((AbstractMemoryFormat)packetMemoryFormat.Data).MemoryFormat = MemoryFormat;


            AbstractPacket returnPacket = SendReceiveData(packetMemoryFormat, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}

        /// <summary>
        /// Sends the export format string unchanged through an AbstractExportFormat message and
        /// requires OK.
        /// </summary>
        public override void SetExportFormat(string exportFormat)
        {
            ArrayList returnStartProgramming = new ArrayList(2);
            returnStartProgramming.Add(MessageType.OK);
            returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetExportFormat = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ExportFormat, watchAddress);

            ((AbstractExportFormat)packetExportFormat.Data).ExportFormat = exportFormat;


            AbstractPacket returnPacket = SendReceiveData(packetExportFormat, returnStartProgramming, false);

            if (returnPacket.Function != MessageType.OK)
            {
                throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
            }
        }
		/// <summary>
		/// Pairs AlternativeCode with Code in a GenericAlternativeCode message and requires an OK
		/// reply.
		/// </summary>
		public override void setAlternativeCode(int AlternativeCode, long Code)
		{

			ArrayList returnStartProgramming = new ArrayList(2);
			returnStartProgramming.Add(MessageType.OK);
			returnStartProgramming.Add(MessageType.Invalid);

            AbstractPacket packetAlternativeCode = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.AlternativeCode, watchAddress );

			
			((GenericAlternativeCode)packetAlternativeCode.Data).AlternativeCode = AlternativeCode;
			((GenericAlternativeCode)packetAlternativeCode.Data).Code = Code;


			AbstractPacket returnPacket = SendReceiveData(packetAlternativeCode, returnStartProgramming, false);

			if (returnPacket.Function != MessageType.OK)
			{
				throw (new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt"));
			}
		}
	}
}

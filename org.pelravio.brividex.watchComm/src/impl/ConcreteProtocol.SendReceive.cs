/*
 * Carries out request and reply exchanges with a clock device over the comm channel, with
 * resending, reconnection and busy-state handling. The operations that talk to the device build a
 * request through ConcreteFactory, list the reply types they accept, and pass both to
 * SendReceiveData. SendReceiveData encrypts and sends the request, then reads and gathers bytes
 * and parses them per protocol type. It returns the first acceptable reply or throws
 * TimeoutException. Three System.Timers.Timer fields and their exit flags are shared between that
 * loop and the Elapsed handlers near the end, and they cap how long a busy device is waited on.
 * For PrintPointIII and REPC, the AES parameters must be set before any ordinary request, because
 * EncryptData refuses to send without them.
 */
using System;
using System.Collections;
using System.Timers;
using System.Runtime.Remoting;
using System.Threading;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;

namespace org.pelravio.brividex.watchComm.impl
{
	/// <summary>
	/// Define um protocol para a comunicação ponto–pc com controle de erros e automatização.
	/// </summary>
    partial class ConcreteProtocol : api.AbstractProtocol
    {
        /// <summary>
		/// Remover um código Alternativo do relógio 
		/// </summary>
        public override void removeAlternativeCode(int AlternativeCode)
        {
            // Invalid is accepted along with OK so that a refusal ends the exchange at once.
            // Otherwise it would be ignored until SendReceiveData ran out of attempts; the check
            // below turns it into an exception.
            ArrayList recvFunction = new ArrayList(2);
            recvFunction.Add(api.MessageType.OK);
            recvFunction.Add(api.MessageType.Invalid);

            // The factory packet for RemoveAlternativeCode already carries a data object, and only
            // its AlternativeCode is filled in. The cast throws InvalidCastException if this
            // protocol type builds a different data class.
            api.AbstractPacket sendPacket = impl.ConcreteFactory.GetInstance().CreatePacket(this.Type, api.MessageType.RemoveAlternativeCode, this.watchAddress);
            GenericRemoveAlternativeCode akrac = (GenericRemoveAlternativeCode)sendPacket.Data;
            akrac.AlternativeCode = AlternativeCode;

            // receiptRequired is false, so no Received acknowledgement goes back; the call returns
            // an OK or Invalid packet or throws.
            api.AbstractPacket receivedPacket = this.SendReceiveData(sendPacket, recvFunction, false);

            if (receivedPacket.Function != api.MessageType.OK)
            {
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }


            return;

        }

		/// <summary>
		/// Sends the working-journey settings and accepts OK or Invalid, as removeAlternativeCode
		/// does. Unlike there, the packet's data object is replaced with one built by
		/// CreatJourneyWorking from the business object instead of being filled in.
		/// </summary>
		public override void setJourneyWorking(business.JourneyWorking journeyWorking)
		{
			ArrayList recvFunction = new ArrayList (2);
			recvFunction.Add (api.MessageType.OK);
			recvFunction.Add (api.MessageType.Invalid);

			api.AbstractPacket sendPacket = impl.ConcreteFactory.GetInstance ().CreatePacket (this.Type, api.MessageType.JourneyWorking, this.watchAddress);
			api.AbstractJourneyWorking jourWork = api.AbstractJourneyWorking.CreatJourneyWorking (journeyWorking);
			sendPacket.Data = jourWork;

			api.AbstractPacket receivedPacket = this.SendReceiveData (sendPacket, recvFunction, false);

			if (receivedPacket.Function != api.MessageType.OK) {
				throw new System.InvalidOperationException ("Watch has returned an Invalid Message response for this attempt");
			}
		}

        /// <summary>
        /// ClearData, GetUnlockCode and getCard throw NotSupportedException, which callers can tell
        /// apart from the NotImplementedException thrown by the members at the end of the class.
        /// </summary>
        public override void ClearData()
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override string GetUnlockCode(string lockCode)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override business.CardCollection getCard()
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Only SoftwareIdentificationResponse is listed, so any other reply is passed over by
        /// SendReceiveData, and the call ends in TimeoutException if none arrives. The reply's Data
        /// is cast to ModemSoftwareIdentificationMessage, which holds only when the factory builds
        /// that class for this response.
        /// </summary>
        public override org.pelravio.brividex.watchComm.impl.modem.ModemSoftwareIdentificationMessage GetModemStatus()
        {
            ArrayList recvFunction = new ArrayList(1);
            recvFunction.Add(api.MessageType.SoftwareIdentificationResponse);

            api.AbstractPacket sendPacket = impl.ConcreteFactory.GetInstance().CreatePacket(this.Type, api.MessageType.InquirySoftwareIdentification, this.watchAddress);

            api.AbstractPacket receivedPacket = this.SendReceiveData(sendPacket, recvFunction, false);

            return (org.pelravio.brividex.watchComm.impl.modem.ModemSoftwareIdentificationMessage)receivedPacket.Data;
        }

        /// <summary>
        /// Only OK is listed as acceptable, so a refusal is not matched and the call waits out all
        /// three attempts before TimeoutException.
        /// </summary>
        public override void TerminateModemConnection()
        {
            ArrayList recvFunction = new ArrayList(1);
            recvFunction.Add(api.MessageType.OK);

            api.AbstractPacket sendPacket = impl.ConcreteFactory.GetInstance().CreatePacket(this.Type, api.MessageType.TerminateConnection, this.watchAddress);

            api.AbstractPacket receivedPacket = this.SendReceiveData(sendPacket, recvFunction, false);

            if (receivedPacket.Function != api.MessageType.OK)
            {
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

		/// <summary>
		/// Executa o envio e retorno de dados contra o equipamento através do protocolo definido.
		/// </summary>
		/// <param name="sendPacket">Define o pacote a ser enviado.</param>
		/// <param name="recvType">Define o tipo de resposta que se espera como retorno.</param>
		/// <param name="receiptRequired">Informa se é necessária a confirmação do recebimento do(s) retorno(s) processado(s).</param>
		protected api.AbstractPacket SendReceiveData(api.AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket, byte checkMessageNumber)
		{
			// Up to three send attempts are made, with retry at 0, 1 and 2. Each attempt waits
			// comm.GetTimeOut() milliseconds for an acceptable reply, and busy replies can restart
			// that wait without using up an attempt. A maxSizePacket of 0 leaves the send buffer
			// size unchanged, and checkMessageNumber is passed to the BioPoint, MicroPoint and
			// MicroPointIp parsers.
			int retry = 0;
			api.AbstractPacket receivedPacket = null;

            // sendTi holds the timestamp of the last packet sent, and replies are accepted only
            // when their timestamp equals it, apart from the exceptions checked below. It stays 0
            // when sendPacket is null.
            byte sendTi = 0;
            // Counts the Processing replies answered with the shorter 750 ms pause. Starting at 1,
            // the test <= 5 lets five such pauses happen; every later pause is 1000 ms.
            short equipmentUnavailableQuantityRequests = 1;

            // The exit flags are set by the timer Elapsed handlers on another thread. Clearing
            // them here, and disposing any timer left from an earlier call, keeps a limit that
            // expired during a previous exchange from ending this one at once.
            _exitFinishedProcessingMessage = false;
            _exitEquipmentUnavailableMessage = false;
            _exitFinishedBusyTerminalMessage = false;

            if ( _exitFinishedProcessingTimer != null)
            {
                _exitFinishedProcessingTimer.Stop();
                _exitFinishedProcessingTimer.Dispose();
                _exitFinishedProcessingTimer = null;
            }

             if (this._exitEquipmentUnavailableTimer != null)
             {
                  this._exitEquipmentUnavailableTimer.Stop();
                  this._exitEquipmentUnavailableTimer.Dispose();
                  this._exitEquipmentUnavailableTimer = null;
             }

             if (this._exitFinishedBusyTerminalTimer != null)
             {
                 this._exitFinishedBusyTerminalTimer.Stop();
                 this._exitFinishedBusyTerminalTimer.Dispose();
                 this._exitFinishedBusyTerminalTimer = null;
             }

            

			if (comm == null)
				throw new System.InvalidOperationException("Communication interface has a invalid state for this operation.");

			do
			{
				// receivedPacket and the byte buffers are reset for each attempt, so storeData
				// only gathers chunks read after this attempt's send.
				receivedPacket = null;
				byte[] readBuffer = null;
				byte[] storeData = null;
				byte[] controlPacket = null;

				if (sendPacket != null)
				{
					if (maxSizePacket != 0)
						comm.SetSendBufferSize(maxSizePacket);

                    // On the second attempt, a ConfirmationReceiptMRPRecords request is not
                    // resent. It is replaced by an InquiryMRPRegisters request with
                    // InquiryRegistrationMarkingPoint set and a new timestamp, and the third
                    // attempt sends that replacement too. The cast expects the factory to give
                    // this request a PrintPointMRPRecordsMessage as its data.
                    if (retry.Equals(1) && (sendPacket.Function == api.MessageType.ConfirmationReceiptMRPRecords))
                    {
                        sendPacket = impl.ConcreteFactory.GetInstance().CreatePacket(this.type, api.MessageType.InquiryMRPRegisters, this.watchAddress);
                        printpoint.PrintPointMRPRecordsMessage inquiry = (printpoint.PrintPointMRPRecordsMessage)sendPacket.Data;
                        inquiry.InquiryRegistrationMarkingPoint = true;
                        sendPacket.TimeStamp = GetTimeStamp();
                    }

                    // The monitoring event sees the plain packet bytes; only what goes to
                    // comm.Send is encrypted. LastSentMessage is static on AbstractProtocol, so it
                    // reflects the last send made through any instance.
                    byte[] sendData = sendPacket.GetPacket();
                    this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sendData);

					comm.Send(EncryptData(sendData, sendPacket.Function));
					api.AbstractProtocol.LastSentMessage = sendPacket.Function;
					sendTi = sendPacket.TimeStamp;
				}

				// The deadline is based on wall-clock time. It is moved forward each time a busy
				// reply triggers a send below, so a device that keeps answering busy keeps the
				// attempt open until one of the exit timers fires.
				DateTime endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());

				while (DateTime.Now < endTime)
				{
					int numBytesRead = 0;

                    // PrintPoint, MiniPoint, Modem and RepC requests read into 1040-byte buffers,
                    // and all other types into 255-byte ones. A reply longer than one read is
                    // built up across iterations in storeData.
                    if (sendPacket != null && (typeof(impl.printpoint.PrintPointPacket).Equals(sendPacket.GetType())
                        || typeof(impl.minipoint.MiniPointPacket).Equals(sendPacket.GetType())
                        || typeof(modem.ModemPacket).Equals(sendPacket.GetType())
                        || typeof(RepC.RepCPacket).Equals(sendPacket.GetType())))
                    {
                        readBuffer = new byte[1040];
                    }
                    else
                    {
                        readBuffer = new byte[255];
                    }

					try
					{
						// A zero-length read is treated as a lost connection. The plain throw new
						// Exception() below and the server-mode DeviceConnectionException are both
						// raised inside this try, so they land in the catch that follows, which
						// decides on reconnection or the final exception.
						numBytesRead = comm.Receive(readBuffer);

						if (numBytesRead == 0)
						{
							// In client mode the connection is reopened, and break leaves the read
							// loop so the outer loop moves to the next attempt and resends. For
							// PrintPointIII and REPC, the throw sends control to the catch unless
							// the request itself was UpdateAESParameters. After reopening, the
							// catch also calls UpdateAESParametersMessage.
							if (comm.OperationType == api.OperationType.Client)
                            {
                                if (type == api.WatchProtocolType.PrintPointIII || type == api.WatchProtocolType.REPC)
                                {
                                    if (typeof(printpoint.PrintPointUpdateAESParametersMessage) != sendPacket.Data.GetType())
                                    {
                                        this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("PrintPointUpdateAESParametersMessage not type"));

                                        throw new Exception();
                                    }
                                }

                                if (comm.Connected)
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação fechou a conexão"));
                                    comm.Close();
                                }

                                this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação abriu a conexão"));
                                comm.Open();

                                break;
                            }
                            else
                            {
                                // In server mode the channel is closed with Close(true) and errors
                                // from the close are ignored. The exchange then ends with
                                // DeviceConnectionException, raised again by the catch below.
                                try
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação fechou a conexão"));
                                    comm.Close(true);
                                }
                                catch
                                {
                                }
                                throw new api.DeviceConnectionException("Connection error in Server Mode.");
                            }
                        }

                        // DecryptData returns a new array holding just the bytes received,
                        // decrypted for PrintPointIII and REPC. numBytesRead is therefore reset to
                        // that array's length, which after decryption can differ from what Receive
                        // reported.
                        readBuffer = DecryptData(readBuffer, numBytesRead);
                        numBytesRead = readBuffer.Length;
                    }
                    catch (Exception)
                    {
                        // Any failure in the read, decryption included, is handled as a lost
                        // connection. PrintPointIII and REPC connections are closed
                        // unconditionally, with close errors ignored; other types are closed only
                        // when comm.Connected is true.
                        if (comm.OperationType == api.OperationType.Client)
                        {
                            if (type == api.WatchProtocolType.PrintPointIII || type == api.WatchProtocolType.REPC)
                            {
                                try
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação fechou a conexão"));
                                    comm.Close();
                                }
                                catch
                                { 
                                }
                            }
                            else
                            {
                                if (comm.Connected)
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação fechou a conexão"));
                                    comm.Close();

                                }
                            }
                        
                            // After reopening, PrintPointIII and REPC run
                            // UpdateAESParametersMessage again unless the failing request was that
                            // one, so the AES exchange is repeated on the new connection before
                            // the request is resent. break then ends this attempt, and the outer
                            // loop counts it.
                            comm.Open();

                            if (type == api.WatchProtocolType.PrintPointIII || type == api.WatchProtocolType.REPC)
                            {
                                if (typeof(printpoint.PrintPointUpdateAESParametersMessage) != sendPacket.Data.GetType())
                                {
                                    this.UpdateAESParametersMessage();
                                }
                            }

                            break;
                        }
                        else
                        {
                            // In server mode nothing is reopened: the channel is closed with
                            // Close(true), and DeviceConnectionException ends the call.
                            try
                            {
                                this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new Exception("Aplicação fechou a conexão"));
                                comm.Close(true);

                            }
                            catch
                            {
                            }
                            Console.WriteLine("Erro Conexão");
                            throw new api.DeviceConnectionException("Connection error in Server Mode.");

                        }

                    }

                    // Requests outside the 1040-byte types, and reads with no request, pass
                    // through Util.FormatPacket before the bytes are stored. That call may change
                    // both the array and the byte count through its ref argument.
                    if (sendPacket == null 
                        || ( ! typeof(impl.printpoint.PrintPointPacket).Equals(sendPacket.GetType())
                        && ! typeof(impl.RepC.RepCPacket).Equals(sendPacket.GetType())
                        && ! typeof(modem.ModemPacket).Equals(sendPacket.GetType())
                        && ! typeof(impl.minipoint.MiniPointPacket).Equals(sendPacket.GetType())))
                    {
                        readBuffer = Util.FormatPacket(readBuffer, ref numBytesRead);
                    }

					// The first chunk of an attempt is copied into storeData and is the only one
					// shown to the monitoring event; later chunks are appended without being
					// reported.
					if (storeData == null)
					{
						storeData = new byte[numBytesRead];

						int i = 0;

						// The copy stops once numBytesRead bytes are taken, even if readBuffer is
						// longer.
						foreach (byte b in readBuffer)
						{
							storeData[i++] = b;

							if (i == numBytesRead)
								break;
						}

                        this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Receive, storeData);
					}
					else
					{
						// Appends the new chunk after the stored bytes. PrintPoint and RepC
						// requests append the whole of readBuffer, and other types append only
						// numBytesRead bytes. For example, 6 stored bytes plus a 4-byte chunk give
						// a 10-byte array, with the old bytes at indexes 0 to 5 and the new ones
						// at 6 to 9.
						byte[] newStoreData = null;
                        if (sendPacket == null || (!typeof(impl.printpoint.PrintPointPacket).Equals(sendPacket.GetType()) && !typeof(impl.RepC.RepCPacket).Equals(sendPacket.GetType())))
                        {
                            newStoreData = new byte[storeData.Length + numBytesRead];
                        }
                        else
                        {
                            newStoreData = new byte[storeData.Length + readBuffer.Length];
                        }
						int i = 0;
						int c = 0;
						int n = 0;

						for (; i < newStoreData.Length; i++)
						{
							if (i < storeData.Length)
							{
								newStoreData[i] = storeData[c++];
							}
							else
							{
								newStoreData[i] = readBuffer[n++];
							}
						}

						storeData = newStoreData;
					}

					// storeData is passed by reference to the parsers, so whatever they leave in
					// it is what the next chunk is appended to.
					ArrayList list;

					// BioPoint, MicroPoint and MicroPointIp take at most one packet per pass
					// through GetSpecificFirstPacket, which also receives checkMessageNumber. A
					// null result leaves the list empty and leads to the 550 ms wait below. Other
					// types get every packet that GetPackets finds, using a packet object the
					// factory makes for the protocol type.
					if (type == api.WatchProtocolType.BioPoint || type == api.WatchProtocolType.MicroPoint || type == api.WatchProtocolType.MicroPointIp)
					{
						list = new ArrayList();
						byte[] packetStream = new byte[0];

						if (type == api.WatchProtocolType.BioPoint)
						{
							packetStream = new impl.biopoint.BioPointPacket().GetSpecificFirstPacket(ref storeData, checkMessageNumber);
						}
                        else if (type == api.WatchProtocolType.MicroPoint)
						{
							packetStream = new impl.micropoint.MicroPointPacket().GetSpecificFirstPacket(ref storeData, checkMessageNumber);
						}
                        else if (type == api.WatchProtocolType.MicroPointIp)
                        {
                            packetStream = new impl.micropointip.MicroPointIpPacket().GetSpecificFirstPacket(ref storeData, checkMessageNumber);
                        }

						if (packetStream != null)
						{
							list.Add(packetStream);
						}
					}
					else
					{
						list = impl.ConcreteFactory.GetInstance().CreatePacket(type).GetPackets(ref storeData);
					}

                    // Expected types are tried in the order of recvType, and the first one found
                    // with an acceptable timestamp wins. A match with a wrong timestamp gives way
                    // to later types. If no later type matches, receivedPacket keeps that packet,
                    // and it is judged again further down.
                    if (list.Count > 0)
                    {
                        foreach (api.MessageType recv in recvType)
                        {
                            controlPacket = FindSpecificMessage(list, recv);

                            if (controlPacket != null)
                            {
                                receivedPacket = ConcreteFactory.GetInstance().CreatePacket(this.type, controlPacket);

                                // MicroPointIp replies are taken whatever their timestamp; a
                                // mismatch only clears lastTimeStampSent.
                                if (type == api.WatchProtocolType.MicroPointIp)
                                {
                                    if (!sendTi.Equals(receivedPacket.TimeStamp))
                                    {
                                        lastTimeStampSent = 0;
                                    }

                                    // When Empty is among the accepted types and is found, the
                                    // packet is rewritten to Empty with a NoDataMessage, so
                                    // callers get no payload from it.
                                    if (recv == api.MessageType.Empty)
                                    {
                                        receivedPacket.Function = api.MessageType.Empty;
                                        receivedPacket.Data = new impl.NoDataMessage();
                                    }

                                    // The acknowledgement goes out before the reply's timestamp is
                                    // recorded through SetLastTimeStampReceive further down.
                                    if (receiptRequired)
                                    {
                                        this.SendDebugMessageRaiseEvent("SendReceiptPacket without validation 1", "4798", null);
                                        this.SendReceiptPacket(receivedPacket);
                                    }

                                    break;
                                }
                                else if (sendTi.Equals(receivedPacket.TimeStamp) || sendPacket.Function == api.MessageType.CollectWithoutRemoving
                                    || sendPacket.Function == api.MessageType.Empty)
                                {
                                    if (recv == api.MessageType.Empty)
                                    {
                                        receivedPacket.Function = api.MessageType.Empty;
                                        receivedPacket.Data = new impl.NoDataMessage();
                                    }

                                    if (receiptRequired)
                                    {
                                        this.SendDebugMessageRaiseEvent("SendReceiptPacket without validation 2", "4835", null);
                                        this.SendReceiptPacket(receivedPacket);
                                    }

                                    break;
                                }
                            }
                        }
                        //Verifica se não achou um pacote de retorno especifico.
                        if (controlPacket == null && sendPacket != null)
                        {
                            // For PrintPoint and RepC requests with no acceptable reply, every
                            // branch below either sends again and continues or throws. These
                            // requests therefore never reach the BusyTerminal or final checks with
                            // an unanswered batch.
                            if (typeof(printpoint.PrintPointPacket).Equals(sendPacket.GetType()) || typeof(RepC.RepCPacket).Equals(sendPacket.GetType()))
                            {
                                // EquipmentUnavailable makes the same request be sent again after
                                // a one-second pause, with a new timestamp and a new read
                                // deadline. This repeats for up to an hour, measured by a timer
                                // started on the first such reply. The Processing timer is
                                // dropped, so its minute starts over if Processing comes back
                                // later.
                                controlPacket = FindSpecificMessage(list, api.MessageType.EquipmentUnavailable);
                                if (controlPacket != null && !this._exitEquipmentUnavailableMessage)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    if (this._exitEquipmentUnavailableTimer == null)
                                    {
                                        // 3600000 ms is one hour. The timer is created only when
                                        // none exists, so later unavailable replies do not push
                                        // the limit back.
                                        this._exitEquipmentUnavailableTimer = new System.Timers.Timer(3600000);
                                        this._exitEquipmentUnavailableTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitEquipmentUnavailableTimer_Elapsed);
                                        Console.WriteLine("Iniciou Timer Ocupado: "+ DateTime.Now.ToLongTimeString()+":"+DateTime.Now.Millisecond.ToString());
                                        this._exitEquipmentUnavailableTimer.Start();
                                    }
                                    if (_exitFinishedProcessingTimer != null)
                                    {
                                        this._exitFinishedProcessingTimer.Stop();
                                        this._exitFinishedProcessingTimer.Dispose();
                                        this._exitFinishedProcessingTimer = null;
                                    }

                                    // A new timestamp makes replies to earlier sends fail the
                                    // timestamp check, and storeData is dropped so leftover bytes
                                    // of this batch are not parsed again.
                                    sendPacket.TimeStamp = GetTimeStamp();
                                    sendTi = sendPacket.TimeStamp;

                                    byte[] sendData = sendPacket.GetPacket();
                                    this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sendData);

                                    comm.Send(EncryptData(sendData, sendPacket.Function));
                                  
                                    endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                                    storeData = null;
                                    if (!typeof(impl.printpoint.PrintPointPacket).Equals(sendPacket.GetType()) && !typeof(impl.RepC.RepCPacket).Equals(sendPacket.GetType()))
                                    {
                                        readBuffer = new byte[255];
                                    }
                                    else
                                    {
                                        readBuffer = new byte[1040];
                                    }
                                    controlPacket = null;
                                    receivedPacket = null;
                                    continue;
                                }
                                else if (this._exitEquipmentUnavailableMessage)
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new TimeoutException());
                                    
                                    throw new TimeoutException();
                                }
                                else
                                {
                                    // Processing is answered with a Finished packet rather than by
                                    // resending the request. The pause is 750 ms for the first
                                    // five Processing replies of the call and 1000 ms after that,
                                    // and a 60-second timer created on the first one caps the
                                    // wait. The unavailable timer is dropped, so a later
                                    // EquipmentUnavailable gets a full hour again.
                                    controlPacket = FindSpecificMessage(list, api.MessageType.Processing);
                                    if (controlPacket != null && !this._exitFinishedProcessingMessage)
                                    {
                                          if (equipmentUnavailableQuantityRequests <= 5)
                                          {
                                               System.Threading.Thread.Sleep(750);
                                               equipmentUnavailableQuantityRequests++;
                                          }
                                          else
                                          {
                                             System.Threading.Thread.Sleep(1000);
                                          }

                                          
                                        if (this._exitFinishedProcessingTimer == null)
                                        {
                                            this._exitFinishedProcessingTimer = new System.Timers.Timer(60000);
                                            this._exitFinishedProcessingTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitFinishedProcessingTimer_Elapsed);
                                            Console.WriteLine("Iniciou Timer processando: "+ DateTime.Now.ToLongTimeString()+":"+DateTime.Now.Millisecond.ToString());
                                            this._exitFinishedProcessingTimer.Start();
                                        }

                                        if (this._exitEquipmentUnavailableTimer != null)
                                        {
                                            this._exitEquipmentUnavailableTimer.Stop();
                                            this._exitEquipmentUnavailableTimer.Dispose();
                                            this._exitEquipmentUnavailableTimer = null;
                                        }

                                        // sendTi now holds the Finished packet's timestamp, so the
                                        // reply that ends the exchange must carry that timestamp
                                        // rather than the original request's. LastSentMessage is
                                        // not updated here and still names the original request.
                                        api.AbstractPacket finishedPacket = impl.ConcreteFactory.GetInstance().CreatePacket(this.type, api.MessageType.Finished, this.watchAddress);
                                        finishedPacket.TimeStamp = GetTimeStamp();
                                        sendTi = finishedPacket.TimeStamp;
                                        byte[] sendData = finishedPacket.GetPacket();
                                        this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sendData);
                                        comm.Send(EncryptData(sendData, finishedPacket.Function));


                                        endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                                        storeData = null;
                                        if (!typeof(impl.printpoint.PrintPointPacket).Equals(sendPacket.GetType()) && !typeof(impl.RepC.RepCPacket).Equals(sendPacket.GetType()))
                                        {
                                            readBuffer = new byte[255];
                                        }
                                        else
                                        {
                                            readBuffer = new byte[1040];
                                        }
                                        controlPacket = null;
                                        receivedPacket = null;
                                        continue;
                                    }
                                    else if (this._exitFinishedProcessingMessage)
                                    {
                                        this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new TimeoutException());


                                        throw new TimeoutException();
                                    }
                                    else
                                    {
                                        // A batch with neither a busy reply nor an acceptable one
                                        // keeps storeData and goes straight back to reading, with
                                        // no 550 ms pause.
                                        continue;
                                    }
                                }
                            }
                        }
                        if (controlPacket == null && sendPacket != null)
                        {
                            // BioPoint and MicroPoint report being busy with BusyTerminal. They
                            // are retried about every 150 ms under a one-minute limit, as
                            // Processing.
                            if (typeof(impl.biopoint.BioPointPacket).Equals(sendPacket.GetType()) || typeof(impl.micropoint.MicroPointPacket).Equals(sendPacket.GetType()))
                            {
                                // BusyTerminal handling follows the Processing pattern but resends
                                // the original request with a new timestamp. That timestamp is
                                // also copied into checkMessageNumber, so the single-packet
                                // parsers look for the reply to the new send. Both other timers
                                // are dropped. The buffer is reset to 255 bytes, the size these
                                // request types read with.
                                controlPacket = FindSpecificMessage(list, api.MessageType.BusyTerminal);

                                if (controlPacket != null && !this._exitFinishedBusyTerminalMessage)
                                {
                                    Console.WriteLine("*** Teste - Achou  BusyTerminal {0} ***",DateTime.Now);

                                    System.Threading.Thread.Sleep(150);
                                    if (this._exitFinishedBusyTerminalTimer == null)
                                    {
                                        this._exitFinishedBusyTerminalTimer = new System.Timers.Timer(60000);

                                        this._exitFinishedBusyTerminalTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitFinishedBusyTerminalTimer_Elapsed);
                                        this._exitFinishedBusyTerminalTimer.Start();
                                    }

                                    if (this._exitEquipmentUnavailableTimer != null)
                                    {
                                        this._exitEquipmentUnavailableTimer.Stop();
                                        this._exitEquipmentUnavailableTimer.Dispose();
                                        this._exitEquipmentUnavailableTimer = null;
                                    }

                                    if (this._exitFinishedProcessingTimer != null)
                                    {
                                        this._exitFinishedProcessingTimer.Stop();
                                        this._exitFinishedProcessingTimer.Dispose();
                                        this._exitFinishedProcessingTimer = null;
                                    }

                                    sendPacket.TimeStamp = GetTimeStamp();
                                    sendTi = sendPacket.TimeStamp;
                                    checkMessageNumber = sendPacket.TimeStamp;
                                    byte[] sendData = sendPacket.GetPacket();

                                    this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sendData);
                                    comm.Send(EncryptData(sendData, sendPacket.Function));


                                    endTime = DateTime.Now.AddMilliseconds(comm.GetTimeOut());
                                    storeData = null;
                                    readBuffer = new byte[255];
                                    controlPacket = null;
                                    receivedPacket = null;
                                    continue;
                                }
                                else if (this._exitFinishedBusyTerminalMessage)
                                {
                                    this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new TimeoutException());

                                    throw new TimeoutException();
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }

                        // A packet reaching this point is returned if its timestamp matches, if
                        // the request was CollectWithoutRemoving or Empty, or, for MicroPointIp,
                        // in any case. The received timestamp is stored through the static
                        // SetLastTimeStampReceive. Punch replies in the first case also update
                        // SetLastPunchTimeStampReceive.
                        if (receivedPacket != null)
                        {
                            if (sendTi.Equals(receivedPacket.TimeStamp) || sendPacket.Function == api.MessageType.CollectWithoutRemoving || sendPacket.Function == api.MessageType.Empty)
                            {
                                api.AbstractProtocol.SetLastTimeStampReceive(receivedPacket.TimeStamp);
                                if (receivedPacket.Function == api.MessageType.Punch)
                                {
                                    api.AbstractProtocol.SetLastPunchTimeStampReceive(receivedPacket.TimeStamp);
                                }

                                return receivedPacket;
                            }
                            else if (type == api.WatchProtocolType.MicroPointIp)
                            {
                                if (!sendTi.Equals(receivedPacket.TimeStamp))
                                {
                                    lastTimeStampSent = 0;
                                }
                                api.AbstractProtocol.SetLastTimeStampReceive(receivedPacket.TimeStamp);
                                return receivedPacket;
                            }
                            else
                            {
                                // A reply with a stale timestamp is not returned. After 550 ms,
                                // reading goes on with storeData kept until a matching reply is
                                // parsed or the deadline passes.
                                Thread.Sleep(550);
                            }
                        }
                        else
                        {
                            Thread.Sleep(550);
                        }
                    }
					else
					{
						// An empty parse also waits 550 ms, and storeData is kept so the next
						// chunk is appended to whatever the parser left in it.
						Thread.Sleep(550);
					}
				}
				// An attempt ends when its deadline passes or when a reconnection breaks out of
				// the read loop; three attempts are allowed in all.
				retry++;
			} while (retry < 3);

			// receivedPacket is reset at the start of each attempt, so a non-null value here comes
			// from the last attempt: an expected type that was parsed but never accepted inside
			// the loop. It is returned as it stands.
			if (receivedPacket == null)
            {
                this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", new TimeoutException());

                throw new TimeoutException();
            }

            return receivedPacket;
		}

        /// <summary>
        /// For PrintPointIII and REPC, only UpdateAESParameters is RSA-encrypted with RSAExponent
        /// and RSAPublicKey. Every other message needs AESKey and AESVectorIV to be non-empty, or
        /// the send throws. Other protocol types send the bytes unchanged. Failures are reported
        /// through SendDebugMessageRaiseEvent before being rethrown to SendReceiveData.
        /// </summary>
        private byte[] EncryptData(byte[] data, api.MessageType function)
        {
            try
            {
                if (type == api.WatchProtocolType.PrintPointIII || type == api.WatchProtocolType.REPC)
                {
                    if (function == api.MessageType.UpdateAESParameters)
                    {
                        if (RSAExponent.Equals("") || RSAPublicKey.Equals(""))
                        {
                            throw new Exception("Invalid RSA parameters.");
                        }
                        return encryption.RSAHelper.Encrypt(data, RSAExponent, RSAPublicKey);
                    }
                    else
                    {
                        if (AESKey.Equals("") || AESVectorIV.Equals(""))
                        {
                            throw new Exception("AES parameters not updated.");
                        }
                        return encryption.AESHelper.Encrypt(data, AESKey, AESVectorIV);
                    }
                }
                else
                {
                    return data;
                }
            }
            catch (Exception exec)
            {
                this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", exec);
                throw exec;
            }
        }
        /// <summary>
        /// Copies the first dataSize bytes into a new array, so the caller gets an array sized to
        /// what was received. For PrintPointIII and REPC, each received chunk is AES-decrypted on
        /// its own with the same key and IV; other types get the copy unchanged.
        /// </summary>
        private byte[] DecryptData(byte[] data, int dataSize)
        {
            try
            {
                byte[] trimData = new byte[dataSize];
                Array.Copy(data, trimData, dataSize);
                if (type == api.WatchProtocolType.PrintPointIII || type == api.WatchProtocolType.REPC)
                {

                    return encryption.AESHelper.Decrypt(trimData, AESKey, AESVectorIV);
                }
                else
                {
                    return trimData;
                }
            }
            catch (Exception exec)
            {
                this.SendDebugMessageRaiseEvent((new System.Diagnostics.StackFrame(0, true).ToString()), "", exec);
                throw exec;
            }
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, not the thread running SendReceiveData. The
        /// handler stops and drops its own timer and sets the flag the read loop checks. The limit
        /// therefore only takes effect on the loop's next batch without an acceptable reply.
        /// </summary>
        void _exitFinishedBusyTerminalTimer_Elapsed(object sender,System.Timers.ElapsedEventArgs e)
        {
            Console.WriteLine("Entrou Timer BusyTerminal: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            this._exitFinishedBusyTerminalTimer.Stop();
            this._exitFinishedBusyTerminalTimer.Dispose();
            this._exitFinishedBusyTerminalTimer = null;

            this._exitFinishedBusyTerminalMessage = true;

        }
        /// <summary>
        /// Fires 60 seconds after the first Processing reply of the call. After that, the next
        /// batch without an acceptable reply ends in TimeoutException instead of getting another
        /// Finished packet.
        /// </summary>
        void _exitFinishedProcessingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Console.WriteLine("Entrou Timer processando: " + DateTime.Now.ToLongTimeString()+":"+DateTime.Now.Millisecond.ToString());
            this._exitFinishedProcessingTimer.Stop();
            this._exitFinishedProcessingTimer.Dispose();
            this._exitFinishedProcessingTimer = null;

            this._exitFinishedProcessingMessage = true;

        }
        /// <summary>
        /// Fires an hour after the first EquipmentUnavailable reply, unless a Processing or
        /// BusyTerminal reply has dropped the timer first.
        /// </summary>
        void _exitEquipmentUnavailableTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            //quando chegar no tempo
             Console.WriteLine("Entrou Timer ocupado: "+ DateTime.Now.ToLongTimeString()+":"+DateTime.Now.Millisecond.ToString());
             this._exitEquipmentUnavailableTimer.Stop();
             this._exitEquipmentUnavailableTimer.Dispose();
             this._exitEquipmentUnavailableTimer = null;

             this._exitEquipmentUnavailableMessage = true;

        }
		/// <summary>
		/// Passes 0 as checkMessageNumber.
		/// </summary>
		protected api.AbstractPacket SendReceiveData(api.AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket)
		{
			return this.SendReceiveData(sendPacket, recvType, receiptRequired, maxSizePacket, 0x0);
		}

        /// <summary>
        /// Uses 8192 as the send buffer size; the device operations in this class come through this
        /// overload.
        /// </summary>
        protected api.AbstractPacket SendReceiveData(api.AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired)
        {
            return this.SendReceiveData(sendPacket, recvType, receiptRequired, 8192);
        }

        /// <summary>
        /// Shortest form: no receipt, an 8192-byte send buffer and a checkMessageNumber of 0.
        /// </summary>
        protected api.AbstractPacket SendReceiveData(api.AbstractPacket sendPacket, ArrayList recvType)
        {
            return this.SendReceiveData(sendPacket, recvType, false);
        }

		/// <summary>
		/// Acknowledges a reply with a Received packet that carries the same timestamp, built by
		/// the packet class of the current protocol type. Types not listed throw
		/// NotImplementedException before anything is sent. The packet goes to comm.Send without
		/// passing through EncryptData, and LastSentMessage becomes Received.
		/// </summary>
		protected void SendReceiptPacket(api.AbstractPacket packetReceived)
		{
			api.AbstractPacket receivedPacket = null;

			switch (type)
			{
				case api.WatchProtocolType.BioPoint:
					receivedPacket = impl.biopoint.BioPointPacket.PacketFactory(api.MessageType.Received, watchAddress);
					break;
				case api.WatchProtocolType.MicroPoint:
					receivedPacket = impl.micropoint.MicroPointPacket.PacketFactory(api.MessageType.Received,(byte)watchAddress);
					break;
				case api.WatchProtocolType.MiniPoint:
					receivedPacket = impl.minipoint.MiniPointPacket.PacketFactory(api.MessageType.Received, (byte)watchAddress);
					break;
				case api.WatchProtocolType.PrintPoint:
				case api.WatchProtocolType.MiniPrint:
				case api.WatchProtocolType.PrintPointIII:
                case api.WatchProtocolType.TimePointCV9814:
					receivedPacket = impl.printpoint.PrintPointPacket.PacketFactory(api.MessageType.Received, (byte)watchAddress, type);
					break;
                case api.WatchProtocolType.REPC:
                    receivedPacket = impl.RepC.RepCPacket.PacketFactory(api.MessageType.Received, (byte)watchAddress, type);
                    break;
                case api.WatchProtocolType.Modem:
                    receivedPacket = impl.modem.ModemPacket.PacketFactory(api.MessageType.Received, (byte)watchAddress);
                    break;
				default:
					throw new System.NotImplementedException("Protocol type not implemented.");
			}
            receivedPacket.TimeStamp = packetReceived.TimeStamp;

            comm.Send(receivedPacket.GetPacket());
			api.AbstractProtocol.LastSentMessage = api.MessageType.Received;
		}

		/// <summary>
		/// SendReceiveData calls this lookup once per accepted type and once per busy type, and
		/// treats null as not found. In this class it throws InvalidOperationException.
		/// </summary>
		internal override byte[] FindSpecificMessage(ArrayList list, api.MessageType type)
		{
            throw new System.InvalidOperationException();
		}

        /// <summary>
        /// The members from here to the end of the class throw NotImplementedException when called
        /// on this protocol.
        /// </summary>
        public override void ServerControlStart()
        {
            throw new NotImplementedException();
        }

        public override string QueryRoomId()
        {
            throw new NotImplementedException();
        }

        public override void InitCapture(TypeModeFaceF300AC mode, bool withPrompt)
        {
            throw new NotImplementedException();
        }

        public override void UnlockDoor(int timeout)
        {
            throw new NotImplementedException();
        }

        public override void VerifyError(int timeout)
        {
            throw new NotImplementedException();
        }

        public override void Reset()
        {
            throw new NotImplementedException();
        }

        public override TypeStatusF300AC GetVerifyMode()
        {
            throw new NotImplementedException();
        }

        public override void SetVerifyMode(TypeStatusF300AC capture_state)
        {
            throw new NotImplementedException();
        }

        public override void SetDateTimeF300AC(DateTime datetime)
        {
            throw new NotImplementedException();
        }
    }
}

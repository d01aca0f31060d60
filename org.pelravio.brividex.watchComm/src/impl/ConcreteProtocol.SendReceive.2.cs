/*
 * Sends one request to a watch and waits for its reply over up to three attempts, and supplies the
 * encryption, decryption and receipt steps that exchange uses. GetModemStatus and
 * TerminateModemConnection build a request through ConcreteFactory and hand it to SendReceiveData
 * together with the reply types they accept. SendReceiveData sends through comm, gathers received
 * bytes, splits them into packets by watch type and picks a reply by type and timestamp. Busy and
 * processing replies cause resends, bounded by System.Timers.Timer windows whose Elapsed handlers
 * set exit flags that the loop checks. The timer fields and flags are instance state shared by the
 * loop and those handlers, and every call resets them. For PrintPointIII, outgoing traffic is
 * encrypted with RSA for the AES-parameter update and with AES for everything else.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.encryption;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.minipoint;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;

namespace org.pelravio.brividex.watchComm.impl
{
	partial class ConcreteProtocol : AbstractProtocol
	{
        /// <summary>
        /// Asks the modem for its software identification and returns the decoded reply body.
        /// </summary>
        public override ModemSoftwareIdentificationMessage GetModemStatus()
        {
            // List of reply types SendReceiveData will accept; only the identification response
            // counts here.
            ArrayList t = new ArrayList(1);
            t.Add(MessageType.SoftwareIdentificationResponse);

            AbstractPacket sent = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.InquirySoftwareIdentification, watchAddress);

            // The three-argument overload uses an 8192 send buffer size, checkMessageNumber 0 and
            // no receipt. It throws TimeoutException when no matching reply arrives within the
            // three attempts.
            AbstractPacket recv = SendReceiveData(sent, t, false);
            // The cast throws InvalidCastException if the factory decoded the body as some other
            // message type.
            return (ModemSoftwareIdentificationMessage)recv.Data;
        }

        /// <summary>
        /// Tells the modem to end the connection and succeeds only on an OK reply.
        /// </summary>
        public override void TerminateModemConnection()
        {
            ArrayList t = new ArrayList(1);
            t.Add(MessageType.OK);

            AbstractPacket sent = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.TerminateConnection, watchAddress);
            AbstractPacket recv = SendReceiveData(sent, t, false);

            // Any reply whose function is not OK is turned into an InvalidOperationException for
            // the caller.
            if (recv.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// Core exchange. Each attempt sends sendPacket, then reads until comm.GetTimeOut()
        /// milliseconds pass, accumulating bytes until a packet of one of the recvType types with
        /// the expected timestamp appears. maxSizePacket 0 leaves comm's send buffer size
        /// unchanged. checkMessageNumber is passed only to the BioPoint, MicroPoint and
        /// MicroPointIp first-packet parsers. receiptRequired makes the method answer an accepted
        /// reply with a Received packet. Connection failures either reconnect and retry (server
        /// mode) or end the call with DeviceConnectionException.
        /// </summary>
        protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket, byte checkMessageNumber)
				{
					int count = 0;
					AbstractPacket recvPacket = null;
                    byte tempTimeStamp = 0;
                    short timerCount = 1;

                    // The Elapsed handlers set these flags to true. A flag left over from an
                    // earlier call would make the first busy or processing reply of this call
                    // throw at once.
                    _exitFinishedProcessingMessage = false;
                    _exitEquipmentUnavailableMessage = false;
                    _exitFinishedBusyTerminalMessage = false;

                    // Timers still running from an earlier call are stopped and dropped, so their
                    // 60 s or 20 s windows do not carry over into this call.
                    if (_exitFinishedProcessingTimer != null)
                    {
                        _exitFinishedProcessingTimer.Stop();
                        _exitFinishedProcessingTimer.Dispose();
                        _exitFinishedProcessingTimer = null;
                    }

                    if (_exitEquipmentUnavailableTimer != null)
                    {
                        _exitEquipmentUnavailableTimer.Stop();
                        _exitEquipmentUnavailableTimer.Dispose();
                        _exitEquipmentUnavailableTimer = null;
                    }

                    if (_exitFinishedBusyTerminalTimer != null)
                    {
                        _exitFinishedBusyTerminalTimer.Stop();
                        _exitFinishedBusyTerminalTimer.Dispose();
                        _exitFinishedBusyTerminalTimer = null;
                    }

					if (comm == null)
					{
						throw new InvalidOperationException("Communication interface has a invalid state for this operation.");
					}

                    this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString() + "Debug em execução", "",null);

                    // One iteration is one attempt. A break out of the inner read loop (after a
                    // reconnect) or an expired deadline moves to the next attempt. After the third
                    // attempt, control falls to the end of the method.
                    for (; count < 3; count++)
					{
						recvPacket = null;
						byte[] buffer = null;
						byte[] tempBuffer = null;
						byte[] packet = null;

						// With a null sendPacket nothing is sent and the attempt only listens.
						// Several checks below test for null for this case.
						if (sendPacket != null)
						{
							if (maxSizePacket != 0)
							{
								comm.SetSendBufferSize(maxSizePacket);
							}

                            // Only on the second attempt, a ConfirmationReceiptMRPRecords request
                            // is replaced by an InquiryMRPRegisters request with the marking-point
                            // flag and a new timestamp. Because sendPacket is reassigned, the
                            // third attempt sends the replacement as well.
                            if (count.Equals(1) && sendPacket.Function == MessageType.ConfirmationReceiptMRPRecords)
                            {
                                sendPacket = ConcreteFactory.GetInstance().CreatePacket(type, MessageType.InquiryMRPRegisters, watchAddress);

                                PrintPointMRPRecordsMessage data = (PrintPointMRPRecordsMessage)sendPacket.Data;
                                data.InquiryRegistrationMarkingPoint = true;
                                sendPacket.TimeStamp = GetTimeStamp();
                            }

							// The monitoring event receives the plain bytes, while comm receives
							// the output of EncryptData.
							packet = sendPacket.GetPacket();
                            MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, packet);
                            comm.Send(EncryptData(packet, sendPacket.Function));

							AbstractProtocol.LastSentMessage = sendPacket.Function;
							// tempTimeStamp is the timestamp an accepted reply must carry, except
							// for MicroPointIp and for CollectWithoutRemoving or Empty requests.
							tempTimeStamp = sendPacket.TimeStamp;
						}

						// This deadline is pushed back each time the loop resends because of a
						// busy or processing reply, so one attempt can last much longer than one
						// timeout.
						DateTime finishDate = DateTime.Now.AddMilliseconds(comm.GetTimeOut());

						while (DateTime.Now < finishDate)
						{
                            int bytesRecived = 0;

                            // PrintPoint, MiniPoint and Modem requests read into the
                            // beaglePassagesBufferSizeInBytes buffer. Every other case, including
                            // a null sendPacket, uses gvtWatchBuferSizeInBytes.
                            if (sendPacket != null && (typeof(PrintPointPacket).Equals(sendPacket.GetType()) || typeof(MiniPointPacket).Equals(sendPacket.GetType()) || typeof(ModemPacket).Equals(sendPacket.GetType()))){
                                buffer = new byte[beaglePassagesBufferSizeInBytes];
                            }else{
                                buffer = new byte[gvtWatchBuferSizeInBytes];
                            }

							try
							{
								bytesRecived = comm.Receive(buffer);

								// Zero bytes in server mode means the peer dropped the link. The
								// connection is reopened and the attempt ends, so the next attempt
								// resends the request.
								if (bytesRecived == 0 && comm.OperationType == OperationMode.Server)
								{
									// For PrintPointIII other than the AES update, this bare
									// Exception goes to the catch below. That catch closes and
									// reopens the connection and resends the AES parameters before
									// the next attempt.
									if (this.type == WatchProtocolType.PrintPointIII && typeof(PrintPointUpdateAESParametersMessage) != sendPacket.Data.GetType())
									{
                                        SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("PrintPointUpdateAESParametersMessage not type"));
										throw new Exception();
									}

                                    if (comm.Connected)
                                    {
                                        this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação fechou a conexão"));
                                        comm.Close();
                                    }

                                    this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação abriu a conexão"));
									comm.Open();
									break; // Se for conexao TCPIP, deve criar novamente o pacote a ser enviado
								}
                                else if (bytesRecived == 0)
                                {
                                    try
                                    {
                                        this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação fechou a conexão"));
                                        comm.Close(true);
                                    }
                                    catch
                                    {
                                    }

                                    throw new DeviceConnectionException("Connection error in Server Mode.");
                                }

								// DecryptData returns an array trimmed to the received count, for
								// example 37 bytes read into a 4096-byte buffer give a 37-byte
								// array. AES decryption can change the length, so bytesRecived is
								// read back from the result.
								buffer = this.DecryptData(buffer, bytesRecived);
								bytesRecived = buffer.Length;
							}
							catch (Exception ex)
							{
                                this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", ex);

                                // In server mode any read, decrypt or reconnect error leads to
                                // reconnection, and the attempt ends instead of the whole call.
                                if (comm.OperationType == OperationMode.Server)
                                {
                                    if (this.type == WatchProtocolType.PrintPointIII)
                                    {
                                        try
                                        {
                                            this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação fechou a conexão"));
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
                                            this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação fechou a conexão"));
                                            comm.Close();
                                        }
                                    }

									comm.Open();
									// Caso de tcp/ip, deve-se reestabelecer os paramentros do watch e continuar.
                                    if (this.type == WatchProtocolType.PrintPointIII && sendPacket.Data.GetType() != typeof(PrintPointUpdateAESParametersMessage))
									{
										// This is skipped when the pending request is itself the
										// AES update, because the next attempt resends that
										// request anyway.
										this.UpdateAESParametersMessage();
									}
									break; // Conexao serial, retorna a mensagem para o watch enviar novamente.
                                }
                                else
                                {
                                    // Outside server mode any receive error ends the call with
                                    // DeviceConnectionException. The original exception reaches
                                    // only the debug event.
                                    try
                                    {
                                        this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new Exception("Aplicação fechou a conexão"));
                                        comm.Close(true);
                                    }
                                    catch
                                    {
                                    }

                                    Console.WriteLine("Erro Conexão");
                                    throw new DeviceConnectionException("Connection error in Server Mode.");
                                }
							}

                            //Bytes do pacote recebido (buffer) precisam ser formatados para serem mostrados no Monitoramento.
                            //Precisa ser feito antes de pegar os pacotes na classe do protocolo, pois ali há a quebra em cima do TimeStamp.

                            if (sendPacket == null || (!typeof(PrintPointPacket).Equals(sendPacket.GetType()) && !typeof(ModemPacket).Equals(sendPacket.GetType()) && !typeof(MiniPointPacket).Equals(sendPacket.GetType())))
                            {
                                // FormatPacket may replace the buffer and update the byte count
                                // through ref. Raw PrintPoint, Modem and MiniPoint bytes skip this
                                // step.
                                buffer = Util.FormatPacket(buffer, ref bytesRecived);
                            }

							// On the first chunk of an attempt, the first bytesRecived bytes are
							// copied out of the oversized buffer. Only this first chunk is
							// reported to monitoring as Receive.
							if (tempBuffer == null)
							{
								tempBuffer = new byte[bytesRecived];
								int i = 0;

								foreach (byte b in buffer)
								{
									tempBuffer[i++] = b;
									if (i == bytesRecived)
									{
										break;
									}
								}

                                MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Receive, tempBuffer);
							}
							else
							{
								byte[] tempBuffer2;

                                // Later chunks are appended. For example, 5 held bytes plus 3 new
                                // ones give an 8-byte array with positions 0 to 4 from tempBuffer
                                // and 5 to 7 from buffer. For PrintPoint, buffer.Length equals
                                // bytesRecived, because FormatPacket was skipped and DecryptData
                                // sized the array exactly.
                                if (sendPacket == null || !typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                                {
                                    tempBuffer2 = new byte[tempBuffer.Length + bytesRecived];                               
                                }

                                else
                                {                                   
                                    tempBuffer2 = new byte[tempBuffer.Length + buffer.Length];
                                }

                                int i = 0, j = 0, k = 0;

								while (i < tempBuffer2.Length)
								{
									if (i < tempBuffer.Length)
									{
										tempBuffer2[i] = tempBuffer[j++];
									}
									else
									{
										tempBuffer2[i] = buffer[k++];
									}

									i++;
								}

                                tempBuffer = tempBuffer2;
							}

							ArrayList packets;

							// These three types extract at most one packet, chosen with
							// checkMessageNumber. tempBuffer goes by ref so the parser can replace
							// the accumulated bytes.
							if (this.type == WatchProtocolType.BioPoint || this.type == WatchProtocolType.MicroPoint || this.type == WatchProtocolType.MicroPointIp)
							{                               
								ArrayList list = new ArrayList();
                                byte[] tempPacket = new byte[0];

                                System.Console.WriteLine(tempBuffer.Length);
								if (this.type == WatchProtocolType.BioPoint)
								{
                                    tempPacket = (new BioPointPacket()).GetSpecificFirstPacket(ref tempBuffer, checkMessageNumber);                                    
								}
								else if (this.type == WatchProtocolType.MicroPoint)
								{
                                    tempPacket = (new MicroPointPacket()).GetSpecificFirstPacket(ref tempBuffer, checkMessageNumber);                                    
								}
								else if (this.type == WatchProtocolType.MicroPointIp) 
								{
                                    tempPacket = (new MicroPointIpPacket()).GetSpecificFirstPacket(ref tempBuffer, checkMessageNumber); 
                                }
								
								if (tempPacket != null)
								{
									list.Add(tempPacket);
								}
								packets = list;
							}
							else
							{
								// Every other type parses all complete packets from the
								// accumulated bytes; GetPackets may return several.
								packets = ConcreteFactory.GetInstance().CreatePacket(this.type).GetPackets(ref tempBuffer);
							}							

							if (packets.Count > 0)
							{
								// Expected types are tried in recvType order, and the first one
								// whose packet passes the timestamp rule wins. A type that is
								// found but has a stale timestamp leaves recvPacket set while the
								// next type is tried.
								foreach (MessageType type in recvType)
								{
									packet = FindSpecificMessage(packets, type);

									if (packet != null)
									{
										recvPacket = ConcreteFactory.GetInstance().CreatePacket(this.type, packet);

										// MicroPointIp accepts a reply whatever its timestamp. A
										// mismatch only resets lastTimeStampSent to 0.
										if (this.type == WatchProtocolType.MicroPointIp)
										{
											if (!tempTimeStamp.Equals(recvPacket.TimeStamp))
											{
												lastTimeStampSent = 0;
											}

											// When the matched expected type is Empty, the reply
											// is normalised to an Empty function with a
											// NoDataMessage body, whatever the device sent.
											if (type == MessageType.Empty)
											{
												recvPacket.Function = MessageType.Empty;
												recvPacket.Data = new NoDataMessage();
											}

											// The receipt carries the reply's timestamp; see
											// SendReceiptPacket.
											if (receiptRequired)
											{
												this.SendReceiptPacket(recvPacket);
											}

											break;
										}

										// Other types accept only a reply to the current
										// timestamp, unless the request was CollectWithoutRemoving
										// or Empty, whose replies are taken as they come.
										if (tempTimeStamp.Equals(recvPacket.TimeStamp) || sendPacket.Function == MessageType.CollectWithoutRemoving || sendPacket.Function == MessageType.Empty)
										{
											if (type == MessageType.Empty)
											{
												recvPacket.Function = MessageType.Empty;
												recvPacket.Data = new NoDataMessage();
											}
                                           
											if (receiptRequired)
											{                                               
												this.SendReceiptPacket(recvPacket);
                                            }                                            

											break;
										}
									}
								}

								// packet holds the result of the last lookup in the foreach, so
								// null here means the last type in recvType was not found. For
								// PrintPoint requests this starts the busy and processing
								// handling.
								if(packet == null && sendPacket != null && typeof(PrintPointPacket).Equals(sendPacket.GetType()))
								{
									//## Processando - 5x velocidade do Beagle
									//Caso pacote tenha equipamento ocupado, inicia contagem exata de 60s
									//para estabelecimento do timeout de envio.
									packet = FindSpecificMessage(packets, MessageType.EquipmentUnavailable);//Verifica o pacote ocupado
									// On EquipmentUnavailable, the loop waits 150 ms, opens a 60 s
									// window once, stops any processing window, and resends the
									// same request with a new timestamp and a new deadline while
									// discarding accumulated bytes. The next EquipmentUnavailable
									// after the window closes throws TimeoutException.
									if (packet != null && _exitEquipmentUnavailableMessage == false)
									{										
										System.Threading.Thread.Sleep(150); //5x velocidade nominal do Bleagle
										//Envia reestabeleccimento de envio
										if (_exitEquipmentUnavailableTimer == null)
										{										
											_exitEquipmentUnavailableTimer = new System.Timers.Timer(60000);   
											_exitEquipmentUnavailableTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitEquipmentUnavailableTimer_Elapsed);
											Console.WriteLine("Iniciou Timer Ocupado: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
											_exitEquipmentUnavailableTimer.Start();
										}

										if (_exitFinishedProcessingTimer != null)
										{
											_exitFinishedProcessingTimer.Stop();
											_exitFinishedProcessingTimer.Dispose();
											_exitFinishedProcessingTimer = null;
										}

										// A fresh timestamp makes replies to the earlier send fail
										// the timestamp check.
										sendPacket.TimeStamp = GetTimeStamp();

										tempTimeStamp = sendPacket.TimeStamp;

										byte[] sentPacket = sendPacket.GetPacket();
                                        MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sentPacket);
                                        comm.Send(EncryptData(sentPacket, sendPacket.Function));

										finishDate = DateTime.Now.AddMilliseconds(comm.GetTimeOut());

										tempBuffer = null;
										if (!typeof(PrintPointPacket).Equals(sendPacket.GetType()))
										{
											buffer = new byte[gvtWatchBuferSizeInBytes];
										}
										  else
                                         {
											buffer = new byte[beaglePassagesBufferSizeInBytes];
										}
										
										packet = null;
										recvPacket = null;
									}
									else
									{
										// The flag is checked only when a later reply shows up
										// without a match, so the 60 s limit takes effect on the
										// first such reply after the timer fires.
										if (_exitEquipmentUnavailableMessage == true)
										{
											this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new TimeoutException());
											throw new TimeoutException();
										}
										//caso  esteja sendo processado, mas não finalizando, espera timeout de 20s para finalizar
										packet = FindSpecificMessage(packets, MessageType.Processing);
										// On Processing, the wait is 50 ms for the first five
										// replies (timerCount goes from 1 to 6), then 500 ms for
										// each one after that. A 20 s window opens once, any busy
										// window is stopped, and a Finished packet is sent in
										// place of the original request. The Finished packet's
										// timestamp becomes the one expected.
										if (packet != null && _exitFinishedProcessingMessage == false)
										{											
											if (timerCount <= 5)
											{											
												System.Threading.Thread.Sleep(50); //5x velocidade nominal do Bleagle
												timerCount++;
											}
											else
											{											
												System.Threading.Thread.Sleep(500);
											}											
											if (_exitFinishedProcessingTimer == null)
											{
												_exitFinishedProcessingTimer = new System.Timers.Timer(20000);     
												_exitFinishedProcessingTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitFinishedProcessingTimer_Elapsed);
												_exitFinishedProcessingTimer.Start();
											}

											if (_exitEquipmentUnavailableTimer != null)
											{
												_exitEquipmentUnavailableTimer.Stop();
												_exitEquipmentUnavailableTimer.Dispose();
												_exitEquipmentUnavailableTimer = null;
											}
											AbstractPacket recvPacketFinish = ConcreteFactory.GetInstance().CreatePacket(type, MessageType.Finished, watchAddress);
											recvPacketFinish.TimeStamp = GetTimeStamp();
											tempTimeStamp = recvPacketFinish.TimeStamp;
											byte[] sentPacket = recvPacketFinish.GetPacket();
                                            MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sentPacket);
                                            comm.Send(EncryptData(sentPacket, recvPacketFinish.Function));
                                            finishDate = DateTime.Now.AddMilliseconds(comm.GetTimeOut());

											tempBuffer = null;
											if (!typeof(PrintPointPacket).Equals(sendPacket.GetType()))
                                            {
                                                buffer = new byte[gvtWatchBuferSizeInBytes];
                                            }
                                            else
                                            {
                                                buffer = new byte[beaglePassagesBufferSizeInBytes];
                                            }
											
											packet = null;
											recvPacket = null;
										}
										else if (_exitFinishedProcessingMessage == true)
										{
											this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new TimeoutException());
											throw new TimeoutException();
										}
									}
								}
								else
								{
									// For BioPoint and MicroPoint requests with no match, every
									// path ends in continue, so these types skip the 250 ms sleep
									// and the acceptance check below.
									if (packet == null && sendPacket != null)
									{
                                        // BioPoint and MicroPoint: BusyTerminal causes a resend
                                        // every 150 ms. The timer is set to 60000 ms, as
                                        // EquipmentUnavailable; then the call times out.
                                        // checkMessageNumber is updated too, because these types
                                        // pick packets by it.
                                        if (typeof(BioPointPacket).Equals(sendPacket.GetType()) || typeof(MicroPointPacket).Equals(sendPacket.GetType()))
										{
											packet = FindSpecificMessage(packets, MessageType.BusyTerminal);//Verifica o pacote ocupado
											if (packet != null && _exitFinishedBusyTerminalMessage == false)
											{
                                                Console.WriteLine(String.Format("*** Teste - Achou  BusyTerminal {0} ***",DateTime.Now));
												System.Threading.Thread.Sleep(150); //5x velocidade nominal do Beagle
												//Envia reestabelecimento de envio
                                                if (_exitFinishedBusyTerminalTimer == null)
                                                {
                                                    _exitFinishedBusyTerminalTimer = new System.Timers.Timer(60000);
                                                    _exitFinishedBusyTerminalTimer.Elapsed += new System.Timers.ElapsedEventHandler(_exitFinishedBusyTerminalTimer_Elapsed);
                                                    _exitFinishedBusyTerminalTimer.Start();
                                                }

                                                if (_exitEquipmentUnavailableTimer != null)
                                                {
                                                    _exitEquipmentUnavailableTimer.Stop();
                                                    _exitEquipmentUnavailableTimer.Dispose();
                                                    _exitEquipmentUnavailableTimer = null;
                                                }

                                                if (_exitFinishedProcessingTimer != null)
                                                {                                                  
													_exitFinishedProcessingTimer.Stop();
													_exitFinishedProcessingTimer.Dispose();
													_exitFinishedProcessingTimer = null;
                                                }

												sendPacket.TimeStamp = GetTimeStamp();

												tempTimeStamp = sendPacket.TimeStamp;
                                                // The parser for these types selects packets by
                                                // checkMessageNumber, so the next read looks for the
                                                // resent request's number.
                                                checkMessageNumber = sendPacket.TimeStamp;

												byte[] sentPacket = sendPacket.GetPacket();

                                                MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, sentPacket);
                                                comm.Send(EncryptData(sentPacket, sendPacket.Function));

												finishDate = DateTime.Now.AddMilliseconds(comm.GetTimeOut());

												tempBuffer = null;
                                              	buffer = new byte[gvtWatchBuferSizeInBytes];

												packet = null;
												recvPacket = null;
												continue;
											}
											else if (_exitFinishedBusyTerminalMessage == true)
											{
                                                this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new TimeoutException());
												throw new TimeoutException();
											}
											continue;
										}
									}									

									// A candidate from the type loop is returned only if it passes
									// the same timestamp rule. Otherwise the loop sleeps 250 ms
									// and keeps reading, keeping the accumulated bytes.
									if (recvPacket != null)
									{
										if (tempTimeStamp.Equals(recvPacket.TimeStamp) || sendPacket.Function == MessageType.CollectWithoutRemoving || sendPacket.Function == MessageType.Empty)
										{
											AbstractProtocol.lastTimeStampRecive = recvPacket.TimeStamp;
											return recvPacket;
										}
										else if (this.type == WatchProtocolType.MicroPointIp && (!tempTimeStamp.Equals(recvPacket.TimeStamp)))
										{
											lastTimeStampSent = 0;
											AbstractProtocol.lastTimeStampRecive = recvPacket.TimeStamp;
											return recvPacket;
										}

										System.Threading.Thread.Sleep(250);
									}
									else
									{
										System.Threading.Thread.Sleep(250);
									}
								}
							}
							else
							{
								// No complete packet yet, so the loop waits 250 ms and reads
								// again, and the partial bytes in tempBuffer are kept so the
								// packet can complete.
								System.Threading.Thread.Sleep(250);
							}
						}
					}

					// recvPacket is cleared at the start of each attempt, so this reflects only
					// the third attempt.
					if (recvPacket == null)
					{
                        this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", new TimeoutException());
						throw new TimeoutException();
					}

					// If the third attempt ended with a packet of an expected type that failed the
					// timestamp rule, it is still returned here as the last resort.
					AbstractProtocol.lastTimeStampRecive = recvPacket.TimeStamp;
					return recvPacket;
				}

        /// <summary>
        /// Only PrintPointIII traffic is transformed; every other type is sent as is. The
        /// AES-parameter update is encrypted with RSA, and every other PrintPointIII message uses
        /// AES.
        /// </summary>
        private byte[] EncryptData(byte[] data, MessageType function)
        {          
            try
            {
                if (this.type == WatchProtocolType.PrintPointIII)
                {
                    if (function == MessageType.UpdateAESParameters)
                    {
                        // Empty RSA parameters stop the update before any bytes are sent.
                        if (RSAExponent.Equals("") || RSAPublicKey.Equals(""))
                        {
                            throw new Exception("Invalid RSA parameters.");
                        }

                        return RSAHelper.Encrypt(data, RSAExponent, RSAPublicKey);
                    }
                    else
                    {
                        // The AES key and IV must already be non-empty before any other
                        // PrintPointIII message can be sent, otherwise the send fails here.
                        if (AESKey.Equals("") || AESVectorIV.Equals(""))
                        {
                            throw new Exception("AES parameters not updated.");
                        }

                        return AESHelper.Encrypt(data, AESKey, AESVectorIV);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                // The error is reported through the debug event and then raised again. The send
                // calls in SendReceiveData are outside its try, so the error ends the exchange.
                this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Copies the first dataSize bytes, so the result is exactly as long as what was received,
        /// and AES-decrypts them for PrintPointIII.
        /// </summary>
        private byte[] DecryptData(byte[] data, int dataSize)
        {            
            try
            {
                byte[] returnData = new byte[dataSize];
                Array.Copy(data, returnData, dataSize);

                if (this.type == WatchProtocolType.PrintPointIII)
                {
                    return AESHelper.Decrypt(returnData, this.AESKey, this.AESVectorIV);
                }

                return returnData;
            }
            catch (Exception ex)
            {
                // SendReceiveData calls this inside its try, so a decryption failure goes through
                // the same recovery as a connection error.
                this.SendDebugMessageRaiseEvent(new StackFrame(0, true).ToString(), "", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Runs when the 60 s BusyTerminal window elapses. It drops the timer and raises the flag
        /// that makes the next BusyTerminal reply in SendReceiveData throw TimeoutException.
        /// </summary>
        private void _exitFinishedBusyTerminalTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Console.WriteLine("Entrou Timer BusyTerminal: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            _exitFinishedBusyTerminalTimer.Stop();
            _exitFinishedBusyTerminalTimer.Dispose();
            _exitFinishedBusyTerminalTimer = null;
            _exitFinishedBusyTerminalMessage = true;
        }

        /// <summary>
        /// Ends the 20 s processing window the same way. The next Processing reply then throws
        /// TimeoutException.
        /// </summary>
        private void _exitFinishedProcessingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Console.WriteLine("Entrou Timer processando: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            _exitFinishedProcessingTimer.Stop();
            _exitFinishedProcessingTimer.Dispose();
            _exitFinishedProcessingTimer = null;
            _exitFinishedProcessingMessage = true;
        }

        /// <summary>
        /// Ends the 60 s EquipmentUnavailable window the same way. The next EquipmentUnavailable
        /// reply then throws TimeoutException.
        /// </summary>
        private void _exitEquipmentUnavailableTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Console.WriteLine("Entrou Timer ocupado: " + DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            _exitEquipmentUnavailableTimer.Stop();
            _exitEquipmentUnavailableTimer.Dispose();
            _exitEquipmentUnavailableTimer = null;
            _exitEquipmentUnavailableMessage = true;
        }

        /// <summary>
        /// Same exchange with checkMessageNumber 0.
        /// </summary>
        protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired, long maxSizePacket)
		{
			return SendReceiveData(sendPacket, recvType, receiptRequired, maxSizePacket, 0);
		}

		/// <summary>
		/// Same exchange with an 8192 send buffer size and checkMessageNumber 0.
		/// </summary>
		protected AbstractPacket SendReceiveData(AbstractPacket sendPacket, ArrayList recvType, bool receiptRequired)
		{
			return SendReceiveData(sendPacket, recvType, receiptRequired, 8192);
		}

		/// <summary>
		/// Acknowledges a received packet with a Received packet addressed to this watch. Types not
		/// listed in the switch throw NotImplementedException before anything is sent.
		/// </summary>
		protected void SendReceiptPacket(AbstractPacket packetReceived)
		{
			AbstractPacket receivedPacket = null;

			switch (type)
			{
				case WatchProtocolType.BioPoint:
					receivedPacket = BioPointPacket.PacketFactory(MessageType.Received, (byte)this.watchAddress);
					break;
				case WatchProtocolType.MicroPoint:
					receivedPacket = MicroPointPacket.PacketFactory(MessageType.Received, (byte)this.watchAddress);
					break;
                case WatchProtocolType.MiniPoint:
                    receivedPacket = MiniPointPacket.PacketFactory(MessageType.Received, (byte)this.watchAddress);
                    break;
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
				case WatchProtocolType.PrintPointIII:
                case WatchProtocolType.TimePointCV9814:
                    // The PrintPoint family shares one packet class, which is told the exact
                    // protocol type.
                    receivedPacket = PrintPointPacket.PacketFactory(MessageType.Received, (byte)this.watchAddress, this.type);
					break;
                case WatchProtocolType.Modem:
                    receivedPacket = ModemPacket.PacketFactory(MessageType.Received, (byte)this.watchAddress);
                    break;
				default:
					throw new NotImplementedException("Protocol type not implemented.");
			}

            // The acknowledgement carries the timestamp of the packet it answers.
            receivedPacket.TimeStamp = packetReceived.TimeStamp;
            // The receipt goes straight to comm without EncryptData and without a monitoring
            // event.
            comm.Send(receivedPacket.GetPacket());

            // The shared LastSentMessage records the receipt as the last outgoing message, in
            // place of the request it answered.
            AbstractProtocol.LastSentMessage = MessageType.Received;
		}

	#region Watch Command

		internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
		{
			// Implementacao abstrata nao deve serlida
			throw new InvalidOperationException();
		}
        public override void ServerControlStart(){
            throw new System.NotImplementedException();
        }
        public override string QueryRoomId(){
            throw new System.NotImplementedException();
        }
        public override void InitCapture(TypeModeFaceF300AC mode, bool withPrompt){
            throw new System.NotImplementedException();
        }
        public override void UnlockDoor(int timeout){
            throw new System.NotImplementedException();
        }
        public override void VerifyError(int timeout){
            throw new System.NotImplementedException();
        }
        public override void Reset(){
            throw new System.NotImplementedException();
        }
        public override TypeStatusF300AC GetVerifyMode(){
            throw new System.NotImplementedException();
        }
        public override void SetVerifyMode(TypeStatusF300AC capture_state){
            throw new System.NotImplementedException();
        }
        public override void SetDateTimeF300AC(DateTime datetime){
            throw new System.NotImplementedException();
        }
        public override DateTime GetDateTimeF300AC(){
            throw new System.NotImplementedException();
        }
        public override void ListeningEvents(){
            throw new System.NotImplementedException();
        }
        public override void AddPersonAllDataInList(ListPersonAllDataF300AC persons){
            throw new System.NotImplementedException();
        }
        public override void StartDispatchPersonInList(){
            throw new System.NotImplementedException();
        }
        public override void StopDispatchPersonInList(){
            throw new System.NotImplementedException();
        }
        public override void ClearPersonsData(){
            throw new System.NotImplementedException();
        }
        public override List<SystemLogF300AC> GetSystemLogs(long start, long end){
            throw new System.NotImplementedException();
        }
        public override SystemLogF300AC[] GetSystemLogsVb6(int start, int end){
            throw new System.NotImplementedException();
        }
        public override PersonAllDataF300AC GetPersonAllData(string PersonId){
            throw new System.NotImplementedException();
        }
        public override void SetLanguage(TypeLanguage language){
            throw new System.NotImplementedException();
        }
        public override TypeLanguage GetLanguage(){
            throw new System.NotImplementedException();
        }
        public override void SetSoundVolume(int vol){
            throw new System.NotImplementedException();
        }
        public override int GetSoundVolume(){
            throw new System.NotImplementedException();
        }
        public override void SetReverifyTime(int minutes){
            throw new System.NotImplementedException();
        }
        public override int GetReverifyTime(){
            throw new System.NotImplementedException();
        }
        public override void SetMasterPin(string Pin){
            throw new System.NotImplementedException();
        }
        public override string GetMasterPin(){
            throw new System.NotImplementedException();
        }
        public override void ClearAllRegisters(){
            throw new System.NotImplementedException();
        }
        public override RangeID QueryRangeIDRegisters(){
            throw new System.NotImplementedException();
        }
        public override RangeID QueryRangeIDSystemLogs(){
            throw new System.NotImplementedException();
        }
        public override int GetVerificationLogWarnings(){
            throw new System.NotImplementedException();
        }
        public override void SetVerificationLogWarnings(int max_log){
            throw new System.NotImplementedException();
        }
        public override List<FaceLogRecordF300AC> GetALLRegisters(){
            throw new System.NotImplementedException();
        }
        public override void SetAutoSleep(int value){
            throw new System.NotImplementedException();
        }
        public override int GetAutoSleep(){
            throw new System.NotImplementedException();
        }
        public override void SetSystemLogWarnings(int value){
            throw new System.NotImplementedException();
        }
        public override int GetSystemLogWarnings(){
            throw new System.NotImplementedException();
        }
        public override void SetLockReleaseTime(int value){
            throw new System.NotImplementedException();
        }
        public override int GetLockReleaseTime(){
            throw new System.NotImplementedException();
        }
        public override void SetDoorOpenTimeout(int value){
            throw new System.NotImplementedException();
        }
        public override int GetDoorOpenTimeout(){
            throw new System.NotImplementedException();
        }
        public override void SetDoorSensorType(TypeDoorSensor value){
            throw new System.NotImplementedException();
        }
        public override TypeDoorSensor GetDoorSensorType(){
            throw new System.NotImplementedException();
        }
        public override void SetWatchTamper(bool value){
            throw new System.NotImplementedException();
        }
        public override bool GetWatchTamper(){
            throw new System.NotImplementedException();
        }
	#endregion
	}
}

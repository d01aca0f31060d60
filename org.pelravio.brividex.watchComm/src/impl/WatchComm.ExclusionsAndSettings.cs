using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.modem;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Implements the interface IWatchComm.
    /// All public methods are exportable to COM.
	/// Assembly version changing could cause misfunction on machines without assembly registration.
    /// </summary>
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Exclui uma lista de funcionarios do REP C, usando o código do protocolo.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void ExcludeEmployeesList(string responsibleCPF)
        {
            // The CPF is normalized by Util.OnlyNumbers_RemoveOthers before any other step, so
            // every branch below receives the normalized value rather than what the caller passed.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // The delegate is held in a local so the finally block detaches exactly the instance
            // attached here, and progress events stop once this call returns.
            AbstractProtocol.EmployeesListTransmissionProgress handler = EmployeesListTransmissionProgressListener;
            // The handler is attached before the try, after the null check, so a failing check
            // throws with nothing attached and nothing to detach.
            protocol.employeesListTransmissionProgress += handler;

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    // The connection is opened inside the try, so a failing open still runs the
                    // finally block that detaches the handler and clears the queues.
                    OpenConnectionDisconnectedMode();
                }
                // The timeout is set on every call, so each operation runs with generalTimeout
                // whatever timeout an earlier operation left on Comm.
                protocol.Comm.SetTimeOut(generalTimeout);

                if (protocol.Type == WatchProtocolType.REPC)
                {
                    // REPC sends the queue sorted by CPF. The field is replaced by the sorted
                    // result, so the finally block clears that sorted queue.
                    repCCardQueue = REPCEmployeeOrderedByCpf(repCCardQueue, false);
                    // Only the REPC branch and the PrintPoint, MiniPrint and PrintPointIII branch
                    // pass the normalized CPF to the device.
                    protocol.HandlesCardList(EmployeeListActionType.Exclude, false, repCCardQueue, responsibleCPF);
                }
                else
                {
                    if (protocol.Type == WatchProtocolType.PrintPoint ||
                        protocol.Type == WatchProtocolType.MiniPrint ||
                        (protocol.Type == WatchProtocolType.PrintPointIII) ||
                        (protocol.Type == WatchProtocolType.TimePointCV9814)) //Print ponit iii
                    {
                        // TimePointCV9814 shares the sort by PIS with the PrintPoint family, but
                        // its queue is sent through its own handler below. HenryPrisma and
                        // HenryHexa are not sorted here.
                        printPointCardQueue = PrintPointEmployeeOrderedByPis(printPointCardQueue, false);
                    }
                    if (protocol.Type == WatchProtocolType.PrintPoint ||
                        protocol.Type == WatchProtocolType.MiniPrint ||
                        (protocol.Type == WatchProtocolType.PrintPointIII)) //Print ponit iii
                    {
                        protocol.HandlesCardList(EmployeeListActionType.Exclude, false, printPointCardQueue, responsibleCPF);
                    }
                    else if (protocol.Type == WatchProtocolType.TimePointCV9814)
                    {
                        // No CPF reaches the device for TimePointCV9814.
                        protocol.HandlesTimePointCV9814EmployeesList(EmployeeListActionType.Exclude, printPointCardQueue);
                    }
                    else if (protocol.Type == WatchProtocolType.Face)
                    {
                        // Face uses its own queue and this overload takes no CPF.
                        protocol.HandlesCardList(EmployeeListActionType.Exclude, faceCardQueue);
                    }
                    else if (protocol.Type == WatchProtocolType.HenryPrisma || protocol.Type == WatchProtocolType.HenryHexa)
                    {
                        // HenryPrisma and HenryHexa get an empty CPF, so responsibleCPF has no
                        // effect for them. They read the unsorted printPointCardQueue.
                        protocol.HandlesCardList(EmployeeListActionType.Exclude, false, printPointCardQueue, "");
                    }
                    else
                    {
                        // Every protocol type not named above falls through to
                        // printPointLiCardQueue.
                        protocol.HandlesCardList(EmployeeListActionType.Exclude, printPointLiCardQueue);
                    }
                }
            }
            finally
            {
                // Detached first, so no progress event fires during the close or the queue
                // cleanup.
                protocol.employeesListTransmissionProgress -= handler;

                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    // The close runs even when the transfer threw, so a disconnected-mode
                    // connection is not left open by this method.
                    CloseConnectionDisconnectedMode();
                }
                //Limpa o cach?
                if ((protocol.Type == WatchProtocolType.PrintPoint) ||
                    (protocol.Type == WatchProtocolType.MiniPrint) ||
                    (protocol.Type == WatchProtocolType.PrintPointIII) ||
                    (protocol.Type == WatchProtocolType.TimePointCV9814)||
                    (protocol.Type == WatchProtocolType.HenryPrisma) ||
                    (protocol.Type == WatchProtocolType.HenryHexa))
                {
                    // The queues are emptied even when the transfer failed. A caller that wants to
                    // retry must enqueue the employees again. HenryPrisma and HenryHexa are
                    // cleared here because their branch sent printPointCardQueue.
                    printPointCardQueue.Clear();
                    // Clear empties the object any other reference still holds, and the field then
                    // points to a new empty queue.
                    printPointCardQueue = new Queue<PrintPointEmployee>();
                }
                else if (protocol.Type == WatchProtocolType.Face)
                {
                    faceCardQueue.Clear();
                    faceCardQueue = new Queue<FaceEmployee>();
                }
                else if (protocol.Type == WatchProtocolType.REPC)
                {
                    repCCardQueue.Clear();
                    repCCardQueue = new Queue<REPCEmployee>();
                }
                else
                {
                    printPointLiCardQueue.Clear();
                    // Any type not matched above clears printPointLiCardQueue, the same fallback
                    // the transfer used.
                    printPointLiCardQueue =
                        new Queue<PrintPointLiEmployee>();
                }
            }
        }

        /// <summary>
        /// Uses ResponsibleCPFOrEmpty as the CPF. The overload below normalizes it before use.
        /// </summary>
        public void ExcludeFullEmployeesList()
        {
            ExcludeFullEmployeesList(this.ResponsibleCPFOrEmpty);
        }

        /// <summary>
        /// Sends the whole printPointCardQueue as a full-list exclusion whatever the protocol type.
        /// It follows the same attach, open, send, close, clear order as ExcludeEmployeesList.
        /// </summary>
        public void ExcludeFullEmployeesList(string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            AbstractProtocol.EmployeesListTransmissionProgress handler = EmployeesListTransmissionProgressListener;
            protocol.employeesListTransmissionProgress += handler;

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // The queue is always sorted by PIS here, with no branch per protocol type.
                printPointCardQueue = PrintPointEmployeeOrderedByPis(printPointCardQueue, false);
                protocol.HandlesFullEmployeeList(EmployeeListActionType.Exclude, false, printPointCardQueue, responsibleCPF);
            }
            finally
            {
                protocol.employeesListTransmissionProgress -= handler;

                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }

                //Limpa o cach?
                printPointCardQueue.Clear();
                // The queue is reset even after a failed transfer, so a retry needs the employees
                // enqueued again.
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
        }

        /// <summary>
        /// Exclui uma lista de funcionarios do REP C, usando o código do protocolo.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void ExcludeEmployeesListWithCostNumber()
        {
            // This variant takes no CPF and sends the queue through the cost-center handler.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            AbstractProtocol.EmployeesListTransmissionProgress handler = EmployeesListTransmissionProgressListener;
            protocol.employeesListTransmissionProgress += handler;

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // Sorted by PIS before sending, like the other PrintPoint-family transfers.
                printPointCardQueue = PrintPointEmployeeOrderedByPis(printPointCardQueue, false);

                protocol.HandlesCardListWithCostCenter(EmployeeListActionType.Exclude, printPointCardQueue);
            }
            finally
            {
                protocol.employeesListTransmissionProgress -= handler;

                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }

                //Limpa o cach?
                printPointCardQueue.Clear();
                // Cleared even when the transfer failed, as in the other exclusion methods.
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
        }

        /// <summary>
        /// Repõe os ponteiros do relogio a um marco na MRP.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void RepositioningMRPRecordsPointer(DateTime date)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // The mark is given as a date here. The overload below takes an NSR string, and
                // both pass the value through unchanged.
                protocol.RepositioningMRPRecordsPointer(date);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Repõe os ponteiros do relogio a um marco na MRP.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void RepositioningMRPRecordsPointer(string nsr)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.RepositioningMRPRecordsPointer(nsr);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Envia um feriado para o relogio.
        /// </summary>
        /// <param name="day">dia</param>
        /// <param name="month">mes</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setHoliday(byte day, byte month)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.setHoliday(day, month);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Envia um feriado para o relogio.
        /// </summary>
        /// <param name="HolidayCollection">Lista de feriados</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setHoliday(HolidayCollection holidayCollection)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // MicroPointIp receives the whole collection in one call. Every other type gets
                // one call per holiday.
                if (protocol.type == WatchProtocolType.MicroPointIp)
                {
                    protocol.setHoliday(holidayCollection);
                }
                else
                {
                    // Holidays are sent one at a time. If one call throws, the earlier holidays
                    // stay on the device and the later ones are not sent. An empty collection
                    // sends nothing.
                    foreach (Holiday holiday in holidayCollection)
                    {
                        protocol.setHoliday(holiday.Day, holiday.Month);
                    }
                }
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Exclui o template de um cartão do BioLite
        /// </summary>
        /// <param name="CardCode">Código do cartão</param>
        /// <param name="template">template à ser excluido</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void excludeFingerPrintBioLite(string cardCode, Template template)
        {
            // The BioLite methods below open the disconnected-mode connection inside a
            // try/finally that closes it. Only the steps shown in each method run.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.excludeFingerPrintBioLite(cardCode, template);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Inclui o template de um cartão do BioLite
        /// </summary>
        /// <param name="template">template de digital</param>
        /// <param name="CardCode">código do cartão</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void includeFingerPrintBioLite(Card myCard, Template template)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.includeFingerPrintBioLite(myCard, template);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// erases card list on bio lite
        /// </summary>
        /// <param name="CardCollection">List of cards to be erased</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void eraseCardListBioLite(CardCollection CardCollection)
        {
            // Counts the cards already erased. Events report it starting at 1, so 3 cards give
            // progress (3,1), (3,2), (3,3).
            int Contador = 0;

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // A null collection throws here, after the connection is opened.
                foreach (Card myCard in CardCollection)
                {
                    // Each card is erased before its progress events fire. A throw ends the loop, and
                    // the cards erased before it stay erased.
                    protocol.eraseCardList(myCard);

                    Contador++;

                    // Monta os dados para disparar o evento
                    CredentialsListTransmissionProgressListener(CardCollection.Count(), Contador,
                            CredentialListActionType.Exclude,
                            protocol.ConvertToStringArray(myCard));

                    // Monta os dados para disparar o evento
                    EmployeesListTransmissionProgressListener(CardCollection.Count(), Contador,
                            EmployeeListActionType.Exclude,
                            protocol.ConvertToStringArray(myCard));
                }
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Recebe os cartões salvos
        /// </summary>
        /// <returns>Lista de cartões</returns>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public CardCollection getCardList()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                return protocol.getCard();
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta a lista de cartões no relógio.
        /// </summary>
        /// <param name="CardCollection">Lista de cartões a ser evniado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setCardList(CardCollection CardCollection)
        {
            // Sends the cards without programming printer tickets.
            setCardList(CardCollection, false);
        }

        /// <summary>
        /// Seta a lista de cartões no relógio.
        /// </summary>
        /// <param name="CardCollection">Lista de cartões a ser evniado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setCardList(CardCollection CardCollection, bool usesPrinter)
        {
            // Same counter rule as eraseCardListBioLite. The count starts at 1 in the events and
            // matches the card's position in the collection.
            int Contador = 0;
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                foreach (Card myCard in CardCollection)
                {
                    // The card is sent before its printer ticket. If this call throws, no ticket is
                    // programmed for that card.
                    protocol.setCardList(myCard);
                    if (usesPrinter)
                    {
                        // Only when usesPrinter is true. The ticket is built from the card's Code,
                        // Name and Document.
                        protocol.ProgrammPrinterTicket(myCard.Code, myCard.Name, myCard.Document);
                    }
                    Contador++;

                    // Monta os dados para disparar o evento
                    CredentialsListTransmissionProgressListener(CardCollection.Count(), Contador,
                            CredentialListActionType.Include,
                            protocol.ConvertToStringArray(myCard));

                    // Monta os dados para disparar o evento
                    EmployeesListTransmissionProgressListener(CardCollection.Count(), Contador,
                            EmployeeListActionType.Include,
                            protocol.ConvertToStringArray(myCard));
                }
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Apaga as marcações do relógio
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void EraseMarkingPoints()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.eraseMarkingPoints();

            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// send empty message
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void sendEmptyMessage()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.sendEmptyMessage();
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Send the serial numer of the clock (requires the access key to private functions).
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void SendSerialNumber(long plateSerialNumber, long mrpSerialNumber, long mrpSealNumber)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // The key is checked after the protocol check and before any connection is opened. A
            // caller without the key gets InvalidOperationException and the device is never
            // contacted.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.SendSerialNumber(plateSerialNumber, mrpSerialNumber, mrpSealNumber);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Send the serial numer of the clock (requires the access key to private functions).
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void SendSerialNumber(string serialNumber)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Same gate as the other SendSerialNumber overload. It is checked before opening, so
            // nothing is sent without the key.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.SendSerialNumber(serialNumber);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        ///  Remove the desired card from the clock. This method only works
        ///  With online connections.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void RemoveItemCardList(long Code)
        {
            // The code is passed unchanged to the protocol. The doc comment's online-only rule is
            // not checked here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.RemoveItemCardList(Code);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Update shift table to Point Iii
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.UpdateShiftTable(shiftTableCollection);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Atualiza o Firmware do relógio
        /// </summary>
        /// <param name="fileData">Array de bytes salvos</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void UpdateFirmware(byte[] fileData)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    // This overload opens Comm directly rather than through
                    // OpenConnectionDisconnectedMode, unlike the file-path overload, and closes it
                    // the same way in the finally block.
                    protocol.Comm.Open();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.UpdateFirmware(fileData);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    protocol.Comm.Close();
                }
            }
        }

        /// <summary>
        /// Atualiza o Firmware do relógio
        /// </summary>
        /// <param name="filePath">arquivo para atualzaçao</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void UpdateFirmware(string filePath)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.UpdateFirmware(filePath);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta a lista de toques no relógio.
        /// </summary>
        /// <param name="CardCollection">Lista de toques a ser evniado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void AlarmRing(AlarmRingsCollection AlarmRing)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.AlarmRing(AlarmRing);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta a lista de toques no relógio.
        /// </summary>
        /// <param name="CardCollection">Lista de toques a ser evniado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void AlarmRing(bool active)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.AlarmRing(active);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Apaga alarme diário do relogio
        /// </summary>
        /// <param name="idAlarm">Número do alarme a ser apagado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void EraseBioLiteDailyAlarm(int idAlarm)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.EraseBioLiteDailyAlarm(idAlarm);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta alarme diário do relogio
        /// </summary>
        /// <param name="idAlarm">Número do alarme a ser setado</param>
        /// <param name="hour">Hora do alarme</param>
        /// <param name="minute">Máquina que tocará o alarme</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void SetBioLiteDailyAlarm(int idAlarm, int hour, int minute)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.SetBioLiteDailyAlarm(idAlarm, hour, minute);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Apaga alarme diário do relogio
        /// </summary>
        /// <param name="idAlarm">Número do alarme a ser apagado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void EraseBioLiteWeeklyAlarm(int idAlarm, AlarmHour.EWeekDay weekDay)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.EraseBioLiteWeeklyAlarm(idAlarm, weekDay);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta alarme diário do relogio
        /// </summary>
        /// <param name="idAlarm">Número do alarme a ser setado</param>
        /// <param name="hour">Hora do alarme</param>
        /// <param name="minute">Máquina que tocará o alarme</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void SetBioLiteWeeklyAlarm(AlarmHour[] listAlarms, AlarmHour.EWeekDay weekDay)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.SetBioLiteWeeklyAlarm(listAlarms, weekDay);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta o formato de memória do relógio
        /// </summary>
        /// <param name="myMemoryFormat">Objeto que contém o formato à ser enviado</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setMemoryFormat(MemoryFormat MemoryFormat)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.setMemoryFormat(MemoryFormat);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta o formato de saída do relógio
        /// </summary>
        /// <param name="exportFormat">formato de saída</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void SetExportFormat(string exportFormat)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.SetExportFormat(exportFormat);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta um código alternativo para um CPF
        /// </summary>
        /// <param name="AlternativeCode">Código alternativo</param>
        /// <param name="Code">CPF</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setAlternativeCode(int AlternativeCode, String Code)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // Code is parsed with Int64.Parse and is not passed through
                // OnlyNumbers_RemoveOthers. For example, "12345678901" becomes 12345678901, but a
                // formatted CPF such as "123.456.789-01" throws FormatException, null throws
                // ArgumentNullException and values beyond the long range throw OverflowException.
                // Because the parse runs after the open, the finally block still closes the
                // connection.
                protocol.setAlternativeCode(AlternativeCode, System.Int64.Parse(Code));
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Remove uma lista de códigos alternativos
        /// </summary>
        /// <param name="AlternativeCode">Código alternativo a ser removido</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void removeAlternativeCode(int AlternativeCode)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.removeAlternativeCode(AlternativeCode);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta a jornada do relógio
        /// </summary>
        /// <param name="journeyWorking">Jornada de trabalho</param>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void setJourneyWorking(JourneyWorking journeyWorking)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.setJourneyWorking(journeyWorking);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Limpa todos os dados do clock, mantendo apenas a hardware key.
        /// </summary>
        /// <exception cref="InvalidOperationException">throw in case of error during comunication</exception>
        public void ClearData()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                protocol.ClearData();
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Retrieves the unlock code given a lock code.
        /// The lock code string must be made out of 16 hexadecimal characters.
        /// Containing only 0-9 A-F characters, upper or lower case accepted.
        /// </summary>
        /// <param name="lockCode">length 16, valid characters 0-9 A-F (upper or lower case)</param>
        /// <returns></returns>
        public string GetUnlockCode(string lockCode)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Same private-functions gate as SendSerialNumber. It is checked before the device is
            // contacted.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // The return value is produced before the finally block runs, so the connection
                // closes only after the unlock code is read. The 16-hex-character rule from the
                // summary is not checked here.
                return protocol.GetUnlockCode(lockCode);
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Retrieves the modem software identification.
        /// </summary>
        /// <returns>modem software identification message</returns>
        public ModemSoftwareIdentificationMessage GetModemStatus()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            try
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);

                // The message is read before the finally block closes the disconnected-mode
                // connection.
                return protocol.GetModemStatus();
            }
            finally
            {
                //Modo desconectado ativado??
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }
    }
}

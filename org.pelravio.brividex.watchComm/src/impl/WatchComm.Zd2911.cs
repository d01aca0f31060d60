namespace org.pelravio.brividex.watchComm.impl
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using org.pelravio.brividex.watchComm.api;
    using org.pelravio.brividex.watchComm.impl.ZD2911;
    using org.pelravio.brividex.watchComm.impl.InBio;
    using org.pelravio.brividex.watchComm.business;

    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Disseminar os horários de acesso na timezone do leitor.
        /// </summary>
        /// <param name="timeZones">Os intervalos de horários para minuto e dia da semana.</param>
        public void SetInBioTimeZoneList(InBioTimeZone[] timeZones)
        {
            // These guards sit outside the try block, so a missing protocol or wrong device type
            // throws before any connection is opened. The finally block then never runs, and no
            // close is attempted.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // An unsupported device type raises ArgumentException, not InvalidOperationException.
            // Callers can tell "nothing configured" apart from "wrong device for this call".
            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }

            try
            {
                // In disconnected mode every public call owns its connection: open here, close in
                // finally. In other modes the caller keeps the connection open across calls.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                // The timeout is applied on every call rather than once. Each operation therefore
                // runs with generalTimeout, whatever an earlier call left on the communication
                // interface.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetInBioTimeZoneList(timeZones);
            }
            finally
            {
                // This runs whether the device call succeeded or threw, and also when the open
                // itself threw. A failed operation never leaves a disconnected-mode connection
                // behind.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Function to delete a selected time zone.</summary>
        /// <param name="timeZoneId">ID that you want to delete.</param>
        public void DeleteInBioTimeZone(int timeZoneId)
        {
            // Same guard order as the other operations: null protocol or interface first, then
            // device type. Both throw before any connection work.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }

            try
            {
                // Opening per call means a batch of deletes in disconnected mode pays one open and
                // close for each id.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                // The timeout must be set after opening, so it applies to the session that carries
                // this request.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.DeleteInBioTimeZone(timeZoneId);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Função para abrir a porta de acesso do leitor InBio.</summary>
        /// <param name="outType">Qual acesso você deseja fazer Reader 1 ou 2.</param>
        /// <param name="doorId">Qual porta você que abrir utilizando o id.</param>
        /// <param name="timeOpenSeconds">Tempo máximo em segundos que a porta fica aberta.</param>
        public void OpenDoorInBio(OutputType outType, short doorId, byte timeOpenSeconds)
        {
            // Only InBio panels accept a door-open command. Other device types are rejected here,
            // before the device is contacted.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }

            try
            {
                // The door-open request is sent inside the same open and close pair as the other
                // calls. A failure still releases the connection.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // timeOpenSeconds is a byte, so the open time passed through is limited to 0 to
                // 255 seconds.
                protocol.OpenDoorInBio(outType, doorId, timeOpenSeconds);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Function to delete all the existing time zones.</summary>
        public void DeleteAllInBioTimeZones()
        {
            // Removing every time zone goes through the same guards as the single delete; only the
            // device call differs.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.DeleteAllInBioTimeZones();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Defina a porta do server UPD utilizada pelo relógio.</summary>
        /// <param name="port">Porta do server UDP.</param>
        public void SetUdpPort(int port)
        {
            // Only Zd2911 clocks accept the UDP port setting; InBio panels are rejected.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // The int port is passed on unchanged; no range check is made at this level.
                protocol.SetUdpPort(port);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Define a senha de acesso ao dispositivo utilizada pelo Relógio ou InBio.
        /// </summary>
        /// <param name="password">Password to set in the device.</param>
        public void SetDevicePassword(string password)
        {

            // Unlike most operations here, two device types are accepted: Zd2911 and InBio.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            // Both types must fail the test to reject. A device of either type passes through to
            // the protocol call.
            if (protocol.Type != WatchProtocolType.Zd2911 && protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock and InBio.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // The password string is passed on unchanged; null or empty values are not checked
                // at this level.
                protocol.SetDevicePassword(password);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Configura o endereço IP do computador que fica armazenando 
        /// as batidas quando o Relógio está no modo ONLINE.</summary>
        /// <param name="ipAddress">IP em string que será configurado no dispositivo.</param>
        public void SetIpAddressServer(string ipAddress)
        {
            // The server IP is set only on Zd2911 clocks. The string is passed on without parsing
            // here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetIpAddressServer(ipAddress);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Configura a porta UDP do computador que fica armazenando 
        /// as batidas quando o Relógio está no modo ONLINE.</summary>
        /// <param name="port">Porta UDP que será configurada no dispositivo.</param>
        public void SetUdpPortServer(int port)
        {
            // Configures the server-side UDP port on the clock. This is a different setting from
            // SetUdpPort, which sets the clock's own port.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetUdpPortServer(port);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Consulta os dados de um funcionário utilizado pelo Relógio a partir do ID.</summary>
        /// <param name="id">ID do funcionário a ser consultado.</param>
        /// <returns>Retorna um <c>Zd2911Employee</c> se o funcionário tiver sido encontrado.</returns>
        public Zd2911Employee Zd2911InquiryEmployeeById(UInt64 id)
        {

            // The lookup result is returned from inside the try block. In disconnected mode the
            // connection is closed after the value is produced and before the caller receives it.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // Whatever the protocol returns for an id it cannot find is handed back as is; no
                // null check is made here.
                return protocol.Zd2911InquiryEmployeeById(id);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }


        /// <summary>Adiciona um funcionário utilizado no Relógio.</summary>
        /// <param name="employee">Objeto <c>Zd2911Employee</c> com dados do funcionário a ser cadastrado.</param>
        public void Zd2911SetEmployee(Zd2911Employee employee)
        {

            // Single-employee upload follows the standard guard, open, timeout, call, close
            // sequence.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetEmployee(employee);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Função responsável pelo envio de vários funcionários para o relógio.</summary>
        /// <param name="employeeList">A lista de funcionários a ser enviada.</param>
        public void Zd2911SetEmployeeList(List<Zd2911Employee> employeeList)
        {

            // The whole list is sent inside one connection. In disconnected mode this costs one
            // open and close for the batch, not one per employee.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // An empty or null list is passed straight to the protocol; nothing is validated
                // at this level.
                protocol.Zd2911SetEmployeeList(employeeList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Exclui um funcionário do Relógio pelo ID deste.</summary>
        /// <param name="id">ID do funcionário a ser removido do Relógio.</param>
        public void Zd2911ExcludeEmployee(ulong id)
        {

            // Deleting by id goes through the same guards; the ulong id is not range-checked here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911ExcludeEmployee(id);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Excluir vários funcionários utilizados pelo Relógio.</summary>
        /// <param name="employeeIdList">A lista de IDs de funcionários a ser removida do Relógio.</param>
        public void Zd2911ExcludeEmployeeList(List<UInt64> employeeIdList)
        {
            // A list of ids is removed within a single connection session.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911ExcludeEmployeeList(employeeIdList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Excluir todos funcionários utilizados pelo Relógio.</summary>
        public void Zd2911ExcludeAllEmployee()
        {
            // Deletes every employee in one call, with the same connection handling as single
            // deletes.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911ExcludeAllEmployee();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta a senha de um funcionário específico.</summary>
        /// <param name="id">ID do funcionário que se deseja dar a senha. Deve ser igual ou maior que 1.</param>
        /// <param name="password">Senha a ser configurada no funcionário.</param>
        public void Zd2911EmployeeSetPassword(ulong id, string password)
        {
            // The documented minimum id of 1 is not enforced in this method; the id is passed
            // through unchanged.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911EmployeeSetPassword(id, password);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta o nome de um funcionário específico.</summary>
        /// <param name="id">ID do funcionário que se deseja dar o nome. Deve ser igual ou maior que 1.</param>
        /// <param name="name">Nome a ser configurado no funcionário.</param>
        public void Zd2911EmployeeSetName(ulong id, string name)
        {
            // Same rule as the password setter: the documented id minimum is not enforced here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911EmployeeSetName(id, name);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta o privilégio de um funcionário que tem ou não acesso a area de setup.</summary>
        /// <param name="id">ID do funcionário que se deseja dar o privilégio específico. Deve ser igual ou maior que 1.</param>
        /// <param name="privilege">Privilégio que será configurado no funcionário.</param>
        public void Zd2911EmployeeSetPrivilege(ulong id, ZD2911PrivilegeType privilege)
        {
            // The privilege value is forwarded as given; no enum range check is made at this
            // level.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911EmployeeSetPrivilege(id, privilege);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta o número do cartão de um funcionário.</summary>
        /// <param name="id">ID do funcionário que receberá o cartão. Deve ser igual ou maior que 1.</param>
        /// <param name="cardId">ID do cartão que será configurado no funcionário.</param>
        public void Zd2911EmployeeSetCardId(ulong id, ulong cardId)
        {
            // Both the employee id and the card number are forwarded unchanged.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911EmployeeSetCardId(id, cardId);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Envia uma digital utilizada pelo relógio.
        /// </summary>
        /// <param name="fingerPrint">Classe Zd2911FingerPrint contendo informações da digital.</param>
        public void Zd2911SetFingerPrint(Zd2911FingerPrint fingerPrint)
        {
            // A single fingerprint upload uses its own open and close in disconnected mode.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetFingerPrint(fingerPrint);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Envia uma lista de digitais utilizadas pelo relógio.
        /// </summary>
        /// <param name="fingerPrintList">List de objetos Zd2911FingerPrint contendo informações da digital.</param>
        public void Zd2911SetFingerPrintList(List<Zd2911FingerPrint> fingerPrintList)
        {
            // All fingerprints in the list share one connection session.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetFingerPrintList(fingerPrintList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Exclui a digital de um funcionário em específico.</summary>
        /// <param name="employeeID">ID do funcionário.</param>
        /// <param name="fingerPrintType">Dedo que será excluído do funcionário.</param>
        public void Zd2911ExcludeFingerPrint(ulong employeeID, ZD2911FingerPrintType fingerPrintType)
        {
            // Removes only the finger named by fingerPrintType for the given employee id.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911ExcludeFingerPrint(employeeID, fingerPrintType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Envia um timer configurado no relógio.
        /// Os timers são utilizados para que algumas ações sejam feitas automaticamente em determinados períodos.</summary>
        /// <param name="timerOnOffList">A lista de timer a ser definida. Cada linha é um timer.</param>
        public void Zd2911SetTimerOnOffList(List<Zd2911TimerOnOff> timerOnOffList)
        {
            // The timer list is sent in one session. Each entry in the list is one timer.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetTimerOnOffList(timerOnOffList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Recupera a lista de timers utilizada pelo relógio.
        /// Os timers são utilizados para que algumas ações sejam feitas automaticamente em determinados períodos.</summary>
        /// <returns>Retorna a lista de timer configurada no relógio.</returns>
        public List<Zd2911TimerOnOff> Zd2911GetTimerOnOffList()
        {

            // The returned list is produced inside try. The finally block closes the connection
            // after the read completes.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911GetTimerOnOffList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Envia as configurações para que o relógio mostre a mensagem de um funcionário.</summary>
        /// <param name="messageUserList">Lista de mensagens para funcionários a ser enviada para o relógio.</param>
        public void Zd2911SetMessageUserList(List<Zd2911MessageUser> messageUserList)
        {

            // The message list is sent in one session, following the standard sequence.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetMessageUserList(messageUserList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }


        /// <summary>Recupera as configurações para que o relógio mostre a mensagem de um funcionário.</summary>
        /// <returns>Retorna uma lista de mensagens configurada para os funcionários do relógio.</returns>
        public List<Zd2911MessageUser> Zd2911GetMessageUserList()
        {

            // Reads the message list inside the session, then the connection is closed before
            // return.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911GetMessageUserList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Retorna o dispositivo as configurações de fábrica.
        /// Isso exclui todas as configurações feitas pelo usuário no dispositivo.
        /// </summary>
        public void ResetFactorySettings()
        {

            // Factory reset goes through the same guards as any other setting; no extra
            // confirmation is made in this method.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                // This call erases the device configuration, including settings written by the
                // other methods in this class.
                protocol.ResetFactorySettings();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Configura os níveis de segurança da Biometria (digital) no modo 1 Para 1.
        /// </summary>
        /// <param name="level">Nível de segurança da comparação entre o dedo e a base de dados. Deve ser considerado o tipo de sensor que está sendo utilizado.</param>
        public void Zd2911SetSecurityLevelBiometricOneToOne(byte level)
        {

            // Only Zd2911 clocks accept this setting. The level byte is forwarded unchanged, so 0
            // to 255 can reach the protocol.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetSecurityLevelBiometricOneToOne(level);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Configura os níveis de segurança da Biometria (digital) no modo 1 Para N.
        /// </summary>
        /// <param name="level">Nível de segurança da comparação entre o dedo e a base de dados. Deve ser considerado o tipo de sensor que está sendo utilizado.</param>
        public void Zd2911SetSecurityLevelBiometricOneToN(byte level)
        {

            // The same rules as the one-to-one level apply, applied to one-to-N matching.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetSecurityLevelBiometricOneToN(level);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }


        /// <summary>Configura a forma que o relogio irá pedir as informações para que o funcionário bata o ponto.</summary>
        /// <param name="mode">Modo que será configurado para bater o ponto [Senha/Cartão/Digita] ou [Senha/ou/Cartão/ou/Digital].</param>
        public void Zd2911SetVerifyMode(ZD2911VerificationModeType mode)
        {

            // The verification mode enum is forwarded without range checks.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetVerifyMode(mode);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta o idioma utilizado no display do relógio.</summary>
        /// <param name="language">Idioma que será apresentado no relógio.</param>
        public void Zd2911SetLanguage(ZD2911LanguageType language)
        {
            // The language enum is forwarded without range checks.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetLanguage(language);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Seta uma mensagem no relógio.</summary>
        /// <param name="systemMessagesType">Identificador da mensagem que será configurada no relógio.</param>
        /// <param name="message">Mensagem que será adicionada. Tamanho máximo 20 caracteres.</param>
        public void Zd2911SetSystemMessages(ZD2911SystemMessagesType systemMessagesType, string message)
        {
            // The documented 20-character limit is not checked here; the message is passed through
            // unchanged.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetSystemMessages(systemMessagesType, message);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>Obtem uma das mensagems do relógio.</summary>
        /// <param name="systemMessagesType">Id da mensagem que se deseja consultar no relógio.</param>
        /// <returns>Retorna a mensagem solicitada.</returns>
        public string Zd2911GetSystemMessages(ZD2911SystemMessagesType systemMessagesType)
        {
            // The message is read inside the session, and the connection is closed before the
            // string is returned.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911GetSystemMessages(systemMessagesType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Seta a quantidade no log do relogio para mostrar o status de cheio no display do relógio
        /// </summary>
        /// <param name="logType">Autenticação, Marcação ou SetUP do relógio para ser configurado na quantidade de warning.</param>
        /// <param name="amount">Quantidade de batidas que será o limite antes de mostrar quantidade cheio, mensagem de warning.</param>
        public void Zd2911SetAmountForLogsWarning(ZD2911LogsType logType, int amount)
        {

            // amount is an int passed through unchanged; negative values are not filtered here.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetAmountForLogsWarning(logType, amount);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Define a quantidade máxima de requisições para que o dispositivo faça a consulta ao supervisor caso Matching Externo OnLine.
        /// </summary>
        /// <param name="amount">Quantidade máxima para execução da consulta ao supervisor.</param>
        public void Zd2911SetMaxAmountSupervisor(byte amount)
        {

            // amount is a byte, so the supervisor query limit sent is within 0 to 255.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Zd2911SetMaxAmountSupervisor(amount);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }
    }
}

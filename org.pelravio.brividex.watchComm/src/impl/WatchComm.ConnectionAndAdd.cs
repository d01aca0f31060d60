/*
 * Collects what a time-clock session needs and queues data to be sent to the clock.
 * CreateWatchComm builds a protocol object through the factory, puts the caller's open connection
 * under it, and routes every protocol event to this class's handlers. It must run first, since it
 * sets the protocol and connection mode that the later methods read. The open and close methods
 * act on that protocol's transport. The Add methods check arguments and the protocol type, then
 * append items to lists and queues kept per protocol family, each created on first use and most
 * rejecting duplicates.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Threading;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// This class responsible for the relation between the caller and the protocol used
    /// This class has 2 general purposes:
    ///     1- Interface the series of set calls for add employees and masters.
    ///     2- Abstracts all the complexity of sending and receiving messages to/from the watch
    /// </summary>
    public partial class WatchComm : IWatchComm
    {
        #region CreateWatchComm
        /// <summary>
        /// Sets up the session in a fixed order: timeouts and key first, then the protocol and its
        /// connection, then event wiring, and finally ListeningEvents. Calling it again replaces
        /// the protocol with a new instance.
        /// </summary>
        new public void CreateWatchComm(WatchProtocolType protocolType, TCPComm activeConnection, int watchAddress, string accessKey, string EncryptionKeyComm, WatchConnectionType connectionType, string firmwareVersion)
        {
            // Each call resets both timeouts to the predefined constants, so values set earlier
            // through GeneralTimeout or CollectTimeout are lost.
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            privateFunctionsAccessKey = accessKey;
            this.connectionType = connectionType;
            // Assigned to a static member of AbstractProtocol, so the version is shared by every
            // protocol instance. A string such as "abc" makes the Version constructor throw, and
            // the timeouts, key and connection type set above stay changed.
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);

            // The factory gets a fresh TCPComm, but the next line replaces it. The protocol then
            // talks over the caller's already accepted connection.
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, new TCPComm(), watchAddress);
            protocol.Comm = activeConnection;
            // Marks the connection as Server. OpenConnection refreshes AES parameters only for
            // Client, so it skips that message for a connection set up here unless OperationType
            // is changed later.
            protocol.Comm.OperationType = OperationType.Server;
            protocol.Comm.EncryptionKeyComm = EncryptionKeyComm;

            if (protocol != null)
            {
                // Removing a handler that is not attached does nothing in C#. After this block
                // each handler below is attached exactly once, not doubled.
                protocol.MonitoringSendReceiveMessageEvent -= MonitoringSendReceiveMessageListener;
                protocol.SendDebugMessageEvent -= SendDebugMessageEventListener;
                protocol.OnCapturePinEvent -= OnCapturePin;
                protocol.OnDeviceConectedEvent -= OnDeviceConected;
                protocol.OnCaptureFaceEvent -= OnCaptureFace;
                protocol.OnCaptureCardEvent -= OnCaptureCard;
                protocol.OnTransportDisconnectEvent -= OnTransportDisconnectEv;
                protocol.OnTransportErrorEvent -= OnTransportErrorEv;
                protocol.OnSystemLogEvent -= OnSystemLogEv;
                protocol.OnVerificationLogEvent -= OnVerificationLogEv;
                protocol.OnPinCancelEvent -= OnPinCancelEv;
                protocol.OnPowerKeyEvent -= OnPowerKeyEventEv;
                protocol.OnPersonsListExcludeProgressEvent -= OnPersonsListExcludeProgressEv;
                protocol.OnPersonListExcludeErrorEvent -= OnPersonListExcludeErrorEv;
                protocol.OnPersonsListTransmissionProgressEvent -= OnPersonsListTransmissionProgressEv;
                protocol.OnPersonListTransmissionErrorEvent -= OnPersonListTransmissionErrorEv;
                protocol.OnTranferFirmwareDataProgressEvent -= OnTranferFirmwareDataProgressEv;
                protocol.OnWriteFirmwareDataProgressEvent -= OnWriteFirmwareDataProgressEv;
                protocol.OnUpdateFirmwareCompletedEvent -= OnUpdateFirmwareCompletedEv;
                protocol.OnCollectorRecordsEvent -= OnCollectorRecordsEv;
                protocol.OnProccessSystemLogsEvent -= OnProccessSystemLogsEv;
            }
            // From here on, each event raised by the protocol calls the matching handler of this
            // instance.
            protocol.MonitoringSendReceiveMessageEvent += MonitoringSendReceiveMessageListener;
            protocol.SendDebugMessageEvent += SendDebugMessageEventListener;
            protocol.OnCapturePinEvent += OnCapturePin;
            protocol.OnDeviceConectedEvent += OnDeviceConected;
            protocol.OnCaptureFaceEvent += OnCaptureFace;
            protocol.OnCaptureCardEvent += OnCaptureCard;
            protocol.OnTransportDisconnectEvent += OnTransportDisconnectEv;
            protocol.OnTransportErrorEvent += OnTransportErrorEv;
            protocol.OnSystemLogEvent += OnSystemLogEv;
            protocol.OnVerificationLogEvent += OnVerificationLogEv;
            protocol.OnPinCancelEvent += OnPinCancelEv;
            protocol.OnPowerKeyEvent += OnPowerKeyEventEv;
            protocol.OnPersonsListExcludeProgressEvent += OnPersonsListExcludeProgressEv;
            protocol.OnPersonListExcludeErrorEvent += OnPersonListExcludeErrorEv;
            protocol.OnPersonsListTransmissionProgressEvent += OnPersonsListTransmissionProgressEv;
            protocol.OnPersonListTransmissionErrorEvent += OnPersonListTransmissionErrorEv;
            protocol.OnTranferFirmwareDataProgressEvent += OnTranferFirmwareDataProgressEv;
            protocol.OnWriteFirmwareDataProgressEvent += OnWriteFirmwareDataProgressEv;
            protocol.OnUpdateFirmwareCompletedEvent += OnUpdateFirmwareCompletedEv;
            protocol.OnCollectorRecordsEvent += OnCollectorRecordsEv;
            protocol.OnProccessSystemLogsEvent += OnProccessSystemLogsEv;
            // Runs only after every handler is attached, so whatever it starts finds the
            // subscriptions in place.
            protocol.ListeningEvents();
        }
        #endregion

        #region Open / Close Connection
        /// <summary>
        /// Open the timer and the network connection
        /// </summary>
        new public void OpenConnection()
        {
            // Connected-mode callers only. Disconnected mode uses the private
            // OpenConnectionDisconnectedMode instead.
            if (connectionType == WatchConnectionType.DisconnectedMode)
            {
                throw new System.InvalidOperationException("This method can only be used if you use the connected mode.");
            }

            // The transport must be open before the AES message below, because that message goes
            // over this link.
            protocol.Comm.Open();

            // The AES parameters are refreshed right after the transport opens, and only for these
            // protocol types when acting as client: an accepted link negotiated them already.
            // Other types open without that exchange.
            if (protocol.type == WatchProtocolType.PrintPointIII || 
                protocol.type == WatchProtocolType.HenryHexa ||
                protocol.Type == WatchProtocolType.REPC)
            {
                if (protocol.Comm.OperationType == OperationType.Client)
                {
                    protocol.UpdateAESParametersMessage();
                }
            }
        }

        /// <summary>
        /// Close the timer and the network connection
        /// </summary>
        new public void CloseConnection()
        {
            // Same connected-mode guard as OpenConnection, so a disconnected-mode session cannot
            // close the link through the public API.
            if (connectionType == WatchConnectionType.DisconnectedMode)
            {
                throw new System.InvalidOperationException("This method can only be used if you use the connected mode.");
            }

            protocol.Comm.Close();
        }

        /// <summary>
        /// Open the timer and the network connection
        /// </summary>
        private void OpenConnectionDisconnectedMode()
        {
            // Has no connection-mode guard. It is the private counterpart used while in
            // disconnected mode, and it opens the same transport.
            protocol.Comm.Open();

            // Used in disconnected mode. The protocol types that refresh AES parameters here are
            // the same as in OpenConnection.
            if (protocol.type == WatchProtocolType.PrintPointIII || 
                protocol.type == WatchProtocolType.HenryHexa ||
                protocol.Type == WatchProtocolType.REPC)
            {
                if (protocol.Comm.OperationType == OperationType.Client)
                {
                    protocol.UpdateAESParametersMessage();
                }
            }
        }

        /// <summary>
        /// Close the timer and the network connection
        /// </summary>
        private void CloseConnectionDisconnectedMode()
        {
            // Closes the transport with no mode check and no AES step.
            protocol.Comm.Close();
        }

        #endregion count

        #region Timeout

        /// <summary>
        /// General timeout.
        /// </summary>
        public int GeneralTimeout
        {
            // Returns the stored value. CreateWatchComm sets it to PRE_DEFINED_GENERAL_TIMEOUT.
            get
            {
                return generalTimeout;
            }
            set
            {
                // Stored as given with no range check, so zero or negative values are kept.
                generalTimeout = value;
            }
        }

        /// <summary>
        /// Collect timeout.
        /// </summary>
        public int CollectTimeout
        {
            // Returns the stored value. CreateWatchComm sets it to PRE_DEFINED_COLLECT_TIMEOUT.
            get
            {
                return collectTimeout;
            }
            set
            {
                // Stored without validation, and overwritten by the next CreateWatchComm call.
                collectTimeout = value;
            }
        }

        #endregion Timeouts

        #region Protocol

        /// <summary>
        /// Exposes the protocol that CreateWatchComm built.
        /// </summary>
        public AbstractProtocol Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                // Replacing the protocol here does not move the event subscriptions. The handlers
                // stay attached to the old object and the new one is not told to listen.
                protocol = value;
            }
        }
        #endregion Protocol

        #region Add Configuration
        /// <summary>
        /// Each shorter overload fills the missing fields with null and forwards to the five-field
        /// version.
        /// </summary>
        public void AddConfiguration(EConfigurationType configurationType, object field1)
        {
            AddConfiguration(configurationType, field1, null, null, null, null);
        }

        public void AddConfiguration(EConfigurationType configurationType, object field1, object field2)
        {
            AddConfiguration(configurationType, field1, field2, null, null, null);
        }

        public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3)
        {
            AddConfiguration(configurationType, field1, field2, field3, null, null);
        }

        public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3, object field4)
        {
            AddConfiguration(configurationType, field1, field2, field3, field4, null);
        }

        /// <summary>
        /// Builds a Configuration, may fill a default for DST, validates it for the current
        /// protocol type, then appends it. It allows at most one entry per ConfigurationType.
        /// </summary>
        public void AddConfiguration(EConfigurationType configurationType, object field1, object field2, object field3, object field4, object field5)
        {
            Configuration configuration = new Configuration();

            configuration.ConfigurationType = configurationType;
            configuration.Field1 = field1;
            configuration.Field2 = field2;
            configuration.Field3 = field3;
            configuration.Field4 = field4;
            configuration.Field5 = field5;


            // For the PrintPointIII and REPC types only, a DST entry given without a third field
            // takes ResponsibleCPFOrEmpty. This happens before validation, so the filled value is
            // what gets checked.
            if (protocol.type == WatchProtocolType.PrintPointIII ||
                protocol.Type == WatchProtocolType.REPC)
            {
                if (configurationType == EConfigurationType.DST && configuration.Field3 == null)
                {
                    configuration.Field3 = ResponsibleCPFOrEmpty;
                }
            }

            try
            {
                // Validation runs before the list is touched. A failing configuration throws and
                // nothing is added.
                configuration.ValidateFieldParameters(protocol.type);

                // The list is created on first use, so ExistingConfiguration below never iterates
                // a null list.
                if (printPointConfigurationList == null)
                {
                    printPointConfigurationList = new List<Configuration>();
                }
                // Duplicates are found by type alone. A second DST call throws even if its fields
                // differ, so the first value for a type cannot be replaced through this method.
                if (ExistingConfiguration(configuration))
                {
                    throw new ArgumentException("This configuration has already been informed");
                }

                printPointConfigurationList.Add(configuration);
            }
            catch (Exception ex)
            {
                // Rethrows whatever was caught, so validation and duplicate errors reach the
                // caller as exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Linear scan that returns true at the first entry with the same ConfigurationType and
        /// compares no fields. It expects the list to exist already.
        /// </summary>
        private bool ExistingConfiguration(Configuration configuration)
        {
            foreach (Configuration atual in printPointConfigurationList)
            {
                if (atual.ConfigurationType == configuration.ConfigurationType)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Add Configuration

        #region Add Parcial Configuration

        /// <summary>
        /// Shorter overloads pad the missing fields with null and forward to the three-field
        /// version.
        /// </summary>
        public void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1)
        {
            AddParcialConfiguration(parcialConfigurationType, field1, null, null);
        }

        public void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1, object field2)
        {
            AddParcialConfiguration(parcialConfigurationType, field1, field2, null);
        }

        /// <summary>
        /// Works like the five-field AddConfiguration but uses the partial-configuration list. It
        /// has its own per-type duplicate rule, kept apart from full configurations.
        /// </summary>
        public void AddParcialConfiguration(ParcialConfigurationType parcialConfigurationType, object field1, object field2, object field3)
        {
            ParcialConfiguration parcialconfiguration = new ParcialConfiguration();

            parcialconfiguration.ConfigurationType = parcialConfigurationType;
            parcialconfiguration.Field1 = field1;
            parcialconfiguration.Field2 = field2;
            parcialconfiguration.Field3 = field3;

            // Same DST default as in AddConfiguration: for these two types a missing third field
            // takes ResponsibleCPFOrEmpty before validation.
            if (protocol.type == WatchProtocolType.PrintPointIII ||
                protocol.type == WatchProtocolType.REPC)
            {
                if (parcialConfigurationType == ParcialConfigurationType.DST && parcialconfiguration.Field3 == null)
                {
                    parcialconfiguration.Field3 = ResponsibleCPFOrEmpty;
                }
            }

            try
            {
                // Validation runs against the current protocol type before the list is created or
                // changed. On failure nothing is stored.
                parcialconfiguration.ValidateFieldParameters(protocol.type);

                if (printPointParcialConfigurationList == null)
                {
                    printPointParcialConfigurationList = new List<ParcialConfiguration>();
                }
                // Only one partial configuration per type is accepted. A repeat throws
                // ArgumentException.
                if (ExistingParcialConfiguration(parcialconfiguration))
                {
                    throw new ArgumentException("This configuration has already been informed");
                }

                printPointParcialConfigurationList.Add(parcialconfiguration);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Compares only ConfigurationType and returns at the first match.
        /// </summary>
        private bool ExistingParcialConfiguration(ParcialConfiguration configuration)
        {
            foreach (ParcialConfiguration atual in printPointParcialConfigurationList)
            {
                if (atual.ConfigurationType == configuration.ConfigurationType)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Add Parcial Configuration

        #region Add Master

        /// <summary>
        /// Defaults hasBobbinChangePermisision to false, then to an empty responsible CPF, through
        /// the next overload.
        /// </summary>
        public void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision)
        {
            AddMaster(pis, card, Password, hasTechniquesProgrammingPermission, hasDataAndTimePermission, hasPenDriveProgrammingPermisision, false);
        }

        public void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision)
        {
            AddMaster(pis, card, Password, hasTechniquesProgrammingPermission, hasDataAndTimePermission, hasPenDriveProgrammingPermisision, hasBobbinChangePermisision, "");
        }

        /// <summary>
        /// Reads no protocol type, so it queues a master for any protocol. The permission check
        /// runs before anything is built, so a rejected call leaves the queue unchanged.
        /// </summary>
        public void AddMaster(string pis, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision, string responsibleCPF)
        {
            // The responsible CPF passes through Util.OnlyNumbers_RemoveOthers before it is
            // stored, including the empty default.
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            // Throws when all four permissions are false. Any single true flag is enough.
            if (!hasTechniquesProgrammingPermission && !hasDataAndTimePermission && !hasPenDriveProgrammingPermisision && !hasBobbinChangePermisision)
            {
                throw new ArgumentException("At least one permission must be informed.");
            }

            Master master = new Master();
            master.Pis = pis;
            master.Card = card;
            master.Password = Password;
            master.HasTechniquesProgrammingPermission = hasTechniquesProgrammingPermission;
            master.HasDataAndTimePermission = hasDataAndTimePermission;
            master.HasPenDriveProgrammingPermission = hasPenDriveProgrammingPermisision;
            master.HasBobbinChangePermission = hasBobbinChangePermisision;
            master.ResponsibleCPF = responsibleCPF;

            // Queue created on first use.
            if (printPointMasterQueue == null)
            {
                printPointMasterQueue = new Queue<Master>();
            }
            // No duplicate check, so the same pis can be queued more than once.
            printPointMasterQueue.Enqueue(master);
        }

        /// <summary>
        /// Same checks as AddMaster, but it stores a MasterWithCpf keyed by cpf in its own queue,
        /// separate from the pis-based masters.
        /// </summary>
        public void AddMasterWithCpf(string cpf, string card, string Password, bool hasTechniquesProgrammingPermission, bool hasDataAndTimePermission, bool hasPenDriveProgrammingPermisision, bool hasBobbinChangePermisision, string responsibleCPF)
        {
            responsibleCPF = Util.OnlyNumbers_RemoveOthers(responsibleCPF);

            if (!hasTechniquesProgrammingPermission && !hasDataAndTimePermission && !hasPenDriveProgrammingPermisision && !hasBobbinChangePermisision)
            {
                throw new ArgumentException("At least one permission must be informed.");
            }

            MasterWithCpf master = new MasterWithCpf();
            master.Cpf = cpf;
            master.Card = card;
            master.Password = Password;
            master.HasTechniquesProgrammingPermission = hasTechniquesProgrammingPermission;
            master.HasDataAndTimePermission = hasDataAndTimePermission;
            master.HasPenDriveProgrammingPermission = hasPenDriveProgrammingPermisision;
            master.HasBobbinChangePermission = hasBobbinChangePermisision;
            master.ResponsibleCPF = responsibleCPF;

            // Created on first use. Entries are appended in call order with no duplicate check.
            if (repCMasterQueue == null)
            {
                repCMasterQueue = new Queue<MasterWithCpf>();
            }
            repCMasterQueue.Enqueue(master);
        }

        /// <summary>
        /// Guards run in order: null protocol or Comm, then protocol type, then permissions. A
        /// missing protocol therefore raises InvalidOperationException before any type check is
        /// attempted.
        /// </summary>
        public void AddMaster(string cpf, string login, string password, string reference,
            bool permissionEmployee,
            bool permissionContributors,
            bool permissionConfig, 
            bool permissionDateTime,
            bool permissionEvents,
            bool permissionManageData)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Only the HenryPrisma and HenryHexa protocol types accept this master form. Every
            // other type throws ArgumentException.
            if (protocol.Type != WatchProtocolType.HenryPrisma && protocol.Type != WatchProtocolType.HenryHexa)
            {
                throw new ArgumentException("This function is supported only by Henry clocks.");
            }

            // All six permission flags false throws. At least one must be true.
            if (!permissionEmployee && !permissionContributors && !permissionDateTime && !permissionEvents && !permissionManageData && !permissionConfig)
            {
                throw new ArgumentException("At least one permission must be informed.");
            }

            org.pelravio.brividex.watchComm.impl.Henry.HenryMaster master = new org.pelravio.brividex.watchComm.impl.Henry.HenryMaster();
            master.CPF = cpf;
            master.Login = login;
            master.Password = password;
            master.Reference = reference;
            master.PermissionEmployee = permissionEmployee;
            master.PermissionContributors = permissionContributors;
            master.PermissionConfig = permissionConfig;
            master.PermissionDateTime = permissionDateTime;
            master.PermissionEvents = permissionEvents;
            master.PermissionManageData = permissionManageData;


            // The queue is created on first use and receives the master with no duplicate check.
            if (henryMasterQueue == null)
            {
                henryMasterQueue = new Queue<org.pelravio.brividex.watchComm.impl.Henry.HenryMaster>();
            }
            henryMasterQueue.Enqueue(master);
        }

        #endregion Add Master

        #region Add Credential

        /// <summary>
        /// Reads no protocol type. It rejects a cardCode already queued and keeps call order
        /// otherwise.
        /// </summary>
        public void AddCredential(string cardCode, string pis, byte version)
        {
            Credential credential = new Credential();
            credential.CardCode = cardCode;
            credential.Pis = pis;
            credential.Version = version;

            // The queue must exist before ExistingCredential iterates it, so creation comes before
            // the duplicate check.
            if (printPointCredentialQueue == null)
            {
                printPointCredentialQueue = new Queue<Credential>();
            }
            // The credential object built above is discarded when this throws. The queue is
            // unchanged.
            if (ExistingCredential(cardCode))
            {
                throw new ArgumentException("This credential has been included in the list.");
            }
            printPointCredentialQueue.Enqueue(credential);
        }

        #endregion Add Credential
        #region Add Credential with CPF

        /// <summary>
        /// Same flow as AddCredential, but it uses the cpf-keyed queue. The two credential queues
        /// do not check each other, so one cardCode can sit in both.
        /// </summary>
        public void AddCredencialWithCpf(string cardCode, string cpf, byte version)
        {
            CredentialWithCpf credential = new CredentialWithCpf();
            credential.CardCode = cardCode;
            credential.Cpf = cpf;
            credential.Version = version;

            if (repCCredentialQueue == null)
            {
                repCCredentialQueue = new Queue<CredentialWithCpf>();
            }
            // Duplicate is judged by cardCode only, within this queue.
            if (ExistingCredentialWithCpf(cardCode))
            {
                throw new ArgumentException("This credential has been included in the list.");
            }
            repCCredentialQueue.Enqueue(credential);
        }

        #endregion Add Credential
        /// <summary>
        /// String equality on cardCode is exact and case-sensitive. "A1" and "a1", or a code with a
        /// trailing space, count as different credentials.
        /// </summary>
        private bool ExistingCredential(string cardCode)
        {
            foreach (Credential atual in printPointCredentialQueue)
            {
                if (atual.CardCode == cardCode)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same exact cardCode comparison as ExistingCredential, run over repCCredentialQueue,
        /// which the caller has already created.
        /// </summary>
        private bool ExistingCredentialWithCpf(string cardCode)
        {
            foreach (CredentialWithCpf atual in repCCredentialQueue)
            {
                if (atual.CardCode == cardCode)
                {
                    return true;
                }
            }
            return false;
        }

        #region Add Employee

        /// <summary>
        /// Add a simple employee with only his PIS.
        /// </summary>
        /// <param name="pis">Employee's PIS</param>
        /// <exception cref="ArgumentException">Any argument problem</exception>
        public void AddEmployee(string pis)
        {
            // Forwards with empty name and password and cost center 0, so the protocol type check
            // of the four-argument overload applies.
            AddEmployee(pis, "", "", 0);
        }

        /// <summary>
        /// Add a simple employee with only his CPF.
        /// </summary>
        /// <param name="cpf">Employee's CPF</param>
        /// <exception cref="ArgumentException">Any argument problem</exception>
        public void AddEmployeeWithCpf(string cpf)
        {
            // Forwards with empty name and password, so only the REPC type is accepted.
            AddEmployeeWithCpf(cpf, "", "");
        }

        public void AddEmployee(string pis, string name, string password)
        {
            AddEmployee(pis, name, password, 0);
        }

        /// <summary>
        /// Only the REPC type passes. Any other type throws before an employee is built.
        /// </summary>
        public void AddEmployeeWithCpf(string cpf, string name, string password)
        {
            if (protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint clock.");
            }

            REPCEmployee employee = new REPCEmployee();
            employee.Cpf = cpf;
            employee.Name = name;
            employee.Password = password;

            // Created before ExistingRepCEmployee runs, so that check sees an existing queue.
            if (repCCardQueue == null)
            {
                repCCardQueue = new Queue<REPCEmployee>();
            }
            // On a duplicate cpf the call throws and the queue keeps only the first entry.
            if (ExistingRepCEmployee(cpf))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            repCCardQueue.Enqueue(employee);
        }

        /// <summary>
        /// Accepts the PrintPoint, MiniPrint, PrintPointIII and TimePointCV9814 types. All other
        /// types throw.
        /// </summary>
        public void AddEmployee(string pis, string name, string password, int costCenter)
        {
            if (protocol.Type != WatchProtocolType.PrintPoint && protocol.Type != WatchProtocolType.MiniPrint && 
                protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.TimePointCV9814)
            {
                throw new ArgumentException("This function is supported only by PrintPoint clock.");
            }

            PrintPointEmployee employee = new PrintPointEmployee();
            employee.Pis = pis;
            employee.Name = name;
            employee.Password = password;
            employee.CostCenter = costCenter;

            // printPointCardQueue is shared by this overload, the credential overload and
            // AddFullEmployee. The duplicate check below spans all three.
            if (printPointCardQueue == null)
            {
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
            if (ExistingEmployee(pis))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            printPointCardQueue.Enqueue(employee);
        }

        /// <summary>
        /// Reads no protocol type, so it queues for any protocol. It wraps the one credential in a
        /// single-element array whose Pis matches the employee's.
        /// </summary>
        public void AddEmployee(string pis, string name, bool verifyBiometric, string credential)
        {
            PrintPointEmployee employee = new PrintPointEmployee();
            employee.Pis = pis;
            employee.Name = name;
            employee.VerifyBiometric = verifyBiometric;
            PrintPointCredential pointCredential = new PrintPointCredential();
            pointCredential.Credential = credential;
            pointCredential.Pis = pis;

            employee.Credentials = new PrintPointCredential[] { pointCredential };

            if (printPointCardQueue == null)
            {
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
            // A pis already queued through any overload that uses printPointCardQueue makes this
            // throw.
            if (ExistingEmployee(pis))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            printPointCardQueue.Enqueue(employee);
        }


        /// <summary>
        /// Chooses the form by protocol type: Face gets the five-argument Face overload, while
        /// every other type goes to the PrintPoint Li overload, which then rejects types other than
        /// its two.
        /// </summary>
        public void AddEmployee(long id)
        {
            if (protocol.Type == WatchProtocolType.Face)
            {
                AddEmployee(id, "", "", "", false);
            }
            else
            {
                AddEmployee(id, "", "", "", "", "", false);
            }
        }

        /// <summary>
        /// Only the PrintPointLi and PrintPointLiINMETRO types pass. The employee is keyed by
        /// employeeID rather than pis or cpf.
        /// </summary>
        public void AddEmployee(long employeeID, string pis, string cpf, string credential, string name, string password, bool isMaster)
        {
            if (protocol.Type != WatchProtocolType.PrintPointLi && protocol.Type != WatchProtocolType.PrintPointLiINMETRO)
            {
                throw new ArgumentException("This function is supported only by PrintPoint Li clock.");
            }

            PrintPointLiEmployee employee = new PrintPointLiEmployee();
            employee.EmployeeID = employeeID;
            employee.Pis = pis;
            employee.Cpf = cpf;
            employee.Credential = credential;
            employee.Name = name;
            employee.Password = password;
            employee.IsMaster = isMaster;

            // Queue created on first use, before ExistingEmployee(long) runs.
            if (printPointLiCardQueue == null)
            {
                printPointLiCardQueue = new Queue<PrintPointLiEmployee>();
            }
            if (ExistingEmployee(employeeID))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            printPointLiCardQueue.Enqueue(employee);
        }


        /// <summary>
        /// Only the Face type passes. The employee carries an ID, credential, name, password and
        /// master flag, and it goes to faceCardQueue.
        /// </summary>
        public void AddEmployee(long employeeID, string credential, string name, string password, bool isMaster)
        {
            if (protocol.Type != WatchProtocolType.Face)
            {
                throw new ArgumentException("This function is supported only by Face clock.");
            }

            FaceEmployee employee = new FaceEmployee();
            employee.EmployeeID = employeeID;
            employee.Credential = credential;
            employee.Name = name;
            employee.Password = password;
            employee.IsMaster = isMaster;

            if (faceCardQueue == null)
            {
                faceCardQueue = new Queue<FaceEmployee>();
            }
            // Duplicates are checked by employeeID. A repeat throws and nothing is queued.
            if (ExistingEmployee(employeeID))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            faceCardQueue.Enqueue(employee);
        }

        /// <summary>
        /// Accepts only the PrintPointIII and REPC types and fills in both credentials and
        /// fingerprints on the employee it queues. It shares printPointCardQueue, and that queue's
        /// pis duplicate rule, with the other PrintPoint overloads.
        /// </summary>
        public void AddFullEmployee(string pis, string name, string password,
            PrintPointCredential[] credentials,
            impl.printpoint.PrintPointFingerPrintMessage[] fingerprints)
        {
            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            // A null array becomes an empty one, so the stored employee never holds null
            // credentials or fingerprints.
            if (credentials == null)
            {
                credentials = new PrintPointCredential[0];
            }

            if (fingerprints == null)
            {
                fingerprints = new impl.printpoint.PrintPointFingerPrintMessage[0];
            }

            // Runs on the fingerprint array before the employee is built and before the duplicate
            // check. It is called even when the employee is later rejected.
            HandlesSagemFingerprint(fingerprints);

            PrintPointEmployee employee = new PrintPointEmployee();
            employee.Pis = pis;
            employee.Name = name;
            employee.Password = password;
            employee.Credentials = credentials;
            employee.Fingerprints = fingerprints;


            if (printPointCardQueue == null)
            {
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
            // A pis already queued through any PrintPoint overload makes this throw, after the
            // fingerprint handling above.
            if (ExistingEmployee(pis))
            {
                throw new ArgumentException("This employee has been included in the list.");
            }
            printPointCardQueue.Enqueue(employee);
        }

        #endregion Add Employee
    }
}

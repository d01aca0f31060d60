/*
 * Holds a snapshot of a Henry device's configuration and status as read from its protocol replies:
 * network settings, identity, clock, counters, alarm switches and printer and bobbin state. Every
 * field is a plain read-write property with no validation or cross-check, so whatever fills the
 * object decides whether the values agree. It is an inbound record only: GetData throws
 * NotSupportedException, so an instance cannot be serialized back into a message.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    /// <summary>
    /// Classe HenryStatus para guardar o mapeamento das informações que retornam do protocolo.
    /// </summary>
    [Guid("19A47443-152A-490A-8D6D-3D8A4CBB5B50")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HenryStatus : AbstractStatusMessage
    {
        /// <summary>
        /// Both admin credentials are kept as plain strings exactly as they are assigned, and
        /// nothing in this class encodes them.
        /// </summary>
        private string _loginForAdmSystem;
        public string LoginForAdmSystem { get { return _loginForAdmSystem; } set { _loginForAdmSystem = value; } }
        private string _passwordMenuAdmSystem;
        public string passwordMenuAdmSystem { get { return _passwordMenuAdmSystem; } set { _passwordMenuAdmSystem = value; } }
        private bool _cardReaderRequiredBiometricUser;
        public bool CardReaderRequiredBiometricUser { get { return _cardReaderRequiredBiometricUser; } set { _cardReaderRequiredBiometricUser = value; } }
        /// <summary>
        /// Separate from CurrentLengthBobin and MaxLengthBobin further down; setting one never
        /// updates the others.
        /// </summary>
        private int _bobinLength;
        public int BobinLength { get { return _bobinLength; } set { _bobinLength = value; } } 
        /// <summary>
        /// A single flag with no link to the alarm switches below.
        /// </summary>
        private bool _eventOn;
        public bool EventOn { get { return _eventOn; } set { _eventOn = value; } }		
        /// <summary>
        /// Network addresses are stored as strings and never parsed, so malformed text is accepted
        /// and kept unchanged.
        /// </summary>
        private string _ipAddress;
        public string IpAddress { get { return _ipAddress; } set { _ipAddress = value; } } 
        private string _subNetAddress;
        public string SubNetAddress { get { return _subNetAddress; } set { _subNetAddress = value; } }		
        private string _defaultGate;
        public string DefaultGate { get { return _defaultGate; } set { _defaultGate = value; } } 
        private string _dns;
        public string Dns { get { return _dns; } set { _dns = value; } }		
        private string _mac;
        public string MAC { get { return _mac; } set { _mac = value; } }	
        /// <summary>
        /// Port and PortServer are independent ints with no range check, so values outside 0 to
        /// 65535 are stored as given.
        /// </summary>
        private int _port;
        public int Port { get { return _port; } set { _port = value; } }	 
        private int _serialBaudRate; 
        public int SerialBaudRate { get { return _serialBaudRate; } set { _serialBaudRate = value; } }		
        private HenryCommunicationType _communicationType;
        public HenryCommunicationType CommunicationType { get { return _communicationType; } set { _communicationType = value; } } 
        /// <summary>
        /// ConnectionSecurity and IpAddressForConnectionSecurity are not tied together. The address
        /// can be set while the flag is false, and the other way round.
        /// </summary>
        private bool _connectionSecurity;
        public bool ConnectionSecurity { get { return _connectionSecurity; } set { _connectionSecurity = value; } }			
        private string _ipAddressForConnectionSecurity;
        public string IpAddressForConnectionSecurity { get { return _ipAddressForConnectionSecurity; } set { _ipAddressForConnectionSecurity = value; } }	 
        /// <summary>
        /// IsDhcp does not clear or override IpAddress, SubNetAddress, DefaultGate or Dns, so both
        /// sets of values can coexist.
        /// </summary>
        private bool _isDhcp;
        public bool IsDhcp { get { return _isDhcp; } set { _isDhcp = value; } }  			
        private HenryConnectionModeType _connectionModeType;
        public HenryConnectionModeType ConnectionModeType { get { return _connectionModeType; } set { _connectionModeType = value; } }   
        private string _ipAddressServer;
        public string IpAddressServer { get { return _ipAddressServer; } set { _ipAddressServer = value; } }	
        private int _portServer;
        public int PortServer { get { return _portServer; } set { _portServer = value; } } 
        private string _hostname;
        public string Hostname { get { return _hostname; } set { _hostname = value; } }			
        /// <summary>
        /// SerialNumberREP, Model, SoftId and PublicKey are identity strings held verbatim, and
        /// each is null until assigned.
        /// </summary>
        private string _serialNumberREP;
        public string SerialNumberREP { get { return _serialNumberREP; } set { _serialNumberREP = value; } }  
        private HenryCardReaderType _cardReaderType;
        public HenryCardReaderType CardReaderType { get { return _cardReaderType; } set { _cardReaderType = value; } } 
        private HenryBiometricModuleType _biometricReaderType;
        public HenryBiometricModuleType BiometricReaderType { get { return _biometricReaderType; } set { _biometricReaderType = value; } }			
        private string _model;
        public string Model { get { return _model; } set { _model = value; } }   
        private string _softId;
        public string SoftId { get { return _softId; } set { _softId = value; } }		
        private string _publicKey;
        public string PublicKey { get { return _publicKey; } set { _publicKey = value; } }	
        /// <summary>
        /// This value is not nullable, so an unset current time reads as DateTime.MinValue. The DST
        /// bounds below use DateTime? and read null when unset.
        /// </summary>
        private DateTime _dateTimeCurrent;
        public DateTime DateTimeCurrent { get { return _dateTimeCurrent; } set { _dateTimeCurrent = value; } }	
        private DateTime? _beginDST;
        public DateTime? BeginDST { get { return _beginDST; } set { _beginDST = value; } }	
        private DateTime? _endDST;
        public DateTime? EndDST { get { return _endDST; } set { _endDST = value; } }	
        /// <summary>
        /// The counters default to 0 and are not checked against each other or against negative
        /// values.
        /// </summary>
        private int _countFingerPrints;
        public int CountFingerPrints { get { return _countFingerPrints; } set { _countFingerPrints = value; } }	 
        private int _countUsers;
        public int CountUsers { get { return _countUsers; } set { _countUsers = value; } }	 
        private int _countRecords;
        public int CountRecords { get { return _countRecords; } set { _countRecords = value; } }          
        /// <summary>
        /// Five independent alarm switches, each false until set.
        /// </summary>
        private bool _enableAlarmLowPaperSensor;
        public bool EnableAlarmLowPaperSensor { get { return _enableAlarmLowPaperSensor; } set { _enableAlarmLowPaperSensor = value; } }
        private bool _enableAlarmEquipmentIsOutOfPaper;
        public bool EnableAlarmEquipmentIsOutOfPaper { get { return _enableAlarmEquipmentIsOutOfPaper; } set { _enableAlarmEquipmentIsOutOfPaper = value; } }
        private bool _enableAlarmEquipmentIslocked;
        public bool EnableAlarmEquipmentIslocked { get { return _enableAlarmEquipmentIslocked; } set { _enableAlarmEquipmentIslocked = value; } }
        private bool _enableAlarmErrorCommunicatingWithMRP;
        public bool EnableAlarmErrorCommunicatingWithMRP { get { return _enableAlarmErrorCommunicatingWithMRP; } set { _enableAlarmErrorCommunicatingWithMRP = value; } }                       
        private bool _enableAlarmIfThereIsNoEmployerRegistered;
        public bool EnableAlarmIfThereIsNoEmployerRegistered { get { return _enableAlarmIfThereIsNoEmployerRegistered; } set { _enableAlarmIfThereIsNoEmployerRegistered = value; } }
        /// <summary>
        /// Like the bobbin lengths, this limit is only stored; nothing in the class compares it
        /// with any counter.
        /// </summary>
        private int _maxCountTicketsCanBePrinted;
        public int MaxCountTicketsCanBePrinted { get { return _maxCountTicketsCanBePrinted; } set { _maxCountTicketsCanBePrinted = value; } }	
        private int _currentLengthBobin;
        public int CurrentLengthBobin { get { return _currentLengthBobin; } set { _currentLengthBobin = value; } }	
        private int _maxLengthBobin;
        public int MaxLengthBobin { get { return _maxLengthBobin; } set { _maxLengthBobin = value; } }		
        /// <summary>
        /// Like the other enum-typed fields, this starts at the enum's zero value until it is
        /// assigned.
        /// </summary>
        private HenryPrinterStatusType _printerStatusType;
        public HenryPrinterStatusType PrinterStatusType { get { return _printerStatusType; } set { _printerStatusType = value; } }				
		
		public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Holds a snapshot of one ZD2911 device's settings and counters on top of AbstractCHstatus: power
 * and standby timers, verification and security levels, network and serial settings, log and card
 * counts, and identity, language and sound values. Every property has a public getter and an
 * internal setter, so code inside this assembly fills the object and COM or other callers only
 * read it. The fields have no initializers, so until assigned, numbers read 0, flags false,
 * strings null and the two enums their zero value.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// AutoDual builds the COM interface from the public members in declaration order, so adding or
    /// reordering properties changes the interface seen by early-bound clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7E6D0B75-C042-4027-8518-90850D487579")]
    public class Zd2911Status : AbstractCHstatus
    {
        #region Atributes

        /// <summary>
        /// The timer values are plain ints; this class defines no units or ranges for them.
        /// </summary>
        private int _autoOffTime;
        private Boolean _autoPowerOn;
        private int _autoReturnTime;
        private int _standbyTime;
        private Boolean _enableAlarmInStandby;
        private Boolean _autoRestart;
        private Boolean _enableShutdown;
        private ZD2911VerificationModeType _verificationModeType;
        private Boolean _autoLearning;
        private int _oneToOneSecurityLevel;
        private int _oneToNSecurityLevel;
        private int _udpPort;
        private int _devicePassword;
        /// <summary>
        /// Network addresses, like the MAC address further down, are held as strings with no format
        /// check in this class.
        /// </summary>
        private String _ipAddress;
        private String _subNetAddress;
        private String _defaultGate;
        private String _serverIPAddress;
        private int _serverUDPPort;
        private Boolean _rs485Use;
        private int _baudrate;
        private String _macAddress;
        /// <summary>
        /// Warning counts are signed ints, while the four log counts and the card count below are
        /// UInt32, so they cannot go negative and can reach 4294967295.
        /// </summary>
        private int _sLogWarningCount;
        private int _gLogWarningCount;
        private UInt32 _gLogCount;
        private UInt32 _historygLogCount;
        private UInt32 _sLogCount;
        private UInt32 _historysLogCount;
        private Boolean _userRealTimeLog;
        private int _deviceId;
        private int _cardIDType;
        private Boolean _enableRelayAlarm;
        private int _fireAlarm;
        private int _reverifyTime;
        private UInt32 _cardCount;
        /// <summary>
        /// Serial number and model are free text and stay null until assigned.
        /// </summary>
        private String _serialNumber;
        private String _model;
        private ZD2911LanguageType _languageType;
        private int _lengthId;
        private int _volume;
        private int _masterCapacity;
        #endregion

        #region Properties

        /// <summary>
        /// Each property reads and writes only its own backing field, with no conversion or
        /// validation in either direction.
        /// </summary>
        public int AutoOffTime { get { return _autoOffTime; } internal set { _autoOffTime = value; } }
        public Boolean AutoPowerOn { get { return _autoPowerOn; } internal set { _autoPowerOn = value; } }
        public int AutoReturnTime { get { return _autoReturnTime; } internal set { _autoReturnTime = value; } }
        public int StandbyTime { get { return _standbyTime; } internal set { _standbyTime = value; } }
        public Boolean EnableAlarmInStandby { get { return _enableAlarmInStandby; } internal set { _enableAlarmInStandby = value; } }
        public Boolean AutoRestart { get { return _autoRestart; } internal set { _autoRestart = value; } }
        public Boolean EnableShutdown { get { return _enableShutdown; } internal set { _enableShutdown = value; } }
        public ZD2911VerificationModeType VerificationModeType { get { return _verificationModeType; } internal set { _verificationModeType = value; } }
        public Boolean AutoLearning { get { return _autoLearning; } internal set { _autoLearning = value; } }
        public int OneToOneSecurityLevel { get { return _oneToOneSecurityLevel; } internal set { _oneToOneSecurityLevel = value; } }
        public int OneToNSecurityLevel { get { return _oneToNSecurityLevel; } internal set { _oneToNSecurityLevel = value; } }
        public int UdpPort { get { return _udpPort; } internal set { _udpPort = value; } }
        public int DevicePassword { get { return _devicePassword; } internal set { _devicePassword = value; } }
        public String IpAddress { get { return _ipAddress; } internal set { _ipAddress = value; } }
        public String SubNetAddress { get { return _subNetAddress; } internal set { _subNetAddress = value; } }
        public String DefaultGate { get { return _defaultGate; } internal set { _defaultGate = value; } }
        public String ServerIPAddress { get { return _serverIPAddress; } internal set { _serverIPAddress = value; } }
        public int ServerUDPPort { get { return _serverUDPPort; } internal set { _serverUDPPort = value; } }
        public Boolean Rs485Use { get { return _rs485Use; } internal set { _rs485Use = value; } }
        public int SLogWarningCount { get { return _sLogWarningCount; } internal set { _sLogWarningCount = value; } }
        public int GLogWarningCount { get { return _gLogWarningCount; } internal set { _gLogWarningCount = value; } }
        public UInt32 GLogCount { get { return _gLogCount; } internal set { _gLogCount = value; } }
        public UInt32 HistorygLogCount { get { return _historygLogCount; } internal set { _historygLogCount = value; } }
        public UInt32 SLogCount { get { return _sLogCount; } internal set { _sLogCount = value; } }
        public UInt32 HistorysLogCount { get { return _historysLogCount; } internal set { _historysLogCount = value; } }
        public Boolean UserRealTimeLog { get { return _userRealTimeLog; } internal set { _userRealTimeLog = value; } }
        public int DeviceId { get { return _deviceId; } internal set { _deviceId = value; } }
        public int CardIDType { get { return _cardIDType; } internal set { _cardIDType = value; } }
        public Boolean EnableRelayAlarm { get { return _enableRelayAlarm; } internal set { _enableRelayAlarm = value; } }
        public int FireAlarm { get { return _fireAlarm; } internal set { _fireAlarm = value; } }
        public int ReverifyTime { get { return _reverifyTime; } internal set { _reverifyTime = value; } }
        public UInt32 CardCount { get { return _cardCount; } internal set { _cardCount = value; } }
        public String SerialNumber { get { return _serialNumber; } internal set { _serialNumber = value; } }
        public String Model { get { return _model; } internal set { _model = value; } }
        public ZD2911LanguageType LanguageType { get { return _languageType; } internal set { _languageType = value; } }
        public int LengthId { get { return _lengthId; } internal set { _lengthId = value; } }
        public int Volume { get { return _volume; } internal set { _volume = value; } }
        /// <summary>
        /// MacAddress and Baudrate are placed out of field order; it is this property order, not
        /// the field order, that shapes the AutoDual interface.
        /// </summary>
        public String MacAddress { get { return _macAddress; } internal set { _macAddress = value; } }
        public int MasterCapacity { get { return _masterCapacity; } internal set { _masterCapacity = value; } }
        public int Baudrate { get { return _baudrate; } internal set { _baudrate = value; } }
        #endregion
    }
}

/*
 * Builds a WatchComm around a protocol object from ConcreteFactory, through many constructor and
 * CreateWatchComm overloads that differ in the transport, credentials and settings they accept.
 * The CreateWatchComm and CreateWatchCommVB6 bodies here reset the general and collect timeouts,
 * record the connection type, store the firmware version in a static member of AbstractProtocol,
 * create the protocol, and wire its monitoring and debug events to this instance's listeners.
 * Constructors either hand off to one of these bodies or chain to another constructor through
 * this(...), then add more state to the protocol once it exists: RSA key, exponent, user,
 * password, AES parameters or the responsible CPF value. Overloads that take an access key with an
 * IComm or TCPComm mark the transport as a client, while a TcpClient is wrapped in a new TCPComm
 * that runs as a server. For FaceAccess, the VB6 variants also subscribe a set of device event
 * handlers and start listening.
 */
using org.pelravio.brividex.watchComm.api;
using System;
using System.Net.Sockets;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Connection type is caller-chosen but no access key is stored, so
        /// privateFunctionsAccessKey keeps whatever value it already had on this instance.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, WatchConnectionType connectionType, string firmwareVersion)
        {
            CreateWatchComm(protocolType, comm, watchAddress, connectionType, firmwareVersion);
        }

        /// <summary>
        /// Access-key form without a connection type; through the CreateWatchComm chain it ends up
        /// in DisconnectedMode and with the transport marked as a client.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, string firmwareVersion)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, firmwareVersion);
        }

        public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, connectionType, firmwareVersion);
        }

        /// <summary>
        /// Takes an already connected TcpClient, which the matching CreateWatchComm wraps in a new
        /// TCPComm set to OperationType.Server rather than Client.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion)
        {
            CreateWatchComm(protocolType, activeConnection, watchAddress, accessKey, connectionType, firmwareVersion);
        }
        /// <summary>
        /// Forwards the TCPComm together with the extra EncryptionKeyComm string to the
        /// CreateWatchComm overload whose parameter list has that key between the access key and
        /// the connection type.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, TCPComm activeConnection, int watchAddress, string accessKey, string EncryptionKeyComm, WatchConnectionType connectionType, string firmwareVersion)
        {
            CreateWatchComm(protocolType, activeConnection, watchAddress, accessKey, EncryptionKeyComm, connectionType, firmwareVersion);
        }
        /// <summary>
        /// RSA and login values are applied by CreateWatchComm only after the protocol has been
        /// created, because that object does not exist until the inner overload runs.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, connectionType, firmwareVersion, RSAPublicKey, RSAExponent, user, password);

        }

        /// <summary>
        /// The chained this(...) constructor runs first and fully builds the protocol, so the CPF
        /// value below is set on an already wired instance.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey,
            WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent,
            string user, string password, string responsibleCPF) : this(protocolType, comm, watchAddress, accessKey, connectionType, firmwareVersion, RSAPublicKey,
                                                                        RSAExponent, user, password)
        {
            // The responsible CPF is stored only after passing through
            // Util.OnlyNumbers_RemoveOthers, so this property never holds the raw argument as
            // given.
            this.ResponsibleCPFOrEmpty = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
        }

        /// <summary>
        /// Minimal setup: the connection type is forced to DisconnectedMode, no access key is
        /// stored, OperationType on the transport is left untouched, and only the monitoring and
        /// debug events are wired.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string firmwareVersion)
        {
            // Both timeouts are reset to their predefined constants on every call, so running any
            // CreateWatchComm again on an existing instance discards timeouts that were changed
            // earlier.
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            connectionType = WatchConnectionType.DisconnectedMode;
            // firmwareVersion is reached through the AbstractProtocol type, so it is shared by
            // every protocol in the process, and the last WatchComm built sets it for all.
            // System.Version needs at least major.minor: "2.10.3" gives Major 2, Minor 10, Build
            // 3, while "2" throws ArgumentException and null throws ArgumentNullException, before
            // any protocol is created.
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            // The factory picks the concrete protocol from protocolType and binds it to the given
            // transport and watch address; the protocol field is replaced, not reused.
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);
            // Send/receive monitoring and debug messages raised by the protocol are routed into
            // this instance's listener methods, so anything subscribed to WatchComm sees protocol
            // traffic.
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
        }

        /// <summary>
        /// Same as the minimal form except that the caller's connection type is kept instead of
        /// DisconnectedMode.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, WatchConnectionType connectionType, string firmwareVersion)
        {
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            // this. is needed here because the parameter has the same name as the field; without
            // it the assignment would only overwrite the parameter.
            this.connectionType = connectionType;
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
        }

        /// <summary>
        /// Shorthand that fills in DisconnectedMode as the connection type and defers everything
        /// else to the full access-key overload.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, string firmwareVersion)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, WatchConnectionType.DisconnectedMode, firmwareVersion);
        }

        /// <summary>
        /// Base path that the RSA and CPF variants build on: it stores the access key, marks the
        /// transport as a client and, unlike the overloads above, also subscribes to RT log
        /// completion.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion)
        {
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            privateFunctionsAccessKey = accessKey;
            this.connectionType = connectionType;
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);
            // OperationType can only be set after CreateProtocol, because protocol.Comm is read
            // from the freshly created protocol object.
            protocol.Comm.OperationType = OperationType.Client;
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
            // RT log completion is wired only in this overload and, through it, in the overloads
            // that delegate here; the TcpClient and VB6 paths do not subscribe to it.
            protocol.OnRtLogCompletedEvent += new AbstractProtocol.DelRtLog(RtLogCompletedEvent);
        }

        /// <summary>
        /// Delegates the common setup first, then writes RSA key, exponent, user and password onto
        /// the new protocol; reversing the order would write them to the previous protocol or to a
        /// null field.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, connectionType, firmwareVersion);
            protocol.RSAPublicKey = RSAPublicKey;
            protocol.RSAExponent = RSAExponent;
            protocol.user = user;
            protocol.password = password;
        }

        /// <summary>
        /// Layers the CPF value on top of the RSA overload; the parameter name is spelled
        /// connectionype and is passed through unchanged.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, IComm comm, int watchAddress, string accessKey, WatchConnectionType connectionype, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password, string responsibleCPF)
        {
            CreateWatchComm(protocolType, comm, watchAddress, accessKey, connectionype, firmwareVersion, RSAPublicKey, RSAExponent, user, password);
            // The CPF is normalised with the same Util call the constructors use, so both entry
            // points store the value in one form.
            ResponsibleCPFOrEmpty = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
        }

        /// <summary>
        /// Server-side constructor for an accepted TcpClient that also carries RSA credentials; it
        /// always asks the protocol for new AES parameters instead of taking them from the caller.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password)
        {
            CreateWatchComm(protocolType, activeConnection, watchAddress, accessKey, connectionType, firmwareVersion);
            protocol.RSAPublicKey = RSAPublicKey;
            protocol.RSAExponent = RSAExponent;
            protocol.user = user;
            protocol.password = password;
            // The 15000 passed to SetTimeOut overrides the transport's own timeout for this
            // connection; generalTimeout and collectTimeout are separate and stay at their
            // predefined values.
            protocol.Comm.SetTimeOut(15000);
            // UpdateAESParametersMessage runs last, after the timeout, RSA key, exponent, user and
            // password are all on the protocol, so any of those it reads is already set.
            protocol.UpdateAESParametersMessage();
        }

        /// <summary>
        /// Like the previous TcpClient constructor, but it can take AES key and IV from the caller
        /// instead of asking the protocol for new ones.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password, string AESKey, string AESVectorIV)
        {
            CreateWatchComm(protocolType, activeConnection, watchAddress, accessKey, connectionType, firmwareVersion);
            protocol.RSAPublicKey = RSAPublicKey;
            protocol.RSAExponent = RSAExponent;
            protocol.user = user;
            protocol.password = password;
            protocol.Comm.SetTimeOut(15000);
            // Both AES strings must be non-empty to be reused; if either is null or "", for
            // example a key supplied with an empty IV, neither value is stored and the else branch
            // runs UpdateAESParametersMessage instead.
            if(!String.IsNullOrEmpty(AESKey) && !String.IsNullOrEmpty(AESVectorIV))
            {
                protocol.AESKey = AESKey;
                protocol.AESVectorIV = AESVectorIV;
            }
            else
            {
                protocol.UpdateAESParametersMessage();
            }
        }

        /// <summary>
        /// Chains to the AES-aware TcpClient constructor, so the protocol, timeout and AES choice
        /// are all settled before the CPF line below runs.
        /// </summary>
        public WatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey,
        WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user,
        string password, string AESKey, string AESVectorIV, string responsibleCPF) : this(protocolType, activeConnection, watchAddress, accessKey, connectionType, firmwareVersion, RSAPublicKey,
                                                                    RSAExponent, user, password, AESKey, AESVectorIV)
        {
                // Stored through the same digit-filtering Util call as the IComm CPF constructor,
                // keeping both constructor families consistent.
                this.ResponsibleCPFOrEmpty = Util.OnlyNumbers_RemoveOthers(responsibleCPF);
        }

        /// <summary>
        /// VB6 entry point taking a TCPComm directly; besides the client setup, it attaches the
        /// FaceAccess device handlers and starts listening when protocolType is FaceAccess.
        /// </summary>
        public void CreateWatchCommVB6(WatchProtocolType protocolType, TCPComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion)
        {
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            privateFunctionsAccessKey = accessKey;
            this.connectionType = connectionType;
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);
            protocol.Comm.OperationType = OperationType.Client;
            // Removing a handler that was never added leaves a C# event unchanged, so each -=
            // followed by += below leaves exactly one subscription of that listener on the
            // protocol.
            if (protocol != null)
            {
                protocol.MonitoringSendReceiveMessageEvent -= new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
                protocol.SendDebugMessageEvent -= new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
            }
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);

            // The device handlers and ListeningEvents apply only to FaceAccess; every other
            // protocol type stops after the monitoring and debug wiring.
            if (protocolType == WatchProtocolType.FaceAccess)
            {
                // Yes, this block is here to manage multiple calls of ListeningEvents()
                if (protocol != null)
                {
                    // The nineteen removals here mirror the nineteen additions that follow one for
                    // one; adding a handler to one list without the other would let it be
                    // subscribed twice or fail to be removed.
                    protocol.OnCapturePinEvent -= new AbstractProtocol.DelDeviceOnCapturePin(OnCapturePin);
                    protocol.OnDeviceConectedEvent -= new AbstractProtocol.DelOnDeviceConected(OnDeviceConected);
                    protocol.OnCaptureFaceEvent -= new AbstractProtocol.DelDeviceOnCaptureFace(OnCaptureFace);
                    protocol.OnCaptureCardEvent -= new AbstractProtocol.DelDeviceOnCaptureCard(OnCaptureCard);
                    protocol.OnPinCancelEvent -= new AbstractProtocol.DelOnPinCancelEvent(OnPinCancelEv);
                    protocol.OnSystemLogEvent -= new AbstractProtocol.DelOnSystemLogEvent(OnSystemLogEv);
                    protocol.OnVerificationLogEvent -= new AbstractProtocol.DelOnVerificationLogEvent(OnVerificationLogEv);
                    protocol.OnPowerKeyEvent -= new AbstractProtocol.DelOnPowerKeyEvent(OnPowerKeyEventEv);
                    protocol.OnTransportDisconnectEvent -= new AbstractProtocol.DelOnTransportDisconnect(OnTransportDisconnectEv);
                    protocol.OnTransportErrorEvent -= new AbstractProtocol.DelOnTransportError(OnTransportErrorEv);
                    protocol.OnPersonsListExcludeProgressEvent -= new AbstractProtocol.DelPersonListExcludeProgressEvent(OnPersonsListExcludeProgressEv);
                    protocol.OnPersonListExcludeErrorEvent -= new AbstractProtocol.DelPersonListExcludeErrorEvent(OnPersonListExcludeErrorEv);
                    protocol.OnPersonsListTransmissionProgressEvent -= new AbstractProtocol.DelPersonListTransmissionProgressEvent(OnPersonsListTransmissionProgressEv);
                    protocol.OnPersonListTransmissionErrorEvent -= new AbstractProtocol.DelPersonListTransmissionErrorEvent(OnPersonListTransmissionErrorEv);
                    protocol.OnTranferFirmwareDataProgressEvent -= new AbstractProtocol.DelTranferFirmwareDataProgressEvent(OnTranferFirmwareDataProgressEv);
                    protocol.OnWriteFirmwareDataProgressEvent -= new AbstractProtocol.DelWriteFirmwareDataProgressEvent(OnWriteFirmwareDataProgressEv);
                    protocol.OnUpdateFirmwareCompletedEvent -= new AbstractProtocol.DelUpdateFirmwareCompleted(OnUpdateFirmwareCompletedEv);
                    protocol.OnCollectorRecordsEvent -= new AbstractProtocol.DelCollectorRecords(OnCollectorRecordsEv);
                    protocol.OnProccessSystemLogsEvent -= new AbstractProtocol.DelProccessSystemLogs(OnProccessSystemLogsEv);
                }

                // Every handler is attached before ListeningEvents is called; moving that call
                // above these lines would leave a window in which the protocol has no subscribers
                // for these events.
                protocol.OnCapturePinEvent += new AbstractProtocol.DelDeviceOnCapturePin(OnCapturePin);
                protocol.OnDeviceConectedEvent += new AbstractProtocol.DelOnDeviceConected(OnDeviceConected);
                protocol.OnCaptureFaceEvent += new AbstractProtocol.DelDeviceOnCaptureFace(OnCaptureFace);
                protocol.OnCaptureCardEvent += new AbstractProtocol.DelDeviceOnCaptureCard(OnCaptureCard);
                protocol.OnTransportDisconnectEvent += new AbstractProtocol.DelOnTransportDisconnect(OnTransportDisconnectEv);
                protocol.OnTransportErrorEvent += new AbstractProtocol.DelOnTransportError(OnTransportErrorEv);
                protocol.OnPinCancelEvent += new AbstractProtocol.DelOnPinCancelEvent(OnPinCancelEv);
                protocol.OnSystemLogEvent += new AbstractProtocol.DelOnSystemLogEvent(OnSystemLogEv);
                protocol.OnVerificationLogEvent += new AbstractProtocol.DelOnVerificationLogEvent(OnVerificationLogEv);
                protocol.OnPowerKeyEvent += new AbstractProtocol.DelOnPowerKeyEvent(OnPowerKeyEventEv);
                protocol.OnPersonsListExcludeProgressEvent += new AbstractProtocol.DelPersonListExcludeProgressEvent(OnPersonsListExcludeProgressEv);
                protocol.OnPersonListExcludeErrorEvent += new AbstractProtocol.DelPersonListExcludeErrorEvent(OnPersonListExcludeErrorEv);
                protocol.OnPersonsListTransmissionProgressEvent += new AbstractProtocol.DelPersonListTransmissionProgressEvent(OnPersonsListTransmissionProgressEv);
                protocol.OnPersonListTransmissionErrorEvent += new AbstractProtocol.DelPersonListTransmissionErrorEvent(OnPersonListTransmissionErrorEv);
                protocol.OnTranferFirmwareDataProgressEvent += new AbstractProtocol.DelTranferFirmwareDataProgressEvent(OnTranferFirmwareDataProgressEv);
                protocol.OnWriteFirmwareDataProgressEvent += new AbstractProtocol.DelWriteFirmwareDataProgressEvent(OnWriteFirmwareDataProgressEv);
                protocol.OnUpdateFirmwareCompletedEvent += new AbstractProtocol.DelUpdateFirmwareCompleted(OnUpdateFirmwareCompletedEv);
                protocol.OnCollectorRecordsEvent += new AbstractProtocol.DelCollectorRecords(OnCollectorRecordsEv);
                protocol.OnProccessSystemLogsEvent += new AbstractProtocol.DelProccessSystemLogs(OnProccessSystemLogsEv);

                // Called last, after both the monitoring and debug wiring and the device handlers
                // are in place on this protocol.
                protocol.ListeningEvents();
               
            }
        }

        /// <summary>
        /// Same as the other VB6 overload but also writes RSA key, exponent, user and password onto
        /// the protocol; unlike the TcpClient constructors, it sets no transport timeout and does
        /// not call UpdateAESParametersMessage.
        /// </summary>
        public void CreateWatchCommVB6(WatchProtocolType protocolType, TCPComm comm, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion, string RSAPublicKey, string RSAExponent, string user, string password)
        {
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            privateFunctionsAccessKey = accessKey;
            this.connectionType = connectionType;
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, comm, watchAddress);
            // Client mode and credentials are applied right after creation and before any event
            // wiring, so they are already on the protocol when ListeningEvents runs below.
            protocol.Comm.OperationType = OperationType.Client;
            protocol.RSAPublicKey = RSAPublicKey;
            protocol.RSAExponent = RSAExponent;
            protocol.user = user;
            protocol.password = password;
            // Same -= then += pairing as the first VB6 overload, so each monitoring and debug
            // listener ends up subscribed once.
            if (protocol != null)
            {
                protocol.MonitoringSendReceiveMessageEvent -= new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
                protocol.SendDebugMessageEvent -= new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
            }
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);

            // Only FaceAccess gets the device event handlers and the ListeningEvents call; the
            // other protocol types return here with just RSA, credentials and monitoring set.
            if (protocolType == WatchProtocolType.FaceAccess)
            {
                // Yes, this block is here to manage multiple calls of ListeningEvents()
                if (protocol != null)
                {
                    // Must list the same nineteen handlers as the additions below; keep both lists
                    // and the other VB6 overload in step when one changes.
                    protocol.OnCapturePinEvent -= new AbstractProtocol.DelDeviceOnCapturePin(OnCapturePin);
                    protocol.OnDeviceConectedEvent -= new AbstractProtocol.DelOnDeviceConected(OnDeviceConected);
                    protocol.OnCaptureFaceEvent -= new AbstractProtocol.DelDeviceOnCaptureFace(OnCaptureFace);
                    protocol.OnCaptureCardEvent -= new AbstractProtocol.DelDeviceOnCaptureCard(OnCaptureCard);
                    protocol.OnPinCancelEvent -= new AbstractProtocol.DelOnPinCancelEvent(OnPinCancelEv);
                    protocol.OnSystemLogEvent -= new AbstractProtocol.DelOnSystemLogEvent(OnSystemLogEv);
                    protocol.OnVerificationLogEvent -= new AbstractProtocol.DelOnVerificationLogEvent(OnVerificationLogEv);
                    protocol.OnPowerKeyEvent -= new AbstractProtocol.DelOnPowerKeyEvent(OnPowerKeyEventEv);
                    protocol.OnTransportDisconnectEvent -= new AbstractProtocol.DelOnTransportDisconnect(OnTransportDisconnectEv);
                    protocol.OnTransportErrorEvent -= new AbstractProtocol.DelOnTransportError(OnTransportErrorEv);
                    protocol.OnPersonsListExcludeProgressEvent -= new AbstractProtocol.DelPersonListExcludeProgressEvent(OnPersonsListExcludeProgressEv);
                    protocol.OnPersonListExcludeErrorEvent -= new AbstractProtocol.DelPersonListExcludeErrorEvent(OnPersonListExcludeErrorEv);
                    protocol.OnPersonsListTransmissionProgressEvent -= new AbstractProtocol.DelPersonListTransmissionProgressEvent(OnPersonsListTransmissionProgressEv);
                    protocol.OnPersonListTransmissionErrorEvent -= new AbstractProtocol.DelPersonListTransmissionErrorEvent(OnPersonListTransmissionErrorEv);
                    protocol.OnTranferFirmwareDataProgressEvent -= new AbstractProtocol.DelTranferFirmwareDataProgressEvent(OnTranferFirmwareDataProgressEv);
                    protocol.OnWriteFirmwareDataProgressEvent -= new AbstractProtocol.DelWriteFirmwareDataProgressEvent(OnWriteFirmwareDataProgressEv);
                    protocol.OnUpdateFirmwareCompletedEvent -= new AbstractProtocol.DelUpdateFirmwareCompleted(OnUpdateFirmwareCompletedEv);
                    protocol.OnCollectorRecordsEvent -= new AbstractProtocol.DelCollectorRecords(OnCollectorRecordsEv);
                    protocol.OnProccessSystemLogsEvent -= new AbstractProtocol.DelProccessSystemLogs(OnProccessSystemLogsEv);
                }

                // Attached after the removals above, so a second run of this method on the same
                // protocol does not double the callbacks.
                protocol.OnCapturePinEvent += new AbstractProtocol.DelDeviceOnCapturePin(OnCapturePin);
                protocol.OnDeviceConectedEvent += new AbstractProtocol.DelOnDeviceConected(OnDeviceConected);
                protocol.OnCaptureFaceEvent += new AbstractProtocol.DelDeviceOnCaptureFace(OnCaptureFace);
                protocol.OnCaptureCardEvent += new AbstractProtocol.DelDeviceOnCaptureCard(OnCaptureCard);
                protocol.OnTransportDisconnectEvent += new AbstractProtocol.DelOnTransportDisconnect(OnTransportDisconnectEv);
                protocol.OnTransportErrorEvent += new AbstractProtocol.DelOnTransportError(OnTransportErrorEv);
                protocol.OnPinCancelEvent += new AbstractProtocol.DelOnPinCancelEvent(OnPinCancelEv);
                protocol.OnSystemLogEvent += new AbstractProtocol.DelOnSystemLogEvent(OnSystemLogEv);
                protocol.OnVerificationLogEvent += new AbstractProtocol.DelOnVerificationLogEvent(OnVerificationLogEv);
                protocol.OnPowerKeyEvent += new AbstractProtocol.DelOnPowerKeyEvent(OnPowerKeyEventEv);
                protocol.OnPersonsListExcludeProgressEvent += new AbstractProtocol.DelPersonListExcludeProgressEvent(OnPersonsListExcludeProgressEv);
                protocol.OnPersonListExcludeErrorEvent += new AbstractProtocol.DelPersonListExcludeErrorEvent(OnPersonListExcludeErrorEv);
                protocol.OnPersonsListTransmissionProgressEvent += new AbstractProtocol.DelPersonListTransmissionProgressEvent(OnPersonsListTransmissionProgressEv);
                protocol.OnPersonListTransmissionErrorEvent += new AbstractProtocol.DelPersonListTransmissionErrorEvent(OnPersonListTransmissionErrorEv);
                protocol.OnTranferFirmwareDataProgressEvent += new AbstractProtocol.DelTranferFirmwareDataProgressEvent(OnTranferFirmwareDataProgressEv);
                protocol.OnWriteFirmwareDataProgressEvent += new AbstractProtocol.DelWriteFirmwareDataProgressEvent(OnWriteFirmwareDataProgressEv);
                protocol.OnUpdateFirmwareCompletedEvent += new AbstractProtocol.DelUpdateFirmwareCompleted(OnUpdateFirmwareCompletedEv);
                protocol.OnCollectorRecordsEvent += new AbstractProtocol.DelCollectorRecords(OnCollectorRecordsEv);
                protocol.OnProccessSystemLogsEvent += new AbstractProtocol.DelProccessSystemLogs(OnProccessSystemLogsEv);

                // Listening starts only once credentials, client mode and all device handlers are
                // already on the protocol.
                protocol.ListeningEvents();
            }
        }
        
        /// <summary>
        /// Server-side setup: the factory gets a brand-new TCPComm, and the caller's connected
        /// TcpClient is then placed on it through TCPLClient, so the protocol talks over the
        /// accepted socket.
        /// </summary>
        public void CreateWatchComm(WatchProtocolType protocolType, TcpClient activeConnection, int watchAddress, string accessKey, WatchConnectionType connectionType, string firmwareVersion)
        {
            generalTimeout = PRE_DEFINED_GENERAL_TIMEOUT;
            collectTimeout = PRE_DEFINED_COLLECT_TIMEOUT;
            privateFunctionsAccessKey = accessKey;
            this.connectionType = connectionType;
            AbstractProtocol.firmwareVersion = new Version(firmwareVersion);
            protocol = ConcreteFactory.GetInstance().CreateProtocol(protocolType, new TCPComm(), watchAddress);
            // The TcpClient has to be attached after CreateProtocol, because the TCPComm instance
            // is only reachable through protocol.Comm once the protocol holds it.
            protocol.Comm.TCPLClient = activeConnection;
            // Marks the transport as Server, the one place in this file that does, which sets the
            // accepted-connection path apart from the IComm and VB6 paths that use Client.
            protocol.Comm.OperationType = OperationType.Server;
            // Only monitoring and debug events are wired here; RT log completion and the
            // FaceAccess device handlers are not subscribed on this path.
            protocol.MonitoringSendReceiveMessageEvent += new AbstractProtocol.MonitoringSendReceiveMessage(MonitoringSendReceiveMessageListener);
            protocol.SendDebugMessageEvent += new AbstractProtocol.SendDebugMessage(SendDebugMessageEventListener);
        }

    }
}

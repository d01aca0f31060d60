/*
 * Holds the shared state of the WatchComm class, which is marked for COM with a fixed GUID, an
 * auto-dual class interface, and IWatchCommEventVB6 and IWatchComm as its event source interfaces.
 * The default timeouts, the event fields that subscribers attach to, the queues and lists for each
 * record type, and the active protocol live here so the other parts of the partial class can share
 * them. The AES properties read their values through the protocol object, so they return real data
 * only after a protocol has been set. The four-argument constructor passes its arguments straight
 * to CreateWatchComm, and the parameterless one leaves every field at its declared or default
 * value.
 */
namespace org.pelravio.brividex.watchComm.impl
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Windows.Forms;
	using org.pelravio.brividex.watchComm.api;
	using org.pelravio.brividex.watchComm.business;
    using org.pelravio.brividex.watchComm.impl.Henry;

	[Guid("36037306-8B1F-4f82-9868-1976E8EBA4F0"), ComSourceInterfaces(typeof(IWatchCommEventVB6), typeof(IWatchComm)), ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class WatchComm : IWatchComm
    {

        #region Constants
        /// <summary>
        /// The three default timeouts rise from general to collect to list clearing; the clearing
        /// timeout is twenty times the general one (180000 / 9000 = 20).
        /// </summary>
        public const int PRE_DEFINED_GENERAL_TIMEOUT = 9000;
        public const int PRE_DEFINED_COLLECT_TIMEOUT = 20000;
        public const int PRE_DEFINED_CLEARLIST_TIMEOUT = 180000; // pode ser necessário ajustar este valor caso identificado falhas na integração

        /// <summary>
        /// Key that should be used by assembly that is the owner of this library.
        /// </summary>
        private const string PRIVATE_FUNCTIONS_ACCESS_KEY = "FA260434-A8F7-4c22-885C-2CD8391D7AAD";
        #endregion

        #region Events
        /// <summary>
        /// Every event field starts null, so it has no handlers until a subscriber attaches one;
        /// the last event is null by default even without an initializer.
        /// </summary>
        public event EmployeesListTransmissionProgress progressOFEmployeesListTransmission = null;
        public event CredentialsListTransmissionProgress progressOFCredentialsListTransmission = null;
        public event MonitoringSendReceiveMessage MonitoringSendReceiveMessageEvent = null;
        public event SendDebugMessage SendDebugMessageEvent = null;
        public event DelOnDeviceConected OnDeviceConectedEvent = null;
        public event DelDeviceOnCapturePin OnCapturePinEvent = null;
        public event DelOnCaptureFace OnCaptureFaceEvent = null;
        public event DelOnCaptureCard OnCaptureCardEvent = null;
        public event DelOnPinCancelEvent OnPinCancelEvent = null;
        public event DelOnTransportError OnTransportErrorEvent = null;
        public event DelOnTransportDisconnect OnTransportDisconnectEvent = null;
        public event DelOnSystemLogEvent OnSystemLogEvent = null;
        public event DelOnVerificationLogEvent OnVerificationLogEvent = null;
        public event DelOnPowerKeyEvent OnPowerKeyEvent = null;
        public event DelPersonListExcludeProgressEvent OnPersonsListExcludeProgressEvent = null;
        public event DelPersonListExcludeErrorEvent OnPersonListExcludeErrorEvent = null;
        public event DelPersonListTransmissionProgressEvent OnPersonsListTransmissionProgressEvent = null;
        public event DelPersonListTransmissionErrorEvent OnPersonListTransmissionErrorEvent = null;
        public event DelTranferFirmwareDataProgressEvent OnTranferFirmwareDataProgressEvent = null;
        public event DelWriteFirmwareDataProgressEvent OnWriteFirmwareDataProgressEvent = null;
        public event DelUpdateFirmwareCompleted OnUpdateFirmwareCompletedEvent = null;
        public event DelOnCollectorRecords OnCollectorRecordsEvent = null;
        public event DelOnProccessSystemLogs OnProccessSystemLogsEvent = null;
        public event DelRtLog OnRtLogCompletedEvent;
        #endregion

        #region Queues and Global Fields
        /// <summary>
        /// None of these lists or queues is created here, so each stays null until it is assigned.
        /// Each one holds a single kind of record, and the queues hand records out first-in,
        /// first-out.
        /// </summary>
        private List<Configuration> printPointConfigurationList;
        private List<ParcialConfiguration> printPointParcialConfigurationList;
        private Queue<Master> printPointMasterQueue;
        private Queue<Credential> printPointCredentialQueue;
        private Queue<PrintPointEmployee> printPointCardQueue;
        private Queue<PrintPointLiEmployee> printPointLiCardQueue;
        private Queue<FaceEmployee> faceCardQueue;
        private Queue<HenryMaster> henryMasterQueue;

        //customização REPC9
        private Queue<REPCEmployee> repCCardQueue;
        /// <summary>
        /// The credential and master queues for this customization use the WithCpf record types
        /// instead of Credential and Master.
        /// </summary>
        private Queue<CredentialWithCpf> repCCredentialQueue;
        private Queue<MasterWithCpf> repCMasterQueue;
        #endregion

        #region Class Private Fields
        /// <summary>
        /// The key that should be used by authorized access to private functions.
        /// </summary>
        private string privateFunctionsAccessKey = null;

        /// <summary>
        /// Protocol used in last initialization.
        /// </summary>
        private AbstractProtocol protocol = null;

        /// <summary>
        /// Timeout used in commands where.
        /// </summary>
        private int generalTimeout;

        /// <summary>
        /// Timeout used in commands where.
        /// </summary>
        private int collectTimeout;

        /// <summary>
        /// The packet counters are short, so each can count no more than 32767 packets.
        /// </summary>
        private WatchConnectionType connectionType;
        private short _totalPackets;
        private short _packetNumber;
        private short _packetsCounter;

        Timer tmr;

        #endregion

        #region Public Properties
        public string AESKey
        {
            // Any exception from reading protocol.AESKey is caught and reported as String.Empty,
            // including the NullReferenceException raised while protocol is still null.
            get { try { return protocol.AESKey; } catch (Exception) { return String.Empty; } }
        }

        /// <summary>
        /// This property follows the same rule as AESKey, so callers get String.Empty instead of an
        /// exception.
        /// </summary>
        public string AESVectorIV
        {
            get { try { return protocol.AESVectorIV; } catch (Exception) { return String.Empty; } }
        }
        #endregion

        #region Internal Fields
        /// <summary>
        /// The field starts as String.Empty rather than null, so string operations on it work
        /// before any value is assigned.
        /// </summary>
        private string ResponsibleCPFOrEmpty = String.Empty;
        #endregion


        #region Construtores

        /// <summary>
        /// This constructor leaves protocol null and both timeouts at zero, so the AES properties
        /// return String.Empty until a protocol is set.
        /// </summary>
        public WatchComm() { }

        public WatchComm(WatchProtocolType protocolType, IComm comm, Int32 watchAddress, string firmwareVersion)
		{
            // All setup happens in CreateWatchComm, which receives the caller's protocol type,
            // comm object, address and firmware version unchanged.
            CreateWatchComm(protocolType, comm, watchAddress, firmwareVersion);
		}
        #endregion
    }
}

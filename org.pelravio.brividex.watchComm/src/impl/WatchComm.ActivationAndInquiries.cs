/*
 * Forwards device commands (boot loader and list-capability programming, activation and seal or
 * MRP replacement, and biometric, event, employee, credential and record inquiries and receipt
 * confirmations) from WatchComm to its protocol object. Every public method follows one pattern.
 * It checks that protocol and protocol.Comm exist, and some methods also require the
 * private-functions access key. It opens a connection when connectionType is DisconnectedMode,
 * sets the Comm timeout, delegates to the protocol, and closes the connection in a finally block.
 * Shared state includes the timeouts and the BioPoint packet counters, which
 * InquiryBioPointFingerPrint seeds and ConfirmationReceiptBioPointFingerPrint reads and updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.timepointCV9814;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl.biopoint;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        #region BootLoader

        /// <summary>
        /// Sends the boot loader activation command. This is the only method in the BootLoader
        /// region that works without the private-functions access key.
        /// </summary>
        public void ActivateBootLoader()
        {
            // These checks sit outside the try block. When they throw, no connection has been
            // opened and the finally block never runs, so nothing is closed either.
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                // In DisconnectedMode a connection exists only for the length of one call. It is
                // opened here and closed in the finally block below, so every command pays for its
                // own open and close.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                // The timeout is set again on every call because InquiryMRPRecords sets
                // collectTimeout on the same Comm. Without this reset, a command issued after a
                // record collection would inherit that other timeout.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ActivateBootLoader();
            }
            finally
            {
                // The close runs whether the protocol call returns or throws, and also when
                // OpenConnectionDisconnectedMode itself throws. It tests connectionType again, so
                // it uses the field's value at the time of closing.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Forwards the requested list size to the protocol unchanged; no range check is made here.
        /// </summary>
        public void ProgramListCapability(int size)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            // Only an exact match of privateFunctionsAccessKey with PRIVATE_FUNCTIONS_ACCESS_KEY
            // passes. Any other value, including one never set, throws before a connection is
            // opened.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ProgramListCapability(size);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the device's RandomNumberResponse as-is. SendUpdateListCapability takes this
        /// same type, so a caller can pass this result on to it.
        /// </summary>
        public RandomNumberResponse InquiryRandomNumberForUpdateListCapability()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            // Same access-key gate as ProgramListCapability. Without the key, this inquiry fails
            // before any connection is opened.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // Returning from inside the try still runs the finally block, so in
                // DisconnectedMode the connection closes after the response object is obtained.
                return protocol.InquiryRandomNumberForUpdateListCapability();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Takes a serial number, a RandomNumberResponse of the kind
        /// InquiryRandomNumberForUpdateListCapability returns, and a list size. All three are
        /// forwarded unchanged to the protocol.
        /// </summary>
        public void SendUpdateListCapability(long serialNumber, RandomNumberResponse randomNumber, int sizeList)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            // The access key is checked again here on its own. Holding a response from the inquiry
            // does not bypass this gate.
            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SendUpdateListCapability(serialNumber, randomNumber, sizeList);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        #endregion


        #region Activation

        /// <summary>
        /// Convenience overload that supplies an empty repModel and then runs through the
        /// three-argument overload. That way both forms share the same null checks, key gate and
        /// connection handling.
        /// </summary>
        public void FirstActivation(string serialNumber, string password)
        {
            FirstActivation(serialNumber, password, "");
        }

        /// <summary>
        /// Forwards serial number, password and repModel unchanged; none is validated here. It
        /// requires the private-functions access key.
        /// </summary>
        public void FirstActivation(string serialNumber, string password, string repModel)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.FirstActivation(serialNumber, password, repModel);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Password-taking form of Activation; the parameterless overload below calls a different
        /// protocol method rather than delegating to this one.
        /// </summary>
        public void Activation(string password)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Activation(password);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Calls the protocol's parameterless Activation, with the same null checks, key gate and
        /// connection handling as the password form.
        /// </summary>
        public void Activation()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.Activation();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sends the password to the protocol's ExchangeSealREP; like the other Activation-region
        /// methods, it is blocked without the access key.
        /// </summary>
        public void ExchangeSealREP(string password)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ExchangeSealREP(password);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Two-argument form that forwards to the three-argument ReplaceMRP with an empty repModel,
        /// mirroring the FirstActivation pair.
        /// </summary>
        public void ReplaceMRP(string serialNumber, string password)
        {
            ReplaceMRP(serialNumber, password, "");
        }

        /// <summary>
        /// Forwards serial number, password and repModel to the protocol's ReplaceMRP after the
        /// null and access-key checks.
        /// </summary>
        public void ReplaceMRP(string serialNumber, string password, string repModel)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.ReplaceMRP(serialNumber, password, repModel);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// The address arrives as six separate strings, which are passed to the protocol in the
        /// same order. No format or length check is made at this level.
        /// </summary>
        public void SendMacAddress(string macAddressPart1, string macAddressPart2, string macAddressPart3, string macAddressPart4, string macAddressPart5, string macAddressPart6)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SendMacAddress(macAddressPart1, macAddressPart2, macAddressPart3, macAddressPart4, macAddressPart5, macAddressPart6);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        #endregion


        #region PrintPoint

        /// <summary>
        /// Methods in this region from here on need no access key unless they check it explicitly.
        /// Only InquiryPrintPointEvent, ConfirmReceiptPrintPointEvent and
        /// InquiryPrintPointMRPEventLog do.
        /// </summary>
        public PrintPointFingerPrintMessage InquiryFingerPrint(InquiryFingerPrintType inquiryFingerPrintType)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // This overload, keyed by an InquiryFingerPrintType, returns a single message
                // object. The employee-ID and reference-ID overloads below return arrays instead.
                return protocol.InquiryFingerPrint(inquiryFingerPrintType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Face counterpart of the type-based fingerprint inquiry; it returns the protocol's
        /// PrintPointFaceTemplateMessage unchanged.
        /// </summary>
        public PrintPointFaceTemplateMessage InquiryFace(InquiryFaceType inquiryFaceType)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFace(inquiryFaceType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Same request type as InquiryFace, but it calls a separate protocol method and returns a
        /// RepCFaceTemplateMessage.
        /// </summary>
        public RepCFaceTemplateMessage InquiryFaceWithCpf(InquiryFaceType inquiryFaceType)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFaceWithCpf(inquiryFaceType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// The int and long overloads share one body shape. Each forwards the employee ID to the
        /// protocol's overload for that type.
        /// </summary>
        public PrintPointLiFingerPrint[] InquiryFingerPrint(int employeeID)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // ToArray runs before the finally block, so any deferred enumeration of the
                // protocol's result is consumed while a DisconnectedMode connection is still open.
                // A null result would make ToArray throw here.
                return protocol.InquiryFingerPrint(employeeID).ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Long-ID form of the employee fingerprint inquiry; apart from the parameter type, it
        /// matches the int overload above.
        /// </summary>
        public PrintPointLiFingerPrint[] InquiryFingerPrint(long employeeID)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // Copies the result into an array before returning, so the connection-closing
                // finally block runs only after the data has been read.
                return protocol.InquiryFingerPrint(employeeID).ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Looks up templates by a string reference ID rather than a numeric employee ID, and
        /// returns them as Template objects.
        /// </summary>
        public Template[] InquiryFingerPrint(string referenceId)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFingerPrint(referenceId).ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Sends a fingerprint for a reference ID. The fingerprint travels as a string together
        /// with its EFingerPrintType, and both are forwarded unchanged.
        /// </summary>
        public void IncludeFingerPrint(string referenceId, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.IncludeFingerPrint(referenceId, fingerPrintType, fingerPrint);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Reuses the fingerprint request enum and message type for the iris inquiry. It calls the
        /// protocol's InquiryIris, not InquiryFingerPrint.
        /// </summary>
        public PrintPointFingerPrintMessage InquiryIris(InquiryFingerPrintType inquiryFingerPrintType)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryIris(inquiryFingerPrintType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// The encryption type, two long vectors and two int verify values are passed straight to
        /// the protocol. This method enforces no range or consistency between them.
        /// </summary>
        public void CardEncryption(EGenericEncryptionType encryptionType, long vector1, long vector2, int verify1, int verify2)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.CardEncryption(encryptionType, vector1, vector2, verify1, verify2);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Starts a BioPoint fingerprint transfer. The packet counters from the reply are kept on
        /// this instance so that ConfirmationReceiptBioPointFingerPrint can send them back.
        /// </summary>
        public BioPointFingerPrintMessage InquiryBioPointFingerPrint()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                var returnValue = protocol.InquiryBioPointFingerPrint();
                // When the protocol returns null, the stored counters keep whatever values they
                // had and null is returned. A later confirmation would then reuse the older
                // counters.
                if (returnValue != null)
                {
                    // For example, a reply carrying TotalPackets 3, PacketNumber 1 and
                    // PacketsCounter 1 stores 3, 1 and 1. The next confirmation sends exactly
                    // those three values.
                    _totalPackets = returnValue.TotalPackets;
                    _packetNumber = returnValue.PacketNumber;
                    _packetsCounter = returnValue.PacketsCounter;

                    return returnValue;
                }

                return null;
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the employee's face fingerprint data as an array built inside the try, before
        /// the connection closes.
        /// </summary>
        public FaceFingerPrint[] InquiryFaceFingerPrint(long employeeID)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFaceFingerPrint(employeeID).ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Event inquiry gated by the private-functions access key, like
        /// ConfirmReceiptPrintPointEvent and InquiryPrintPointMRPEventLog below.
        /// </summary>
        public PrintPointEvent InquiryPrintPointEvent()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryPrintPointEvent();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Confirms receipt of a PrintPoint event and returns the PrintPointEvent the protocol
        /// hands back; it requires the access key.
        /// </summary>
        public PrintPointEvent ConfirmReceiptPrintPointEvent()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.ConfirmReceiptPrintPointEvent();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the MRP event log object from the protocol unchanged; without the access key it
        /// throws before any connection is opened.
        /// </summary>
        public PrintPointMRPEventLog InquiryPrintPointMRPEventLog()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryPrintPointMRPEventLog();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Receipt confirmation for the fingerprint transfer started by the type-based
        /// InquiryFingerPrint; it returns the same message type.
        /// </summary>
        public PrintPointFingerPrintMessage ConfirmationReceiptFingerPrint()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.ConfirmationReceiptFingerPrint();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Receipt confirmation for the face template transfer; it returns
        /// PrintPointFaceTemplateMessage as InquiryFace does.
        /// </summary>
        public PrintPointFaceTemplateMessage ConfirmationReceiptFace()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.ConfirmationReceiptFace();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Receipt confirmation matching InquiryFaceWithCpf; both use RepCFaceTemplateMessage.
        /// </summary>
        public RepCFaceTemplateMessage ConfirmationReceiptFaceWithCpf()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.ConfirmationReceiptFaceWithCpf();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Continues a BioPoint transfer by sending back the counters kept from the previous reply,
        /// whether that came from InquiryBioPointFingerPrint or from an earlier call to this
        /// method.
        /// </summary>
        public BioPointFingerPrintMessage ConfirmationReceiptBioPointFingerPrint()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // The counters are instance fields, so two transfers interleaved on the same
                // WatchComm would share and overwrite them.
                var returnValue = protocol.ConfirmationReceiptFingerPrint(_totalPackets, _packetNumber, _packetsCounter);
                if (returnValue != null)
                {
                    // Each non-null reply replaces all three counters, so a chain of confirmations
                    // always sends the counters from the most recent reply. A null reply leaves
                    // them as they were.
                    _totalPackets = returnValue.TotalPackets;
                    _packetNumber = returnValue.PacketNumber;
                    _packetsCounter = returnValue.PacketsCounter;

                    return returnValue;
                }

                return null;
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Confirms receipt of MRP records and copies them into an array; a null protocol result is
        /// returned as null, not as an empty array.
        /// </summary>
        public MRPRecord[] ConfirmationReceiptMRPRecords()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                var returnValue = protocol.ConfirmationReceiptMRPRecords();
                if (returnValue == null)
                    return null;

                return returnValue.ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Confirms receipt of event records on the TimePoint CV9814 protocol only.
        /// </summary>
        public TimePointCV9814EventRecords[] ConfirmationReceiptTimePointCV9814EventRecords()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            // Any other protocol type throws ArgumentException after the null checks but before a
            // connection is opened, so no device traffic occurs.
            if (protocol.Type != WatchProtocolType.TimePointCV9814)
                throw new ArgumentException("This function is supported only by TimePoint CV9814.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                var returnValue = protocol.ConfirmationReceiptTimePointCV9814EventRecords();
                // A null result passes through as null; otherwise the records are copied into an
                // array before the connection closes.
                if (returnValue == null)
                    return null;

                return returnValue.ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Confirms receipt of the employee list. As with the MRP records, null stays null and any
        /// other result becomes an array.
        /// </summary>
        public PrintPointEmployee[] ConfirmationReceiptEmployeeList()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                var returnValue = protocol.ConfirmationReceiptEmployeeList();
                if (returnValue == null)
                    return null;

                return returnValue.ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Unlike the other list confirmations here, this one returns the protocol's List itself
        /// rather than an array copy, and a null result is returned as is.
        /// </summary>
        public List<PrintPointCredential> ConfirmationReceiptCredentialsList()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                var returnValue = protocol.ConfirmationReceiptCredentialsList();
                return returnValue;
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the employer message from the protocol unchanged.
        /// </summary>
        public PrintPointEmployerMessage InquiryEmployeer()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryEmployeer();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the combined serial number and memory response object exactly as the protocol
        /// produced it.
        /// </summary>
        public PrintPointInquirySerialNumberOfREPAndMemoryResponse InquirySerialNumberOfREPAndMemory()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquirySerialNumberOfREPAndMemory();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the serial number string from the protocol; it needs no access key.
        /// </summary>
        public string InquirySerialNumber()
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquirySerialNumber();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Internal, so it can be called only from within this assembly. It is the one method in
        /// this file that sets collectTimeout instead of generalTimeout.
        /// </summary>
        internal MRPRecord[] InquiryMRPRecords(string startNSR, DateTime? startDate, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
        {
            if (protocol == null || protocol.Comm == null)
                throw new InvalidOperationException("Protocol or comunication interface is null.");

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                // Record collection gets its own timeout. Every other method resets generalTimeout
                // before its own command, so this setting does not carry over to the next call.
                protocol.Comm.SetTimeOut(collectTimeout);
                // The protocol's parameter order puts startDate before startNSR, the reverse of
                // this method's signature. Each of the five flags is forwarded in the same
                // position.
                var returnData = protocol.InquiryMRPRecords(startDate, startNSR, inquiryChangeEmployed, inquirySettingRealTimeClock, inquiryRegistrationMarkingPoint, inquiryChangeCompanyIdentification, inquirySensitiveEvents);
                // A null result is returned as null; any other result is copied into an array
                // before the finally block closes a DisconnectedMode connection.
                if (returnData == null) return null;

                return returnData.ToArray();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        #endregion
    }
}

/*
 * Exposes device-specific operations of WatchComm by passing each call to the shared protocol
 * object, in groups for PrintPoint III/REPC, Zd2911 and InBio devices. Every method runs the same
 * sequence. It checks that protocol and its Comm link exist and that protocol.Type is one the
 * operation accepts. In DisconnectedMode it opens the connection, then sets Comm's timeout to
 * generalTimeout and calls the matching protocol method, closing the connection again in a finally
 * block. The protocol, connectionType and generalTimeout state belongs to the rest of this partial
 * class, and no method here assigns any field.
 */
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.business;
using System.Collections.Generic;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        #region Public PrintPoint methods

        /// <summary>
        /// Sends the given identification string to the device through protocol. The string is
        /// passed as given, with no null or content check at this layer.
        /// </summary>
        public void SendClientIdentification(String clientIdentification)
        {
            // This check runs first and sits outside the try, so a missing protocol or Comm throws
            // before any disconnected-mode connection is opened or closed.
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Both PrintPointIII and REPC pass this gate. Any other protocol type gets an
            // ArgumentException, still before the connection is touched.
            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            try
            {
                // In DisconnectedMode each call owns its connection: it is opened here and closed
                // by the finally block, so no link stays open between calls. In any other mode
                // this method neither opens nor closes it.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                // The timeout is set on every call, after the open, so the operation always runs
                // under generalTimeout whatever value Comm held before.
                protocol.Comm.SetTimeOut(this.generalTimeout);
                protocol.SendClientIdentification(clientIdentification);
            }
            finally
            {
                // Because this is in finally, the close runs whether the protocol call succeeds or
                // throws. It also runs when the open itself throws, because the open sits inside
                // the try.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Reads the client connection configuration and returns protocol's response message object
        /// unchanged.
        /// </summary>
        public PrintPointClientConnectionConfigurationResponseMessage GetClientConnectionConfiguration()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            // Same two accepted types as SendClientIdentification: PrintPointIII or REPC.
            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(this.generalTimeout);
                // The return value is fully produced by protocol before the finally block runs, so
                // closing a disconnected-mode connection cannot cut this read short.
                return protocol.GetClientConnectionConfiguration();

            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Differs from GetClientConnectionConfiguration only in passing the requested
        /// EClientConnectionType through to protocol and returning the new-configuration response
        /// type.
        /// </summary>
        public PrintPointNewClientConnectionConfigurationResponseMessage GetNewClientConnectionConfiguration(EClientConnectionType type)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            try
            {
                // Opening happens after both guards, so an unsupported device never causes a
                // connection attempt.
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(this.generalTimeout);
                return protocol.GetNewClientConnectionConfiguration(type);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Convenience overload that forwards with data set to 0. For example,
        /// InquirySystemEventRecords(t) behaves exactly like InquirySystemEventRecords(t, 0), and
        /// all checks and connection handling happen in the two-argument overload.
        /// </summary>
        public SystemEventRecord[] InquirySystemEventRecords(ESystemEventInquiryType systemEventInquiryType)
        {
            return this.InquirySystemEventRecords(systemEventInquiryType, 0);
        }

        /// <summary>
        /// data is forwarded untouched together with the inquiry type. This layer neither validates
        /// nor interprets it.
        /// </summary>
        public SystemEventRecord[] InquirySystemEventRecords(ESystemEventInquiryType systemEventInquiryType, int data)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                // Unlike the methods above, this one reads generalTimeout without the this.
                // prefix; it is the same field.
                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquirySystemEventRecords(systemEventInquiryType, data);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Takes no arguments and returns the SystemEventRecord array that protocol's
        /// confirmation-receipt call yields. Which records it covers is decided entirely inside
        /// protocol.
        /// </summary>
        public SystemEventRecord[] ConfirmationReceiptSystemEventRecords()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }

            if (protocol.Type != WatchProtocolType.PrintPointIII && protocol.Type != WatchProtocolType.REPC)
            {
                throw new ArgumentException("This function is supported only by PrintPoint III clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // As in the other readers, the array is obtained before the finally block closes a
                // disconnected-mode link.
                return protocol.ConfirmationReceiptSystemEventRecords();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }
        #endregion
        
        #region Zd2911 methods
        /// <summary>
        /// Writes the given bell array to a Zd2911 device. The array goes straight to protocol; a
        /// null or empty array is not checked here.
        /// </summary>
        public void SetBells(org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911Bell[] bells) 
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            // Only Zd2911 passes. InBio is rejected here, unlike in the network setters further
            // down.
            if (this.protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();
                // The timeout is set immediately after the open, with no other step in between.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetBells(bells);
            }
            finally 
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Reads the bells back as the same Zd2911Bell array type that SetBells accepts, so a read
        /// result can be passed straight back to SetBells.
        /// </summary>
        public org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911Bell[] Zd2911GetBells()
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (this.protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911GetBells();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Collects records between dateBegin and dateEnd. Both dates and the deleteAfter flag
        /// reach protocol unchanged, and there is no check here that dateBegin precedes dateEnd.
        /// The result is an untyped ArrayList, so callers must cast its elements.
        /// </summary>
        public ArrayList CollectNewRecordsPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (this.protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // The returned ArrayList is built by protocol before the finally block closes the
                // connection.
                return protocol.CollectNewRecordsPerInteval(dateBegin, dateEnd, deleteAfter);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }
        
        /// <summary>
        /// Same parameters and guard sequence as CollectNewRecordsPerInteval. The two differ only
        /// in which protocol method they call, so any difference in the records returned comes from
        /// protocol.
        /// </summary>
        public ArrayList CollectPerInteval(DateTime dateBegin, DateTime dateEnd, bool deleteAfter)
        {

            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (this.protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.CollectPerInteval(dateBegin, dateEnd, deleteAfter);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Forwards the date range together with both the deleteAfter and onlyNews flags. It
        /// returns a typed List of Zd2911EventSystem instead of an ArrayList.
        /// </summary>
        public List<org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911EventSystem> Zd2911GetEventsSystem(DateTime dateBegin, DateTime dateEnd, bool deleteAfter, bool onlyNews)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (this.protocol.Type != WatchProtocolType.Zd2911)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911GetEventsSystem(dateBegin, dateEnd, deleteAfter, onlyNews);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Reads one fingerprint of the requested ZD2911FingerPrintType for employeeID. Because
        /// employeeID is an unsigned 64-bit value, a negative ID cannot be passed.
        /// </summary>
        public org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911FingerPrint Zd2911InquireFingerPrint(ulong employeeID, org.pelravio.brividex.watchComm.impl.ZD2911.ZD2911FingerPrintType fingerPrintType)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911InquireFingerPrint(employeeID, fingerPrintType);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the employee list exactly as protocol builds it. It takes no filter, so the
        /// whole list is requested in a single call.
        /// </summary>
        public List<org.pelravio.brividex.watchComm.impl.ZD2911.Zd2911Employee> Zd2911InquireEmployeeList()
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.Zd2911InquireEmployeeList();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }
        #endregion

        #region InBio methods
        /// <summary>
        /// The three network setters are the only methods in this region that accept two device
        /// types, Zd2911 and InBio. The address string is forwarded without parsing, so any format
        /// check happens in protocol, not here.
        /// </summary>
        public void SetIpAddress(string ipAddress)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            // A call is rejected only when both comparisons are true. A Zd2911 or InBio type makes
            // the && false and lets the call through.
            if (protocol.Type != WatchProtocolType.Zd2911 &&
                protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock and InBio.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();
                // The open and the timeout step run back to back, with no blank line between them,
                // but the order is the same as everywhere else.
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetIpAddress(ipAddress);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Same two-device rule and the same unparsed string forwarding as SetIpAddress.
        /// </summary>
        public void SetDefaultGate(string defaultGate)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911 &&
                protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock and InBio.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetDefaultGate(defaultGate);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Same pattern as SetIpAddress and SetDefaultGate: subNet reaches protocol as given.
        /// </summary>
        public void SetSubNetAddress(string subNet)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.Zd2911 &&
                protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by Zd2911 clock and InBio.");
            }

            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();
                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetSubNetAddress(subNet);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// From here on, every method accepts InBio only. twoWayReader and value are forwarded as a
        /// pair, and the byte type limits value to 0–255 at compile time.
        /// </summary>
        public void SetAntiPassBackRule(bool twoWayReader, byte value)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetAntiPassBackRule(twoWayReader, value);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// value is a short and is not range-checked here, so anything from -32768 to 32767 reaches
        /// protocol.
        /// </summary>
        public void SetInterLock(short value)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }
            // The try follows the type check directly. Both guards still run before any connection
            // work.
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetInterLock(value);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// The active flag is forwarded as is. This call returns nothing, so a device-side failure
        /// surfaces only if protocol throws.
        /// </summary>
        public void SetMCUWatchDog(bool active)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetMCUWatchDog(active);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// The enabled flag goes straight to protocol. The guard and connection handling are
        /// identical to the other InBio setters.
        /// </summary>
        public void SetDoor4ToDoor2(bool enabled)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetDoor4ToDoor2(enabled);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// hour is a short and is not range-checked here, so a value outside 0–23 still reaches
        /// protocol unchanged.
        /// </summary>
        public void SetBackupTime(short hour)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetBackupTime(hour);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// inParams has a default, so callers may omit it, and it is forwarded unchanged either
        /// way. The result maps string keys to object values, so callers must look up the keys and
        /// cast the values themselves.
        /// </summary>
        public Dictionary<string, object> GetStatusInDictionary(string inParams = "")
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // The dictionary is produced before the finally block runs, so disconnected mode
                // does not affect its contents.
                return protocol.GetStatusInDictionary(inParams);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Takes thirteen door settings and forwards them by position to protocol.SetDoorConfig.
        /// Several neighbouring parameters share a type, such as the two password strings, the two
        /// byte times and several bools, so a reordering that is not matched in protocol would
        /// still compile but swap values.
        /// </summary>
        public void SetDoorConfig(short doorNumber,
                                  string forcePassWord,
                                  string supperPassWord,
                                  bool closeAndLock,
                                  InBio.DoorSensorTypeEnum doorSensorType,
                                  byte driverTime,
                                  byte detectorTime,
                                  InBio.VerifyModeTypeEnum verifyMode,
                                  bool multiCardOpenDoor,
                                  bool firtCardOpenDoor,
                                  int idTimeZoneForDoor,
                                  bool keepOpenTimeZone,
                                  int punchInterTime)
        {
            if (protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            // The guards come before the long argument list is used, so an unsupported device
            // never sends a partial door configuration.
            if (protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }
            try
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // The argument order mirrors the signature above one for one. For example,
                // driverTime comes before detectorTime and forcePassWord before supperPassWord;
                // swapping either pair would compile because the types are equal.
                protocol.SetDoorConfig(doorNumber,
                                       forcePassWord,
                                       supperPassWord,
                                       closeAndLock, 
                                       doorSensorType,
                                       driverTime,
                                       detectorTime,
                                       verifyMode,
                                       multiCardOpenDoor,
                                       firtCardOpenDoor,
                                       idTimeZoneForDoor,
                                       keepOpenTimeZone,
                                       punchInterTime);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns the authorization entries for one personId as an array built by protocol.
        /// personId is passed without a null check.
        /// </summary>
        public PersonAuthorize[] GetPersonAuthorize(String personId)
        {
            if(protocol == null || protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
             if(protocol.Type != WatchProtocolType.InBio)
            {
                throw new ArgumentException("This function is supported only by InBio.");
            }
             try
             {
                 if (connectionType == WatchConnectionType.DisconnectedMode)
                     OpenConnectionDisconnectedMode();

                 protocol.Comm.SetTimeOut(generalTimeout);
                 // The array comes back from protocol before the connection closes in the finally
                 // block.
                 return protocol.GetPersonAuthorize(personId);
             }
             finally
             {
                 if (connectionType == WatchConnectionType.DisconnectedMode)
                     CloseConnectionDisconnectedMode();
             }
        }

        /// <summary>
        /// Same flow as GetPersonAuthorize but with no person filter, so the entries for all
        /// persons come back in one array.
        /// </summary>
        public PersonAuthorize[] GetAllPersonsAuthorizes()
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetAllPersonsAuthorizes();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Links personId to a timezone and a door. timezoneId is an int and doorId a short, the
        /// same types SetDoorConfig uses for idTimeZoneForDoor and doorNumber.
        /// </summary>
        public void AddPersonAuthorize(string personId, int timezoneId, short doorId)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.AddPersonAuthorize(personId, timezoneId, doorId);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Takes only personId, with no door or timezone argument, so removal is keyed by person
        /// alone at this layer.
        /// </summary>
        public void RemovePersonAuthorize(string personId)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // Nothing is returned, so completion is reported only by the absence of an
                // exception from protocol.
                protocol.RemovePersonAuthorize(personId);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// One of two GetTransactions overloads. This one selects by the onlyNews flag, the next by
        /// a date range, and both return Transaction arrays through the same guard sequence.
        /// </summary>
        public Transaction[] GetTransactions(bool onlyNews)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetTransactions(onlyNews);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// begin and end are forwarded as given, with no check that begin precedes end.
        /// </summary>
        public Transaction[] GetTransactions(DateTime begin, DateTime end)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetTransactions(begin, end);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Takes no filter and returns nothing. Unlike the Zd2911 collectors, which carry a
        /// deleteAfter flag alongside a read, it gives back no records.
        /// </summary>
        public void DeleteAllTransactions()
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                // The deletion is a single protocol call made under generalTimeout, like every
                // other operation here.
                protocol.DeleteAllTransactions();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Returns every InBio time zone as an array. SetInBioTimeZone below writes one
        /// InBioTimeZone at a time.
        /// </summary>
        public InBioTimeZone[] GetInBioTimeZone()
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.GetInBioTimeZone();
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// InBio-only, although the element type is PrintPointLiFingerPrint. onlyNews is forwarded
        /// as is.
        /// </summary>
        public PrintPointLiFingerPrint[] InquiryFingerPrints(bool onlyNews)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                return protocol.InquiryFingerPrints(onlyNews);
            }
            finally
            {
                if (connectionType == WatchConnectionType.DisconnectedMode)
                    CloseConnectionDisconnectedMode();
            }
        }

        /// <summary>
        /// Writes a single InBioTimeZone object. It is forwarded by reference without a null check,
        /// and the link is closed in finally as in every method above.
        /// </summary>
        public void SetInBioTimeZone(InBioTimeZone timeZone)
        {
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
                    OpenConnectionDisconnectedMode();

                protocol.Comm.SetTimeOut(generalTimeout);
                protocol.SetInBioTimeZone(timeZone);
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

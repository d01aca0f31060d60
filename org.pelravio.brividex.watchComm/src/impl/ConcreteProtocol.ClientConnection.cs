/*
 * Configures a watch and reads data from it over a request/response exchange. Each method follows
 * the same steps: it asks ConcreteFactory for a packet keyed by this protocol's Type, the message
 * type and watchAddress. It casts the packet's Data to the matching message and fills it in. It
 * then calls SendReceiveData with a list of acceptable reply types. Setter methods accept OK or
 * Invalid and turn anything but OK into an InvalidOperationException. Inquiry methods cast the
 * reply's Data to the response message. UpdateAESParametersMessage is the only method that changes
 * instance state, the AESKey and AESVectorIV fields.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.business;
using System.Collections;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.encryption;
using org.pelravio.brividex.watchComm.impl.ZD2911;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.printpoint;
namespace org.pelravio.brividex.watchComm.impl
{
    partial class ConcreteProtocol : AbstractProtocol
    {
        #region PrintPointLi
        /// <summary>
        /// Replaces the stored AES key and IV with freshly generated ones and sends them to the
        /// watch, together with the instance's stored user and password. The new values stay in the
        /// fields only if the watch answers OK.
        /// </summary>
        override public void UpdateAESParametersMessage()
        {
            // Both OK and Invalid are listed as acceptable replies, so an Invalid answer comes
            // back as a packet and is rejected below rather than inside SendReceiveData.
            ArrayList typeExpected = new ArrayList(2);
            typeExpected.Add(MessageType.OK);
            typeExpected.Add(MessageType.Invalid);
            // The cast on the next line depends on the factory having already put a PrintPoint
            // message of the right class into Data for this message type.
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.UpdateAESParameters, watchAddress);
            PrintPointUpdateAESParametersMessage updateAESParametersMessage = (PrintPointUpdateAESParametersMessage)pktToSend.Data;
            // Overwrites the AESKey and AESVectorIV fields in place before anything is sent. The
            // previous values are put back if the device answers Invalid or the exchange fails.
            var previousAESKey = AESKey;
            var previousAESVectorIV = AESVectorIV;
            // Both fields are passed by ref, so the generator overwrites them directly. The
            // message is then given those same new values.
            AESHelper.GeneratePublicKey(ref AESKey, ref AESVectorIV);
            updateAESParametersMessage.Key = AESKey;
            updateAESParametersMessage.VectorIV = AESVectorIV;
            // These are the instance's stored credentials, not values passed in.
            // UpdateCommunicationUser does not change them.
            updateAESParametersMessage.User = this.user;
            updateAESParametersMessage.Password = this.password;
            AbstractPacket pktReceived;
            try
            {
                // The call uses the same argument pattern as every other request here: the
                // expected reply types, false, 8192L and the timestamp the outgoing packet was
                // created with.
                pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            }
            catch
            {
                AESKey = previousAESKey;
                AESVectorIV = previousAESVectorIV;
                // A bare throw rethrows the original exception with its stack trace once the old
                // key and IV are back in place.
                throw;
            }
            // Any reply other than OK, which in practice means Invalid, is treated as a refusal.
            // The old key and IV are restored first so they match what the watch still holds.
            if (pktReceived.Function != MessageType.OK)
            {
                AESKey = previousAESKey;
                AESVectorIV = previousAESVectorIV;
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }
        #endregion PrintPointLi

        #region WebPClientComConfig
        /// <summary>
        /// The parameters shadow the instance's user and password fields. Only the outgoing message
        /// gets the new credentials, and the fields themselves stay unchanged.
        /// </summary>
        override public void UpdateCommunicationUser(string user, string password)
        {
            ArrayList typeExpected = new ArrayList(2);
            typeExpected.Add(MessageType.OK);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.UpdateCommunicationUser, watchAddress);
            PrintPointUpdateCommunicationUser updateCommunicationUserMessage = (PrintPointUpdateCommunicationUser)pktToSend.Data;
            updateCommunicationUserMessage.User = user;
            updateCommunicationUserMessage.Password = password;
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            if (pktReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }
        #endregion WebPClientComConfig

        #region WebPClientConnectionConfig
        /// <summary>
        /// Every argument is copied straight into the message without checks or conversion, so any
        /// range or format rules are left to the message encoding and the watch.
        /// </summary>
        override public void SendClientConnectionConfiguration(EClientConnectionType connectionType, bool enabledConnection, int reconnectionTimeout, int iddleTimeout,
            bool enabledDNS, string primaryDNSServer, string secundaryDNSServer, string connectionAddressDNS, string connectionAddressIP,
            int connectionTcpPort, long watchIdentification, bool enabledWebservice)
        {
            ArrayList typeExpected = new ArrayList(2);
            typeExpected.Add(MessageType.OK);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendClientConnectionConfiguration, watchAddress);
            PrintPointClientConnectionConfigurationMessage clientConnectionConfigurationMessage = (PrintPointClientConnectionConfigurationMessage)pktToSend.Data;
            clientConnectionConfigurationMessage.EnabledConnection = enabledConnection;
            clientConnectionConfigurationMessage.ConnectionType = connectionType;
            clientConnectionConfigurationMessage.ReconnectionTimeout = reconnectionTimeout;
            clientConnectionConfigurationMessage.IddleTimeout = iddleTimeout;
            clientConnectionConfigurationMessage.EnabledDNS = enabledDNS;
            clientConnectionConfigurationMessage.PrimaryDNSServer = primaryDNSServer;
            clientConnectionConfigurationMessage.SecundaryDNSServer = secundaryDNSServer;
            clientConnectionConfigurationMessage.ConnectionAddressDNS = connectionAddressDNS;
            clientConnectionConfigurationMessage.ConnectionAddressIP = connectionAddressIP;
            clientConnectionConfigurationMessage.ConnectionTcpPort = connectionTcpPort;
            clientConnectionConfigurationMessage.WatchIdentification = watchIdentification;
            clientConnectionConfigurationMessage.EnabledWebservice = enabledWebservice;
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            if (pktReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        /// <summary>
        /// The identification string is sent as given. A non-OK reply raises the same exception as
        /// the other setters.
        /// </summary>
        override public void SendClientIdentification(string clientIdentification)
        {
            ArrayList typeExpected = new ArrayList(2);
            typeExpected.Add(MessageType.OK);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.SendClientIndentificationConnectionConfiguration, watchAddress);
            PrintPointClientIdentificationConnectionConfigurationMessage clientIdentificationMessage = (PrintPointClientIdentificationConnectionConfigurationMessage)pktToSend.Data;
            clientIdentificationMessage.ClientIdentification = clientIdentification;
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            if (pktReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        override public PrintPointClientConnectionConfigurationResponseMessage GetClientConnectionConfiguration()
        {
            // The number passed is only the initial capacity. ArrayList grows as needed, so both
            // reply types are held.
            ArrayList typeExpected = new ArrayList(1);
            typeExpected.Add(MessageType.ClientConnectionConfigurationResponse);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryClientConnectionConfiguration, watchAddress);
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            // The reply is returned as the response message without checking its Function, unlike
            // the setter methods above.
            return (PrintPointClientConnectionConfigurationResponseMessage)pktReceived.Data;
        }
        #endregion WebPClientConnectionConfig

        #region NewWebPClientConnectionConfig
        /// <summary>
        /// The request carries the connection type being asked about, and the response is tagged
        /// with that same type.
        /// </summary>
        override public PrintPointNewClientConnectionConfigurationResponseMessage GetNewClientConnectionConfiguration(EClientConnectionType type)
        {
            ArrayList typeExpected = new ArrayList(1);
            typeExpected.Add(MessageType.NewClientConnectionConfigurationResponse);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquiryNewClientConnectionConfiguration, watchAddress);
            PrintPointInquiryNewClientConnectionConfigurationMessage inquiryNewClientConnectionConfigurationMessage = (PrintPointInquiryNewClientConnectionConfigurationMessage)pktToSend.Data;
            inquiryNewClientConnectionConfigurationMessage.ClientConnectionType = type;
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            PrintPointNewClientConnectionConfigurationResponseMessage newClientConnectionConfiguration = (PrintPointNewClientConnectionConfigurationResponseMessage)pktReceived.Data;
            // The requested type is written onto the response object. This way the caller gets the
            // configuration labelled with the type it asked for, whatever the parsed reply held.
            newClientConnectionConfiguration.ClientConnectionType = type;
            return newClientConnectionConfiguration;
        }
        #endregion NewWebPClientConnectionConfig

        #region SystemEventRecords
        /// <summary>
        /// The watch may answer with a batch of records or with an end marker. The caller must be
        /// ready for a null result meaning no records were returned.
        /// </summary>
        override public SystemEventRecord[] InquirySystemEventRecords(ESystemEventInquiryType systemEventInquiryType, int data)
        {
            ArrayList typeExpected = new ArrayList(1);
            typeExpected.Add(MessageType.SystemEventRecordsResponse);
            typeExpected.Add(MessageType.EndSystemEventRecordsResponse);
            typeExpected.Add(MessageType.Invalid);
            AbstractPacket pktToSend = ConcreteFactory.GetInstance().CreatePacket(this.Type, MessageType.InquirySystemEventRecords, watchAddress);
            PrintPointInquirySystemEventRecordsMessage inquirySystemEventRecordsMessage = (PrintPointInquirySystemEventRecordsMessage)pktToSend.Data;
            inquirySystemEventRecordsMessage.SystemEventInquiryType = systemEventInquiryType;
            inquirySystemEventRecordsMessage.Data = data;
            AbstractPacket pktReceived = SendReceiveData(pktToSend, typeExpected, false, 8192L, pktToSend.TimeStamp);
            // The end marker gives null, not an empty array. Callers looping over successive
            // inquiries can use this to tell when to stop.
            if (pktReceived.Function == MessageType.EndSystemEventRecordsResponse)
            {
                return null;
            }
            // Only a SystemEventRecordsResponse reaches this cast. The array is returned exactly
            // as the response message holds it.
            PrintPointSystemEventRecordsResponseMessage systemEventRecordsResponseMessage = (PrintPointSystemEventRecordsResponseMessage)pktReceived.Data;
            return systemEventRecordsResponseMessage.SystemEventRecords;
        }
        #endregion SystemEventRecords
    }

}

/*
 * Runs a time-clock device's command protocol over HenryTransport. UpdateAESParametersMessage
 * first fetches the device's RSA public key, then sends the credentials and a fresh random AES key
 * encrypted with it, and stores that key only once the device answers OK. Every later request goes
 * through GetGenericMessage, which encrypts with that key and a new IV on each attempt, retries,
 * and throws with the device's status text when the status is not OK. The public overrides build
 * ']'-, '['-, '{'- and '}'-delimited text payloads for settings, date/DST, employees, employer,
 * masters, records and fingerprints, and parse replies by splitting on the same characters. The
 * AES key and the cached biometric module type are per-instance state; _keyAes stays null until
 * the handshake completes.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;
using org.pelravio.brividex.watchComm.api;
using System.Net.NetworkInformation;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.Henry;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    /// <summary>
    /// Bound at construction to one IComm, device address and protocol type, and holds session
    /// state for that connection: the negotiated AES key and the biometric module type learned from
    /// the device.
    /// </summary>
    class HenryProtocol : ConcreteProtocol
    {
        /// <summary>
        /// Sent as the template length field when a template is stored with the
        /// HenryBiometricModuleType.Sinatra layout in IncludeFingerPrintForSinatra.
        /// </summary>
        private const int CONST_LENGTH_TEMPLATE_SINATRA = 768;
        /// <summary>
        /// Fixed width of each raw template slice cut out of a reply in
        /// getFingerPrintListForSuplema; the parser moves by exactly this many characters per
        /// template.
        /// </summary>
        private const int CONST_LENGTH_TEMPLATE_SUPREMA = 384;
        /// <summary>
        /// Sent as the requested count in the "L]" listing request, so one request asks for up to
        /// this many references.
        /// </summary>
        private const int CONST_MAX_CAPACITY_TEMPLATES = 20000;

        /// <summary>
        /// Shared by all instances; GetNonZeroBytes fills both the per-request IVs and the 16-byte
        /// AES session key, so none of those bytes is ever zero.
        /// </summary>
        private static readonly RandomNumberGenerator Rng = new RNGCryptoServiceProvider();

        /// <summary>
        /// Returns a new 16-byte array on every call, so no two requests share an IV buffer.
        /// GetGenericMessage calls it once per attempt and passes the same IV to LoadObject so the
        /// reply is decoded with the IV that the request used.
        /// </summary>
        private byte[] IVGenerate()
        {
            byte[] toReturn = new byte[16];

            //Aleatory vector initialize 16 bytes for AES
            Rng.GetNonZeroBytes(toReturn);

            return toReturn;
        }

        /// <summary>
        /// The initializer is overwritten with null by the constructor and again at the start of
        /// each handshake, so a key exists only after UpdateAESParametersMessage reaches its last
        /// line.
        /// </summary>
        private byte[] _keyAes = new byte[16];
        /// <summary>
        /// Null means the module type has not been learned yet; GetStatus and
        /// GetBiometricModuleType fill it, and once set it is reused by every fingerprint call
        /// without asking the device again.
        /// </summary>
        private HenryBiometricModuleType? _biometricModule = null;


        #region Initialize, Connect and Send messages

        /// <summary>
        /// Only stores its arguments and resets the session state; nothing is sent to the device
        /// here, so a handshake is still needed before any encrypted request.
        /// </summary>
        public HenryProtocol(IComm comm, int address, WatchProtocolType protocolType)
        {
            // The bounds 0 and 99 match the two-digit "00" formatting that every message below
            // applies to its timestamp index.
            TimeStampStart = 0;
            TimeStampStop = 99;
            this.Comm = comm;
            this.watchAddress = address;
            this.type = protocolType;
            this._keyAes = null;
            this._biometricModule = null;
        }

        /// <summary>
        /// Two-step key exchange. Step one asks for the RSA public key in the clear. Step two sends
        /// "1]user]password]key" RSA-encrypted and waits for OK. Both frames are built with a null
        /// key and IV because no AES key exists yet. The new key is stored only after the device
        /// accepts step two.
        /// </summary>
        public override void UpdateAESParametersMessage()
        {
            // Clearing the key before anything is sent means that if any step below throws, the
            // instance is left with no key rather than a stale one.
            this._keyAes = null;
            int _countRetry = 0;
            
            string modulus = string.Empty;
            string exponent = string.Empty;
            string plainDataSendRSA = string.Empty;
            int countIndex = 0;
            byte[] KeyInstanceAES = new byte[16];

            // One transport object serves both exchanges of the handshake.
            HenryTransport transport = new HenryTransport();

            #region Message 1, used to inquire RSA key

            // The byte timestamp becomes the message index as two digits, for example 7 becomes
            // "07".
            byte timeStamp = AbstractProtocol.GetTimeStamp();
            HenryMessage menssage = new HenryMessage(timeStamp.ToString("00"), HenryMessageTypeHelper.GetSpecificType(HenryMessageType.RecvAuthentication), "00", "");
            HenryHeader header = new HenryHeader();
            // The key and IV arguments are null, so this frame is built without AES; the same
            // frame bytes are resent unchanged on every retry.
            byte[] data = header.LoadHeader(menssage.getIdxBytes(), menssage.getCmdBytes(), menssage.getDataBytes(), null, null, null);
            HenryMessage ReceiveMessageGeneric = null;
            byte[] dataResponse;
            // The condition _countRetry++ < 3 is tested after each attempt with the values 0, 1, 2
            // and 3, so the request is sent at most four times before the loop gives up.
            do
            {
                #region MonitoringSendReceiveMessageRaiseEvent Send/Receive 
                // Raises the monitoring event with the raw outgoing frame before sending, and with
                // the raw incoming frame after parsing, so listeners see both sides of each
                // attempt.
                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, header.DataTX);
                dataResponse = transport.SendAndReceivePackage(data, Comm.TCPLClient, 5000);
                ReceiveMessageGeneric = header.LoadObject(dataResponse, null, null);
                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Receive, header.DataRX);
                #endregion

                // A reply that LoadObject cannot turn into a message ends the handshake at once,
                // without using the remaining retries.
                if (ReceiveMessageGeneric == null)
                {
                    throw new Exception("Equipment did not return the RSA key.");
                }
                // The key arrives as "modulus]exponent", both base64. A reply "M]E" splits into
                // exactly two parts, giving modulus "M" and exponent "E"; any other number of
                // parts throws.
                string[] path1 = ReceiveMessageGeneric.Data.Split(']');
                if (path1.Length == 2)
                {
                    // countIndex starts at 0, so the first part is read as the modulus and the
                    // second as the exponent.
                    modulus = path1[countIndex++];
                    exponent = path1[countIndex++];
                }
                else
                {
                    throw new Exception("Equipment did not return the RSA key.");
                }

                // Only an OK status ends the loop early; a parsed key with another status leads to
                // another attempt.
                if (ReceiveMessageGeneric.getStatusCommand() == HenryStatusCommandType.OK)
                    break;
            } while (_countRetry++ < 3);

            #endregion
            // The counter is reset so the second exchange also gets up to four attempts.
            _countRetry = 0;
            //definicion de datos a encriptar
            Rng.GetNonZeroBytes(KeyInstanceAES);

            //definición del parámetro RSA
            HenryEncrypt.RSAPersistKeyInCSP(modulus);
            // Base64 of 16 bytes is always 24 characters, so the key field in the payload has a
            // fixed length.
            string KeyAEStoSend = Convert.ToBase64String(KeyInstanceAES);

            //Here I join 1]User]Password]AESInstance
            plainDataSendRSA = string.Format("1]{0}]{1}]{2}", user, password, KeyAEStoSend);
            // Encoding.Default depends on the platform and runtime, so the bytes that are
            // RSA-encrypted follow that encoding.
            byte[] plainTextBytes = Encoding.Default.GetBytes(plainDataSendRSA);


            byte[] cipherCodeBytes = null; 
            // The public key is rebuilt from the base64 text of the reply;
            // Convert.FromBase64String throws FormatException if either part is not valid base64.
            RSAParameters rsaKeyInfo = new RSAParameters();

            //definicion de la clave publica de encriptacion local
            rsaKeyInfo.Modulus = Convert.FromBase64String(modulus);
            rsaKeyInfo.Exponent = Convert.FromBase64String(exponent);

            //encriptacion RSA y obtencion en codigos bytes            
            cipherCodeBytes = HenryEncrypt.RSAEncrypt(plainTextBytes, rsaKeyInfo, false);

            #region Message 2, for send AES keyinstance
            //Empaquetamos el mensaje tipo 2
            menssage = new HenryMessage(AbstractProtocol.GetTimeStamp().ToString("00"), HenryMessageTypeHelper.GetSpecificType(HenryMessageType.SendAuthentication), "00", Convert.ToBase64String(cipherCodeBytes));
            // Still built without AES: the device must decrypt the RSA payload before it can know
            // the session key.
            data = header.LoadHeader(menssage.getIdxBytes(), menssage.getCmdBytes(), menssage.getDataBytes(), null, null, null);

            // Same four-attempt pattern as the first exchange, but here any non-OK reply causes a
            // resend.
            do
            {
                #region MonitoringSendReceiveMessageRaiseEvent Send/Receive 

                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, header.DataTX);

                dataResponse = transport.SendAndReceivePackage(data, Comm.TCPLClient, 5000);
                ReceiveMessageGeneric = header.LoadObject(dataResponse, null, null);

                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Receive, header.DataRX);

                #endregion

                // Breaking on OK keeps the accepted reply in ReceiveMessageGeneric for the check
                // below.
                if (ReceiveMessageGeneric.getStatusCommand() == HenryStatusCommandType.OK)
                    break;

            } while (_countRetry++ < 3);

            // After the final attempt a non-OK status is turned into an exception carrying the
            // status text, so the key is not stored.
            if (ReceiveMessageGeneric.getStatusCommand() != HenryStatusCommandType.OK)
            {
                throw new Exception(HenryStatusCommandTypeHelper.GetMessageString(ReceiveMessageGeneric.getStatusCommand()));
            }
            #endregion


            // Storing the key only here means every later encrypted request uses a key the device
            // has acknowledged.
            this._keyAes = KeyInstanceAES;
        }

        #endregion

        #region Change date e Time
        /// <summary>
        /// Metodo que envia un mensaje cifrado con AES al equipamento y retorna la respuesta,
        /// reintentando mientras el equipamento no responda con exito.
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="param"></param>
        private HenryMessage GetGenericMessage(HenryMessageType msgType, string param)
        {
            // Same retry pattern as the handshake: up to four sends, stopping at the first OK.
            int _countRetry = 0;
            string plainDataSend = string.Empty;
           
            HenryTransport transport = new HenryTransport();           
           
            byte timeStamp = AbstractProtocol.GetTimeStamp();
            // The message is built once, so every retry carries the same index and payload; only
            // the IV and the encrypted bytes change between attempts.
            HenryMessage menssage = new HenryMessage(timeStamp.ToString("00"), HenryMessageTypeHelper.GetSpecificType(msgType), "00", param);

            HenryHeader header = new HenryHeader();
            HenryMessage ReceiveMessageGeneric = null;
            
            byte[] IV,data,dataResponse;
            do
            {
                // A fresh IV for each attempt, so a resend does not reuse the IV of the failed
                // attempt.
                IV = IVGenerate();
                // Passing _keyAes and the IV makes LoadHeader encrypt the frame; the key is
                // whatever the last handshake stored.
                data = header.LoadHeader(menssage.getIdxBytes(), menssage.getCmdBytes(), menssage.getDataBytes(), null, _keyAes, IV);

                #region MonitoringSendReceiveMessageRaiseEvent Send/Receive 

                // Logs DataTXForLog rather than DataTX, unlike the handshake, which logs the raw
                // frames.
                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Send, header.DataTXForLog);

                dataResponse = transport.SendAndReceivePackage(data, Comm.TCPLClient, 5000);                
                // The reply is decoded with the same key and IV that built the request.
                ReceiveMessageGeneric = header.LoadObject(dataResponse, _keyAes, IV);

                this.MonitoringSendReceiveMessageRaiseEvent(MonitoringSendReceiveType.Receive, header.DataRXForLog);

                #endregion

                // Any status other than OK triggers another attempt, up to the four-send limit.
                if (ReceiveMessageGeneric.getStatusCommand() == HenryStatusCommandType.OK)
                    break;

            } while (_countRetry++ < 3);

            // The exception text is the status text from HenryStatusCommandTypeHelper;
            // FindEmployeeByPis, ExcludeFingerPrintByReferenceId and getFingerPrintListForSinatra
            // compare ex.Message against these strings to treat some statuses as normal outcomes.
            if (ReceiveMessageGeneric.getStatusCommand() != HenryStatusCommandType.OK)
            {
                throw new Exception(HenryStatusCommandTypeHelper.GetMessageString(ReceiveMessageGeneric.getStatusCommand()));
            }

            // Reached only with an OK reply; callers split its Data on ']' to read the fields.
            return ReceiveMessageGeneric;
        }

        /// <summary>
        /// Metodo que carga el mensaje con la informacion de la fecha, desde la PC y las fecha DST
        /// a cargar en el equipamento
        /// </summary>
        /// <param name="date"></param>
        /// <param name="dstBegin"></param>
        /// <param name="dstEnd"></param>
        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            string plainDataSend = string.Empty;
            HenryTransport transport = new HenryTransport();            
            DateTime tmpDate = new DateTime();
            // "00/00/00" marks "no DST" on both sides: it is sent when no DST range is given, and
            // SetDateTimeAndDstAndQtdStatusInContext skips a DST field with this value.
            string tmpBeginDst = "00/00/00";
            string tmpEndDst = "00/00/00";
            
            //Se ajusta la fecha que se carga en el equipamiento
            if (!date.HasValue)
            {
                // A null date sets the device to the local time of this computer at the moment of
                // the call.
                tmpDate = DateTime.Now; 
            }
            else
            {
                tmpDate = date.Value;
            }
            //se ajusta las fechas DST
            if (dstBegin.HasValue && dstEnd.HasValue)
            {
                // The year comes from ToString("yy"), a string, so the "00" format in {2:00} has
                // no effect on it. Day 5 and month 3 give "05/03/" followed by the two-digit year.
                tmpBeginDst = string.Format("{0:00}/{1:00}/{2:00}", dstBegin.Value.Day, dstBegin.Value.Month, dstBegin.Value.ToString("yy"));
                tmpEndDst = string.Format("{0:00}/{1:00}/{2:00}", dstEnd.Value.Day, dstEnd.Value.Month, dstEnd.Value.ToString("yy"));
            }
            // The payload is "dd/MM/yy HH:mm:ss]begin]end". A time of 9:07:02 becomes "09:07:02",
            // and without DST the payload ends with "]00/00/00]00/00/00".
            plainDataSend = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}]{6}]{7}", tmpDate.Day, tmpDate.Month, tmpDate.ToString("yy"), tmpDate.Hour, tmpDate.Minute, tmpDate.Second, tmpBeginDst, tmpEndDst);
            
            // The reply data is not used; a non-OK status still throws from GetGenericMessage.
            GetGenericMessage(HenryMessageType.SendDateTime, plainDataSend);            
        }
        #endregion

        #region Congifure and Inquiry the Device
        /// <summary>
        /// Metodo que guarda los datos del Status obtenido para guardar en el objeto context, 
        /// relacionado a los datos de fechas DST, la fecha actual, las cantidades de registros 
        /// usuarios y huellas importadas.
        /// </summary>
        /// <param name="context"></param>
        private void SetDateTimeAndDstAndQtdStatusInContext(HenryStatus context)
        {
            StringBuilder sb = new StringBuilder();
            int numberField = 0;

            // The date query is sent with an empty payload; the reply is "dd/MM/yy
            // HH:mm:ss]begin]end", the same layout that SetDateTimeAndDST sends.
            string[] result = GetGenericMessage(HenryMessageType.RecvDateTime, "").Data.Split(']');

            // ParseExact throws FormatException on any other layout, and nothing here catches it,
            // so GetStatus fails as a whole.
            context.DateTimeCurrent = DateTime.ParseExact(result[0], "dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture);

            // A DST field of "00/00/00" means no DST, and BeginDST keeps its default value.
            if (result[1] != "00/00/00")
            {
                string[] vec = result[1].Split('/');
                if (vec != null && vec.Length == 3)
                {
                    // The two-digit year is assumed to lie in the 2000s, so "07" becomes 2007; an
                    // impossible day or month makes the DateTime constructor throw.
                    context.BeginDST = new DateTime(int.Parse(vec[2]) + 2000, int.Parse(vec[1]), int.Parse(vec[0]));
                }
            }

            if (result[2] != "00/00/00")
            {
                string[] vec = result[2].Split('/');
                if (vec != null && vec.Length == 3)
                {
                    context.EndDST = new DateTime(int.Parse(vec[2]) + 2000, int.Parse(vec[1]), int.Parse(vec[0]));
                }
            }

            // Each status query below has its own try with an empty catch, so a failing item
            // leaves its property at the default and the rest are still read.
            try
            {
                // "D" asks for the fingerprint count; the reply's second field is the number, and
                // a non-numeric value makes TryParse give 0.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "D").Data.Split(']');
               
                if (result.Length > 1)
                {
                    int.TryParse(result[1], out numberField);
                    context.CountFingerPrints = numberField;
                }
            }
            catch { }

            try
            {
                // "U" gives the user count; InquiryEmployeeList sends the same query to know how
                // many records to fetch.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "U").Data.Split(']');
                if (result.Length > 1)
                {
                    int.TryParse(result[1], out numberField);
                    context.CountUsers = numberField;
                }
            }
            catch { }

            try
            {
                // "R" gives the record count; the first InquiryMRPRecords overload sends the same
                // query to get the highest NSR.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "R").Data.Split(']');
                if (result.Length > 1)
                {
                    int.TryParse(result[1], out numberField);
                    context.CountRecords = numberField;
                }
            }
            catch { }

            try
            {
                // An alarm flag is set only when the second field is exactly "A"; any other value
                // leaves it at the default of HenryStatus.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "PP").Data.Split(']');
                if (result.Length > 1)
                    if (result[1] == "A")
                    {
                        context.EnableAlarmLowPaperSensor = true;
                    }
            }
            catch { }

            try
            {
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "SP").Data.Split(']');
                if (result.Length > 1)
                    if (result[1] == "A")
                    {
                        context.EnableAlarmEquipmentIsOutOfPaper = true;
                    }
            }
            catch { }

            try
            {
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "TP").Data.Split(']');
                if (result.Length > 1)
                    if (result[1] == "A")
                    {
                        context.EnableAlarmEquipmentIslocked = true;
                    }
            }
            catch { }

            try
            {
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "MRPE").Data.Split(']');
                if (result.Length > 1)
                    if (result[1] == "A")
                    {
                        context.EnableAlarmErrorCommunicatingWithMRP = true;
                    }
            }
            catch { }

            try
            {
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "SEMP").Data.Split(']');
                if (result.Length > 1)
                    if (result[1] == "A")
                    {
                        context.EnableAlarmIfThereIsNoEmployerRegistered = true;
                    }
            }
            catch { }

            try
            {
                // Splitting into at most two parts keeps the rest of the reply whole.
                // "QP]100]50]200" gives 100 tickets, a current length of 50 and a maximum length
                // of 200.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "QP").Data.Split(new char[] { ']' }, 2);
                if (result.Length > 1)
                {
                    // With fewer than three numbers, reading portion[1] or portion[2] throws and
                    // the empty catch stops the block; fields already assigned keep their values.
                    string[] portion = result[1].Split(']');
                    numberField = 0;
                    int.TryParse(portion[0], out numberField);
                    context.MaxCountTicketsCanBePrinted = numberField;
                    numberField = 0;
                    int.TryParse(portion[1], out numberField);
                    context.CurrentLengthBobin = numberField;
                    numberField = 0;
                    int.TryParse(portion[2], out numberField);
                    context.MaxLengthBobin = numberField;
                }
            }
            catch { }

            #region Printer status
            //add codigo com o status da impressora
            try
            {
                // The second field is mapped by HenryPrinterStatusTypeHelper; a reply with only
                // one field leaves PrinterStatusType unchanged.
                result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "PRN").Data.Split(']');
                if (result.Length > 1)
                    context.PrinterStatusType = HenryPrinterStatusTypeHelper.GetGenericType(result[1]);
            }
            catch { }
            #endregion

        }

        /// <summary>
        /// Metodo que consulta los datos de el Status del equipamento
        /// </summary>
        public override AbstractStatusMessage GetStatus()
        {
            HenryStatus context = new HenryStatus();
            StringBuilder sb = new StringBuilder();
            int numberField = 0;

            #region "Mensaje de Datos -- Envio y Recepcion"

            // Requests 26 settings by name, ']'-separated with no trailing separator. The reply is
            // read by position, so result[0] through result[25] below must follow exactly this
            // order.
            sb.Append("LOGIN]");
            sb.Append("SENHA_MENU]");
            sb.Append("LEITOR_VER_DIG]");
            sb.Append("TAM_BOB]");
            sb.Append("EVENTO_ON]");
            sb.Append("NR_REP]");
            sb.Append("LEITOR_CARTAO]");
            sb.Append("LEITOR_BIOMETRIA]");
            sb.Append("MODELO]");
            sb.Append("ID_SOFTWARE]");
            sb.Append("CHAVE_PUBLICA]");
            sb.Append("IP]");
            sb.Append("MASC_SUBREDE]");
            sb.Append("DNS]");
            sb.Append("GATEWAY]");
            sb.Append("MAC]");
            sb.Append("PORTA_TCP]");
            sb.Append("VEL_SERIAL]");
            sb.Append("TIPO_COM]");
            sb.Append("CON_SEGURA]");
            sb.Append("IP_CON_SEGURA]");
            sb.Append("DHCP]");
            sb.Append("MODE]");
            sb.Append("IP_SERVER]");
            sb.Append("SERVER_PORT]");
            sb.Append("HOSTNAME");

            string[] result = GetGenericMessage(HenryMessageType.RecvSettings, sb.ToString()).Data.Split(']');

            context.LoginForAdmSystem = result[0].Replace("LOGIN[", "");
            context.passwordMenuAdmSystem = result[1].Replace("SENHA_MENU[", "");
            // Only "H" turns these boolean settings on; any other value leaves the property at its
            // default.
            if (result[2].Replace("LEITOR_VER_DIG[", "") == "H")
                context.CardReaderRequiredBiometricUser = true;
            numberField = 0;
            // A non-numeric length makes TryParse produce 0.
            int.TryParse(result[3].Replace("TAM_BOB[", ""), out numberField);
            context.BobinLength = numberField;
            if (result[4].Replace("EVENTO_ON[", "") == "H")
                context.EventOn = true;
            context.SerialNumberREP = result[5].Replace("NR_REP[", "");
            context.CardReaderType = HenryCardReaderTypeHelper.GetGenericType(result[6].Replace("LEITOR_CARTAO[", ""));
            // "H" maps to Sinatra, "M" or an empty value to Suprema, and "D" to None. Any other
            // value leaves both _biometricModule and BiometricReaderType unchanged.
            if (result[7].Replace("LEITOR_BIOMETRIA[", "") == "H")
            {
                // Writing the cache here means later fingerprint calls skip the settings query in
                // GetBiometricModuleType.
                _biometricModule = HenryBiometricModuleType.Sinatra;
                context.BiometricReaderType = HenryBiometricModuleType.Sinatra;
            }
            else if (result[7].Replace("LEITOR_BIOMETRIA[", "") == "M" || result[7].Replace("LEITOR_BIOMETRIA[", "") == "")
            {
                _biometricModule = HenryBiometricModuleType.Suprema;
                context.BiometricReaderType = HenryBiometricModuleType.Suprema;
            }
            else if (result[7].Replace("LEITOR_BIOMETRIA[", "") == "D")
            {
                _biometricModule = HenryBiometricModuleType.None;
                context.BiometricReaderType = HenryBiometricModuleType.None;
            }

            context.Model = result[8].Replace("MODELO[", "");
            context.SoftId = result[9].Replace("ID_SOFTWARE[", "");
            context.PublicKey = result[10].Replace("CHAVE_PUBLICA[", "");
            context.IpAddress = result[11].Replace("IP[", "");
            context.SubNetAddress = result[12].Replace("MASC_SUBREDE[", "");
            context.Dns = result[13].Replace("DNS[", "");
            context.DefaultGate = result[14].Replace("GATEWAY[", "");
            context.MAC = result[15].Replace("MAC[", "");
            numberField = 0;
            int.TryParse(result[16].Replace("PORTA_TCP[", ""), out numberField);
            context.Port = numberField;
            numberField = 0;
            int.TryParse(result[17].Replace("VEL_SERIAL[", ""), out numberField);
            context.SerialBaudRate = numberField;
            context.CommunicationType = HenryCommunicationTypeHelper.GetGenericType(result[18].Replace("TIPO_COM[", ""));
            if (result[19].Replace("CON_SEGURA[", "") == "H")
                context.ConnectionSecurity = true;
            context.IpAddressForConnectionSecurity = result[20].Replace("IP_CON_SEGURA[", "");
            if (result[21].Replace("DHCP[", "") == "H")
                context.IsDhcp = true;
            context.ConnectionModeType = HenryConnectionModeTypeHelper.GetGenericType(result[22].Replace("MODE[", ""));
            context.IpAddressServer = result[23].Replace("IP_SERVER[", "");
            numberField = 0;
            int.TryParse(result[24].Replace("SERVER_PORT[", ""), out numberField);
            context.PortServer = numberField;
            context.Hostname = result[25].Replace("HOSTNAME[", "");
            // Adds the date, DST, counts, alarms and printer status, which costs one request for
            // the date plus ten status queries.
            SetDateTimeAndDstAndQtdStatusInContext(context);
            #endregion            

            return context;
        }
        /// Metodo que envia al equipamento el listado de propiedades o parametros para 
        /// de su configuracion para dejarlo listo para el uso por parte del cliente
        public override void SendSettings(List<Configuration> configurationList)
        {
            // The payload is the reverse of GetStatus: each known setting becomes "NAME[value]"
            // with a trailing ']', in the order of configurationList.
            StringBuilder sb = new StringBuilder();

            #region Assemply StringBuilder

            // Configuration types not listed in the switch add nothing and are not reported; an
            // empty list sends an empty payload.
            foreach (Configuration configuracion in configurationList)
            {
                switch (configuracion.ConfigurationType)
                {
                    case EConfigurationType.HenryLoginForAdmSystem:
                        sb.AppendFormat("LOGIN[{0}]", configuracion.Field1);
                        break;
                    case EConfigurationType.HenryPasswordMenuAdmSystem:
                        sb.AppendFormat("SENHA_MENU[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryCardReaderRequiredBiometricUser:
                        // The unboxing cast throws InvalidCastException when Field1 is not a bool;
                        // true sends "H" and false sends "D", matching what GetStatus reads back.
                        if ((bool)configuracion.Field1)
                        {
                            sb.Append("LEITOR_VER_DIG[H]");
                        }
                        else
                        {
                            sb.Append("LEITOR_VER_DIG[D]");
                        }
                        break;
                    case EConfigurationType.HenryBobinLength:
                        // Field1 is written through its ToString form; a null value gives
                        // "TAM_BOB[]".
                        sb.AppendFormat("TAM_BOB[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryEventOn:
                        if ((bool)configuracion.Field1)
                        {
                            sb.Append("EVENTO_ON[H]");
                        }
                        else
                        {
                            sb.Append("EVENTO_ON[D]");
                        }
                        break;
                    case EConfigurationType.HenryIpAddress:
                        sb.AppendFormat("IP[{0}]", configuracion.Field1);  
                        break;
                    case EConfigurationType.HenrySubNetAddress:
                        sb.AppendFormat("MASC_SUBREDE[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryDefaultGate:
                        sb.AppendFormat("GATEWAY[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryDns:
                        sb.AppendFormat("DNS[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryMac:
                        sb.AppendFormat("MAC[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryPort:
                        sb.AppendFormat("PORTA_TCP[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenrySerialBaudRate:
                        sb.AppendFormat("VEL_SERIAL[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryCommunicationType:
                        // Any HenryCommunicationType other than Serial is sent as "T".
                        HenryCommunicationType henryCommunicationType = (HenryCommunicationType)configuracion.Field1;
                        if (henryCommunicationType == HenryCommunicationType.Serial)
                        {
                            sb.Append("TIPO_COM[S]");
                        }
                        else
                        {
                            sb.Append("TIPO_COM[T]");
                        }
                        break;
                    case EConfigurationType.HenryConnectionSecurity:
                        if ((bool)configuracion.Field1)
                        {
                            sb.Append("CON_SEGURA[H]");
                        }
                        else
                        {
                            sb.Append("CON_SEGURA[D]");
                        }
                        break;
                    case EConfigurationType.HenryIpAddressForConnectionSecurity:
                        sb.AppendFormat("IP_CON_SEGURA[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryIsDhcp:
                        if ((bool)configuracion.Field1)
                        {
                            sb.Append("DHCP[H]");
                        }
                        else
                        {
                            sb.Append("DHCP[D]");
                        }
                        break;
                    case EConfigurationType.HenryConnectionModeType:
                        // Any HenryConnectionModeType other than Server is sent as "C".
                        HenryConnectionModeType henryConnectionModeType = (HenryConnectionModeType)configuracion.Field1;
                        if (henryConnectionModeType == HenryConnectionModeType.Server)
                        {
                            sb.Append("MODE[S]");
                        }
                        else
                        {
                            sb.Append("MODE[C]");
                        }
                        break;
                    case EConfigurationType.HenryIpAddressServer:
                        sb.AppendFormat("IP_SERVER[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryPortServer:
                        sb.AppendFormat("SERVER_PORT[{0}]", configuracion.Field1);   
                        break;
                    case EConfigurationType.HenryHostname:
                        sb.AppendFormat("HOSTNAME[{0}]", configuracion.Field1);   
                        break;
                }
            }
            #endregion

            #region GENERIC
            // The reply is split and discarded; only the status check inside GetGenericMessage
            // matters here.
            GetGenericMessage(HenryMessageType.SendSettings, sb.ToString()).Data.Split(']');
            
            #endregion

        }
        #endregion


        #region Handle Employee (PrintPoint)

        /// <summary>
        /// Metodo para consulta el listado de los funcionarios que estan en lista del equipamento.
        /// </summary>
        public override List<PrintPointEmployee> InquiryEmployeeList()
        {
            int quantRecords = 0;
            int countRecords = 0;
            List<PrintPointEmployee> employeeList = new List<PrintPointEmployee>();

            // The "U" count sets how many employee records are read; a missing or non-numeric
            // count leaves it at 0 and returns an empty list.
            String[] result = GetGenericMessage(HenryMessageType.RecvQtdStatus, "U").Data.Split(']');

            if (result.Length > 1)
            {
                int.TryParse(result[1], out quantRecords);
            }

            // One request per index from 0 to count minus 1, so a device with 50 users costs 51
            // round trips including the count query.
            for (countRecords = 0; countRecords < quantRecords; countRecords++)
            {
                // "1]index" asks for the record at that position.
                String messageSub = string.Format("1]{0}", countRecords);

                String[] result1 = GetGenericMessage(HenryMessageType.RecvEmployeeList, messageSub).Data.Split(']');

                // A record such as "1+12345[NAME[1[2[AAA}BBB" splits into PIS, name, biometric
                // flag, card count and the '}'-separated cards; records with fewer than three
                // parts are skipped.
                String[] vec = result1[0].Split('[');
                if (vec.Length > 2)
                {
                    PrintPointEmployee printPointEmployee = new PrintPointEmployee();

                    // Keeps the text after the first '+'. With no '+', IndexOf returns -1 and the
                    // whole field is kept.
                    int pos = vec[0].IndexOf('+');
                    printPointEmployee.Pis = vec[0].Substring(pos + 1, vec[0].Length - pos - 1);
                    printPointEmployee.Name = vec[1];
                    // Only "1" means the biometric check is on.
                    printPointEmployee.VerifyBiometric = (vec[2] == "1") ? true : false;

                    // Convert.ToInt32 throws on a non-numeric card count, and nothing here catches
                    // it.
                    int cardCount = (vec.Length > 3) ? Convert.ToInt32(vec[3]) : 0;
                    List<PrintPointCredential> cardList = new List<PrintPointCredential>();
                    string[] vecCards = (vec.Length > 4) ? vec[4].Split('}') : new string[0];
                    // Bounded by both the declared count and the number of pieces, so a count of 3
                    // with two pieces yields two credentials.
                    for (int i = 0; i < cardCount && i < vecCards.Length; i++)
                    {
                        PrintPointCredential card = new PrintPointCredential();
                        card.Credential = vecCards[i];
                        card.Pis = printPointEmployee.Pis;
                        cardList.Add(card);
                    }
                    printPointEmployee.Credentials = cardList.ToArray();

                    employeeList.Add(printPointEmployee);
                }

            }

            return employeeList;
        }

        /// <summary>
        /// Metodo que permite buscar un individuo por el pis 
        /// </summary>
        /// <param name="PIS"></param>
        /// <returns></returns>
        private PrintPointEmployee FindEmployeeByPis(string PIS)
        {
            PrintPointEmployee result = null;
            try
            {
                // "-2]PIS" looks up one employee by PIS instead of by position.
                string messageSub = string.Format("-2]{0}", PIS);

                String[] result1 = GetGenericMessage(HenryMessageType.RecvEmployeeList, messageSub).Data.Split(']');
                if (result1.Length > 0)
                {
                    String[] vec = result1[0].Split('[');
                    if (vec.Length > 2)
                    {
                        result = new PrintPointEmployee();

                        // Replace removes every "1+" in the field: "1+12345" becomes "12345".
                        result.Pis = vec[0].Replace("1+", "");
                        result.Name = vec[1];
                        result.VerifyBiometric = (vec[2] == "1") ? true : false;

                        int cardCount = (vec.Length > 3) ? Convert.ToInt32(vec[3]) : 0;
                        List<PrintPointCredential> cardList = new List<PrintPointCredential>();
                        string[] vecCards = (vec.Length > 4) ? vec[4].Split('}') : new string[0];
                        for (int i = 0; i < cardCount && i < vecCards.Length; i++)
                        {
                            PrintPointCredential card = new PrintPointCredential();
                            card.Credential = vecCards[i];
                            card.Pis = result.Pis;
                            cardList.Add(card);
                        }
                        result.Credentials = cardList.ToArray();

                    }
                }
            }
            catch (Exception ex)
            {
                // "user not registered" and "no registered users" are normal outcomes and make the
                // method return null; any other error is rethrown.
                if ((ex.Message != HenryStatusCommandTypeHelper.GetMessageString(HenryStatusCommandType.USER_NOT_REGISTERED)) &&
                    (ex.Message != HenryStatusCommandTypeHelper.GetMessageString(HenryStatusCommandType.NO_REGISTERED_USERS)))
                {
                    throw ex;
                }
            }
            // Null means not found, or that the reply had fewer than three fields.
            return result;
        }

        /// <summary>
        /// Metodo que permite guardar un trabajo de la cola de trabajo de funcionarios para 
        /// incluir el en el equipamento
        /// </summary>
        /// <param name="actionTypeEmployeeList"></param>
        /// <param name="usesPassword"></param>
        /// <param name="cardQueue"></param>
        /// <param name="responsibleCPF"></param>
        public override void HandlesCardList(EmployeeListActionType actionTypeEmployeeList, bool usesPassword, Queue<PrintPointEmployee> cardQueue, string responsibleCPF)
        {
            #region validate types
            long pis = 0;
            #endregion
            // Each employee is sent as its own message and the queue is only read, not emptied. If
            // a later employee fails validation or the device rejects it, the earlier ones are
            // already applied.
            foreach (PrintPointEmployee printPointEmployee in cardQueue)
            {
                // TrimEnd runs before the check, so a name of spaces alone is rejected too.
                if (string.IsNullOrEmpty(printPointEmployee.Name.TrimEnd()))
                {
                    throw new Exception("Name parameter can not be null or empty.");
                }
                if (string.IsNullOrEmpty(printPointEmployee.Pis))
                {
                    throw new Exception("PIS parameter can not be null or empty.");
                }

                // Convert.ToInt64 throws FormatException on a PIS with non-digit characters; an
                // all-zero PIS such as "000" parses to 0 and is rejected.
                pis = Convert.ToInt64(printPointEmployee.Pis);
                if (pis == 0)
                {
                    throw new Exception("PIS parameter Inválid.");
                }

                #region Assembling param by type action 
                StringBuilder sb = new StringBuilder();
                if (actionTypeEmployeeList == EmployeeListActionType.Include)
                {
                    // long.Parse drops leading zeros, so "00123" is looked up as "123". A PIS
                    // already on the device gets "A[", a new one gets "I[", and each lookup is one
                    // extra round trip.
                    PrintPointEmployee printPointEmployeeDevice = FindEmployeeByPis(long.Parse(printPointEmployee.Pis).ToString());
                    if (printPointEmployeeDevice != null)
                    {
                        sb.Append("A[");
                    }
                    else
                    {
                        sb.Append("I[");
                    }
                }
                else if (actionTypeEmployeeList == EmployeeListActionType.Exclude)
                {
                    // Action types other than Include and Exclude add no prefix at all.
                    sb.Append("E[");
                }

                // Adds "PIS[name[flag", with the flag being 1 when the biometric check is on.
                sb.AppendFormat("{0}[{1}[{2}",
                                 long.Parse(printPointEmployee.Pis).ToString(),
                                 printPointEmployee.Name.TrimEnd(),
                                 printPointEmployee.VerifyBiometric ? 1 : 0);

                if (printPointEmployee.Credentials != null && printPointEmployee.Credentials.Length > 0)
                {
                    // The card count follows a '[', the first card another '[', and each later
                    // card a '{'. Two cards C1 and C2 give "[2[C1{C2".
                    sb.Append("[" + printPointEmployee.Credentials.Length.ToString());
                    for (int i = 0; i < printPointEmployee.Credentials.Length; i++)
                    {
                        // An empty credential throws while building the payload, so this employee
                        // is not sent, but the ones before it in the queue already were.
                        if (string.IsNullOrEmpty(printPointEmployee.Credentials[i].Credential))
                        {
                            throw new Exception("Credential parameter can not be null or empty.");
                        }


                        if (i == 0)
                        {
                            sb.Append("[" + printPointEmployee.Credentials[i].Credential);
                        }
                        else
                        {
                            sb.Append("{" + printPointEmployee.Credentials[i].Credential);
                        }
                    }
                }
                #endregion



                // The final payload looks like "1+I[123[NAME[1[2[C1{C2"; the reply is discarded,
                // and a non-OK status throws.
                GetGenericMessage(HenryMessageType.SendEmployeeList, "1+" + sb.ToString()).Data.Split(']');
            }
        }

        #endregion



        #region Handle Employer (PrintPoint)
        /// <summary>
        /// Método que retorna Empresa cargada no equipamento Ponto.
        /// </summary>
        public override PrintPointEmployerMessage InquiryEmployeer()
        {
            PrintPointEmployerMessage resultEmployer = new PrintPointEmployerMessage();
            // The reply is "type]CPF_CNPJ]CEI]name]address", the same order that ChangeEmployer
            // sends.
            String[] result = GetGenericMessage(HenryMessageType.RecvEmployer, "").Data.Split(']');
            if (result != null && result.Length > 3)
            {
                // "1" is read as CNPJ and any other value as CPF.
                if (result[0] == "1")
                {
                    resultEmployer.EmployerType = EmployeerType.CNPJ;
                }
                else
                {
                    resultEmployer.EmployerType = EmployeerType.CPF;
                }
                resultEmployer.CPF_CNPJ = result[1];
                resultEmployer.CEI = result[2];
                resultEmployer.Name = result[3];
                resultEmployer.Address = result[4];
            }
            else
            {
                // With three or fewer fields the text fields are set to empty strings and
                // EmployerType keeps its default.
                resultEmployer.CPF_CNPJ = "";
                resultEmployer.CEI = "";
                resultEmployer.Name = "";
                resultEmployer.Address = "";
            }

            return resultEmployer;
        }

        /// <summary>
        /// Método que altera Empresa cargada no equipamento Ponto.
        /// </summary>
        public override void ChangeEmployer(EmployeerType employerType, string cpf_cnpj, string cei, string name, string address, string responsibleCPF)
        {
            StringBuilder sb = new StringBuilder();
            // The employer type is sent as its integer enum value, followed by the other fields in
            // the order InquiryEmployeer reads them.
            sb.AppendFormat("{0}]", (int)employerType);
            sb.AppendFormat("{0}]", cpf_cnpj);
            sb.AppendFormat("{0}]", cei);
            sb.AppendFormat("{0}]", name);
            // The address is the last field and gets no trailing ']'.
            sb.AppendFormat("{0}", address);

            GetGenericMessage(HenryMessageType.SendEmployer, sb.ToString()).Data.Split(']');
        }

        #endregion


        #region Handle MRP (PrintPoint)
        /// <summary>
        /// Metodo que convierte los registros leidos del equipamento en los objetos de cada
        /// tipo de registro, marcando como invalidos los que no se pueden interpretar.
        /// </summary>
        /// <param name="resultField"></param>
        /// <param name="records"></param>
        /// <param name="changeComanyIdentifications"></param>
        /// <param name="changeEmployees"></param>
        /// <param name="settingRealTimeClocks"></param>
        private void ConvertStrResultRecordsToMRPRecordRegistrationMarkingPointItens(
           string[] resultField,
           List<MRPRecord_RegistrationMarkingPoint> records,
           List<MRPRecord_ChangeCompanyIdentification> changeComanyIdentifications,
           List<MRPRecord_ChangeEmployee> changeEmployees,
           List<MRPRecord_SettingRealTimeClock> settingRealTimeClocks)
        {
            // The reply must be exactly "count]records"; any other number of parts adds nothing to
            // the lists.
            if (resultField != null && resultField.Length == 2)
            {
                // Convert.ToInt32 throws on a non-numeric count, and nothing here catches it.
                int quant = Convert.ToInt32(resultField[0]);
                // Records are separated by '\n'; at most count lines are read, even if more are
                // present.
                string[] recordData = resultField[1].Split('\n');

                for (int i = 0; i < quant && i < recordData.Length; i++)
                {
                    string recordDataAux = recordData[i];

                    // Fixed-width layout: characters 0 to 8 hold the NSR and character 9 the
                    // record type. These Substring calls are outside the try, so a line shorter
                    // than 10 characters aborts the whole conversion.
                    string nsr = recordDataAux.Substring(0, 9);
                    string recordType = recordDataAux.Substring(9, 1);
                    // Types 2 to 5 are parsed; lines with any other type are skipped.
                    if (recordType == "2")
                    {
                        MRPRecord_ChangeCompanyIdentification mrp = new MRPRecord_ChangeCompanyIdentification();
                        try
                        {
                            mrp.NSR = nsr;
                            // The timestamp sits at fixed positions: 10-11 day, 12-13 month, 14-17
                            // year, 18-19 hour, 20-21 minute. Seconds are always 0.
                            DateTime xx = new DateTime(int.Parse(recordDataAux.Substring(14, 4)), int.Parse(recordDataAux.Substring(12, 2)), int.Parse(recordDataAux.Substring(10, 2)),
                                int.Parse(recordDataAux.Substring(18, 2)), int.Parse(recordDataAux.Substring(20, 2)), 0);
                            mrp.RecordingDateTime = xx;
                            // Type 2 layout: 22 employer type, 23-36 CPF/CNPJ (14 characters),
                            // 37-48 CEI (12), 49-198 name (150), 199-298 address (100); name and
                            // address lose their trailing padding.
                            string empType = recordDataAux.Substring(22, 1);
                            // "1" means CNPJ and "2" means CPF; any other value leaves
                            // EmployerType unset, but the record is still marked valid.
                            if (empType == "1")
                            {
                                mrp.EmployerType = EmployeerType.CNPJ;
                            }
                            else
                                if (empType == "2")
                                {
                                    mrp.EmployerType = EmployeerType.CPF;
                                }
                            mrp.Cpf_cnpj = recordDataAux.Substring(23, 14);
                            mrp.Cei = recordDataAux.Substring(37, 12);
                            mrp.Name = recordDataAux.Substring(49, 150).TrimEnd();
                            mrp.Address = recordDataAux.Substring(199, 100).TrimEnd();
                            mrp.IsValid = true;
                        }
                        catch
                        {
                            // A failed parse still adds the record, marked invalid; fields
                            // assigned before the failure keep their values.
                            mrp.IsValid = false;
                        }

                        changeComanyIdentifications.Add(mrp);
                    }
                    else if (recordType == "3")
                    {
                        MRPRecord_RegistrationMarkingPoint mrp = new MRPRecord_RegistrationMarkingPoint();
                        try
                        {
                            DateTime xx = new DateTime(int.Parse(recordDataAux.Substring(14, 4)), int.Parse(recordDataAux.Substring(12, 2)), int.Parse(recordDataAux.Substring(10, 2)),
                                int.Parse(recordDataAux.Substring(18, 2)), int.Parse(recordDataAux.Substring(20, 2)), 0);
                            mrp.DateTimeMarkingPoint = xx;
                            mrp.NSR = nsr;
                            // Type 3 carries a 12-character PIS at positions 22 to 33 after the
                            // timestamp.
                            mrp.Pis = recordDataAux.Substring(22, 12);
                            mrp.IsValid = true;
                        }
                        catch
                        {
                            mrp.IsValid = false;
                        }

                        records.Add(mrp);
                    }
                    else if (recordType == "4")
                    {
                        MRPRecord_SettingRealTimeClock mrp = new MRPRecord_SettingRealTimeClock();
                        try
                        {
                            DateTime xx = new DateTime(int.Parse(recordDataAux.Substring(14, 4)), int.Parse(recordDataAux.Substring(12, 2)), int.Parse(recordDataAux.Substring(10, 2)),
                                int.Parse(recordDataAux.Substring(18, 2)), int.Parse(recordDataAux.Substring(20, 2)), 0);

                            // Type 4 holds two timestamps: the clock before the change at 10-21
                            // and the new setting at 22-33, with the same day, month, year, hour,
                            // minute order.
                            DateTime yy = new DateTime(int.Parse(recordDataAux.Substring(26, 4)), int.Parse(recordDataAux.Substring(24, 2)), int.Parse(recordDataAux.Substring(22, 2)),
                                int.Parse(recordDataAux.Substring(30, 2)), int.Parse(recordDataAux.Substring(32, 2)), 0);

                            mrp.DateTimeBeforeSetting = xx;
                            mrp.DateTimeSetting = yy;
                            mrp.NSR = nsr;
                            mrp.IsValid = true;
                        }
                        catch
                        {
                            mrp.IsValid = false;
                        }

                        settingRealTimeClocks.Add(mrp);
                    }
                    else if (recordType == "5")
                    {
                        MRPRecord_ChangeEmployee mrp = new MRPRecord_ChangeEmployee();
                        try
                        {
                            DateTime xx = new DateTime(int.Parse(recordDataAux.Substring(14, 4)), int.Parse(recordDataAux.Substring(12, 2)), int.Parse(recordDataAux.Substring(10, 2)),
                                int.Parse(recordDataAux.Substring(18, 2)), int.Parse(recordDataAux.Substring(20, 2)), 0);

                            // Type 5 layout: 22 action letter (I, E or A), 23-34 PIS, 35-86 name.
                            // Another letter leaves ChangeEmployeeType unset but the record stays
                            // valid.
                            string changeEmployeeType = recordDataAux.Substring(22, 1);

                            if (changeEmployeeType == "I")
                            {
                                mrp.ChangeEmployeeType = ChangeEmployeeType.Inclusion;
                            }
                            else
                                if (changeEmployeeType == "E")
                                {
                                    mrp.ChangeEmployeeType = ChangeEmployeeType.Exclusion;
                                }
                                else
                                    if (changeEmployeeType == "A")
                                    {
                                        mrp.ChangeEmployeeType = ChangeEmployeeType.Alteration;
                                    }

                            mrp.DateTimeRecordingRegistry = xx;
                            mrp.Pis = recordDataAux.Substring(23, 12);
                            mrp.Name = recordDataAux.Substring(35, 52).TrimEnd();
                            mrp.NSR = nsr;
                            mrp.IsValid = true;
                        }
                        catch
                        {
                            mrp.IsValid = false;
                        }

                        changeEmployees.Add(mrp);
                    }
                }
            }
        }
        /// <summary>
        /// Metodo que permite leer los registros marcados en el equipo como REPs,lo
        /// anterior por medio de un busqueda por nsr para los registros finales y por startDate para 
        /// los registros iniciales.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="startNSR">Se toma el NSR = 0, en caso de que la busqueda se realice por startDate</param>
        /// <param name="inquiryChangeEmployed">Se toma en 0, en caso de que la busqueda se realice por startDate, false = 0, true = 1 </param>
        /// <param name="inquirySettingRealTimeClock">Se toma en 0, en caso de que la busqueda se realice por startDate, false = 0, true = 1</param>
        /// <param name="inquiryRegistrationMarkingPoint">Se toma en 0, en caso de que la busqueda se realice por startDate, false = 0, true = 1 </param>
        /// <param name="inquiryChangeCompanyIdentification">Se toma en 0, en caso de que la busqueda se realice por startDate, false = 0, true = 1 </param>
        public override List<MRPRecord> InquiryMRPRecords(DateTime? startDate, String startNSR, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification, bool inquirySensitiveEvents)
        {
            List<MRPRecord> records = new List<MRPRecord>();

            List<MRPRecord_RegistrationMarkingPoint> recordMarcacoes = new List<MRPRecord_RegistrationMarkingPoint>();            
            List<MRPRecord_ChangeCompanyIdentification> recordMudancasNoREP = new List<MRPRecord_ChangeCompanyIdentification>();            
            List<MRPRecord_ChangeEmployee> recordMudancasNoFuncionario = new List<MRPRecord_ChangeEmployee>();           
            List<MRPRecord_SettingRealTimeClock> recordAjustesRelogio = new List<MRPRecord_SettingRealTimeClock>();            

            // Records are fetched in batches of three NSRs per request.
            int cantNrs = 3;
            int numeroMarcacoesNoEquipamento = 0;
            long maxNsr = 0;

            // The start is NSR 1 unless startDate is given, which takes precedence over startNSR.
            // An empty startNSR keeps 1; a null one makes Convert.ToInt64 return 0.
            long nrsInicial = 1;
            if (startDate.HasValue)
            {
                nrsInicial = GetNsrNextFromDateTime(startDate.Value); 
            }
            else if (startNSR != "")
            {
                nrsInicial = Convert.ToInt64(startNSR);
            }
            
            long nrsInicial2 = nrsInicial;

            // Consulta a quantidade de registros para selecionar as configurações da busca em relação a quantidade de registros
            string[] qtdRegistros = GetGenericMessage(HenryMessageType.RecvQtdStatus, "R").Data.Split(']');
            if (qtdRegistros.Length > 1)
            {
                long.TryParse(qtdRegistros[1], out maxNsr);
            }

            //numeroDeInicio de consultas por equipamento
            numeroMarcacoesNoEquipamento = (int)((maxNsr - nrsInicial) / cantNrs) + 1;

            int inicio = 0;
            do
            {
                // Each batch starts three NSRs after the previous one, counted from the original
                // start.
                nrsInicial = (nrsInicial2 + (inicio * cantNrs));
                if (numeroMarcacoesNoEquipamento == 0)
                {
                    cantNrs = (int)(maxNsr - nrsInicial);
                }
                // "N]count]start" asks for count records beginning at the start NSR, for example
                // "N]3]4".
                string message = string.Format("N]{0}]{1}", cantNrs, nrsInicial);

                string[] registros = GetGenericMessage(HenryMessageType.RecvRegisters, message.ToString()).Data.Split(']');
                // Every batch fills the four typed lists; the inquiry flags are applied only
                // afterwards, so all record types are fetched whichever flags are set.
                ConvertStrResultRecordsToMRPRecordRegistrationMarkingPointItens(registros, recordMarcacoes, recordMudancasNoREP, recordMudancasNoFuncionario, recordAjustesRelogio);
                inicio++;
            } while (inicio < numeroMarcacoesNoEquipamento);

            if (recordMarcacoes != null)
            {
                // The result lists markings first, then company changes, employee changes and
                // clock settings, each group in device order.
                if (inquiryRegistrationMarkingPoint)
                {
                    records.AddRange(recordMarcacoes.ToArray());
                }
            }

            if (recordMudancasNoREP != null)
            {
                if (inquiryChangeCompanyIdentification)
                {
                    records.AddRange(recordMudancasNoREP.ToArray());
                }
            }

            if (recordMudancasNoFuncionario != null)
            {
                if (inquiryChangeEmployed)
                {
                    records.AddRange(recordMudancasNoFuncionario.ToArray());
                }
            }


            if (recordAjustesRelogio != null)
            {
                if (inquirySettingRealTimeClock)
                {
                    records.AddRange(recordAjustesRelogio.ToArray());
                }
            }

            return records;
        }

        /// <summary>
        /// Metodo que selecciona el Nsr pra consultar en el caso que se haga la busqueda desde el equipo por fecha
        /// </summary>
        /// <param name="startDate"></param>
        /// <returns></returns>
        private long GetNsrNextFromDateTime(DateTime startDate)
        {
            long nsr = 0;
            do
            {
                // Unlike SetDateTimeAndDST, the year is four digits from "yyyy"; the "00" format
                // has no effect on a string argument.
                string date = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", startDate.Day, startDate.Month, startDate.ToString("yyyy"), startDate.Hour, startDate.Minute, startDate.Second);
                // "D]1]date" asks for one record at or after that time.
                string msg = string.Format("D]{0}]{1}", 1, date);

                string[] result = GetGenericMessage(HenryMessageType.RecvRegisters, msg.ToString()).Data.Split(']');
                if (result != null)
                {
                    // A reply of exactly "count]records" yields the NSR from the first nine
                    // characters of the first record.
                    if (result.Length == 2)
                    {
                        string[] record = result[1].Split('\n');
                        string rec = record[0];
                        long.TryParse(rec.Substring(0, 9), out nsr);
                    }
                    else
                    {
                        // Any other reply moves the search one day later and asks again.
                        startDate = startDate.AddDays(1);
                    }
                }
            } while ((startDate < DateTime.Now) && (nsr == 0));
            // Returns 0 when the search reaches the current time without finding a record; the
            // caller then starts from NSR 0.
            return nsr;
        }

        /// <summary>
        /// Metodo para consultar los REP marcados en el equipamento por medio de la acción D 
        /// y buscando por la startDate a partir de loa cuales cargar los REPs en el frontEnd,
        /// configurando el numero de registros a traer en la consulta, es diferente del otro metodo
        /// para inquirir los REPs, por que se usa una consulta netamente por start date en lugar
        /// de la consulta por NSR, y además se tiene en cuenta el tipo de registro captado por el equipamento.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="quantRecords"></param>
        /// <param name="inquiryChangeEmployed"></param>
        /// <param name="inquirySettingRealTimeClock"></param>
        /// <param name="inquiryRegistrationMarkingPoint"></param>
        /// <param name="inquiryChangeCompanyIdentification"></param>
        /// <returns></returns>
        public override MRPRecord[] InquiryMRPRecords(DateTime startDate, long quantRecords, bool inquiryChangeEmployed, bool inquirySettingRealTimeClock, bool inquiryRegistrationMarkingPoint, bool inquiryChangeCompanyIdentification)
        {
            List<MRPRecord> records = new List<MRPRecord>();
            List<MRPRecord_RegistrationMarkingPoint> recordMarcacoes = new List<MRPRecord_RegistrationMarkingPoint>();            
            List<MRPRecord_ChangeCompanyIdentification> recordMudancasNoREP = new List<MRPRecord_ChangeCompanyIdentification>();            
            List<MRPRecord_ChangeEmployee> recordMudancasNoFuncionario = new List<MRPRecord_ChangeEmployee>();            
            List<MRPRecord_SettingRealTimeClock> recordAjustesRelogio = new List<MRPRecord_SettingRealTimeClock>();            

            // Uses the same "dd/MM/yyyy HH:mm:ss" layout as GetNsrNextFromDateTime.
            string date = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", startDate.Day, startDate.Month, startDate.ToString("yyyy"), startDate.Hour, startDate.Minute, startDate.Second);
            // One request asks for quantRecords records from the date onwards; there is no
            // batching here, unlike the NSR-based overload.
            string msg = string.Format("D]{0}]{1}", quantRecords, date);

            String[] result = GetGenericMessage(HenryMessageType.RecvRegisters, msg.ToString()).Data.Split(']');
            // Parses into the same four lists; the inquiry flags then pick which lists are copied
            // to the result.
            ConvertStrResultRecordsToMRPRecordRegistrationMarkingPointItens(result, recordMarcacoes, recordMudancasNoREP, recordMudancasNoFuncionario, recordAjustesRelogio);

            if (recordMarcacoes != null)
            {
                if (inquiryRegistrationMarkingPoint)
                {
                    records.AddRange(recordMarcacoes.ToArray());
                }
            }

            if (recordMudancasNoREP != null)
            {
                if (inquiryChangeCompanyIdentification)
                {
                    records.AddRange(recordMudancasNoREP.ToArray());
                }
            }

            if (recordMudancasNoFuncionario != null)
            {
                if (inquiryChangeEmployed)
                {
                    records.AddRange(recordMudancasNoFuncionario.ToArray());
                }
            }


            if (recordAjustesRelogio != null)
            {
                if (inquirySettingRealTimeClock)
                {
                    records.AddRange(recordAjustesRelogio.ToArray());
                }
            }
            // Same group order as the list overload: markings, company changes, employee changes,
            // clock settings.
            return records.ToArray();
        }
        #endregion


        #region Handle MasterList (HorusPrintPoint)
        /// <summary>
        /// Metodo que retorna las permisologias asignadas al master en el equipamento.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private string MountPermissions(HenryMaster m)
        {
            // Builds six '0'/'1' characters in fixed order: employee, contributors, config,
            // date/time, events, manage data. All true except config gives "110111".
            string value = string.Empty;
            if (m.PermissionEmployee)
            {
                value = "1";
            }
            else
            {
                value = "0";
            }
            if (m.PermissionContributors)
            {
                value += "1";
            }
            else
            {
                value += "0";
            }
            if (m.PermissionConfig)
            {
                value += "1";
            }
            else
            {
                value += "0";
            }

            if (m.PermissionDateTime)
            {
                value += "1";
            }
            else
            {
                value += "0";
            }

            if (m.PermissionEvents)
            {
                value += "1";
            }
            else
            {
                value += "0";
            }

            if (m.PermissionManageData)
            {
                value += "1";
            }
            else
            {
                value += "0";
            }
            return value;
        }

        /// <summary>
        /// Metodo que carga los datos del Master para gestionar las veces de adminisrador del equipo.
        /// </summary>
        /// <param name="masterQueue"></param>
        public override void SendMasterList(Queue<HenryMaster> masterQueue)
        {
            // A null or empty queue sends nothing.
            if (masterQueue != null && masterQueue.Count > 0)
            {
                // "count+I" followed by "[CPF[login[password[reference[permissions" for each
                // master. Two masters give "2+I[...[110111[...[...", all in a single message.
                string msg = string.Format("{0}+I", masterQueue.Count);
                foreach (HenryMaster mg in masterQueue)
                {
                    msg += string.Format("[{0}[{1}[{2}[{3}[{4}", mg.CPF, mg.Login, mg.Password, mg.Reference, MountPermissions(mg));
                }
                GetGenericMessage(HenryMessageType.SendSupervisorList, msg.ToString()).Data.Split(']');
            }
        }

        /// <summary>
        /// Metodo que limpia la lista de MASTER en el equipamento.
        /// </summary>
        public override void CleanMasterList()
        {
            // The query payload is "10]0".
            string message = string.Format("{0}]0", 10);

            String[] results = GetGenericMessage(HenryMessageType.RecvSupervisorList, message.ToString()).Data.Split(']');
            if (results != null && results.Length > 0)
            {
                String[] masterList;
                // The first item starts with "count+", so splitting on '+' gives the count in
                // masterList[0] and the text after the first '+' in masterList[1].
                masterList = results[0].Split('+');
                if (masterList != null && masterList.Length > 0)
                {
                    int mastersCount = 0;
                    int.TryParse(masterList[0], out mastersCount);
                    if (mastersCount > 0)
                    {
                        // Each master is removed with its own "1+E[" message, one round trip per
                        // master.
                        message = string.Format("1+E[{0}", masterList[1]);
                        GetGenericMessage(HenryMessageType.SendSupervisorList, message.ToString());
                        // The masters after the first are taken from results[1] up to
                        // results[count - 1].
                        for (int i = 1; i < mastersCount; i++)
                        {
                            message = string.Format("1+E[{0}", results[i]);
                            GetGenericMessage(HenryMessageType.SendSupervisorList, message.ToString());
                        }
                    }
                }
            }
        }
        private List<string> InquireRefListForFingerPrintList()
        {
            List<string> list = new List<string>();
            // The request is "L]20000}0", using CONST_MAX_CAPACITY_TEMPLATES as the count.
            string message = "L]" + CONST_MAX_CAPACITY_TEMPLATES.ToString() + "}" + 0.ToString();

            String[] results = GetGenericMessage(HenryMessageType.RecvFingerPrintList, message.ToString()).Data.Split(']');
            int position;
            if (results.Length > 0)
            {
                // Index 0 is skipped, and empty entries, such as the one after a trailing ']', are
                // dropped.
                for (position = 1; position < results.Length; position++)
                {
                    if (!String.IsNullOrEmpty(results[position]))
                    {
                        list.Add(results[position]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Metodo que retorna las referencias de las huellas cargadas en el equipamento.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.ArrayList InquireRefPersonListForFingerPrintList()
        {
            // Copies the reference list into an untyped ArrayList, again skipping empty entries.
            ArrayList resultList = new ArrayList();
            List<string> list = InquireRefListForFingerPrintList();
            if ((list != null) && (list.Count > 0))
            {
                foreach (string s in list)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        resultList.Add(s);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Metodo que exclulle la huella del funcionario por referencia.
        /// </summary>
        /// <param name="referenceId"></param>
        private void ExcludeFingerPrintByReferenceId(string referenceId)
        {
            // "E]reference" deletes the templates of that reference; an unknown reference is
            // treated as already deleted, and other errors are rethrown.
            string message = string.Format("E]{0}", referenceId);
            try
            {
                String[] results = GetGenericMessage(HenryMessageType.SendFingerPrintList, message.ToString()).Data.Split(']');
            }
            catch (Exception ex)
            {
                if (ex.Message != HenryStatusCommandTypeHelper.GetMessageString(HenryStatusCommandType.USER_NOT_REGISTERED))
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Metodo que excluye todas las huellas cargadas en el equipo.
        /// </summary>
        public override void ExcludeFingerPrintList()
        {
            // The list is read once, then one delete request is sent per reference.
            List<string> list = InquireRefListForFingerPrintList();
            foreach (string referenceId in list)
            {
                ExcludeFingerPrintByReferenceId(referenceId);
            }
        }

        /// <summary>
        /// Metodo que excluye del equipo las huellas del funcionario indicado por el pis.
        /// </summary>
        /// <param name="fingerPrintHandlesType"></param>
        /// <param name="pis"></param>
        /// <param name="fingerPrint"></param>
        /// <param name="fingerPrintTypeOne"></param>
        /// <param name="fingerPrintTypeTwo"></param>
        /// <param name="sensor"></param>
        /// <param name="responsibleCPF"></param>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, string pis, string fingerPrint, EFingerPrintType fingerPrintTypeOne, EFingerPrintType fingerPrintTypeTwo, EfingerPrintSensor sensor, String responsibleCPF)
        {
            // Only pis is passed on, so whatever the action type this call deletes the templates
            // stored under that reference.
            ExcludeFingerPrintByReferenceId(pis);
        }


        #region consulta de FP por Referencia
        private List<Template> getFingerPrintListForSinatra(string referenceId)
        {
            List<Template> resultList = new List<Template>();
            // fp starts at -1 and is incremented at the top of the try, so indexes 0 through 10
            // are queried, eleven requests at most.
            int fp = -1;
            while (fp < 10)
            {
                try
                {
                    fp++;
                    // The request reads "T]reference}B}B}index".
                    string message = string.Format("T]{0}", referenceId) +
                        "}B" +
                        "}B" +
                        "}" + fp.ToString();
                    string[] results2 = GetGenericMessage(HenryMessageType.RecvFingerPrintList, message.ToString()).Data.Split(']');

                    if (results2.Length > 0)
                    {
                        // The template is the fifth '}'-separated field of the second item, minus
                        // its first four characters.
                        string[] b = results2[1].Split('}');
                        if (b.Length > 1)
                        {
                            string fingerPrint = b[4].Substring(4);
                            Template template = new Template();
                            template.Digital = fingerPrint;
                            // The loop index is cast directly to TypeDedoDigital.
                            template.DedoDigital = (TypeDedoDigital)fp;
                            resultList.Add(template);
                        }
                    }
                }
                catch (Exception e)
                {
                    // BIOMETRIC_INDEX_NOT_FOUND ends the scan, so templates at indexes after the
                    // first missing one are not read; any other error is rethrown.
                    if (e.Message == (HenryStatusCommandTypeHelper.GetMessageString(HenryStatusCommandType.BIOMETRIC_INDEX_NOT_FOUND)))
                    {
                        break;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
            return resultList;
        }
        /// <summary>
        /// Turns text into bytes through Util.ConvertStringToBytesExtended, then into base64;
        /// Base64Decode does the reverse, so Suprema templates are raw text on the wire and base64
        /// for callers.
        /// </summary>
        private string Base64Encode(string plainText)
        {
            var plainTextBytes = Util.ConvertStringToBytesExtended(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        private string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return Util.ConvertBytesExtendedToString(base64EncodedBytes);
        }
        private List<Template> getFingerPrintListForSuplema(string referenceId)
        {
            List<Template> resultList = new List<Template>();
            // "D]reference" returns every template of that reference in one reply.
            string message = string.Format("D]{0}", referenceId);
            // Splitting into at most two parts leaves the raw template text whole, even if it
            // contains ']'.
            string[] results2 = GetGenericMessage(HenryMessageType.RecvFingerPrintList, message.ToString()).Data.Split(new char[] { ']' }, 2);            
            if (results2.Length > 0)
            {
                int position = 0;
                do
                {
                    // Each entry is a header, a '{', then exactly CONST_LENGTH_TEMPLATE_SUPREMA
                    // characters. A '{' not found, or found at index 0, ends the parse.
                    int pos = results2[1].IndexOf('{',position);
                    if (pos <= 0)
                    {
                        break;
                    }

                    string headerText = results2[1].Substring(position, pos - position);
                    // The header must have three '}'-separated parts; the third is the finger
                    // number. Any other shape ends the parse.
                    string[] header = headerText.Split('}');
                    if (header.Length != 3){
                        break;
                    }
                    int referer = Convert.ToInt32(header[1]);
                    short finger = Convert.ToInt16(header[2].ToString());

                    // Substring throws when fewer than 384 characters remain after the '{'.
                    string fingerPrint = results2[1].Substring(pos+1, CONST_LENGTH_TEMPLATE_SUPREMA);
                    Template template = new Template();
                    template.Digital = Base64Encode(fingerPrint);
                    template.DedoDigital = (TypeDedoDigital)finger;
                    resultList.Add(template);

                    // Moves past header, '{' and template: with header "x}7}2" (5 characters) the
                    // position advances by 5 + 1 + 384 = 390.
                    position += headerText.Length + 1 + CONST_LENGTH_TEMPLATE_SUPREMA;
                } while (position < results2[1].Length);
            }
            return resultList;
        }
        private List<Template> getFingerPrintListByRef(string referenceId, HenryBiometricModuleType biometricModule)
        {
            if (biometricModule == HenryBiometricModuleType.Sinatra){
                return getFingerPrintListForSinatra(referenceId);
            }
            else if (biometricModule == HenryBiometricModuleType.Suprema)
            {
                return getFingerPrintListForSuplema(referenceId);
            }
            // Returns null for None; InquiryFingerPrint handles None before calling here.
            return null;
        }
        public override List<Template> InquiryFingerPrint(string referenceId)
        {
            // This may send a settings query if the module type is not cached yet.
            HenryBiometricModuleType biometricModule = GetBiometricModuleType();
            if (biometricModule != HenryBiometricModuleType.None)
            {
                return getFingerPrintListByRef(referenceId, biometricModule);
            }
            else
            {
                // A device reported as having no biometric reader yields an empty list rather than
                // null.
                return new List<Template>();
            }
        }
        #endregion
        #region Include FP
        /// <summary>
        /// Stored as "T]reference}B}B}finger}768{template", with the template text sent exactly as
        /// given.
        /// </summary>
        private void IncludeFingerPrintForSinatra(string referenceId, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            // Salva a Imagem da digital no identificador.
            string message = string.Format("T]{0}", referenceId) +
                "}B" +
                "}B" +
                "}" + (int)fingerPrintType + 
                "}" + CONST_LENGTH_TEMPLATE_SINATRA +
                "{" + fingerPrint;
            GetGenericMessage(HenryMessageType.SendFingerPrintList, message.ToString());
        }
        /// <summary>
        /// The base64 input is decoded to raw text and sent as "D]reference}1}finger{raw".
        /// </summary>
        private void IncludeFingerPrintForSuprema(string referenceId, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            // Salva a Imagem da digital no identificador.
            string fingerPrintTemp = Base64Decode(fingerPrint);
            string message = string.Format("D]{0}", referenceId) +
                "}1" +
                "}" + (int)fingerPrintType +
                "{" + fingerPrintTemp;
            GetGenericMessage(HenryMessageType.SendFingerPrintList, message.ToString());
        }
        /// <summary>
        /// With module type None, nothing is sent and no error is raised.
        /// </summary>
        private void IncludeFingerPrint(string referenceId, EFingerPrintType fingerPrintType, string fingerPrint, HenryBiometricModuleType biometricModule)
        {
            if (biometricModule == HenryBiometricModuleType.Sinatra)
            {
                IncludeFingerPrintForSinatra(referenceId, fingerPrintType, fingerPrint);
            }
            else if (biometricModule == HenryBiometricModuleType.Suprema)
            {
                IncludeFingerPrintForSuprema(referenceId, fingerPrintType, fingerPrint);
            }
        }
        public override void IncludeFingerPrint(string referenceId, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            HenryBiometricModuleType biometricModule = GetBiometricModuleType();
            IncludeFingerPrint(referenceId, fingerPrintType, fingerPrint, biometricModule);
        }
        #endregion
        /// <summary>
        /// Lazy lookup: asks the device only while _biometricModule is null and caches the answer
        /// for all later calls.
        /// </summary>
        private HenryBiometricModuleType GetBiometricModuleType()
        {
            HenryStatus context = new HenryStatus();
            StringBuilder sb = new StringBuilder();

            #region "Mensaje de Datos -- Envio y Recepcion"
            if (!_biometricModule.HasValue)
            {
                try
                {
                    sb.Append("LEITOR_BIOMETRIA]");

                    string[] result = GetGenericMessage(HenryMessageType.RecvSettings, sb.ToString()).Data.Split(']');

                    // Same mapping as GetStatus: "H" is Sinatra, "M" or empty is Suprema, and "D"
                    // is None.
                    if (result[0].Replace("LEITOR_BIOMETRIA[", "") == "H")
                    {
                        _biometricModule = HenryBiometricModuleType.Sinatra;
                    }
                    else if (result[0].Replace("LEITOR_BIOMETRIA[", "") == "M" || result[0].Replace("LEITOR_BIOMETRIA[", "") == "")
                    {
                        _biometricModule = HenryBiometricModuleType.Suprema;
                    }
                    else if (result[0].Replace("LEITOR_BIOMETRIA[", "") == "D")
                    {
                        _biometricModule = HenryBiometricModuleType.None;
                    }
                }
                catch (Exception)
                {
                    // A failed query is no answer of the clock: it is not kept, and the next call asks again.
                    throw;
                }
            }
            #endregion

            // If the device reports a value outside that mapping, the cache stays null and .Value
            // throws InvalidOperationException.
            return _biometricModule.Value;
        }
        #endregion
    }
}

/*
 * Decodes a print point's client connection configuration response into read-only fields. The
 * internal constructor walks the byte buffer one type/length/value entry at a time. Each
 * recognised type sets one field. Entries may come in any order, and a repeated type overwrites
 * the earlier value. Types that never appear leave their field at its default (false, 0 or null).
 * GetData throws NotSupportedException, so this message is only read from bytes and never written
 * back to them.
 */
using System;
using System.Linq;
using Interop = System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint {
    [Interop.GuidAttribute("CB486A43-C5D9-4F13-910D-85D6BA81E60D")]
    [Interop.ClassInterface(Interop.ClassInterfaceType.AutoDual)]
    public class PrintPointNewClientConnectionConfigurationResponseMessage : api.AbstractMessage {
        /// <summary>
        /// The parser never assigns this field, so it keeps its default until a caller sets it
        /// through the ClientConnectionType property.
        /// </summary>
        private EClientConnectionType _clientConnectionType;
        private bool _enabledConnection;
        private int _reconnectionTimeout;
        private int _iddleTimeout;
        private bool _enabledDNS;
        private string _primaryDNSServer;
        private string _secundaryDNSServer;
        private string _connectionAddressDNS;
        private string _connectionAddressIP;
        private int _connectionTcpPort;
        private long _watchIdentification;
        private string _clientIdentification;
        private bool _enabledWebservice;

        #region # Encapsulation

        public EClientConnectionType ClientConnectionType {
            get { return _clientConnectionType; }
            set { _clientConnectionType = value; }
        }

        public bool EnabledConnection {
            get { return _enabledConnection; }
        }

        public int ReconnectionTimeout {
            get { return _reconnectionTimeout; }
        }

        public int IddleTimeout {
            get { return _iddleTimeout; }
        }

        public bool EnabledDNS {
            get { return _enabledDNS; }
        }

        public string PrimaryDNSServer {
            get { return _primaryDNSServer; }
        }

        public string SecundaryDNSServer {
            get { return _secundaryDNSServer; }
        }

        public string ConnectionAddressDNS {
            get { return _connectionAddressDNS; }
        }

        public string ConnectionAddressIP {
            get { return _connectionAddressIP; }
        }

        public int ConnectionTcpPort {
            get { return _connectionTcpPort; }
        }

        public long WatchIdentification {
            get { return _watchIdentification; }
        }

        public string ClientIdentification {
            get { return _clientIdentification; }
        }

        public bool EnabledWebService {
            get { return _enabledWebservice; }
        }
        #endregion

        /// <summary>
        /// Parses type/length/value entries until the data runs out. Each entry has a one-byte BCD
        /// type, a one-byte length, then the value.
        /// </summary>
        internal PrintPointNewClientConnectionConfigurationResponseMessage(byte[] data) {
            int consSize;
            String paramType;
            Byte[] aux;

            // c is the read cursor shared by every case. Each pass must move it past the type
            // byte, the length byte and the value, or the next pass misreads a value byte as a
            // type. If the buffer ends partway through an entry, data[c++] or Array.Copy throws
            // rather than returning a partial message.
            int c = 0;

            while (c < data.Length) {
                // paramType holds the decimal text of the BCD type byte, which is parsed back to
                // an int wherever it is used. For example, 0x11 becomes "11" and selects the web
                // service flag in case 11.
                paramType = Int32.Parse(Util.BCDtoInt32(new byte[] { data[c++] }).ToString()).ToString();

                // For type 6 the length byte is read as plain binary. All other types read it as
                // BCD, so a length of 0x12 means 18 for type 6 but 12 otherwise.
                if (Int32.Parse(paramType) == 6) {
                    consSize = data[c++];
                } else {
                    // The length is decoded as BCD, so a length byte of 0x04 gives 4 and a length
                    // byte of 0x10 gives 10.
                    consSize = Int32.Parse(Util.BCDtoInt64(new byte[] { data[c++] }).ToString());
                }

                switch (Int32.Parse(paramType)) {
                    case 0:
                        // Flag entries always consume exactly one value byte, whatever their
                        // stated length.
                        _enabledConnection = (Util.BCDtoInt32(new byte[] { data[c++] }) == 0) ? false : true;
                        break;
                    case 1:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        // Numeric values arrive in the opposite byte order to what BCDtoInt32
                        // reads, so they are reversed first. For example, bytes 0x80 0x00 become
                        // 0x00 0x80, which reads as 80.
                        Array.Reverse(aux);
                        c += consSize;
                        _reconnectionTimeout = (int)Util.BCDtoInt32(aux);
                        break;
                    // The idle timeout is decoded the same way as the reconnection timeout: the
                    // bytes are reversed and then read as BCD.
                    case 2:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        Array.Reverse(aux);
                        c += consSize;
                        _iddleTimeout = (int)Util.BCDtoInt32(aux);
                        break;
                    case 3:
                        // The DNS flag is set when the first value byte decodes to any nonzero BCD
                        // value.
                        _enabledDNS = (Util.BCDtoInt32(new byte[] { data[c++] }) == 0) ? false : true;
                        break;
                    case 4:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        // IP-type entries are printed as dotted decimal from their first four
                        // bytes. A value shorter than four bytes throws.
                        _primaryDNSServer = ByteArrayToIpAddress(aux);
                        break;
                    case 5:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        _secundaryDNSServer = ByteArrayToIpAddress(aux);
                        break;
                    case 6:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        // This is the only entry whose length byte is read as plain binary. Its
                        // value is converted to text with Util.ByteArrayToString.
                        _connectionAddressDNS = Util.ByteArrayToString(aux);
                        break;
                    case 7:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        _connectionAddressIP = ByteArrayToIpAddress(aux);
                        break;
                    case 8:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        Array.Reverse(aux);
                        c += consSize;
                        // The port is decoded from reversed BCD bytes. For example, wire bytes
                        // 0x43 0x04 are reversed to 0x04 0x43, which reads as 443.
                        _connectionTcpPort = (int)Util.BCDtoInt32(aux);
                        break;
                    case 9:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        // The watch identification is sent as text. Non-numeric text makes
                        // Int64.Parse throw.
                        _watchIdentification = Int64.Parse(Util.ByteArrayToString(aux));
                        break;
                    case 10:
                        aux = new Byte[consSize];
                        Array.Copy(data, c, aux, 0, consSize);
                        c += consSize;
                        // The client identification is kept as raw text and is not parsed or
                        // validated further.
                        _clientIdentification = Util.ByteArrayToString(aux);
                        break;
                    case 11:
                        // The web service flag is read like the other flags: only the first value
                        // byte is used, and any nonzero BCD value makes it true.
                        _enabledWebservice = (Util.BCDtoInt32(new byte[] { data[c++] }) == 0) ? false : true;
                        break;

                    default:
                        // Unknown types skip their stated length, so newer entries do not break
                        // parsing.
                        c += consSize;
                        break;
                }
            }
        }

        /// <summary>
        /// This message only comes from received bytes, so any code that tries to serialize it gets
        /// a NotSupportedException.
        /// </summary>
        public override byte[] GetData() {
            throw new NotSupportedException();
        }

        #region # Utils

        /// <summary>
        /// Each byte is printed as an unsigned decimal from 0 to 255. Any bytes after the fourth
        /// are ignored, so a six-byte value still yields a four-part address.
        /// </summary>
        private string ByteArrayToIpAddress(byte[] data) {
            return String.Format("{0}.{1}.{2}.{3}", data[0], data[1], data[2], data[3]);
        }

        #endregion

    }
}

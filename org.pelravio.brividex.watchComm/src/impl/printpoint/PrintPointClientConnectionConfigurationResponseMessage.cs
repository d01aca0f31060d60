/*
 * Decodes a client-connection configuration response into read-only properties for two parallel
 * connection blocks, user and monitor, followed by a client identification string. The constructor
 * walks data with one running position in a fixed order. Each block holds an enable flag,
 * reconnection and idle timeouts, a DNS flag, primary and secondary DNS servers, a length-prefixed
 * address name, an IP address, a TCP port and an eight-byte text identifier. Every field's offset
 * depends on the lengths before it, so changing any field size or order shifts all later fields.
 * The message is receive-only.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C0C93D69-C906-4e93-9514-B406C6BCEDA3")] 
    public class PrintPointClientConnectionConfigurationResponseMessage : AbstractMessage
    {
        /// <summary>
        /// These fields are set only by the constructor; the public properties expose them without
        /// setters.
        /// </summary>
        private bool _userEnabledConnection;
        private int _userReconnectionTimeout;
        private int _userIddleTimeout;
        private bool _userEnabledDNS;
        private String _userPrimaryDNSServer;
        private String _userSecundaryDNSServer;
        private String _userConnectionAddressDNS;
        private String _userConnectionAddressIP;
        private int _userConnectionTcpPort;
        private long _userWatchIdentification;
        private String _clientIdentification;
        private bool _monitorEnabledConnection;
        private int _monitorReconnectionTimeout;
        private int _monitorIddleTimeout;
        private bool _monitorEnabledDNS;
        private String _monitorPrimaryDNSServer;
        private String _monitorSecundaryDNSServer;
        private String _monitorConnectionAddressDNS;
        private String _monitorConnectionAddressIP;
        private int _monitorConnectionTcpPort;
        private long _monitorWatchIdentification;

        public bool UserEnabledConnection { get { return _userEnabledConnection; } }
        public int UserReconnectionTimeout { get { return _userReconnectionTimeout; } }
        public int UserIddleTimeout { get { return _userIddleTimeout; } }
        public bool UserEnabledDNS { get { return _userEnabledDNS; } }
        public String UserPrimaryDNSServer { get { return _userPrimaryDNSServer; } }
        public String UserSecundaryDNSServer { get { return _userSecundaryDNSServer; } }
        public String UserConnectionAddressDNS { get { return _userConnectionAddressDNS; } }
        public String UserConnectionAddressIP { get { return _userConnectionAddressIP; } }
        public int UserConnectionTcpPort { get { return _userConnectionTcpPort; } }
        public long UserWatchIdentification { get { return _userWatchIdentification; } }
        public bool MonitorEnabledConnection { get { return _monitorEnabledConnection; } }
        public int MonitorReconnectionTimeout { get { return _monitorReconnectionTimeout; } }
        public int MonitorIddleTimeout { get { return _monitorIddleTimeout; } }
        public bool MonitorEnabledDNS { get { return _monitorEnabledDNS; } }
        public String MonitorPrimaryDNSServer { get { return _monitorPrimaryDNSServer; } }
        public String MonitorSecundaryDNSServer { get { return _monitorSecundaryDNSServer; } }
        public String MonitorConnectionAddressDNS { get { return _monitorConnectionAddressDNS; } }
        public String MonitorConnectionAddressIP { get { return _monitorConnectionAddressIP; } }
        public int MonitorConnectionTcpPort { get { return _monitorConnectionTcpPort; } }
        public long MonitorWatchIdentification { get { return _monitorWatchIdentification; } }
        public String ClientIdentification { get { return _clientIdentification; } }

        /// <summary>
        /// data must contain both complete blocks and the identification. A short array makes
        /// indexing or Array.Copy throw, and no validity flag is kept.
        /// </summary>
        internal PrintPointClientConnectionConfigurationResponseMessage(byte[] data)
        {
            int position = 0;
            // Flag bytes are BCD-decoded, and any non-zero value counts as true.
            this._userEnabledConnection = Util.BCDtoInt32(new byte[] { data[position] }) == 0 ? false : true; position++;
            byte[] buffer;
            // sizeof(int) is 4 and sizeof(long) is 8, so these reads use fixed widths on every
            // platform.
            int length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            // Numeric four-byte fields are reversed before BCD decoding, so their wire order is
            // the opposite of the order passed to BCDtoInt32. IP addresses skip this reversal.
            Array.Reverse(buffer);
            position += length;
            this._userReconnectionTimeout = (int)Util.BCDtoInt32(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            Array.Reverse(buffer);
            position += length;
            this._userIddleTimeout = (int)Util.BCDtoInt32(buffer);
            this._userEnabledDNS = Util.BCDtoInt32(new byte[] { data[position] }) == 0 ? false : true; position++;
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._userPrimaryDNSServer = ByteArrayToIpAddress(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._userSecundaryDNSServer = ByteArrayToIpAddress(buffer);
            // A single length byte precedes the name, which limits it to 255 bytes. A length of
            // zero reads no bytes and moves the cursor past the length byte only.
            length = data[position++];
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            this._userConnectionAddressDNS = Util.ByteArrayToString(buffer);
            // The cursor advances only after the string is read, so the next field starts right
            // after the name.
            position += length;
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._userConnectionAddressIP = ByteArrayToIpAddress(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            Array.Reverse(buffer);
            position += length;
            this._userConnectionTcpPort = (int)Util.BCDtoInt32(buffer);
            // The identifier is eight bytes of text parsed as a decimal number. Non-numeric text,
            // or a value beyond int range, makes int.Parse throw and the constructor fails.
            length = sizeof(long);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._userWatchIdentification = int.Parse(Util.ByteArrayToString(buffer));
            // The monitor block repeats the user block's layout byte for byte; with a ten-byte
            // address name, each block spans 35 + 10 = 45 bytes.
            this._monitorEnabledConnection = Util.BCDtoInt32(new byte[] { data[position] }) == 0 ? false : true; position++;
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            Array.Reverse(buffer);
            position += length;
            this._monitorReconnectionTimeout = (int)Util.BCDtoInt32(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            Array.Reverse(buffer);
            position += length;
            this._monitorIddleTimeout = (int)Util.BCDtoInt32(buffer);
            this._monitorEnabledDNS = Util.BCDtoInt32(new byte[] { data[position] }) == 0 ? false : true; position++;
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._monitorPrimaryDNSServer = ByteArrayToIpAddress(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._monitorSecundaryDNSServer = ByteArrayToIpAddress(buffer);
            length = data[position++];
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            this._monitorConnectionAddressDNS = Util.ByteArrayToString(buffer);
            position += length;
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._monitorConnectionAddressIP = ByteArrayToIpAddress(buffer);
            length = sizeof(int);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            Array.Reverse(buffer);
            position += length;
            this._monitorConnectionTcpPort = (int)Util.BCDtoInt32(buffer);
            length = sizeof(long);
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            position += length;
            this._monitorWatchIdentification = int.Parse(Util.ByteArrayToString(buffer));
            // The trailing client identification is length-prefixed like the address names and is
            // the last field read.
            length = data[position++];
            buffer = new byte[length];
            Array.Copy(data, position, buffer, 0, length);
            this._clientIdentification = Util.ByteArrayToString(buffer);
            position += length;
        }

        /// <summary>
        /// Receive-only: both serialization and size are unsupported and throw.
        /// </summary>
        public override System.Byte[] GetData()
        {
            throw new System.NotSupportedException();
        }

        public override int GetSize()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Formats the first four bytes as decimal octets. Any extra bytes are ignored, and fewer
        /// than four throw.
        /// </summary>
        private String ByteArrayToIpAddress(byte[] data)
        {
            return String.Format("{0}.{1}.{2}.{3}", data[0], data[1], data[2], data[3]);
        }
    }
}

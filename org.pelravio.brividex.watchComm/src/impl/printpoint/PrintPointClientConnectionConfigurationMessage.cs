/*
 * Builds a PrintPoint client-connection configuration message from its properties. Each GetData
 * call rebuilds _data from scratch as a sequence that alternates a two-byte pair (an index number,
 * then the connection type) with a parameter value. The order is: pair 0, connection-enabled flag,
 * pair 1, reconnection timeout, pair 2, idle timeout, pair 3, DNS flag, pair 4, primary DNS, pair
 * 5, secondary DNS, pair 6, DNS address, pair 7, IP address, pair 8, TCP port, pair 9, watch
 * identification, pair 11, webservice flag. GetSize counts the last built list, so GetData must
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [Guid("616D9E3B-CFEE-46f5-853F-346CEE163B67")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointClientConnectionConfigurationMessage : AbstractMessage
    {
        private EClientConnectionType _connectionType;
        private bool _enabledConnection;
        private Int32 _reconnectionTimeout;
        private Int32 _iddleTimeout;
        private bool _enabledDNS;
        private string _primaryDNSServer;
        private string _secundaryDNSServer;
        private string _connectionAddressDNS;
        private string _connectionAddressIP;
        private int _connectionTcpPort;
        private Int64 _watchIdentification;
        /// <summary>
        /// Filled only by GetData. Until then it is null and GetSize throws NullReferenceException;
        /// afterwards it keeps describing the last build, even if properties change later.
        /// </summary>
        private List<byte> _data;
        private bool _enabledWebservice;

        public EClientConnectionType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        public bool EnabledConnection
        {
            get { return _enabledConnection; }
            set { _enabledConnection = value; }
        }

        public Int32 ReconnectionTimeout
        {
            get { return _reconnectionTimeout; }
            set { _reconnectionTimeout = value; }
        }

        public Int32 IddleTimeout
        {
            get { return _iddleTimeout; }
            set { _iddleTimeout = value; }
        }

        public bool EnabledDNS
        {
            get { return _enabledDNS; }
            set { _enabledDNS = value; }
        }

        public string PrimaryDNSServer
        {
            get { return _primaryDNSServer; }
            set { _primaryDNSServer = value; }
        }

        public string SecundaryDNSServer
        {
            get { return _secundaryDNSServer; }
            set { _secundaryDNSServer = value; }
        }

        public string ConnectionAddressDNS
        {
            get { return _connectionAddressDNS; }
            set { _connectionAddressDNS = value; }
        }

        public string ConnectionAddressIP
        {
            get { return _connectionAddressIP; }
            set { _connectionAddressIP = value; }
        }

        public int ConnectionTcpPort
        {
            get { return _connectionTcpPort; }
            set { _connectionTcpPort = value; }
        }

        public Int64 WatchIdentification
        {
            get { return _watchIdentification; }
            set { _watchIdentification = value; }
        }

        public bool EnabledWebservice
        {
            get { return _enabledWebservice; }
            set { _enabledWebservice = value; }
        }

        public override int GetSize()
        {
            return _data.Count;
        }

        public override byte[] GetData()
        {
            _data = new List<byte>();

            //* Id 0x00
            _data.Add(Util.Int64ToBCD((0))[0]);
            //* Tipo de Conexão
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);
            //* Id 0x01
            _data.AddRange(Util.DataToBCD((_enabledConnection) ? "1" : "0"));
            // For both the index number and the connection type (cast to int), only the first byte
            // of the Util.Int64ToBCD result is kept.
            _data.Add(Util.Int64ToBCD((1))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);
            //* Id 0x02
            _data.AddRange(Util.DataToBCD((_reconnectionTimeout.ToString().PadLeft(8,'0').Substring(0,8))));
            // The timeout above was formatted as 8 digits: 300 becomes 00000300, and a value
            // longer than 8 characters keeps only its first 8, so 123456789 becomes 12345678. The
            // idle timeout and the TCP port follow the same rule.
            _data.Add(Util.Int64ToBCD((2))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);
            //* Id 0x03
            _data.AddRange(Util.DataToBCD((_iddleTimeout.ToString().PadLeft(8, '0').Substring(0, 8))));
            _data.Add(Util.Int64ToBCD((3))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);
            //* Id 0x04
            _data.AddRange(Util.DataToBCD((_enabledDNS) ? "1" : "0"));
            _data.Add(Util.Int64ToBCD((4))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);
            //* Id 0x05
            _data.AddRange(IpAddressToByteArray(_primaryDNSServer));
            // The DNS server and IP strings must be dotted addresses with at least four numeric
            // parts, each from 0 to 255, or IpAddressToByteArray throws.
            _data.Add(Util.Int64ToBCD((5))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x06
            _data.AddRange(IpAddressToByteArray(_secundaryDNSServer));
            _data.Add(Util.Int64ToBCD((6))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x07
            _data.Add((byte)_connectionAddressDNS.Length);
            // A one-byte character count comes before the address bytes produced by
            // Util.StringToByteArray.
            _data.AddRange(Util.StringToByteArray(_connectionAddressDNS));
            _data.Add(Util.Int64ToBCD((7))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x08
            _data.AddRange(IpAddressToByteArray(_connectionAddressIP));
            _data.Add(Util.Int64ToBCD((8))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x09
            _data.AddRange(Util.DataToBCD((_connectionTcpPort.ToString().PadLeft(8, '0').Substring(0, 8))));
            _data.Add(Util.Int64ToBCD((9))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x0B
            _data.AddRange(Util.StringToByteArray((_watchIdentification.ToString().PadLeft(8, '0').Substring(0, 8))));
            // Unlike the other numeric fields, the 8-character watch identification above goes
            // through Util.StringToByteArray instead of Util.DataToBCD. The pair written here
            // carries 11.
            _data.Add(Util.Int64ToBCD((11))[0]);
            _data.Add(Util.Int64ToBCD(((int)_connectionType))[0]);

            //* Id 0x0C
            _data.AddRange(Util.DataToBCD((_enabledWebservice) ? "1" : "0"));
            // The webservice flag ends the message, with no pair after it.
            return _data.ToArray();
        }

        //* Transforma um endereço de ip tipo string em uma lista de bytes
        private byte[] IpAddressToByteArray(string ipAddress)
        {
            return new List<byte>()
            { 
                byte.Parse(ipAddress.Split('.')[0]),
                byte.Parse(ipAddress.Split('.')[1]),
                byte.Parse(ipAddress.Split('.')[2]),
                byte.Parse(ipAddress.Split('.')[3])
            }.ToArray();
        }
    }
}

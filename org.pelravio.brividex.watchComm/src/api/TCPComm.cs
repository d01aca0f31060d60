/*
 * Wraps one connection to a time clock behind IComm. Constructors or CreateTcpComm only store the
 * address, port, password and timeout. Open later picks a transport from the device flags the
 * caller has set: a vendor driver object, a native handle, or a plain TcpClient with its
 * NetworkStream. Open and Close act only when OperationType is Client, unless Close is forced.
 * Send and Receive work only on the TcpClient stream, while the vendor paths expose their driver
 * objects through properties. Connected reports the socket state when a TcpClient exists, and
 * otherwise the _connected flag that the driver paths set.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Threading;
using org.pelravio.brividex.watchComm.impl.NU1100;
using Riss.Devices;
using ZkmkeeperAnyCpuResolve;
using org.pelravio.brividex.watchComm.impl.InBio;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// AutoDual makes COM generate a dual class interface from the public members, and the fixed
	/// Guid gives the class a constant COM identity when it is registered.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("C6659361-1625-4746-931C-36014B146679")]
	public class TCPComm: 
		IComm
	{
		/// <summary>
		/// Null until Open takes the raw TCP path or a client is assigned through TCPLClient;
		/// CreateTcpComm resets it to null.
		/// </summary>
		private TcpClient client;
		private NetworkStream stream;
       
		private String ip;
        string IComm.IPAddress
		{
			get { return ip;}
		}

		private Int32 port;
		Int32 IComm.IPPort
		{
			get { return port;}
		}

		private String password;
		string IComm.Password
		{
			get { return password;}
		}

		/// <summary>
		/// Used as the socket send and receive timeout and as the timeout value in the InBio
		/// connection string; CreateTcpComm sets it to 1000.
		/// </summary>
		private UInt32 receiveTimeOut;

        /// <summary>
        /// Open checks the device flags in a fixed order (zkemkeeper, Hanvon, ZD2911, NU1100,
        /// InBio, bz900), so when several are set only the first one that matches is used; Close
        /// checks the FaceAccess flag separately.
        /// </summary>
        private bool _zkemkeeper;
		private bool _zkemkeeperbz900;
		private bool _faceHanvon;
        private bool _faceFaceAccess;
		private bool _zd2911;
        private bool _nu1100;
        private bool _inBio;

        private CZKEM _zkemkeeperObject;
        public CZKEM ZkemkeeperObject
        {
            get { return _zkemkeeperObject; }
            set { _zkemkeeperObject = value; }
        }


        private String _encryptionKeyComm;
        /// <summary>
        /// Whenever a TcpClient is held, its socket state is reported and the _connected flag is
        /// ignored; the driver paths never create a client and rely on the flag instead.
        /// </summary>
        bool IComm.Connected
        {
            get
            {
                if (client != null)
                {
                    return client.Connected;
                }
                else
                {
                    return _connected;
                }
            }
        }

        public bool Zkemkeeper
        {
            get { return _zkemkeeper; }
            set { _zkemkeeper = value; }
        }
		public bool Zkemkeeperbz900
		{
			get { return _zkemkeeperbz900; }
			set { _zkemkeeperbz900 = value; }
		}
        public bool FaceHanvon
        {
            get { return _faceHanvon; }
            set { _faceHanvon = value; }
        }
        private Inttelix.Device.FaceAccess.FaceAccessDevice _faceFaceAccessDevice;
        private int _deviceNumber;
        private Device _zd2911DeviceObject;
        private DeviceConnection _zd2911DeviceConnectionObject;
        /// <summary>
        /// Native connection handle from InBioDLLImport.Connect; IntPtr.Zero means not connected,
        /// and Close sets it back to zero after disconnecting.
        /// </summary>
        private IntPtr _inBioPtrObject = System.IntPtr.Zero;
        #region Getters

        public Device Zd2911DeviceObject
        {
            get { return _zd2911DeviceObject; }
            set { _zd2911DeviceObject = value; }
        }

        public DeviceConnection Zd2911DeviceConnectionObject
        {
            get { return _zd2911DeviceConnectionObject; }
            set { _zd2911DeviceConnectionObject = value; }
        }

        public IntPtr InBioPtrObject
        {
            get { return _inBioPtrObject; }
            set { _inBioPtrObject = value; }
        }

        #endregion

		public bool Zd2911
		{
			get { return _zd2911; }
			set { _zd2911 = value; }
        }

        public bool NU1100
        {
            get { return _nu1100; }
            set { _nu1100 = value; }
        }

        public bool InBio
        {
            get { return _inBio; }
            set { _inBio = value; }
        }

        /// <summary>
        /// Assigning a client sets its send buffer to 255 bytes and takes its stream at once; if
        /// the stream cannot be obtained, the error is rethrown as DeviceConnectionException.
        /// </summary>
        public System.Net.Sockets.TcpClient TCPLClient
		{
			get { return client;}
			set { 
				client = value;
				client.SendBufferSize = 255;
				try
				{	
					stream = client.GetStream();
				}
				catch (Exception ex)
				{
					throw new DeviceConnectionException(ex.Message);
				}
			}
		}

        public OperationType OperationType
        {
            set;
            get;
            
        }
        public bool FaceAccess
        {
            get { return _faceFaceAccess; }
            set { _faceFaceAccess = value; }
        }

        public string EncryptionKeyComm
        {
            get { return _encryptionKeyComm; }
            set { _encryptionKeyComm = value; }
        }

        #region Face Getters
        
        public Inttelix.Device.FaceAccess.FaceAccessDevice FaceAccessDevice
        {
            get { return _faceFaceAccessDevice; }
            set { _faceFaceAccessDevice = value; }
        }

        #endregion

        /// <summary>
        /// Leaves ip, port and password unset, so CreateTcpComm should be called before Open.
        /// </summary>
        public TCPComm()
		{
		}

        public TCPComm(String ip, Int32 port)
        {
            CreateTcpComm(ip, port, "");
        }
        /// <summary>
        /// The device number is read only by the ZD2911 and NU1100 paths in Open and Close.
        /// </summary>
        public TCPComm(Int32 deviceNumber, String ip, Int32 port, String password)
        {
            _deviceNumber = deviceNumber;
            CreateTcpComm(ip,port,password);
        }
        public TCPComm(String ip, Int32 port, String password)
        {
            CreateTcpComm(ip, port, password);
        }
        /// <summary>
        /// The CPF is checked after the address has been stored, so a blank CPF throws even though
        /// CreateTcpComm has already succeeded.
        /// </summary>
        public TCPComm(String ip, Int32 port, String comPassword, String aesPassword, String oprateCPF)
        {
            CreateTcpComm(ip, port, comPassword);
            
            this.aesPassword = aesPassword;
            
            if (oprateCPF.Trim() == "")
            {
                throw new Exception("Please input CPF Firstly");
            }

            this.oprateCPF = oprateCPF;
        }

        /// <summary>
        /// Only validates and stores settings; no connection is made until Open. A null or empty ip
        /// throws InvalidOperationException, and any failure while normalising the address is
        /// reported as Invalid IP.
        /// </summary>
        public void CreateTcpComm(String ip, Int32 port, String password)
        {
			if (ip == null || ip.Length == 0) 
			{
				throw new InvalidOperationException();
			}

			try
			{
				ip = IPWithoutZerosLeft(ip);
			}
			catch
			{
				throw new Exception("Invalid IP");
			}

			// Clearing client and stream makes Connected fall back to the _connected flag and
			// makes the raw path in Open build a new socket.
			client = null;
			stream = null;
			this.ip = ip;
			this.port = port;
			this.password = password;

			receiveTimeOut = 1000;
        }

        public void CreateTcpComm(String ip, Int32 port)
        {
            CreateTcpComm(ip, port, "");
        }

        private string IPWithoutZerosLeft(string ip)
        {   
            double dblIp;

            // With fewer than three dots, an IndexOf returns -1 and a Substring throws, which
            // CreateTcpComm reports as Invalid IP; for example, 10.1 fails on its second octet.
            if (double.TryParse(ip.Replace(".", ""), out dblIp))
            {
                int index1, index2, index3;
                index1 = ip.IndexOf(".", 0);
                index2 = ip.IndexOf(".", index1 + 1);
                index3 = ip.IndexOf(".", index2 + 1);

                int p1, p2, p3, p4;
                p1 = int.Parse(ip.Substring(0, index1));
                p2 = int.Parse(ip.Substring(index1 + 1, index2 - index1 - 1));
                p3 = int.Parse(ip.Substring(index2 + 1, index3 - index2 - 1));
                p4 = int.Parse(ip.Substring(index3 + 1, ip.Length - index3 - 1));

                return p1 + "." + p2 + "." + p3 + "." + p4;
            }
            else
            {
                return ip;
            }
        }

        public void SetSendBufferSize(Int64 bufferSize)
        {
            if (client.SendBufferSize != bufferSize)
            {
                client.SendBufferSize = 255;
                stream = client.GetStream();
            }
        }

        /// <summary>
        /// Connects only when OperationType is Client; each device flag selects its
        /// own driver, and only when none is set is a raw TCP socket used.
        /// </summary>
        public void Open()
        {
            bool flag = false;
            // With any other OperationType none of the branches run, and only the final check on
            // whatever client is held takes place.
            if (OperationType == OperationType.Client)
            {
                if (_zkemkeeper)
                {
                    _zkemkeeperObject = new CZKEM();
                    flag = _zkemkeeperObject.Connect_Net(ip, port);
                    _connected = flag;
                    // Error codes 0 and 1 after a failed Connect_Net are not treated as fatal:
                    // Open returns with _connected false and keeps the driver object.
                    if (!flag)
                    {
                        int errorCode = 0;
                        _zkemkeeperObject.GetLastError(ref errorCode);
                        if (errorCode != 0 && errorCode != 1)
                        {
                            _zkemkeeperObject.Disconnect();
                            _zkemkeeperObject = null;
                            throw new DeviceConnectionException("TCPComm has been unable to stablish TCP connection. Check parameters or contact support.");
                        }
                    }
                    return;
                }
                else if (_faceHanvon)
                {
                    // No connection is made here for Hanvon, and _connected keeps its current
                    // value.
                    return;
                }
                else if (_zd2911)
                {
                    _zd2911DeviceObject = new Device();
                    _zd2911DeviceObject.DN = _deviceNumber;
                    _zd2911DeviceObject.Password = password;
                    _zd2911DeviceObject.Model = "ZDC2911";
                    _zd2911DeviceObject.ConnectionModel = 5;
                    _zd2911DeviceObject.IpAddress = ip;
                    _zd2911DeviceObject.IpPort = port;
                    _zd2911DeviceObject.CommunicationType = CommunicationType.Tcp;

                    _zd2911DeviceConnectionObject = DeviceConnection.CreateConnection(ref _zd2911DeviceObject);
                    // The driver's Open returns a positive value on success; zero or less is
                    // reported as a connection failure.
                    if (_zd2911DeviceConnectionObject.Open() > 0)
                    {
                        flag = true;
                        _connected = flag;
                        return;
                    }
                    else
                    {
                        throw new DeviceConnectionException("TCPComm has been unable to stablish TCP connection. Check parameters or contact support.");
                    }
                }
                else if (_nu1100)
                {
                    // For NU1100 the password must be numeric, because Convert.ToInt32 throws
                    // FormatException otherwise; an empty password becomes 0.
                    int comPassword = 0;
                    if (!String.IsNullOrEmpty(password))
                    {
                        comPassword = Convert.ToInt32(password);
                    }

                    if (NU1100SBXPCDLLImport.ConnectTcpip(_deviceNumber, ip, port, comPassword))
                    {
                        flag = true;
                        _connected = flag;
                        return;
                    }
                    else
                    {
                        throw new DeviceConnectionException("TCPComm has been unable to stablish TCP connection. Check parameters or contact support.");
                    }
                }
                else if (_inBio)
                {
                    // Builds the key=value string passed to the InBio library, with the current
                    // receiveTimeOut as its timeout.
                    String strConnect = String.Format("protocol=TCP,ipaddress={0},port={1},timeout={2},passwd={3}",
                        ip, port, GetTimeOut(), password);

                    _inBioPtrObject = InBioDLLImport.Connect(strConnect);

                    if (_inBioPtrObject != IntPtr.Zero)
                    {
                        flag = true;
                        _connected = flag;
                        return;
                    }
                    else
                    {
                        throw new DeviceConnectionException("TCPComm has been unable to stablish TCP connection. Check parameters or contact support.");
                    }
                }
				else if (_zkemkeeperbz900)
				{
					return;
				}
				else
				{
					// Tries the plain socket twice, waiting 500 ms after each failure and creating
					// a new client each time; if both attempts fail, the unconnected client makes
					// the check after the loop throw.
					int tryConnect = 2;
					while (tryConnect > 0)
					{
						try
						{
							client = new TcpClient();
							// Timeouts are set before Connect, so the stored value applies from
							// the first send or read.
							client.ReceiveTimeout = (int)this.receiveTimeOut;
							client.SendTimeout = (int)this.receiveTimeOut;
							client.Connect(ip, port);
							stream = client.GetStream();
						}
						catch
						{
							Thread.Sleep(500);
							tryConnect--;
							continue;
						}
						break;
					}
				}
            }

            if (!client.Connected)
            {
                throw new DeviceConnectionException("TCPComm has been unable to stablish TCP connection. Check parameters or contact support.");
            }
        }

		public void Close()
		{
			Close(false);
		}

		/// <summary>
		/// Closes only when OperationType is Client, unless force is set.
		/// </summary>
		public void Close(bool force)
		{
			// Without force, an instance whose OperationType is not Client leaves every connection
			// open.
			if(OperationType == OperationType.Client || force)
			{
                // zkemkeeper, Hanvon and ZD2911 return at once and skip the FaceAccess cleanup,
                // socket close and pause below; NU1100 and InBio fall through to them.
                if (_zkemkeeper)
                {
                    // The driver object is kept after Disconnect, so ZkemkeeperObject stays
                    // non-null.
                    if (_zkemkeeperObject != null)
                    {
                        _zkemkeeperObject.Disconnect();
                    }
                    _connected = false;
                    return;
                }
                else if (_faceHanvon)
                {
                    return;
                }
                else if (_zd2911)
                {
                    _zd2911DeviceConnectionObject.Close();
                    _zd2911DeviceObject = null;
                    _zd2911DeviceConnectionObject = null;
                    _connected = false;
                    return;
                }
                else if (_nu1100)
                {
                    NU1100SBXPCDLLImport.Disconnect(_deviceNumber);
                    _connected = false;
                }
                else if (_inBio)
                {
                    if (_inBioPtrObject != IntPtr.Zero)
                    {
                        InBioDLLImport.Disconnect(_inBioPtrObject);
                        _inBioPtrObject = IntPtr.Zero;
                        _connected = false;
                    }
                }

				// Disposes the FaceAccess transport before the device itself, then drops the
				// reference so that a later Close does nothing here.
				if (_faceFaceAccess)
				{
					if (_faceFaceAccessDevice != null)
					{
                        if (_faceFaceAccessDevice.transport != null)
						{
                            _faceFaceAccessDevice.transport.Dispose();
						}

						_faceFaceAccessDevice.Dispose();
                        _faceFaceAccessDevice = null;
                    }
                }              

				if (stream != null)
				{
					stream.Close();
				}

				if (client != null)
				{
					client.Close();
				}

                Thread.Sleep(150);
            }

        }

        /// <summary>
        /// Writes the whole buffer to the socket stream. Write errors are swallowed, so a broken
        /// link shows up only through Connected or a later Receive. Without a writable stream, it
        /// throws InvalidOperationException.
        /// </summary>
        public void Send(byte[] data)
        {
            if (client != null && stream != null && stream.CanWrite)
            {
                try
                {
                    stream.Write(data, 0, data.Length);
                }
                catch
                {
                }
            }
            else
            {
                throw new InvalidOperationException();
            }
        }


		/// <summary>
		/// Performs a single Read into the start of data, so it can return fewer bytes than
		/// data.Length; a result of 0 means the peer closed. Socket errors, whether direct or
		/// wrapped such as a read timeout, become DeviceConnectionException; any other exception is
		/// swallowed and 0 is returned.
		/// </summary>
		public Int32 Receive(byte[] data)
		{
			int bytesRead = 0;
			if (data == null) 
			{
				throw new ArgumentNullException();
			}

			Int32 bytesReceived=0;
			Int32 bytesToRead = data.Length;			

			if (client != null && stream != null) 
			{
				try
				{
					bytesRead += stream.Read(data, bytesReceived, bytesToRead - bytesReceived);
				}
				catch (Exception ex)
				{
					if (ex is System.Net.Sockets.SocketException)
					{
						throw new DeviceConnectionException(ex.Message);
					}
					else if (ex.InnerException != null && ex.InnerException is System.Net.Sockets.SocketException)
					{
						throw new DeviceConnectionException(ex.Message);
					}
				}

			}
			else
			{
				throw new InvalidOperationException();
			}
			
			return bytesRead;
		}

		#region ITimeOut Members
        /// <summary>
        /// Stores the value for later Open calls and the InBio connection string, and applies it at
        /// once to a socket that already exists.
        /// </summary>
        public void SetTimeOut(int timeOut)
        {
            receiveTimeOut = (uint)timeOut;
            if (client != null)
            {
                client.SendTimeout = timeOut;
                client.ReceiveTimeout = timeOut;
            }
        }
        public UInt32 GetTimeOut()
        {
            return receiveTimeOut;
        }

		#endregion

        private String aesPassword;
        private String oprateCPF;
        /// <summary>
        /// Connection state for the driver paths that do not use client; Connected reads it only
        /// while client is null.
        /// </summary>
        private Boolean _connected;
    }
}

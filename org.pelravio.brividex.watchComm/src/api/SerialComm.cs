/*
 * Wraps a System.IO.Ports.SerialPort behind the IComm interface so callers can open a named COM
 * port, write byte arrays and poll for received bytes. Open creates the port and must run before
 * Send or Receive, which throw InvalidOperationException while no open port exists. The timeout
 * value and the device-family flags are only stored and handed back by their accessors. The IComm
 * members for network settings and several other device objects throw NotSupportedException. Close
 * keeps the port object, so IsOpened afterwards reports false through its IsOpen state.
 */
using System;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Runtime.InteropServices;
using System.IO.Ports;
using Inttelix.Device.FaceAccess;
using Inttelix.Device;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    /// Manages the communication through serial port.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [GuidAttribute("26508346-1BE6-451a-AC0B-F36E7CA9C6C9")]
    public class SerialComm : IComm
    {
        /// <summary>
        /// Null until Open runs. Each attempt in Open replaces it with a new SerialPort, so after a
        /// failed Open it holds the last, unopened port.
        /// </summary>
        SerialPort client;
        string portName;
        /// <summary>
        /// Milliseconds, 15000 from the constructor. Only SetTimeOut and GetTimeOut use it here;
        /// the port's own ReadTimeout and WriteTimeout are set separately in Open.
        /// </summary>
        uint timeOut;

        /// <summary>
        /// Device-family switches written and read through the matching public properties; nothing
        /// in this class branches on them.
        /// </summary>
        bool _Zkemkeeper = false;
        bool _faceHanvon = false;
        bool _faceF300AC = false;
        bool _nu1100 = false;
        bool _zkemkeeperbz900 = false;
        bool _inBio = false;
        IntPtr _inBioPtrObject;
        ZkmkeeperAnyCpuResolve.CZKEM _ZkemkeeperObject;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="portName">The name of the COM port. Ex: COM2.</param>
        public SerialComm(String portName)
        {
            // Only null is rejected here. An unusable name shows up later, because the PortName
            // assignment sits inside Open's try block and ends as a DeviceConnectionException
            // after the retries.
            if (portName == null)
            {
                throw new InvalidOperationException();
            }
            this.portName = portName;
            this.client = null;
            timeOut = 15000;
        }

        /// <summary>
        /// Not used in this implementation.
        /// </summary>
        /// <param name="bufferSize">Nothing.</param>
        public void SetSendBufferSize(long bufferSize)
        {
        }

        /// <summary>
        /// Opens the COM port.
        /// </summary>
        public void Open()
        {
            // Makes up to five attempts. Any exception while configuring or opening is caught and
            // followed by a 500 ms pause, then another try with a fresh SerialPort; the first
            // success breaks out. Five failures cost about 2.5 seconds of sleeping before the
            // check below.
            for (int i = 5; i > 0; i--)
            {
                try
                {
                    this.client = new SerialPort();

                    this.client.PortName = this.portName;
                    this.client.BaudRate = 19200;
                    this.client.DataBits = 8;
                    this.client.Parity = Parity.None;
                    this.client.StopBits = StopBits.One;
                    this.client.Handshake = Handshake.None;
                    this.client.WriteBufferSize = 128;
                    this.client.ReadBufferSize = 134;
                    this.client.WriteTimeout = 500;
                    this.client.ReadTimeout = 500;

                    this.client.Open();
                }
                catch
                {
                    System.Threading.Thread.Sleep(500);
                    continue;
                }
                break;
            }
            // Reaching this point with a closed port means every attempt failed; the exception
            // carries an empty message.
            if (!this.client.IsOpen)
            {
                throw new DeviceConnectionException("");
            }
        }

        /// <summary>
        /// Returns whether the COM port is open or not.
        /// </summary>
        /// <returns>true - connected, false - disconnected.</returns>
        public bool IsOpened()
        {
            // Null means Open never ran. Once the port exists, its own IsOpen is reported, and
            // that turns false after Close.
            if (this.client == null)
            {
                return false;
            }
            else
            {
                return this.client.IsOpen;
            }
        }

        /// <summary>
        /// Closes the COM port.
        /// </summary>
        public void Close()
        {
            this.Close(false);
        }

        /// <summary>
        /// Closes the COM port.
        /// </summary>
        /// <param name="force">Nothing</param>
        public void Close(bool force)
        {
            // The force flag is not read. Before Open this does nothing, and the closed port
            // object is kept, so a later Open builds a new one anyway.
            if (this.client != null)
            {
                this.client.Close();
            }
        }

        /// <summary>
        /// Sends a byte chunk.
        /// </summary>
        /// <param name="data">The data to be sent.</param>
        public void Send(byte[] data)
        {
            // Requires non-null data and an open port. The whole array goes out in one Write, and
            // SerialPort raises TimeoutException if it cannot finish within the 500 ms
            // WriteTimeout set in Open.
            if (data == null || this.client == null || !this.client.IsOpen)
            {
                throw new InvalidOperationException();
            }
            this.client.Write(data, 0, data.Length);
        }


        /// <summary>
        /// Reads received data.
        /// </summary>
        /// <param name="data">The buffer where the data should be in.</param>
        /// <returns>Quantity of bytes received..</returns>
        public int Receive(byte[] data)
        {
            if (data == null || this.client == null || !this.client.IsOpen)
            {
                throw new InvalidOperationException();
            }

            // Waits a fixed 50 ms before the first BytesToRead check, so bytes arriving within
            // that time are counted in this call.
            System.Threading.Thread.Sleep(50);

            int count = 0;
            int dataSize = data.Length;


            // Reads only what is already buffered and stops when the array is full or BytesToRead
            // reaches 0, so the result may be 0. Example: a 10-byte array with 4 bytes pending
            // returns 4, with data[0] through data[3] filled.
            while ((dataSize - count) > 0 && this.client.BytesToRead > 0)
            {
                // A failed Read adds nothing to count, and the loop checks BytesToRead again.
                try
                {
                    count += this.client.Read(data, count, data.Length - count);
                }
                catch
                {
                }
            }

            return count;
        }

        /// <summary>
        /// Sets the timeout for reading and writing.
        /// </summary>
        /// <param name="timeOut">Value in milliseconds.</param>
        public void SetTimeOut(int timeOut)
        {
            // The cast is unchecked by default, so a negative argument is stored as a large
            // unsigned value; -1 becomes 4294967295.
            this.timeOut = (uint)timeOut;
        }

        /// <summary>
        /// Gets the timeout for reading and writing.
        /// </summary>
        /// <returns>Value in milliseconds.</returns>
        public uint GetTimeOut()
        {
            return this.timeOut;
        }


        /// <summary>
        /// Holds whatever CZKEM instance the caller assigns; this class never calls it.
        /// </summary>
        public ZkmkeeperAnyCpuResolve.CZKEM ZkemkeeperObject
        {
            get
            {
                return _ZkemkeeperObject;
            }
            set
            {
                _ZkemkeeperObject = value;
            }
        }

        /// <summary>
        /// This member and the other throwing members below are IComm members with no serial
        /// meaning here; any access raises NotSupportedException.
        /// </summary>
        public bool Connected
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public bool Zkemkeeper
        {
            get
            {
                return this._Zkemkeeper;
            }
            set
            {
                _Zkemkeeper = value;
            }
        }

        public bool Zkemkeeperbz900
        {
            get
            {
                return _zkemkeeperbz900;
            }
            set
            {
                _zkemkeeperbz900 = value;
            }
        }

        public bool FaceHanvon
        {
            get
            {
                return _faceHanvon;
            }
            set
            {
                _faceHanvon = value;
            }
        }

        public bool NU1100
        {
            get
            {
                return _nu1100;
            }
            set
            {
                _nu1100 = value;
            }
        }

        public bool InBio
        {
            get
            {
                return _inBio;
            }
            set
            {
                _inBio = value;
            }
        }

        public string IPAddress
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public string Password
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int IPPort
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public OperationType OperationType
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool FaceF300AC
        {
            get
            {
                return _faceF300AC;
            }
            set
            {
                _faceF300AC = value;
            }
        }

        public string EncryptionKeyComm
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IComm reference.
        /// </summary>
        System.Net.Sockets.TcpClient IComm.TCPLClient
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool FaceAccess
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public bool FaceLock
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public FaceAccessDevice FaceAccessDevice
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public Riss.Devices.Device Zd2911DeviceObject
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public Riss.Devices.DeviceConnection Zd2911DeviceConnectionObject
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public bool Zd2911
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public IntPtr InBioPtrObject
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}

// Stand-in for the time clocks the watchComm library talks to over raw TCP (PrintPoint family,
// MicroPoint family, MicroPointIp, Henry, and the modem in front of a clock that dials in).
// Each simulated device keeps its data in memory and answers the frames the library sends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WatchCommDevices
{
    /// <summary>One time clock: its data and the answers of its protocol.</summary>
    public abstract class Device
    {
        public readonly DeviceData Data = new DeviceData();

        /// <summary>Takes the first complete frame out of the buffer, or returns null.</summary>
        public abstract byte[] Cut(List<byte> buffer);

        /// <summary>The frames the device sends back for one received frame.</summary>
        public abstract IEnumerable<byte[]> Answer(byte[] frame);

        /// <summary>A link to the device opens.</summary>
        public virtual void Connected()
        {
        }

        /// <summary>Frames the device sends by itself on a link the host leaves idle after opening it.</summary>
        public virtual IEnumerable<byte[]> Greeting()
        {
            yield break;
        }

        /// <summary>Identification the modem in front of the clock gives when it dials in.</summary>
        public int WatchId = 1;
        public string ClientId = "CLIENT01";

        public static Device Create(string family)
        {
            switch (family)
            {
                case "PrintPoint": case "MiniPrint": case "TimePoint": case "PrintPointIII": case "REPC":
                    return new PrintPointDevice(family);
                case "MicroPointIp": return new MicroPointIpDevice();
                case "HenryPrisma": return new HenryDevice(false);
                case "HenryHexa": return new HenryDevice(true);
                case "MicroPoint": return new MicroPointDevice();
                case "MiniPoint": return new MiniPointDevice();
                case "BioPoint": return new BioPointDevice();
                case "Modem": return new ModemDevice();
                default: throw new ArgumentException("Unknown device family " + family);
            }
        }

        // Frames of the modem (02 20 func ts len[4 digits] data chk[3 digits] 03) come before the
        // clock's own frames on a connection the device opens itself.
        internal byte[] CutModem(List<byte> b)
        {
            if (b.Count < 12 || b[0] != 0x02 || b[1] != 0x20 || (b[2] != 64 && b[2] != 65))
                return null;
            int len = int.Parse(Encoding.ASCII.GetString(b.GetRange(4, 4).ToArray()));
            if (b.Count < 12 + len)
                return null;
            byte[] f = b.GetRange(0, 12 + len).ToArray();
            b.RemoveRange(0, f.Length);
            return f;
        }

        internal byte[] AnswerModem(byte[] f)
        {
            string data = "";
            if (f[2] == 64)
                data = Field(21, WatchId.ToString()) + Field(31, ClientId);
            return ModemFrame(f[2] == 64 ? (byte)96 : (byte)97, f[3], data);
        }

        static string Field(int code, string value)
        {
            return code.ToString("00") + value.Length.ToString("00") + value;
        }

        static byte[] ModemFrame(byte func, byte ts, string data)
        {
            byte[] d = Encoding.ASCII.GetBytes(data);
            string len = d.Length.ToString("0000");
            byte ck = (byte)(0x20 ^ func ^ ts);
            foreach (byte c in Encoding.ASCII.GetBytes(len)) ck ^= c;
            foreach (byte c in d) ck ^= c;
            var o = new List<byte> { 0x02, 0x20, func, ts };
            o.AddRange(Encoding.ASCII.GetBytes(len));
            o.AddRange(d);
            o.AddRange(Encoding.ASCII.GetBytes(ck.ToString("000")));
            o.Add(0x03);
            return o.ToArray();
        }

        // BCD helpers: one byte holds two decimal digits, high nibble first.
        public static byte B(int v) { return (byte)(((v / 10) % 10) << 4 | (v % 10)); }
        public static int D(byte b) { return (b >> 4) * 10 + (b & 0x0F); }

        public static long ReadBcd(byte[] d, int offset, int count)
        {
            long v = 0;
            for (int i = 0; i < count; i++) v = v * 100 + D(d[offset + i]);
            return v;
        }

        public static string Digits(byte[] d, int offset, int count)
        {
            var t = new StringBuilder();
            for (int i = 0; i < count; i++) t.Append(D(d[offset + i]).ToString("00"));
            return t.ToString();
        }

        public static void WriteBcd(List<byte> o, long v, int count)
        {
            var t = new byte[count];
            for (int i = count - 1; i >= 0; i--) { t[i] = B((int)(v % 100)); v /= 100; }
            o.AddRange(t);
        }

        public static string Text(byte[] d, int offset, int count)
        {
            return Encoding.GetEncoding(28591).GetString(d, offset, count);
        }

        public static byte[] Latin1(string s, int size)
        {
            return Encoding.GetEncoding(28591).GetBytes((s ?? "").PadRight(size).Substring(0, size));
        }
    }

    /// <summary>Serves one device on a loopback port, or dials out to a listener as the device.</summary>
    public class DeviceHost : IDisposable
    {
        readonly TcpListener listener;
        readonly Device device;
        public int Port { get; private set; }

        public DeviceHost(Device device, int port)
        {
            this.device = device;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    new Thread(() => Serve(device, c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>Connects to a listener as the device would (again each second until one
        /// listens), then answers on that link.</summary>
        public static void Dial(Device device, string host, int port)
        {
            new Thread(() =>
            {
                TcpClient c;
                while (true)
                    try { c = new TcpClient(); c.Connect(host, port); break; }
                    catch (SocketException) { Thread.Sleep(1000); }
                Serve(device, c);
            }) { IsBackground = true }.Start();
        }

        static void Serve(Device device, TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream s = client.GetStream();
                    lock (device) device.Connected();
                    if (!client.Client.Poll(300000, SelectMode.SelectRead))
                    {
                        List<byte[]> greeting;
                        lock (device) greeting = device.Greeting().ToList();
                        foreach (byte[] g in greeting)
                            s.Write(g, 0, g.Length);
                    }
                    var pending = new List<byte>();
                    var chunk = new byte[4096];
                    int n;
                    while ((n = s.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        pending.AddRange(chunk.Take(n));
                        while (true)
                        {
                            List<byte[]> replies;
                            lock (device)
                            {
                                byte[] frame = device.CutModem(pending);
                                if (frame != null)
                                    replies = new List<byte[]> { device.AnswerModem(frame) };
                                else
                                {
                                    frame = device.Cut(pending);
                                    if (frame == null) break;
                                    replies = device.Answer(frame).ToList();
                                }
                            }
                            foreach (byte[] r in replies)
                                s.Write(r, 0, r.Length);
                        }
                    }
                }
                catch (System.IO.IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

// Stand-in for a ZK access/time device on the network (not the real device): a simulated device
// on 127.0.0.1 answering the packet framing that lantavex's ZK2 class speaks (see
// stubs/zkemkeeper/ZKFrame.cs), holding its parameters, clock, users and event table in memory.
// The zkemkeeper stand-in (used by ZK1, and by ZK2 for users and IP) talks to it the same way.
//   mono ZKDevice.exe [port]     (default 14370); each line read from stdin is a user's Pin,
//                                 recorded as a punch of that user at the device's clock.
// Commands (reply: cmd 0xC8, the session, the request's seq, payload starting with 0x00):
//   0x76 open session (the reply's session is the new id)     0x02 close session
//   0x04 get parameters  "\0name,name,..."  -> "\0name=value,..." (only the names it knows)
//   0x03 set parameters  "\0name=value,..." (DateTime in device time sets the clock)
//   0x07 receive a user  "\0Pin=..\tCardNo=..\tPassword=..\tName=..\tPrivilege=.." (by Pin)
//   0x08 read a table    "\0 table ncols col... 01 01 00" -> the request payload without its
//        last two bytes, then the rows. Table 5 (events): per row, each asked column as a u32
//        little-endian (1 card, 2 pin, 3 verified, 4 door, 5 event type, 6 in/out, 7 time).
//        Table 1 (users): one line per user, "Pin=..\tCardNo=..\tPassword=..\tName=..\tPrivilege=..\n".
//   0x19 refresh.  A packet with a wrong CRC, or whose command is in Unanswered, gets no answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using zkemkeeper;

namespace ZKDevice
{
    public class Device
    {
        public class Event
        {
            public string CardNo, Pin;
            public int Verified = 1, DoorId = 1, EventType = 0, InOut = 0, Time;
        }

        public readonly Dictionary<string, string> Params = new Dictionary<string, string> {
            {"~Platform", "ZKSIM"}, {"~SerialNumber", "SIM0001"}, {"~DeviceName", "ZKSIM"},
            {"MAC", "00:17:61:00:00:01"}, {"FirmVer", "Ver 1.0 (stand-in)"}, {"Vendor", "stand-in"},
            {"~ZKFPVersion", "10"}, {"ZKFaceVersion", "7"}, {"~ProductTime", "2020-01-01 00:00:00"},
            {"IPAddress", "127.0.0.1"}
        };
        public readonly List<Dictionary<string, string>> Users = new List<Dictionary<string, string>>();
        public readonly List<Event> Events = new List<Event>();
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public readonly HashSet<byte> Unanswered = new HashSet<byte>();
        public readonly int Port;
        private readonly TcpListener listener;
        private ushort lastSession = 0x100;

        public Device(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() => {
                try { for (;;) { Socket s = listener.AcceptSocket(); new Thread(() => serve(s)) { IsBackground = true }.Start(); } }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        public DateTime Now { get { return DateTime.Now + ClockOffset; } }

        /// <summary>
        /// The user with this Pin punches: an event at the device's clock.
        /// </summary>
        public void Punch(string pin)
        {
            lock (this)
            {
                var u = Users.FirstOrDefault(x => x["Pin"] == pin);
                Events.Add(new Event { Pin = pin, CardNo = u != null && u.ContainsKey("CardNo") ? u["CardNo"] : "0", Time = ZKFrame.EncodeTime(Now) });
            }
        }

        private void serve(Socket s)
        {
            ushort session = 0;
            try
            {
                byte[] p;
                while ((p = ZKFrame.Read(s)) != null)
                {
                    if (ZKFrame.Crc(p, 1, p.Length - 4) != (p[p.Length - 3] | (p[p.Length - 2] << 8)))
                        continue;
                    if (Unanswered.Contains(p[2]))
                        continue;
                    byte[] ans;
                    lock (this)
                    {
                        if (p[2] == 0x76)
                            session = ++lastSession;
                        ans = command(p[2], p);
                    }
                    byte[] payload = new byte[ans.Length + 1];
                    ans.CopyTo(payload, 1);
                    s.Send(ZKFrame.Build(0xC8, session, p[7], payload));
                    if (p[2] == 0x02)
                        session = 0;
                }
            }
            catch (SocketException) { }
            s.Close();
        }

        private byte[] command(byte cmd, byte[] p)
        {
            string text = Encoding.UTF8.GetString(ZKFrame.Data(p));
            switch (cmd)
            {
            case 0x04:
                Params["DateTime"] = ZKFrame.EncodeTime(Now).ToString();
                return Encoding.UTF8.GetBytes(string.Join(",", text.Split(',').Where(n => Params.ContainsKey(n)).Select(n => n + "=" + Params[n])));
            case 0x03:
                foreach (string[] kv in text.Split(',').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2))
                {
                    if (kv[0] == "DateTime")
                        ClockOffset = ZKFrame.DecodeTime(int.Parse(kv[1])) - DateTime.Now;
                    else
                        Params[kv[0]] = kv[1];
                }
                break;
            case 0x07:
                var user = text.Split('\t').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToDictionary(x => x[0], x => x[1]);
                if (!user.ContainsKey("Pin"))
                    break;
                var old = Users.FirstOrDefault(x => x["Pin"] == user["Pin"]);
                if (old == null)
                    Users.Add(user);
                else
                    foreach (var kv in user)
                        old[kv.Key] = kv.Value;
                break;
            case 0x08:
                int plen = (p[3] | (p[4] << 8)) - 3;
                MemoryStream ms = new MemoryStream();
                ms.Write(p, ZKFrame.HEADER_LEN + 1, plen - 3);
                if (p[9] == 1)
                {
                    foreach (var u in Users)
                    {
                        byte[] line = Encoding.UTF8.GetBytes(string.Join("\t", u.Select(kv => kv.Key + "=" + kv.Value)) + "\n");
                        ms.Write(line, 0, line.Length);
                    }
                }
                else if (p[9] == 5)
                {
                    foreach (Event e in Events)
                        for (int c = 0; c < p[10]; c++)
                        {
                            uint v = column(e, p[11 + c]);
                            ms.Write(BitConverter.GetBytes(v), 0, 4);
                        }
                }
                return ms.ToArray();
            }
            return new byte[0];
        }

        private static uint column(Event e, int c)
        {
            uint v;
            switch (c)
            {
            case 1: uint.TryParse(e.CardNo, out v); return v;
            case 2: uint.TryParse(e.Pin, out v); return v;
            case 3: return (uint)e.Verified;
            case 4: return (uint)e.DoorId;
            case 5: return (uint)e.EventType;
            case 6: return (uint)e.InOut;
            case 7: return (uint)e.Time;
            }
            return 0;
        }

        public static void Main(string[] args)
        {
            Device d = new Device(args.Length > 0 ? int.Parse(args[0]) : 14370);
            Console.WriteLine("ZK device simulado em 127.0.0.1:" + d.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
                d.Punch(line.Trim());
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

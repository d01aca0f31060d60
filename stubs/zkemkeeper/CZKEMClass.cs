// Stand-in for the zkemkeeper COM object (class CZKEMClass of the vendor's SDK), not the real SDK:
// only the members lantavex calls, in the form it calls them. Every call goes to the device
// at ip:port over TCP in the framing of ZKFrame.cs (the device is stubs/ZKDevice); Connect_Net
// succeeds only when ip:port accepts the connection and opens a session. Machine numbers are
// accepted and not used.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace zkemkeeper
{
    /// <summary>
    /// Each call becomes one framed request and reply on the socket that Connect_Net opens,
    /// carrying the session that Connect_Net got and a sequence number raised per request; a
    /// missing reply sets lastError to -1. ReadAllUserID and ReadGeneralLogData load a whole table
    /// at once, and the matching SSR_Get calls then hand out one row per call through the shared
    /// pos, so reading one table restarts the walk over the other. The card field carries a card
    /// number from one call to the next.
    /// </summary>
    public class CZKEMClass
    {
        private Socket sock;
        private ushort session;
        private byte seq;
        private int lastError;
        private string card = "";
        private List<Dictionary<string, string>> users;
        private List<uint[]> logs;
        private int pos;

        private byte[] command(byte cmd, string text)
        {
            byte[] t = Encoding.UTF8.GetBytes(text);
            byte[] payload = new byte[t.Length + 1];
            t.CopyTo(payload, 1);
            return command(cmd, payload);
        }

        private byte[] command(byte cmd, byte[] payload)
        {
            if (sock == null)
            {
                lastError = -1;
                return null;
            }
            try
            {
                sock.Send(ZKFrame.Build(cmd, session, ++seq, payload));
                byte[] p = ZKFrame.Read(sock);
                lastError = p == null ? -1 : 0;
                return p;
            }
            catch (SocketException)
            {
                lastError = -1;
                return null;
            }
        }

        private bool get(string name, out string value)
        {
            value = "";
            byte[] p = command(0x04, name);
            if (p == null)
                return false;
            string ans = Encoding.UTF8.GetString(ZKFrame.Data(p));
            if (!ans.StartsWith(name + "="))
            {
                lastError = -100;
                return false;
            }
            value = ans.Substring(name.Length + 1);
            return true;
        }

        private bool getRef(string name, ref string value)
        {
            string v;
            bool r = get(name, out v);
            value = v;
            return r;
        }

        public bool Connect_Net(string ip, int port)
        {
            try
            {
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                sock.Connect(ip, port);
            }
            catch (SocketException)
            {
                sock = null;
                lastError = -1;
                return false;
            }
            session = 0;
            byte[] p = command(0x76, new byte[1]);
            if (p == null)
                return false;
            session = (ushort)(p[5] | (p[6] << 8));
            return true;
        }

        public void Disconnect()
        {
            if (sock == null)
                return;
            command(0x02, new byte[1]);
            sock.Close();
            sock = null;
        }

        /// <summary>
        /// Nothing is sent to the device in this stub, which only reports whether a socket is open,
        /// whereas the SDK asks the device to disable or enable itself.
        /// </summary>
        public bool EnableDevice(int machine, bool enabled) { return sock != null; }

        public bool RefreshData(int machine) { return command(0x19, new byte[1]) != null; }

        public bool SetDeviceIP(int machine, string ip) { return command(0x03, "IPAddress=" + ip) != null; }

        public void GetLastError(ref int err) { err = lastError; }

        /// <summary>
        /// A fixed string in this stub, whereas the SDK reports its own version.
        /// </summary>
        public bool GetSDKVersion(ref string version) { version = "stand-in 1.0"; return true; }

        public bool GetSysOption(int machine, string option, out string value) { return get(option, out value); }

        public bool GetVendor(ref string vendor) { return getRef("Vendor", ref vendor); }

        public bool GetProductCode(int machine, out string code) { return get("~DeviceName", out code); }

        public bool GetDeviceMAC(int machine, ref string mac) { return getRef("MAC", ref mac); }

        public bool GetFirmwareVersion(int machine, ref string version) { return getRef("FirmVer", ref version); }

        public bool GetPlatform(int machine, ref string platform) { return getRef("~Platform", ref platform); }

        public bool GetSerialNumber(int machine, out string serial) { return get("~SerialNumber", out serial); }

        /// <summary>
        /// Info 1 is the production time.
        /// </summary>
        public bool GetDeviceStrInfo(int machine, int info, out string value)
        {
            value = "";
            return info == 1 && get("~ProductTime", out value);
        }

        public bool GetDeviceTime(int machine, ref int year, ref int month, ref int day, ref int hour, ref int minute, ref int second)
        {
            string v;
            if (!get("DateTime", out v))
                return false;
            DateTime t = ZKFrame.DecodeTime(int.Parse(v));
            year = t.Year; month = t.Month; day = t.Day; hour = t.Hour; minute = t.Minute; second = t.Second;
            return true;
        }

        public bool SetDeviceTime2(int machine, int year, int month, int day, int hour, int minute, int second)
        {
            return command(0x03, "DateTime=" + ZKFrame.EncodeTime(new DateTime(year, month, day, hour, minute, second))) != null;
        }

        /// <summary>
        /// The card given here goes with the next SSR_SetUserInfo.
        /// </summary>
        public bool SetStrCardNumber(string cardNumber) { card = cardNumber; return true; }

        /// <summary>
        /// The card of the user last read by SSR_GetAllUserInfo.
        /// </summary>
        public bool GetStrCardNumber(out string cardNumber) { cardNumber = card; return true; }

        /// <summary>
        /// The enabled flag is ignored in this stub, whereas the SDK stores it with the user;
        /// SSR_GetAllUserInfo here always reports users as enabled.
        /// </summary>
        public bool SSR_SetUserInfo(int machine, string enrollNumber, string name, string password, int privilege, bool enabled)
        {
            string user = "Pin=" + enrollNumber + "\tCardNo=" + card + "\tPassword=" + password + "\tName=" + name + "\tPrivilege=" + privilege;
            card = "";
            return command(0x07, user) != null;
        }

        private byte[] readTable(byte table, params byte[] columns)
        {
            byte[] req = new byte[columns.Length + 6];
            req[1] = table;
            req[2] = (byte)columns.Length;
            columns.CopyTo(req, 3);
            req[req.Length - 3] = 1;
            req[req.Length - 2] = 1;
            byte[] p = command(0x08, req);
            if (p == null)
                return null;
            byte[] d = ZKFrame.Data(p);
            int skip = req.Length - 3;
            return d.Skip(skip).ToArray();
        }

        private string userTable()
        {
            byte[] d = readTable(1);
            return d == null ? null : Encoding.UTF8.GetString(d);
        }

        /// <summary>
        /// Reads the user table for SSR_GetAllUserInfo; false (error 0) when it is empty.
        /// </summary>
        public bool ReadAllUserID(int machine)
        {
            string t = userTable();
            if (t == null)
                return false;
            users = t.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split('\t').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2).ToDictionary(x => x[0], x => x[1]))
                .ToList();
            pos = 0;
            return users.Count > 0;
        }

        public bool SSR_GetAllUserInfo(int machine, out string enrollNumber, out string name, out string password, out int privilege, out bool enabled)
        {
            enrollNumber = name = password = "";
            privilege = 0;
            enabled = false;
            if (users == null || pos >= users.Count)
                return false;
            Dictionary<string, string> u = users[pos++];
            Func<string, string> f = k => u.ContainsKey(k) ? u[k] : "";
            enrollNumber = f("Pin");
            name = f("Name");
            password = f("Password");
            int.TryParse(f("Privilege"), out privilege);
            enabled = true;
            card = f("CardNo");
            return true;
        }

        /// <summary>
        /// Reads the event table for SSR_GetGeneralLogData; false (error 0) when it is empty.
        /// </summary>
        public bool ReadGeneralLogData(int machine)
        {
            byte[] d = readTable(5, 1, 2, 3, 4, 5, 6, 7);
            if (d == null)
                return false;
            logs = new List<uint[]>();
            for (int i = 0; i + 28 <= d.Length; i += 28)
                logs.Add(Enumerable.Range(0, 7).Select(c => BitConverter.ToUInt32(d, i + 4 * c)).ToArray());
            pos = 0;
            return logs.Count > 0;
        }

        public bool SSR_GetGeneralLogData(int machine, out string enrollNumber, out int verifyMode, out int inOutMode, out int eventType,
            out int year, out int month, out int day, out int hour, out int minute, out int second, ref int workCode)
        {
            enrollNumber = "";
            verifyMode = inOutMode = eventType = year = month = day = hour = minute = second = 0;
            if (logs == null || pos >= logs.Count)
                return false;
            uint[] e = logs[pos++];
            DateTime t = ZKFrame.DecodeTime((int)e[6]);
            enrollNumber = e[1].ToString();
            verifyMode = (int)e[2];
            eventType = (int)e[4];
            inOutMode = (int)e[5];
            year = t.Year; month = t.Month; day = t.Day; hour = t.Hour; minute = t.Minute; second = t.Second;
            return true;
        }

        /// <summary>
        /// Table "user": the device's user lines, "Pin=..\tCardNo=..\tPassword=..\tName=..\tPrivilege=..\n".
        /// </summary>
        public bool SSR_GetDeviceData(int machine, out string data, int bufferSize, string table, string fields, string filter, string options)
        {
            data = table == "user" ? userTable() : null;
            if (data != null && data.Length > bufferSize)
                data = data.Substring(0, bufferSize);
            return data != null;
        }
    }
}

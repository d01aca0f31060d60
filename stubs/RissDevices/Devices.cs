// Stand-in for the ZD2911 device SDK (namespace Riss.Devices), which is not available here: the
// types and members org.pelravio.brividex.watchComm calls, in the form it calls them. There is no
// network: each ip:port reaches a Terminal, a simulated clock held in the memory of this process
// (clock, system parameters, users with password, card and ten fingerprint slots, punch records
// and system logs, and the data blocks the library reads and writes by number).
//   Terminal.At(ip, port)          the clock at that address (created when first reached)
//   terminal.Punch(din, ioMode)    a user identifies at the clock: a punch record is kept
//   terminal.Refuses = true        the clock fails every device read and write (its link is lost)
// Zd2911EnrollFileManagement keeps one user per file, in a layout of this stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Riss.Devices
{
    public enum CommunicationType { Tcp }

    public enum DeviceProperty
    {
        Clock, ConnectPassword, ConnectTimeOut, DataInvalid, DeviceSize, FactorySetting, Fingerprint,
        IdentifyNumber, LocalMac, MachineType, PowerControl, SoundInfo, SoundList, SysParam, UsersPages,
        Version, WatchLogs, WatchLogsNumByTime, WatchRecords, WatchRecordsNumByTime
    }

    public enum UserProperty { Enroll, EnrollCommand, Privilege, UserName }

    public enum UserEnrollCommand { BioDelete, BioTransfer, CardTransfer, Download, PwdTransfer }

    // Bits 0-9: fingers, 10: password, 11: card. The enroll commands carry a finger number instead.
    public enum EnrollType { }

    public class Device
    {
        public long DN;
        public string Password;
        public string Model;
        public int ConnectionModel;
        public string IpAddress;
        public int IpPort;
        public CommunicationType CommunicationType;
    }

    public class User
    {
        public ulong DIN;
        public string UserName;
        public int Privilege;
        public bool Enable;
        public int UserGroup;
        public int AccessTimeZone;
        public int AttType;
        public int AccessControl;
        public int Department;
        public bool ValidityPeriod;
        public bool UseUserGroupACTZ;
        public bool UseUserGroupVM;
        public DateTime ValidDate;
        public DateTime InvalidDate;
        public string Comment;
        public uint Res;
        public List<Enroll> Enrolls = new List<Enroll>();

        internal User Copy(bool withEnrolls)
        {
            User u = (User)MemberwiseClone();
            u.Enrolls = withEnrolls ? Enrolls.Select(e => (Enroll)e.Copy()).ToList() : new List<Enroll>();
            return u;
        }
    }

    public class Enroll
    {
        public ulong DIN;
        public EnrollType EnrollType;
        public string CardID;
        public string Password;
        public byte[] Fingerprint;

        internal Enroll Copy()
        {
            Enroll e = (Enroll)MemberwiseClone();
            e.Fingerprint = Fingerprint == null ? null : (byte[])Fingerprint.Clone();
            return e;
        }
    }

    public class Record
    {
        public DateTime Clock;
        public ulong DIN;
        public string MDIN;
        public int Verify;
        public int Action;
    }

    public static class Zd2911Utils
    {
        public static int BitCheck(int value, int bit)
        {
            return (value >> bit) & 1;
        }

        public static int SetBit(int value, int bit)
        {
            return value | (1 << bit);
        }
    }

    // The simulated clock.
    public class Terminal
    {
        const int FingerSize = 498, PasswordBit = 10, CardBit = 11;
        static readonly Dictionary<string, Terminal> terminals = new Dictionary<string, Terminal>();

        internal TimeSpan clockOffset;
        internal readonly Dictionary<int, int> sysParams = new Dictionary<int, int>();
        internal readonly SortedDictionary<ulong, User> users = new SortedDictionary<ulong, User>();
        internal readonly List<KeyValuePair<Record, bool>> records = new List<KeyValuePair<Record, bool>>();
        internal readonly List<KeyValuePair<Record, bool>> logs = new List<KeyValuePair<Record, bool>>();
        internal readonly Dictionary<int, string> blocks = new Dictionary<int, string>();
        internal int recordsEver, logsEver;
        public bool Refuses;

        public static Terminal At(string ip, int port)
        {
            lock (terminals)
            {
                Terminal t;
                if (!terminals.TryGetValue(ip + ":" + port, out t))
                    terminals[ip + ":" + port] = t = new Terminal();
                return t;
            }
        }

        public Terminal()
        {
            Reset();
        }

        internal void Reset()
        {
            clockOffset = TimeSpan.Zero;
            users.Clear(); records.Clear(); logs.Clear(); blocks.Clear(); sysParams.Clear();
            // Parameters by id (3 volume, 24-30 network, 25 connection password); the rest 0.
            for (int id = 1; id <= 32; id++)
                sysParams[id] = 0;
            sysParams[1] = 1; sysParams[2] = 10; sysParams[3] = 5; sysParams[9] = 5; sysParams[24] = 5005;
            sysParams[26] = 0x7F000001; sysParams[27] = unchecked((int)0xFFFFFF00); sysParams[28] = 0x7F000001;
            sysParams[29] = 0x7F000001; sysParams[30] = 7005; sysParams[31] = 9600;
            // Data blocks read by number: 65 bells (24 x 8 bytes), 66 timers on/off (2 x 12 x 4),
            // 64 user messages (10 x 84, unused slots all zero), 60 and 61 system messages (text).
            blocks[65] = text(new byte[192]);
            blocks[66] = text(new byte[96]);
            blocks[64] = text(new byte[840]);
            blocks[60] = blocks[61] = "";
        }

        static string text(byte[] b)
        {
            return System.Text.Encoding.Unicode.GetString(b);
        }

        public DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
        }

        public void Punch(ulong din, int ioMode)
        {
            lock (this)
            {
                User u;
                if (!users.TryGetValue(din, out u))
                    throw new InvalidOperationException("Unknown user " + din);
                int e = (int)u.Enrolls[0].EnrollType;
                int how = (e & 0x3FF) != 0 ? 1 : Zd2911Utils.BitCheck(e, PasswordBit) != 0 ? 2 : Zd2911Utils.BitCheck(e, CardBit) != 0 ? 4 : 8;
                records.Add(new KeyValuePair<Record, bool>(new Record { Clock = Clock, DIN = din, MDIN = "", Verify = ioMode, Action = how }, false));
                recordsEver++;
            }
        }

        // System log of a change made through the SDK (supervisor 0).
        internal void Log(int type, ulong din, int enrollType)
        {
            logs.Add(new KeyValuePair<Record, bool>(new Record { Clock = Clock, DIN = 0, MDIN = din.ToString(), Verify = enrollType, Action = type }, false));
            logsEver++;
        }

        internal int Count(List<KeyValuePair<Record, bool>> list, bool onlyNew, List<DateTime> dates)
        {
            return list.Count(r => (!onlyNew || !r.Value) && r.Key.Clock >= dates[0] && r.Key.Clock <= dates[1]);
        }

        internal List<Record> Take(List<KeyValuePair<Record, bool>> list, List<bool> flags, List<DateTime> dates)
        {
            List<Record> result = new List<Record>();
            for (int i = 0; i < list.Count; i++)
            {
                Record r = list[i].Key;
                if ((flags[0] && list[i].Value) || r.Clock < dates[0] || r.Clock > dates[1])
                    continue;
                result.Add(r);
                list[i] = new KeyValuePair<Record, bool>(r, true);
            }
            if (flags[1])
                list.RemoveAll(r => result.Contains(r.Key));
            return result;
        }

        internal uint[] Sizes()
        {
            List<Enroll> e = users.Values.Select(u => u.Enrolls[0]).ToList();
            return new uint[] {
                (uint)users.Count, (uint)users.Values.Count(u => u.Privilege != 0),
                (uint)e.Sum(x => Enumerable.Range(0, 10).Count(i => Zd2911Utils.BitCheck((int)x.EnrollType, i) != 0)),
                (uint)e.Count(x => Zd2911Utils.BitCheck((int)x.EnrollType, CardBit) != 0),
                (uint)e.Count(x => Zd2911Utils.BitCheck((int)x.EnrollType, PasswordBit) != 0),
                (uint)logs.Count, (uint)records.Count, (uint)logsEver, (uint)recordsEver };
        }

        // Stores a user sent whole; the fingerprints already on the clock are kept.
        internal void Put(User user)
        {
            User old;
            User u = user.Copy(true);
            Enroll e = u.Enrolls[0];
            int type = (int)e.EnrollType & ~0x3FF;
            e.Fingerprint = new byte[FingerSize * 10];
            if (users.TryGetValue(u.DIN, out old))
            {
                type |= (int)old.Enrolls[0].EnrollType & 0x3FF;
                e.Fingerprint = old.Enrolls[0].Fingerprint;
            }
            e.EnrollType = (EnrollType)type;
            users[u.DIN] = u;
            Log(u.Privilege != 0 ? 2 : 1, u.DIN, type);
        }

        // The enroll commands: one finger, the password or the card of a user already on the clock.
        internal bool Command(UserEnrollCommand command, Enroll sent)
        {
            User u;
            if (!users.TryGetValue(sent.DIN, out u))
                return false;
            Enroll e = u.Enrolls[0];
            int type = (int)e.EnrollType, finger = (int)sent.EnrollType;
            switch (command)
            {
                case UserEnrollCommand.Download:
                    if (finger > 9 || Zd2911Utils.BitCheck(type, finger) == 0)
                        return false;
                    Array.Copy(e.Fingerprint, finger * FingerSize, sent.Fingerprint, 0, FingerSize);
                    return true;
                case UserEnrollCommand.BioTransfer:
                    if (finger > 9 || sent.Fingerprint.Length < (finger + 1) * FingerSize)
                        return false;
                    Array.Copy(sent.Fingerprint, finger * FingerSize, e.Fingerprint, finger * FingerSize, FingerSize);
                    e.EnrollType = (EnrollType)Zd2911Utils.SetBit(type, finger);
                    Log(3, u.DIN, finger);
                    return true;
                case UserEnrollCommand.BioDelete:
                    // A finger number, or a mask of fingers (AllFinger).
                    int mask = finger < 10 ? 1 << finger : finger & 0x3FF;
                    e.EnrollType = (EnrollType)(type & ~mask);
                    Log(5, u.DIN, finger);
                    return true;
                case UserEnrollCommand.PwdTransfer:
                    e.Password = sent.Password;
                    e.EnrollType = (EnrollType)Zd2911Utils.SetBit(type, PasswordBit);
                    return true;
                default:
                    e.CardID = sent.CardID;
                    e.EnrollType = (EnrollType)Zd2911Utils.SetBit(type, CardBit);
                    return true;
            }
        }
    }

    public class DeviceConnection
    {
        private readonly Device device;
        private readonly Terminal t;
        private bool open;

        private DeviceConnection(Device device)
        {
            this.device = device;
            t = Terminal.At(device.IpAddress, device.IpPort);
        }

        public static DeviceConnection CreateConnection(ref Device device)
        {
            return new DeviceConnection(device);
        }

        // 1 when open; 0 when the clock has a connection password (parameter 25) and another is given.
        public int Open()
        {
            lock (t)
            {
                int password;
                int.TryParse(device.Password, out password);
                open = t.sysParams[25] == 0 || t.sysParams[25] == password;
                return open ? 1 : 0;
            }
        }

        public void Close()
        {
            open = false;
        }

        public bool GetProperty(DeviceProperty property, object extraData, ref Device device, ref object value)
        {
            if (!open || t.Refuses)
                return false;
            lock (t)
            {
                switch (property)
                {
                    case DeviceProperty.Clock:
                        value = t.Clock;
                        return true;
                    case DeviceProperty.SysParam:
                        int id = BitConverter.ToInt32((byte[])value, 0);
                        if (!t.sysParams.ContainsKey(id))
                            return false;
                        value = BitConverter.GetBytes(t.sysParams[id]);
                        return true;
                    case DeviceProperty.DeviceSize:
                        value = t.Sizes();
                        return true;
                    case DeviceProperty.Version:
                        // Version is a fixed string in this stub, while a real clock reports its
                        // own firmware version.
                        value = "ZD2911 stand-in 1.0\0";
                        return true;
                    case DeviceProperty.IdentifyNumber:
                        value = "ZD" + device.IpPort.ToString("000000") + "\0";
                        return true;
                    case DeviceProperty.MachineType:
                        value = device.Model;
                        return true;
                    case DeviceProperty.LocalMac:
                        // LocalMac here is built from a fixed prefix and the port number, whereas
                        // a real clock reports the hardware address of its own network adapter.
                        value = new byte[] { 0x00, 0x1B, 0x29, 0x11, (byte)(device.IpPort >> 8), (byte)device.IpPort };
                        return true;
                    case DeviceProperty.SoundInfo:
                    case DeviceProperty.SoundList:
                    case DeviceProperty.Fingerprint:
                    case DeviceProperty.ConnectPassword:
                    case DeviceProperty.ConnectTimeOut:
                        // Data blocks, selected by the number passed in value.
                        string block;
                        if (!(value is int) || !t.blocks.TryGetValue((int)value, out block))
                            return false;
                        value = block;
                        return true;
                    case DeviceProperty.WatchRecordsNumByTime:
                        value = t.Count(t.records, (bool)extraData, (List<DateTime>)value);
                        return true;
                    case DeviceProperty.WatchLogsNumByTime:
                        value = t.Count(t.logs, (bool)extraData, (List<DateTime>)value);
                        return true;
                    case DeviceProperty.WatchRecords:
                        value = t.Take(t.records, (List<bool>)extraData, (List<DateTime>)value);
                        return true;
                    case DeviceProperty.WatchLogs:
                        value = t.Take(t.logs, (List<bool>)extraData, (List<DateTime>)value);
                        return true;
                    case DeviceProperty.UsersPages:
                        // 0: every user (without enroll data); otherwise that user.
                        ulong din = (ulong)extraData;
                        User user;
                        if (din == 0)
                            value = t.users.Values.Select(u => u.Copy(false)).ToList();
                        else if (t.users.TryGetValue(din, out user))
                            value = user.Copy(false);
                        else
                            return false;
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool GetProperty(UserProperty property, object extraData, ref User user, ref object value)
        {
            if (!open)
                return false;
            lock (t)
            {
                User stored;
                switch (property)
                {
                    case UserProperty.Enroll:
                        if (!t.users.TryGetValue(user.DIN, out stored))
                            return false;
                        user = stored.Copy(true);
                        return true;
                    case UserProperty.EnrollCommand:
                        return (UserEnrollCommand)extraData == UserEnrollCommand.Download && t.Command(UserEnrollCommand.Download, user.Enrolls[0]);
                    default:
                        return false;
                }
            }
        }

        public bool SetProperty(DeviceProperty property, object extraData, Device device, object value)
        {
            if (!open || t.Refuses)
                return false;
            lock (t)
            {
                switch (property)
                {
                    case DeviceProperty.Clock:
                        if (!(value is DateTime))
                            return false;
                        t.clockOffset = (DateTime)value - DateTime.Now;
                        t.Log(11, 0, 0);
                        return true;
                    case DeviceProperty.SysParam:
                        byte[] pair = (byte[])value;
                        int id = BitConverter.ToInt32(pair, 0);
                        if (!t.sysParams.ContainsKey(id))
                            return false;
                        t.sysParams[id] = BitConverter.ToInt32(pair, 4);
                        t.Log(id >= 24 && id <= 30 ? 13 : 10, 0, 0);
                        return true;
                    case DeviceProperty.DataInvalid:
                    case DeviceProperty.PowerControl:
                        // Both properties are accepted and change nothing in this stub: the
                        // simulated clock keeps running, while a power-control command sent to a
                        // real clock acts on the device itself.
                        return true;
                    case DeviceProperty.FactorySetting:
                        t.Reset();
                        return true;
                    case DeviceProperty.SoundInfo:
                    case DeviceProperty.SoundList:
                    case DeviceProperty.Fingerprint:
                    case DeviceProperty.ConnectPassword:
                    case DeviceProperty.ConnectTimeOut:
                        if (!(extraData is int) || !t.blocks.ContainsKey((int)extraData) || !(value is string))
                            return false;
                        t.blocks[(int)extraData] = (string)value;
                        return true;
                    case DeviceProperty.WatchRecords:
                        t.records.Clear();
                        t.Log(9, 0, 0);
                        return true;
                    case DeviceProperty.UsersPages:
                        // Deletes that user, or every user for 0.
                        ulong din = (ulong)value;
                        if (din == 0)
                            t.users.Clear();
                        else if (!t.users.Remove(din))
                            return false;
                        t.Log(8, din, 0);
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool SetProperty(UserProperty property, object extraData, User user, object value)
        {
            if (!open)
                return false;
            lock (t)
            {
                User stored;
                switch (property)
                {
                    case UserProperty.Enroll:
                        t.Put(user);
                        return true;
                    case UserProperty.EnrollCommand:
                        return t.Command((UserEnrollCommand)extraData, user.Enrolls[0]);
                    case UserProperty.UserName:
                        if (!t.users.TryGetValue(user.DIN, out stored))
                            return false;
                        stored.UserName = user.UserName;
                        return true;
                    default:
                        if (!t.users.TryGetValue(user.DIN, out stored))
                            return false;
                        stored.Privilege = user.Privilege;
                        return true;
                }
            }
        }
    }

    // One user per file: DIN, name, privilege, enable, validity, then the enroll (type, password,
    // card, fingerprint slots).
    public class Zd2911EnrollFileManagement
    {
        const string Mark = "ZD2911 user";

        public bool LoadUserEnrollDataFromDB(string filePath, ref User user)
        {
            try
            {
                using (BinaryReader r = new BinaryReader(File.OpenRead(filePath)))
                {
                    if (r.ReadString() != Mark)
                        return false;
                    User u = new User { DIN = r.ReadUInt64(), UserName = r.ReadString(), Privilege = r.ReadInt32(), Enable = r.ReadBoolean(),
                        ValidDate = DateTime.FromBinary(r.ReadInt64()), InvalidDate = DateTime.FromBinary(r.ReadInt64()) };
                    Enroll e = new Enroll { DIN = u.DIN, EnrollType = (EnrollType)r.ReadInt32(), Password = r.ReadString(), CardID = r.ReadString() };
                    e.Fingerprint = r.ReadBytes(r.ReadInt32());
                    u.Enrolls.Add(e);
                    user = u;
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool SaveUserEnrollDataAsDB(string filePath, User user)
        {
            try
            {
                using (BinaryWriter w = new BinaryWriter(File.Create(filePath)))
                {
                    Enroll e = user.Enrolls[0];
                    w.Write(Mark);
                    w.Write(user.DIN); w.Write(user.UserName ?? ""); w.Write(user.Privilege); w.Write(user.Enable);
                    w.Write(user.ValidDate.ToBinary()); w.Write(user.InvalidDate.ToBinary());
                    w.Write((int)e.EnrollType); w.Write(e.Password ?? ""); w.Write(e.CardID ?? "");
                    w.Write(e.Fingerprint.Length); w.Write(e.Fingerprint);
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}

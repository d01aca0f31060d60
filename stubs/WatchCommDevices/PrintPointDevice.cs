// Stand-in for the PrintPoint family of time clocks (PrintPoint, MiniPrint, TimePoint with protocol
// byte A0; PrintPointIII and REPC with A1): frames F8 proto func ts lenHi lenLo data ck F0, with
// F8/F0/10 escaped as 10 28 / 10 20 / 10 40 and ck the XOR of proto through data. A1 clocks take
// the first frame of a link RSA-encrypted with their key (it brings the AES key of the link and
// the link user), and every frame after it AES-256-ECB encrypted. REPC (A1) keeps people by CPF and
// has its own codes (51..57 in, 58..5D out) for the clock, lists, masters, employer, records and
// templates. MiniPrint and A1 clocks take fingerprints by the generic messages (E1; E2 answered by 35).
// TimePoint (A0) also keeps holidays, access permissions (time slots by code) and employees with
// their permissions (40..45), and gives its punches as access events (43/44 in, 51/52 out).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WatchCommDevices
{
    public class PrintPointDevice : Device
    {
        const byte OK = 0x00, Error = 0x01;
        readonly byte proto;
        readonly bool repc, timePoint, generic;
        /// <summary>TimePoint's access permissions: code to its 14 time slots (hh mm hh mm each).</summary>
        public readonly SortedDictionary<int, byte[]> Permissions = new SortedDictionary<int, byte[]>();
        // Cursors of the lists the library reads in batches, each confirmed by a receipt.
        int mrpNext = -1, mrpType;
        bool mrpByPointer;
        int listNext = -1;
        List<byte[]> listRecords;
        byte listRecordCode, listEndCode;

        // A1 clocks: the RSA key pair, the link user and the AES key of the current link.
        readonly RSACryptoServiceProvider rsa;
        byte[] aesKey;
        public string User = "admin", Password = "123456";

        public PrintPointDevice(string family)
        {
            proto = family == "PrintPointIII" || family == "REPC" ? (byte)0xA1 : (byte)0xA0;
            repc = family == "REPC";
            timePoint = family == "TimePoint";
            generic = family == "MiniPrint" || proto == 0xA1;
            if (Cpf)
                rsa = new RSACryptoServiceProvider(1024);
        }

        bool Cpf { get { return proto == 0xA1; } }

        /// <summary>Public key of an A1 clock, as hex text the library takes (modulus, exponent).</summary>
        public string RsaModulus { get { return Hex(rsa.ExportParameters(false).Modulus); } }
        public string RsaExponent { get { return Hex(rsa.ExportParameters(false).Exponent); } }

        static string Hex(byte[] b)
        {
            return string.Concat(b.Select(x => x.ToString("X2")));
        }

        public override void Connected()
        {
            aesKey = null;
        }

        Aes Cipher()
        {
            Aes a = Aes.Create();
            a.Mode = CipherMode.ECB;
            a.KeySize = 256;
            a.Key = aesKey;
            a.Padding = PaddingMode.None;
            return a;
        }

        public override byte[] Cut(List<byte> b)
        {
            if (Cpf)
                return CutEncrypted(b);
            return CutPlain(b);
        }

        byte[] CutEncrypted(List<byte> b)
        {
            if (aesKey == null)
            {
                int size = rsa.KeySize / 8;
                if (b.Count < size) return null;
                byte[] frame = rsa.Decrypt(b.GetRange(0, size).ToArray(), false);
                b.RemoveRange(0, size);
                return CutPlain(frame.ToList());
            }
            // Each message is whole AES blocks ending in PKCS7 padding after its F0.
            using (Aes a = Cipher())
                for (int n = 16; n <= b.Count; n += 16)
                {
                    byte[] plain = a.CreateDecryptor().TransformFinalBlock(b.GetRange(0, n).ToArray(), 0, n);
                    int pad = plain[n - 1];
                    if (pad < 1 || pad > 16 || plain[0] != 0xF8 || plain[n - pad - 1] != 0xF0) continue;
                    b.RemoveRange(0, n);
                    return CutPlain(plain.Take(n - pad).ToList());
                }
            return null;
        }

        byte[] Encrypt(byte[] frame)
        {
            int pad = 16 - frame.Length % 16;
            byte[] plain = frame.Concat(Enumerable.Repeat((byte)pad, pad)).ToArray();
            using (Aes a = Cipher())
                return a.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
        }

        byte[] CutPlain(List<byte> b)
        {
            int start = b.IndexOf(0xF8);
            if (start < 0) { b.Clear(); return null; }
            int stop = b.IndexOf(0xF0, start);
            if (stop < 0) return null;
            byte[] raw = b.GetRange(start, stop - start + 1).ToArray();
            b.RemoveRange(0, stop + 1);
            return Unescape(raw);
        }

        static byte[] Unescape(byte[] raw)
        {
            var o = new List<byte>();
            for (int i = 0; i < raw.Length; i++)
            {
                if (raw[i] == 0x10 && i + 1 < raw.Length - 1)
                {
                    byte n = raw[++i];
                    o.Add(n == 0x28 ? (byte)0xF8 : n == 0x20 ? (byte)0xF0 : (byte)0x10);
                }
                else o.Add(raw[i]);
            }
            return o.ToArray();
        }

        byte[] Frame(byte func, byte ts, IList<byte> data)
        {
            data = data ?? new byte[0];
            var f = new List<byte> { proto, func, ts, (byte)(data.Count >> 8), (byte)data.Count };
            f.AddRange(data);
            byte ck = 0;
            foreach (byte x in f) ck ^= x;
            f.Add(ck);
            var o = new List<byte> { 0xF8 };
            foreach (byte x in f)
            {
                if (x == 0xF8) o.AddRange(new byte[] { 0x10, 0x28 });
                else if (x == 0xF0) o.AddRange(new byte[] { 0x10, 0x20 });
                else if (x == 0x10) o.AddRange(new byte[] { 0x10, 0x40 });
                else o.Add(x);
            }
            o.Add(0xF0);
            return o.ToArray();
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            byte func = f[2], ts = f[3];
            int len = f[4] << 8 | f[5];
            byte[] d = f.Skip(6).Take(len).ToArray();
            byte code;
            IList<byte> reply = null;
            try
            {
                code = Handle(func, d, out reply);
            }
            catch (Exception)
            {
                code = Error;
                reply = new byte[] { 2 };
            }
            var frames = new List<byte[]> { Frame(code, ts, reply) };
            if (func == 0xD9)
                frames.Add(Frame(0x10, ts, Data.Mac.Split(':').Select(x => Convert.ToByte(x, 16)).ToArray()));
            foreach (byte[] frame in frames)
                yield return Cpf ? Encrypt(frame) : frame;
        }

        // REPC's own request codes, and the PrintPoint requests they stand for.
        static readonly Dictionary<byte, byte> RepcRequests = new Dictionary<byte, byte>
        {
            { 0x51, 0xC1 }, { 0x52, 0xC6 }, { 0x53, 0xC8 }, { 0x54, 0xD0 }, { 0x55, 0xD4 }, { 0x56, 0xE1 }, { 0x57, 0xB1 }
        };

        byte Handle(byte func, byte[] d, out IList<byte> r)
        {
            r = null;
            DeviceData s = Data;
            if (repc && RepcRequests.ContainsKey(func))
                func = RepcRequests[func];
            switch (func)
            {
                case 0xF7: // AES key and initial vector of the link, with the link user
                    if (Text(d, 48, 15).TrimEnd() != User || Text(d, 63, 15).TrimEnd() != Password)
                        return Error;
                    aesKey = d.Take(32).ToArray();
                    return OK;
                case 0xC1: // set date and time
                    s.Now = new DateTime((int)ReadBcd(d, 2, 2), D(d[1]), D(d[0]), D(d[4]), D(d[5]), D(d[6]));
                    return OK;
                case 0xC2: // settings
                case 0xC3: // partial settings
                    for (int i = 0; i + 3 <= d.Length;)
                    {
                        int field = (int)ReadBcd(d, i, 2), size = D(d[i + 2]);
                        byte[] value = d.Skip(i + 3).Take(size).ToArray();
                        s.Settings[field] = value;
                        if (field == 1000) // DST; A1 clocks get the sender's CPF after the dates
                        {
                            s.Settings[field] = value.Take(8).ToArray();
                            s.DstStart = new DateTime((int)ReadBcd(value, 2, 2), D(value[1]), D(value[0]));
                            s.DstEnd = new DateTime((int)ReadBcd(value, 6, 2), D(value[5]), D(value[4]));
                        }
                        i += 3 + size;
                    }
                    return OK;
                case 0x80: // status
                    r = Status();
                    return 0x20;
                case 0xCD: // MRP records from the pointer, a date or an NSR
                    return StartMrp(d, out r);
                case 0xCE: // receipt of the last MRP batch
                    if (mrpNext < 0) return Error;
                    if (mrpByPointer) s.CollectPointer = mrpNext;
                    return MrpBatch(out r);
                case 0xC6: // include or exclude employees
                    return HandleEmployees(d);
                case 0xC4: // total programming begins: the list sent next replaces the current one
                    s.Employees.Clear();
                    return OK;
                case 0xC5:
                    return OK;
                case 0xE8: // clean the employees list
                    s.Employees.Clear();
                    return OK;
                case 0x82: // employees list, in batches
                    return StartList(s.Employees.Values.Select(EmployeeRecord), repc ? (byte)0x5A : (byte)0x31, 0x32, 4, out r);
                case 0x83:
                case 0xE5:
                case 0xD1:
                    return NextList(out r);
                case 0xC8: // include or exclude credentials
                    return HandleCredentials(d);
                case 0xC7: // clean the credentials list
                    s.Credentials.Clear();
                    return OK;
                case 0xE7: // clean the credentials of one employee
                    foreach (var k in s.Credentials.Where(c => c.Value == Pis(d, 0)).Select(c => c.Key).ToList())
                        s.Credentials.Remove(k);
                    return OK;
                case 0xE4: // credentials list, all or of one employee
                    string only = d.Length >= 7 ? Pis(d, 1) : null;
                    return StartList(s.Credentials.Where(c => only == null || c.Value == only).Select(CredentialRecord), repc ? (byte)0x5B : (byte)0x33, 0x34, 4, out r);
                case 0xD0: // include a master
                    s.Masters[Id(d, 0)] = Digits(d, 6, 10);
                    return OK;
                case 0xCF:
                    s.Masters.Clear();
                    return OK;
                case 0xC9: // include or exclude a fingerprint template
                case 0xE1: // the same by the generic message (type, sensor, block, blocks, template)
                    if (D(d[0]) == 0) s.Templates[Pis(d, 1)] = d.Skip(7).Take(d.Length - 7 - (Cpf ? 11 : 0)).ToArray();
                    else s.Templates.Remove(Pis(d, 1));
                    return OK;
                case 0xCA: // fingerprint templates, one per answer; MiniPrint and A1 clocks keep
                case 0xE2: // them as the generic message brought them and answer in its layout
                    return StartList(s.Templates.Select(t => FingerprintRecord(t.Key, t.Value)), !generic ? (byte)0x2A : repc ? (byte)0x5C : (byte)0x35, 0x2D, 1, out r);
                case 0xCB: // exclude every template
                    s.Templates.Clear();
                    return OK;
                case 0xB1: // include (in blocks of 960 bytes) or exclude a face template
                    string face = Pis(d, 1);
                    if (D(d[0]) == 1) { s.Faces.Remove(face); return OK; }
                    int block = D(d[8]), first = block == 1 ? 12 : 10;
                    byte[] part = d.Skip(first).Take(d.Length - first - 11).ToArray();
                    s.Faces[face] = block == 1 ? part : s.Faces[face].Concat(part).ToArray();
                    return OK;
                case 0xBA: // face templates, one block per answer
                    return StartList(s.Faces.SelectMany(f => FaceBlocks(f.Key, f.Value)), repc ? (byte)0x5D : (byte)0xB2, 0x2D, 1, out r);
                case 0xBB: // exclude every face template
                    s.Faces.Clear();
                    return OK;
                case 0xD2: // display message
                    s.Texts[(int)ReadBcd(d, 0, 1)] = Text(d, 1, d.Length - 1).TrimEnd();
                    return OK;
                case 0xD3:
                    s.Texts.Clear();
                    return OK;
                case 0xD4: // change the employer (REPC's record has a longer CEI)
                    s.Employer = Text(d, 0, EmployerSize);
                    return OK;
                case 0xD5:
                    if (s.Employer == "") return Error;
                    r = Latin1(s.Employer, EmployerSize);
                    return repc ? (byte)0x59 : (byte)0x2E;
                case 0xD6: // first activation, and replacement of the MRP: serial number and password
                case 0xF6:
                    s.RepSerialNumber = Digits(d, 0, 5).Substring(1) + Digits(d, 5, 4);
                    s.Password = Digits(d, 9, 3);
                    s.Activated = true;
                    return OK;
                case 0xD7: // activation with the password
                case 0xEC: // exchange of the seal, with the password
                    if (!s.Activated || Digits(d, 0, 3) != s.Password) return Error;
                    return OK;
                case 0xDB: // serial numbers of the board, the MRP and its seal
                    s.SerialNumber = long.Parse(Digits(d, 0, 6).Substring(1));
                    s.MrpSerialNumber = ReadBcd(d, 6, 3);
                    s.SealNumber = ReadBcd(d, 9, 4);
                    return OK;
                case 0xD9: // serial number of the REP and its board; the MAC address follows
                    var serial = new List<byte>();
                    WriteBcd(serial, long.Parse("0" + s.RepSerialNumber), 9);
                    WriteBcd(serial, s.SerialNumber, 6);
                    r = serial;
                    return 0x30;
                case 0xDC: // firmware transmission: version, size and blocks
                    s.Firmware.Clear();
                    firmwareVersion = ReadBcd(d, 0, 4);
                    firmwareSize = (int)ReadBcd(d, 4, 4);
                    return OK;
                case 0xDD:
                    if (ReadBcd(d, 0, 2) != s.Firmware.Count / 512 + 1) return Error;
                    s.Firmware.AddRange(d.Skip(4));
                    return OK;
                case 0xDE:
                    if (s.Firmware.Count != firmwareSize) return Error;
                    s.FirmwareVersion = firmwareVersion;
                    return OK;
                case 0x81: // immediate status
                    r = new byte[] { 0, B(s.Templates.Count > 0 ? 1 : 0), B(s.CollectPointer < s.Punches.Count ? 1 : 0), 0,
                        B(!s.Activated ? 3 : s.Employer == "" ? 2 : 0) };
                    return 0x21;
                case 0xF1: // include or exclude a cost centre
                    int centre = (int)ReadBcd(d, 1, 3);
                    if (D(d[0]) == 1) s.CostCenters.Remove(centre);
                    else s.CostCenters[centre] = Text(d, 4, d.Length - 4).TrimEnd();
                    return OK;
                case 0xF2:
                    s.CostCenters.Clear();
                    return OK;
                case 0x40 when timePoint: // holidays, the whole list: DD MM YYYY each, zeros unused
                    s.Holidays.Clear();
                    for (int i = 0; i + 4 <= d.Length && d[i] != 0; i += 4)
                        s.Holidays.Add(new DateTime((int)ReadBcd(d, i + 2, 2), D(d[i + 1]), D(d[i])));
                    return OK;
                case 0x41 when timePoint: // include (0) or remove (1) a permission: code, 14 time slots
                    if (D(d[0]) == 1) Permissions.Remove((int)ReadBcd(d, 1, 3));
                    else Permissions[(int)ReadBcd(d, 1, 3)] = d.Skip(4).ToArray();
                    return OK;
                case 0x45 when timePoint:
                    Permissions.Clear();
                    return OK;
                case 0x42 when timePoint: // include (0) or exclude (1) one employee, with permissions and slots
                    if (D(d[0]) == 1) s.Employees.Remove(Pis(d, 1));
                    else s.Employees[Pis(d, 1)] = new Employee { Id = Pis(d, 1), Name = Text(d, 7, 52), Password = ReadBcd(d, 59, 3).ToString("D6") };
                    return OK;
                case 0x43 when timePoint: // access events from the pointer, each batch confirmed by a receipt
                    mrpNext = s.CollectPointer;
                    return EventBatch(out r);
                case 0x44 when timePoint:
                    if (mrpNext < 0) return Error;
                    s.CollectPointer = mrpNext;
                    return EventBatch(out r);
                default:
                    r = new byte[] { 1 };
                    return Error;
            }
        }

        static string Pis(byte[] d, int offset)
        {
            return ReadBcd(d, offset, 6).ToString("D12");
        }

        // A person's 12 digits: the PIS, or on REPC the CPF after the library's leading 9.
        string Id(byte[] d, int offset)
        {
            return repc ? "0" + Pis(d, offset).Substring(1) : Pis(d, offset);
        }

        int EmployerSize { get { return repc ? 279 : 277; } }

        byte HandleEmployees(byte[] d)
        {
            int count = D(d[1]), action = D(d[2]);
            bool password = (d[4] & 1) != 0;
            int size = 58 + (password ? 3 : 0);
            for (int i = 0; i < count; i++)
            {
                int p = 5 + i * size;
                string pis = Id(d, p);
                if (action == 1) { Data.Employees.Remove(pis); continue; }
                Data.Employees[pis] = new Employee
                {
                    Id = pis,
                    Name = Text(d, p + 6, 52),
                    Password = password ? ReadBcd(d, p + 58, 3).ToString("D6") : ""
                };
            }
            return OK;
        }

        byte HandleCredentials(byte[] d)
        {
            int count = D(d[1]), action = D(d[2]), size = D(d[3]);
            size += size % 2;
            bool version = (d[5] & 0x08) != 0;
            int record = size / 2 + 6 + (version ? 1 : 0);
            for (int i = 0; i < count; i++)
            {
                int p = 6 + i * record;
                string card = Digits(d, p, size / 2).PadLeft(20, '0');
                if (action == 1) Data.Credentials.Remove(card);
                else Data.Credentials[card] = Id(d, p + size / 2);
            }
            return OK;
        }

        byte[] EmployeeRecord(Employee e)
        {
            var o = new List<byte>();
            WriteBcd(o, long.Parse(e.Id), 6);
            o.AddRange(Latin1(e.Name, 52));
            WriteBcd(o, e.Password == "" ? 0 : long.Parse(e.Password), 3);
            return o.ToArray();
        }

        byte[] CredentialRecord(KeyValuePair<string, string> c)
        {
            var o = new List<byte>();
            WriteBcd(o, long.Parse(c.Value), 6);
            o.Add(B(1));
            WriteBcd(o, long.Parse(c.Key.Substring(0, 10)), 5);
            WriteBcd(o, long.Parse(c.Key.Substring(10)), 5);
            return o.ToArray();
        }

        static IEnumerable<byte[]> FaceBlocks(string pis, byte[] template)
        {
            int blocks = (template.Length + 959) / 960;
            for (int k = 1; k <= blocks; k++)
            {
                var o = new List<byte>();
                WriteBcd(o, long.Parse(pis), 6);
                o.AddRange(new[] { (byte)0, B(k), B(blocks) });
                if (k == 1) o.AddRange(new[] { (byte)(template.Length >> 8), (byte)template.Length });
                o.AddRange(template.Skip((k - 1) * 960).Take(960));
                yield return o.ToArray();
            }
        }

        static byte[] FingerprintRecord(string pis, byte[] template)
        {
            var o = new List<byte>();
            WriteBcd(o, long.Parse(pis), 6);
            o.AddRange(template);
            return o.ToArray();
        }

        // Lists read in batches: the first batch answers the inquiry, each receipt the next.
        byte StartList(IEnumerable<byte[]> records, byte recordCode, byte endCode, int perBatch, out IList<byte> r)
        {
            listRecords = records.ToList();
            listRecordCode = recordCode;
            listEndCode = endCode;
            listNext = 0;
            listBatch = perBatch;
            return NextList(out r);
        }

        int listBatch;
        long firmwareVersion;
        int firmwareSize;

        byte NextList(out IList<byte> r)
        {
            r = null;
            if (listNext < 0 || listNext >= listRecords.Count)
            {
                listNext = -1;
                return listEndCode;
            }
            var batch = listRecords.Skip(listNext).Take(listBatch).ToList();
            listNext += batch.Count;
            var o = new List<byte>();
            if (listRecordCode == 0x31 || listRecordCode == 0x5A) o.Add(0);
            if (listBatch > 1) o.Add(B(batch.Count));
            foreach (byte[] x in batch) o.AddRange(x);
            r = o;
            return listRecordCode;
        }

        byte StartMrp(byte[] d, out IList<byte> r)
        {
            int filter = D(d[0]);
            byte flags = d[1];
            // Only marking records (type 3) are kept by this clock.
            mrpType = (flags & 0x02) != 0 ? 3 : 0;
            mrpByPointer = filter == 0;
            List<Punch> p = Data.Punches;
            if (filter == 0) mrpNext = Data.CollectPointer;
            else if (filter == 1)
            {
                var from = new DateTime(2000 + D(d[4]), D(d[3]), D(d[2]));
                mrpNext = p.FindIndex(x => x.Time >= from);
            }
            else
            {
                long nsr = ReadBcd(d, 2, 5) % 1000000000;
                mrpNext = p.FindIndex(x => x.Nsr >= nsr);
            }
            if (mrpNext < 0) mrpNext = p.Count;
            return MrpBatch(out r);
        }

        byte MrpBatch(out IList<byte> r)
        {
            r = null;
            const int perBatch = 20;
            if (mrpType == 0 || mrpNext >= Data.Punches.Count)
            {
                mrpNext = -1;
                return 0x2C;
            }
            var batch = Data.Punches.Skip(mrpNext).Take(perBatch).ToList();
            mrpNext += batch.Count;
            var o = new List<byte> { 0, B(batch.Count), 3 };
            foreach (Punch p in batch)
            {
                WriteBcd(o, p.Nsr, 5);
                o.Add(B(p.Time.Day));
                o.Add(B(p.Time.Month));
                WriteBcd(o, p.Time.Year, 2);
                o.Add(B(p.Time.Hour));
                o.Add(B(p.Time.Minute));
                if (repc) o.Add(0); // time zone of the record
                WriteBcd(o, long.Parse(p.Id), 6);
                if (repc) WriteBcd(o, 0, 10); // credential used, none: the punch was typed
            }
            r = o;
            return repc ? (byte)0x58 : (byte)0x2B;
        }

        // Access events: NSR (5), DD MM YYYY hh mm, PIS (6), event 1 (access granted).
        byte EventBatch(out IList<byte> r)
        {
            r = null;
            if (mrpNext >= Data.Punches.Count)
            {
                mrpNext = -1;
                return 0x52;
            }
            var batch = Data.Punches.Skip(mrpNext).Take(20).ToList();
            mrpNext += batch.Count;
            var o = new List<byte> { 0, B(batch.Count) };
            foreach (Punch p in batch)
            {
                WriteBcd(o, p.Nsr, 5);
                o.AddRange(new[] { B(p.Time.Day), B(p.Time.Month) });
                WriteBcd(o, p.Time.Year, 2);
                o.AddRange(new[] { B(p.Time.Hour), B(p.Time.Minute) });
                WriteBcd(o, long.Parse(p.Id), 6);
                o.Add(1);
            }
            r = o;
            return 0x51;
        }

        IList<byte> Status()
        {
            DeviceData s = Data;
            var o = new List<byte>();
            Action<int, byte[]> field = (code, value) =>
            {
                WriteBcd(o, code, 2);
                o.Add(B(value.Length));
                o.AddRange(value);
            };
            DateTime now = s.Now;
            var t = new List<byte> { B(now.Day), B(now.Month) };
            WriteBcd(t, now.Year, 2);
            t.AddRange(new[] { B(now.Hour), B(now.Minute), B(now.Second) });
            field(1001, t.ToArray());
            foreach (var kv in s.Settings)
                field(kv.Key, kv.Value);
            Action<int, long, int> number = (code, value, size) =>
            {
                var v = new List<byte>();
                WriteBcd(v, value, size);
                field(code, v.ToArray());
            };
            number(5010, s.Employees.Count, 3);
            number(5030, s.Credentials.Count, 3);
            number(5050, s.Templates.Count, 3);
            number(5090, s.Masters.Count, 3);
            number(5070, s.Punches.Count, 5);
            number(5072, s.Punches.Count - s.CollectPointer, 5);
            number(6010, s.SerialNumber, 6);
            number(6011, s.MrpSerialNumber, 3);
            number(6012, s.SealNumber, 4);
            number(6020, s.FirmwareVersion, 4);
            return o;
        }
    }
}

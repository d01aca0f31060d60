// Stand-in for the MicroPointIp time clock: ASCII frames 55 55 7F 7F 01 addr(3) 02 ts 30
// code(2)+data 03 ck, ck the XOR of addr through data. A frame with ts 5E and no code opens a
// session and is echoed; every other frame is answered with the same ts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace WatchCommDevices
{
    public class MicroPointIpDevice : Device
    {
        // Programming the clock keeps as it came: settings, credential list header, tables.
        readonly Dictionary<string, string> stored = new Dictionary<string, string>();
        bool enabled = true, credentialListEnabled, alarmsEnabled, messagesEnabled;

        public override byte[] Cut(List<byte> b)
        {
            int soh = b.IndexOf(0x01);
            if (soh < 0) { b.Clear(); return null; }
            int etx = b.IndexOf(0x03, soh);
            if (etx < 0 || etx + 1 >= b.Count) return null;
            byte[] f = b.GetRange(soh, etx - soh + 2).ToArray();
            b.RemoveRange(0, etx + 2);
            return f;
        }

        static byte[] Frame(byte[] addr, byte ts, string body)
        {
            var f = new List<byte>(addr) { 0x02, ts, 0x30 };
            f.AddRange(Encoding.GetEncoding(28591).GetBytes(body));
            byte ck = 0;
            foreach (byte x in f) ck ^= x;
            var o = new List<byte> { 0x55, 0x55, 0x7F, 0x7F, 0x01 };
            o.AddRange(f);
            o.Add(0x03);
            o.Add(ck);
            return o.ToArray();
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            byte[] addr = f.Skip(1).Take(3).ToArray();
            byte ts = f[5];
            string body = Text(f, 7, f.Length - 9);
            if (ts == 0x5E)
                yield return Frame(addr, ts, "");
            else
                yield return Frame(addr, ts, Handle(body.Length >= 2 ? body.Substring(0, 2) : "", body.Length > 2 ? body.Substring(2) : ""));
        }

        string Handle(string code, string d)
        {
            DeviceData s = Data;
            switch (code)
            {
                case "H0":
                    s.Now = DateTime.ParseExact(d, "ddMMyyHHmmss", CultureInfo.InvariantCulture);
                    return "c1";
                case "H1":
                    s.DstStart = new DateTime(s.Now.Year, int.Parse(d.Substring(2, 2)), int.Parse(d.Substring(0, 2)));
                    s.DstEnd = new DateTime(s.Now.Year, int.Parse(d.Substring(6, 2)), int.Parse(d.Substring(4, 2)));
                    return "c1";
                case "H2":
                    s.DstStart = s.DstEnd = null;
                    return "c1";
                case "I4":
                    return "i1" + Status();
                case "I0": // the punch at the collection pointer, kept
                    return Punch();
                case "I1": // the punch at the pointer is collected; the next one follows
                    if (s.CollectPointer < s.Punches.Count) s.CollectPointer++;
                    return Punch();
                case "I3":
                    return "c1";
                case "I2": // collect again from the first punch, or from a date (ddMMyy)
                    if (d == "000000") s.CollectPointer = 0;
                    else
                    {
                        DateTime from = DateTime.ParseExact(d, "ddMMyy", CultureInfo.InvariantCulture);
                        int i = s.Punches.FindIndex(p => p.Time >= from);
                        s.CollectPointer = i < 0 ? s.Punches.Count : i;
                    }
                    return "c1";
                case "A1": enabled = true; return "c1";
                case "A0": enabled = false; return "c1";
                case "T4": alarmsEnabled = true; return "c1";
                case "T5": alarmsEnabled = false; return "c1";
                case "T9": messagesEnabled = true; return "c1";
                case "TA": messagesEnabled = false; return "c1";
                case "L5": credentialListEnabled = true; return "c1";
                case "L6": credentialListEnabled = false; return "c1";
                case "T0": stored.Remove("T1"); stored.Remove("T2"); return "c1";
                case "T3": stored.Remove("T6"); return "c1";
                case "T8": stored.Remove("TB"); return "c1";
                case "L0": s.Credentials.Clear(); return "c1";
                case "L2": // a credential of the list, kept whole under its number
                    s.Credentials[d.Substring(6, Digits)] = d;
                    return "c1";
                case "L3":
                    return s.Credentials.Remove(d.Substring(0, Digits)) ? "c1" : "c5";
                case "L7":
                    string credential;
                    return s.Credentials.TryGetValue(d.Substring(0, Digits), out credential) ? "i20" + credential : "c5";
                case "L8": // new inquiry field of one credential
                    string number = d.Substring(0, Digits), old;
                    if (!s.Credentials.TryGetValue(number, out old)) return "c5";
                    int length = int.Parse(stored["L1"].Substring(11, 2));
                    s.Credentials[number] = old.Substring(0, old.Length - length) + d.Substring(Digits);
                    return "c1";
                case "C0": case "L1": case "T1": case "T2": case "T6": case "T7": case "TB":
                case "C1": case "C2": case "C3": case "C4":
                    stored[code] = d;
                    return "c1";
                default:
                    return "c0";
            }
        }

        int Digits
        {
            get { return stored.ContainsKey("C0") ? int.Parse(stored["C0"].Substring(1, 2)) : 15; }
        }

        string Punch()
        {
            if (Data.CollectPointer >= Data.Punches.Count)
                return "c3";
            Punch p = Data.Punches[Data.CollectPointer];
            return "i00" + p.Time.ToString("ddMMyy") + p.Id.PadLeft(15, '0').Substring(0, 15)
                + (char)(p.Time.Hour + 33) + (char)(p.Time.Minute + 33) + (char)(0 + 64) + (char)(0 + 33);
        }

        string Status()
        {
            DeviceData s = Data;
            string c0 = stored.ContainsKey("C0") ? stored["C0"] : "0060000000000000";
            var t = new StringBuilder("0");
            t.Append(s.Now.ToString("ddMMyyHHmmss"));
            t.Append((s.Punches.Count - s.CollectPointer).ToString("00000"));
            t.Append(c0.Substring(1, 2));          // digits of the credential
            t.Append(c0[4]).Append(c0[3]);          // copy number, checking digit
            t.Append(c0[5]).Append(c0[11]).Append(c0[6]); // entry direction, readers, trigger
            t.Append("0000");
            t.Append(s.Punches.Count > 0 ? s.Punches.Last().Time.ToString("dd") : "00");
            t.Append((s.Punches.Count * 100 / 20000).ToString("000"));
            t.Append("000000").Append("0000");       // last power failure and its length
            t.Append("1").Append(enabled ? "1" : "0");
            t.Append(s.DstStart.HasValue ? "1" : "0");
            t.Append(!stored.ContainsKey("L1") ? "0" : credentialListEnabled ? "1" : "2");
            t.Append(stored.ContainsKey("T1") ? "1" : "0").Append(stored.ContainsKey("T2") ? "1" : "0");
            t.Append(stored.ContainsKey("T6") && alarmsEnabled ? "1" : "0").Append(stored.ContainsKey("TB") && messagesEnabled ? "1" : "0");
            t.Append("10").Append("01");            // firmware version, current function
            t.Append(new string('0', 20));
            return t.ToString();
        }
    }
}

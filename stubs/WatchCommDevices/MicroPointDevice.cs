// Stand-in for the MicroPoint time clock: frames FE addr func ts size data ck F0, addr in BCD and
// ck the XOR of addr through data, kept to 7 bits. A link left idle after it opens gets the
// uncollected punches pushed with message number 0, each confirmed by the host before the next.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WatchCommDevices
{
    public class MicroPointDevice : Device
    {
        protected const byte Punch = 0, Done = 15, Invalid = 14;
        protected readonly Dictionary<byte, byte[]> stored = new Dictionary<byte, byte[]>();
        int savedPointer;

        public override byte[] Cut(List<byte> b)
        {
            int start = b.IndexOf(0xFE);
            if (start < 0) { b.Clear(); return null; }
            if (start > 0) b.RemoveRange(0, start);
            if (b.Count < 5 || b.Count < 7 + b[4]) return null;
            byte[] f = b.GetRange(0, 7 + b[4]).ToArray();
            b.RemoveRange(0, f.Length);
            return f;
        }

        protected virtual byte[] Frame(int addr, byte func, byte ts, IList<byte> data)
        {
            data = data ?? new byte[0];
            var f = new List<byte> { 0xFE, (byte)addr, func, ts, (byte)data.Count };
            f.AddRange(data);
            byte ck = 0;
            for (int i = 1; i < f.Count; i++) ck ^= f[i];
            f.Add((byte)(ck & 0x7F));
            f.Add(0xF0);
            return f.ToArray();
        }

        public override IEnumerable<byte[]> Greeting()
        {
            yield return PunchOrEnd(B(1), 0);
        }

        protected byte[] PunchOrEnd(int addr, byte ts)
        {
            if (Data.CollectPointer >= Data.Punches.Count)
                return Frame(addr, Done, ts, null);
            return Frame(addr, Punch, ts, PunchData(Data.Punches[Data.CollectPointer]));
        }

        /// <summary>A punch as the MicroPoint family sends it: card (8 BCD), DD MM YY hh mm, event.</summary>
        protected static byte[] PunchData(Punch p)
        {
            var d = new List<byte>();
            WriteBcd(d, long.Parse(p.Id), 8);
            d.AddRange(new[] { B(p.Time.Day), B(p.Time.Month), B(p.Time.Year % 100), B(p.Time.Hour), B(p.Time.Minute), (byte)0 });
            return d.ToArray();
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            return Handle(f[1], f[2], f[3], f.Skip(5).Take(f[4]).ToArray());
        }

        protected virtual IEnumerable<byte[]> Handle(int addr, byte func, byte ts, byte[] d)
        {
            DeviceData s = Data;
            switch (func)
            {
                case Done: // the host confirms the punch it got; the next one follows
                    if (s.CollectPointer < s.Punches.Count) s.CollectPointer++;
                    // A pushed punch is confirmed with its number 0; a punch asked for with any
                    // other number is answered under a new number.
                    yield return PunchOrEnd(addr, ts == 0 ? (byte)0 : (byte)(ts == 255 ? 1 : ts + 1));
                    yield break;
                case Invalid: // the punch at the pointer, kept
                    yield return PunchOrEnd(addr, ts);
                    yield break;
                case 40: // status
                    yield return Frame(addr, 112, ts, Status());
                    yield break;
                case 5: // date, time and DST
                    s.Now = new DateTime(2000 + D(d[2]), D(d[1]), D(d[0]), D(d[4]), D(d[5]), D(d[6]));
                    s.DstStart = d[7] == 0 ? (DateTime?)null : new DateTime(s.Now.Year, D(d[8]), D(d[7]));
                    s.DstEnd = d[9] == 0 ? (DateTime?)null : new DateTime(s.Now.Year, D(d[10]), D(d[9]));
                    break;
                case 12: savedPointer = s.CollectPointer; break;
                case 171: s.CollectPointer = savedPointer; break;
                case 21: // collect again: all, or from a date
                    if (d.Length == 0) s.CollectPointer = 0;
                    else
                    {
                        var from = new DateTime(2000 + D(d[2]), D(d[1]), D(d[0]));
                        int i = s.Punches.FindIndex(p => p.Time >= from);
                        s.CollectPointer = i < 0 ? s.Punches.Count : i;
                    }
                    break;
                case 2: // clear programming; types 1 and 6 hold the card list
                    if (d[0] == 1 || d[0] == 6) s.Credentials.Clear();
                    break;
                case Punch: // one card of the list, sent under the punch code
                case 170:
                    s.Credentials[Digits(d, 0, 10)] = "";
                    break;
                case 1: // remove one card
                    s.Credentials.Remove(Digits(d, 0, 10));
                    break;
                case 25: // a master
                    s.Masters[Digits(d, 0, 10)] = Digits(d, 10, 3);
                    break;
                case 4: // a holiday
                    s.Holidays.Add(new DateTime(s.Now.Year, D(d[1]), D(d[0])));
                    break;
                case 42: // card format, as last configured
                    byte[] format;
                    yield return Frame(addr, 114, ts, stored.TryGetValue(41, out format) ? format : System.Text.Encoding.ASCII.GetBytes("NNNNNNNNNNNN"));
                    yield break;
                default: // other programming is kept as it came
                    stored[func] = d;
                    break;
            }
            yield return Frame(addr, Done, ts, null);
        }

        protected byte[] Status()
        {
            DeviceData s = Data;
            var o = new List<byte> { B(1), B(0) };
            WriteBcd(o, 8000, 3);
            WriteBcd(o, s.Punches.Count - s.CollectPointer, 3);
            WriteBcd(o, 10000, 3);
            WriteBcd(o, s.Credentials.Count, 3);
            o.AddRange(new[] { B(16), B(1), (byte)0 });
            DateTime n = s.Now;
            o.AddRange(new[] { B(n.Day), B(n.Month), B(n.Year % 100), B(n.Hour), B(n.Minute) });
            while (o.Count < 52) o.Add(0);
            return o.ToArray();
        }
    }
}

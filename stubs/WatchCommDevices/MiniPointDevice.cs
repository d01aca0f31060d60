// Stand-in for the MiniPoint time clock: frames FE addr func size data ck F0 (no message number),
// ck the XOR of addr through data kept to 7 bits. The host reads the punch at the pointer (14,
// answered with the punch or 15 when there is none) and then removes it (15).
using System;
using System.Collections.Generic;
using System.Linq;

namespace WatchCommDevices
{
    public class MiniPointDevice : MicroPointDevice
    {
        const byte Status = 31, SetDate = 5, SetDst = 30, ConfigureCard = 32;

        public override byte[] Cut(List<byte> b)
        {
            int start = b.IndexOf(0xFE);
            if (start < 0) { b.Clear(); return null; }
            if (start > 0) b.RemoveRange(0, start);
            if (b.Count < 4 || b.Count < 6 + b[3]) return null;
            byte[] f = b.GetRange(0, 6 + b[3]).ToArray();
            b.RemoveRange(0, f.Length);
            return f;
        }

        protected override byte[] Frame(int addr, byte func, byte ts, IList<byte> data)
        {
            data = data ?? new byte[0];
            var f = new List<byte> { 0xFE, (byte)addr, func, (byte)data.Count };
            f.AddRange(data);
            byte ck = 0;
            for (int i = 1; i < f.Count; i++) ck ^= f[i];
            f.Add((byte)(ck & 0x7F));
            f.Add(0xF0);
            return f.ToArray();
        }

        public override IEnumerable<byte[]> Greeting()
        {
            yield break;
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            return Handle(f[1], f[2], 0, f.Skip(4).Take(f[3]).ToArray());
        }

        protected override IEnumerable<byte[]> Handle(int addr, byte func, byte ts, byte[] d)
        {
            DeviceData s = Data;
            switch (func)
            {
                case Status:
                    return new[] { Frame(addr, Punch, 0, MiniStatus()) };
                case Invalid: // the punch at the pointer, kept
                    return new[] { PunchOrEnd(addr, 0) };
                case Done: // the punch at the pointer is removed
                    if (s.CollectPointer < s.Punches.Count) s.CollectPointer++;
                    break;
                case SetDate: // DD MM YY weekday hh mm ss
                    s.Now = new DateTime(2000 + D(d[2]), D(d[1]), D(d[0]), D(d[4]), D(d[5]), D(d[6]));
                    break;
                case SetDst: // day and month of the start and of the end
                    s.DstStart = new DateTime(s.Now.Year, D(d[1]), D(d[0]));
                    s.DstEnd = new DateTime(s.Now.Year, D(d[3]), D(d[2]));
                    break;
                case ConfigureCard: // digits of the id, and whether it carries a check digit
                    stored[func] = d;
                    break;
                default:
                    return new[] { Frame(addr, Invalid, 0, null) };
            }
            return new[] { Frame(addr, Done, 0, null) };
        }

        // Counters in BCD, high byte first: record area, records to collect, card list; the clock
        // (DD MM YY hh mm), the checking type and the firmware version.
        byte[] MiniStatus()
        {
            DeviceData s = Data;
            var o = new List<byte>();
            WriteBcd(o, 8000, 2);
            WriteBcd(o, s.Punches.Count - s.CollectPointer, 2);
            o.Add(0);
            WriteBcd(o, 0, 2);
            o.AddRange(new byte[] { 0, 0 });
            DateTime n = s.Now;
            o.AddRange(new[] { B(n.Day), B(n.Month), B(n.Year % 100), B(n.Hour), B(n.Minute) });
            while (o.Count < 34) o.Add(0);
            byte[] card;
            o.Add(stored.TryGetValue(ConfigureCard, out card) ? card[1] : (byte)0);
            WriteBcd(o, 110, 2);
            return o.ToArray();
        }
    }
}

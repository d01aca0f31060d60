// Stand-in for the BioPoint time clock: the MicroPoint family's messages (see MicroPointDevice.cs)
// in frames FE addrHi addrLo func ts lenHi lenLo data ck F0, ck the XOR of addrHi through data,
// plus fingerprint templates kept by card (20 digits), one per answer when the host asks for them.
using System.Collections.Generic;
using System.Linq;

namespace WatchCommDevices
{
    public class BioPointDevice : MicroPointDevice
    {
        const byte Inquiry = 55, Template = 56, NextTemplate = 59, ExcludeTemplate = 62;
        int templateNext;

        public override byte[] Cut(List<byte> b)
        {
            int start = b.IndexOf(0xFE);
            if (start < 0) { b.Clear(); return null; }
            if (start > 0) b.RemoveRange(0, start);
            if (b.Count < 7 || b.Count < 9 + (b[5] << 8 | b[6])) return null;
            byte[] f = b.GetRange(0, 9 + (b[5] << 8 | b[6])).ToArray();
            b.RemoveRange(0, f.Length);
            return f;
        }

        protected override byte[] Frame(int addr, byte func, byte ts, IList<byte> data)
        {
            data = data ?? new byte[0];
            var f = new List<byte> { 0xFE, (byte)(addr >> 8), (byte)addr, func, ts, (byte)(data.Count >> 8), (byte)data.Count };
            f.AddRange(data);
            byte ck = 0;
            for (int i = 1; i < f.Count; i++) ck ^= f[i];
            f.Add(ck);
            f.Add(0xF0);
            return f.ToArray();
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            return Handle(f[1] << 8 | f[2], f[3], f[4], f.Skip(7).Take(f[5] << 8 | f[6]).ToArray());
        }

        protected override IEnumerable<byte[]> Handle(int addr, byte func, byte ts, byte[] d)
        {
            SortedDictionary<string, byte[]> t = Data.Templates;
            switch (func)
            {
                case Template: // a template comes in the layout it goes back out: counters, card, fingers, data
                    t[Digits(d, 4, 10)] = d;
                    return new[] { Frame(addr, NextTemplate, ts, null) };
                case Inquiry: // the templates, one per answer, each confirmed by the host
                    templateNext = 0;
                    return new[] { NextOrDone(addr, ts) };
                case NextTemplate:
                    return new[] { NextOrDone(addr, ts) };
                case ExcludeTemplate:
                    t.Remove(Digits(d, 0, 10));
                    return new[] { Frame(addr, Done, ts, null) };
                default:
                    return base.Handle(addr, func, ts, d);
            }
        }

        byte[] NextOrDone(int addr, byte ts)
        {
            if (templateNext >= Data.Templates.Count)
                return Frame(addr, Done, ts, null);
            return Frame(addr, Template, ts, Data.Templates.Values.ElementAt(templateNext++));
        }
    }
}

// Part of the stand-ins for the ZK devices (not vendor code): the packet framing shared by the
// zkemkeeper stand-in and the simulated device in stubs/ZKDevice, as lantavex's ZK2 class frames it:
// AA 01 cmd lenLo lenHi sessLo sessHi seq payload crcLo crcHi 55, len = payload + 3, CRC-16
// (reflected 0xA001, start 0) over the bytes from index 1 to the end of the payload.
using System;
using System.Net.Sockets;

namespace zkemkeeper
{
    internal static class ZKFrame
    {
        public const int HEADER_LEN = 8;

        public static ushort Crc(byte[] p, int start, int count)
        {
            ushort crc = 0;
            for (int i = start; i < start + count; i++)
            {
                crc ^= p[i];
                for (int k = 0; k < 8; k++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        public static byte[] Build(byte cmd, ushort sess, byte seq, byte[] payload)
        {
            byte[] p = new byte[HEADER_LEN + payload.Length + 3];
            int len = payload.Length + 3;
            p[0] = 0xAA; p[1] = 0x01; p[2] = cmd;
            p[3] = (byte)len; p[4] = (byte)(len >> 8);
            p[5] = (byte)sess; p[6] = (byte)(sess >> 8); p[7] = seq;
            Array.Copy(payload, 0, p, HEADER_LEN, payload.Length);
            ushort crc = Crc(p, 1, p.Length - 4);
            p[p.Length - 3] = (byte)crc;
            p[p.Length - 2] = (byte)(crc >> 8);
            p[p.Length - 1] = 0x55;
            return p;
        }

        /// <summary>
        /// Reads one whole packet; null when the peer closed or the start bytes are wrong.
        /// </summary>
        public static byte[] Read(Socket s)
        {
            byte[] h = ReadN(s, HEADER_LEN);
            if (h == null || h[0] != 0xAA || h[1] != 0x01)
                return null;
            byte[] rest = ReadN(s, h[3] | (h[4] << 8));
            if (rest == null)
                return null;
            byte[] p = new byte[h.Length + rest.Length];
            h.CopyTo(p, 0);
            rest.CopyTo(p, h.Length);
            return p;
        }

        private static byte[] ReadN(Socket s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Receive(b, got, n - got, SocketFlags.None)) <= 0)
                    return null;
            return b;
        }

        /// <summary>
        /// The payload of a packet, without its leading 0x00 byte.
        /// </summary>
        public static byte[] Data(byte[] p)
        {
            int len = (p[3] | (p[4] << 8)) - 4;
            byte[] d = new byte[Math.Max(len, 0)];
            Array.Copy(p, HEADER_LEN + 1, d, 0, d.Length);
            return d;
        }

        /// <summary>
        /// Device time: seconds since 2000 counting every month as 31 days.
        /// </summary>
        public static int EncodeTime(DateTime t)
        {
            return (((t.Year - 2000) * 12 * 31 + (t.Month - 1) * 31 + t.Day - 1) * 24 + t.Hour) * 3600 + t.Minute * 60 + t.Second;
        }

        public static DateTime DecodeTime(int t)
        {
            int s = t % 60, m = t / 60 % 60, h = t / 3600 % 24;
            t /= 86400;
            return new DateTime(2000 + t / 372, t / 31 % 12 + 1, t % 31 + 1, h, m, s);
        }
    }
}

// Stand-in for the Henry time clocks (Prisma, Hexa): frames 02 lenLo lenHi payload ck 03 with
// payload "IDX+CMD+ERR[+DATA]" in text, ck the XOR of the length bytes and the payload. Each
// answer repeats IDX and CMD; ERR is "00" or one of the clock's numeric error codes.
// Hexa takes commands only on a link logged in with its user: RA gives its RSA public key
// (base64 modulus]exponent), EA brings RSA("1]user]password]base64 AES key"), and from then on
// each payload is a 16-byte IV and the text AES-128-CBC encrypted, zero-filled to whole blocks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WatchCommDevices
{
    /// <summary>
    /// Plays a time clock over a byte stream: Cut takes one frame off the front of the receive
    /// buffer, dropping bytes before the 02 start byte, and Answer turns each frame into exactly
    /// one reply frame. Answer takes the plain or decrypted text payload, splits off the index and
    /// command, and passes the command to Handle, which reads or changes the shared DeviceData, the
    /// settings table and the link key. When the clock was built with an RSA key, every command
    /// except RA and EA gets NotLoggedIn until EA stores an AES key, and Connected clears that key
    /// for each new link. Answer reads the key before Handle runs, so the reply to EA still goes
    /// out unencrypted and only later frames are encrypted.
    /// </summary>
    public class HenryDevice : Device
    {
        const string UserNotRegistered = "22", NoRegisteredUsers = "21", IndexNotFound = "26", NotAuthorized = "04", NotLoggedIn = "09";
        readonly RSACryptoServiceProvider rsa;
        byte[] aesKey;
        public string User = "admin", Password = "123456";

        public HenryDevice(bool hexa)
        {
            if (hexa)
                rsa = new RSACryptoServiceProvider(1024);
        }

        public override void Connected()
        {
            aesKey = null;
        }
        readonly Dictionary<string, string> settings = new Dictionary<string, string>
        {
            { "LEITOR_BIOMETRIA", "M" }, { "LEITOR_CARTAO", "N" }, { "MODELO", "PRISMA" }, { "TIPO_COM", "T" }, { "MODE", "C" }
        };

        public override byte[] Cut(List<byte> b)
        {
            int start = b.IndexOf(0x02);
            if (start < 0) { b.Clear(); return null; }
            if (start > 0) b.RemoveRange(0, start);
            if (b.Count < 3) return null;
            // The library writes the low length byte as the low byte of (payload + 5) minus 5.
            int length = b[1] + (b[2] << 8);
            if (b[1] >= 251) length -= 256;
            if (b.Count < length + 5) return null;
            byte[] f = b.GetRange(0, length + 5).ToArray();
            b.RemoveRange(0, f.Length);
            return f;
        }

        public override IEnumerable<byte[]> Answer(byte[] f)
        {
            byte[] key = aesKey;
            byte[] payload = f.Skip(3).Take(f.Length - 5).ToArray();
            if (key != null)
                payload = Aes(key, payload.Take(16).ToArray(), false, payload.Skip(16).ToArray()).TakeWhile(b => b != 0).ToArray();
            string[] head = Latin(payload).Split(new[] { '+' }, 4);
            string data = head.Length > 3 ? head[3] : "";
            string result = null;
            string error = rsa != null && key == null && head[1] != "RA" && head[1] != "EA" ? NotLoggedIn : Handle(head[1], data, out result);
            string reply = head[0] + "+" + head[1] + "+" + error + (result == null ? "" : "+" + result);
            byte[] p = Encoding.GetEncoding(28591).GetBytes(reply);
            if (key != null)
            {
                byte[] iv = new byte[16];
                new Random().NextBytes(iv);
                p = iv.Concat(Aes(key, iv, true, p.Concat(new byte[(16 - p.Length % 16) % 16]).ToArray())).ToArray();
            }
            var o = new List<byte> { 0x02, (byte)p.Length, (byte)(p.Length >> 8) };
            o.AddRange(p);
            byte ck = 0;
            for (int i = 1; i < o.Count; i++) ck ^= o[i];
            o.Add(ck);
            o.Add(0x03);
            yield return o.ToArray();
        }

        static byte[] Aes(byte[] key, byte[] iv, bool encrypt, byte[] data)
        {
            using (Aes a = System.Security.Cryptography.Aes.Create())
            {
                a.Mode = CipherMode.CBC;
                a.Padding = PaddingMode.None;
                ICryptoTransform t = encrypt ? a.CreateEncryptor(key, iv) : a.CreateDecryptor(key, iv);
                return t.TransformFinalBlock(data, 0, data.Length);
            }
        }

        static string Latin(byte[] b)
        {
            return Encoding.GetEncoding(28591).GetString(b);
        }

        string Handle(string cmd, string d, out string r)
        {
            DeviceData s = Data;
            r = null;
            string[] f = d.Split(']');
            switch (cmd)
            {
                case "RA": // the public key the AES key of the link comes under
                    RSAParameters k = rsa.ExportParameters(false);
                    r = Convert.ToBase64String(k.Modulus) + "]" + Convert.ToBase64String(k.Exponent);
                    return "00";
                case "EA": // 1]user]password]AES key, RSA encrypted
                    string[] login = Latin(rsa.Decrypt(Convert.FromBase64String(d), false)).Split(']');
                    if (login[1] != User || login[2] != Password) return NotAuthorized;
                    aesKey = Convert.FromBase64String(login[3]);
                    return "00";
                case "EH": // clock and DST: dd/MM/yy HH:mm:ss]dd/MM/yy]dd/MM/yy
                    s.Now = DateTime.ParseExact(f[0], "dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture);
                    s.DstStart = f[1] == "00/00/00" ? (DateTime?)null : DateTime.ParseExact(f[1], "dd/MM/yy", CultureInfo.InvariantCulture);
                    s.DstEnd = f[2] == "00/00/00" ? (DateTime?)null : DateTime.ParseExact(f[2], "dd/MM/yy", CultureInfo.InvariantCulture);
                    return "00";
                case "RH":
                    r = s.Now.ToString("dd/MM/yy HH:mm:ss", CultureInfo.InvariantCulture) + "]" + ShortDate(s.DstStart) + "]" + ShortDate(s.DstEnd);
                    return "00";
                case "RQ": // counts: D fingerprints, U users, R records; other status items
                    switch (f[0])
                    {
                        case "D": r = "D]" + s.Templates.Count; break;
                        case "U": r = "U]" + s.Employees.Count; break;
                        case "R": r = "R]" + s.Punches.Count; break;
                        case "PRN": r = "PRN]O"; break;
                        case "QP": r = "QP]250]180]300"; break; // tickets left, roll length now and at most
                        default: r = f[0] + "]D"; break;
                    }
                    return "00";
                case "RR": // records: N]qty]from NSR, or D]qty]from date
                    return Records(f, out r);
                case "EC": // settings: KEY[value]KEY[value]...
                    foreach (string item in f.Where(x => x.Contains('[')))
                        settings[item.Substring(0, item.IndexOf('['))] = item.Substring(item.IndexOf('[') + 1);
                    return "00";
                case "RC":
                    r = string.Join("]", f.Where(k => k != "").Select(k => k + "[" + (settings.ContainsKey(k) ? settings[k] : "")));
                    return "00";
                case "EE": // employer: type]cpf/cnpj]cei]name]address
                    s.Employer = d;
                    return "00";
                case "RE":
                    if (s.Employer == "") return "20";
                    r = s.Employer;
                    return "00";
                case "EU": // 1+I[pis[name[bio[cards[card{card, A (change) or E (exclude)
                    return Employee(d.Substring(d.IndexOf('+') + 1).Split('['));
                case "RU": // 1]index or -2]pis
                    Employee e;
                    if (f[0] == "-2")
                    {
                        if (!s.Employees.TryGetValue(f[1].PadLeft(12, '0'), out e)) return UserNotRegistered;
                    }
                    else
                    {
                        int i = int.Parse(f[1]);
                        if (s.Employees.Count == 0) return NoRegisteredUsers;
                        if (i >= s.Employees.Count) return UserNotRegistered;
                        e = s.Employees.Values.ElementAt(i);
                    }
                    string[] cards = s.Credentials.Where(c => c.Value == e.Id).Select(c => c.Key).ToArray();
                    // An employee without cards is answered with three fields, as it was sent.
                    r = "1+" + e.Id + "[" + e.Name + "[" + e.Password + (cards.Length == 0 ? "" : "[" + cards.Length + "[" + string.Join("}", cards));
                    return "00";
                case "ES": // supervisors: n+I[cpf[login[password[reference[permissions... or 1+E[cpf
                    string[] m = d.Substring(d.IndexOf('+') + 1).Split('[');
                    if (m[0] == "E") return s.Masters.Remove(m[1]) ? "00" : UserNotRegistered;
                    for (int i = 1; i + 4 < m.Length; i += 5)
                        s.Masters[m[i]] = m[i + 1];
                    return "00";
                case "RS":
                    r = s.Masters.Count + "+" + string.Join("]", s.Masters.Keys);
                    return "00";
                case "ED": // templates: D]ref}1}finger{template (one more finger of ref), or E]ref
                    if (f[0] == "E") return s.Templates.Remove(f[1]) ? "00" : UserNotRegistered;
                    string reference = f[1].Substring(0, f[1].IndexOf('}'));
                    byte[] before;
                    s.Templates.TryGetValue(reference, out before);
                    s.Templates[reference] = (before ?? new byte[0]).Concat(Encoding.GetEncoding(28591).GetBytes(d.Substring(2))).ToArray();
                    return "00";
                case "RD": // L] list of references, or D]ref the templates of one reference
                    if (f[0] == "L")
                    {
                        r = "L]" + string.Join("]", s.Templates.Keys);
                        return "00";
                    }
                    byte[] t;
                    if (!s.Templates.TryGetValue(f[1], out t)) return IndexNotFound;
                    r = "D]" + Latin(t);
                    return "00";
                default:
                    return "10";
            }
        }

        static string ShortDate(DateTime? d)
        {
            return d.HasValue ? d.Value.ToString("dd/MM/yy", CultureInfo.InvariantCulture) : "00/00/00";
        }

        string Employee(string[] e)
        {
            // e: action, pis, name, biometric check, card count, cards
            string pis = e[1].PadLeft(12, '0');
            if (e[0] == "E")
            {
                if (!Data.Employees.Remove(pis)) return UserNotRegistered;
                foreach (var k in Data.Credentials.Where(c => c.Value == pis).Select(c => c.Key).ToList())
                    Data.Credentials.Remove(k);
                return "00";
            }
            if (e[0] == "I" && Data.Employees.ContainsKey(pis)) return "23";
            Data.Employees[pis] = new Employee { Id = pis, Name = e[2], Password = e[3] };
            if (e.Length > 5)
                foreach (string card in e[5].Split('}'))
                    Data.Credentials[card] = pis;
            return "00";
        }

        string Records(string[] f, out string r)
        {
            r = null;
            int qty = int.Parse(f[1]);
            List<Punch> p = Data.Punches;
            IEnumerable<Punch> chosen;
            if (f[0] == "N")
                chosen = p.Where(x => x.Nsr >= long.Parse(f[2]));
            else
            {
                DateTime from = DateTime.ParseExact(f[2], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                chosen = p.Where(x => x.Time >= from);
            }
            var list = chosen.Take(qty).ToList();
            r = list.Count + "]" + string.Join("\n", list.Select(x =>
                x.Nsr.ToString("000000000") + "3" + x.Time.ToString("ddMMyyyyHHmm", CultureInfo.InvariantCulture) + x.Id.PadLeft(12, '0')));
            return "00";
        }
    }
}

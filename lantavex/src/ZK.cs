/*
 * Drives networked devices that hold users and event logs, behind the NativeDevice base, in two
 * ways. ZK and ZK1 go through the zkemkeeper COM SDK: an operation connects with Connect_Net,
 * mostly disables the device while reading or writing, re-enables it and disconnects. ZK2 speaks a
 * framed binary protocol over its own TCP socket for info, time, events and user upload, keeping a
 * socket, a session id and a sequence byte on the instance. Its operations follow the order
 * Connect, Enable, one or more SendRecv exchanges, Disable, Disconnect, while its GetUsers still
 * uses the SDK. Data moves as Newtonsoft JSON objects keyed by names such as codigo and datahora.
 */
using System;
using System.Net;
using System.Threading;
using System.Text;
using System.Data;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using WatchComm;

namespace lantavex
{
    /// <summary>
    /// Holds the device address from configuration and one SDK object, and implements SetIP,
    /// GetInfo, GetTime and SetTime through the SDK. ZK1 inherits all four, while ZK2 replaces
    /// GetInfo, GetTime and SetTime with its socket protocol.
    /// </summary>
    public abstract class ZK : NativeDevice
    {

        /// <summary>
        /// Turns an SDK error code, as read with GetLastError, into text for log messages. Codes -6
        /// to -9 and any code not listed give "Unknown".
        /// </summary>
        public static string GetErrorMessage(int err)
        {
            switch (err)
            {
                case 0: return "Connected successfully";
                case 1: return "Correct operation";
                case 4: return "Parameter error";
                case 101: return "Buffer allocation error";
                case 102: return "repeat invoking";
                case -1: return "The SDK is not initialized and needs to be reconnected";
                case -2: return "File read/write error";
                case -3: return "Wrong size";
                case -4: return "Insufficient space";
                case -5: return "Data already exists";
                case -6: 
                case -7: 
                case -8: 
                case -9: return "Unknown";
                case -10: return "The length of transmitted data is incorrect";
                case -100: return "Not supported or the data does not exist";
                case -201: return "Device is busy";
                case -199: return "New Mode";
                case -103: return "device send back error of face version error";
                case -102: return "face template version error, like 8.0 face template send to 7.0 device";
                case -101: return "malloc memory failed";
                default:
                    return "Unknown";
            }
        }

        // Comandos
        protected zkemkeeper.CZKEMClass czk = null;
        /// <summary>
        /// Device number passed to every SDK call; it is static, so all instances address number 1.
        /// </summary>
        protected static int MachineNumber = 1;

        /// <summary>
        /// Both "ip" and "porta" must be present in the configuration, because GetValue returns
        /// null for a missing key and ToString on null throws. The port stays a string, and each
        /// method parses it with int.Parse, so a non-numeric value only fails when the first
        /// operation runs.
        /// </summary>
        public ZK(JObject c) : base(c)
        {
            // Parse na entrada de configuração
            this.ip = c.GetValue("ip").ToString();
            this.port = c.GetValue("porta").ToString();
            czk = new zkemkeeper.CZKEMClass();
        }

        /// <summary>
        /// Connects to the configured address, not to newip, writes newip into the device while it
        /// is disabled, and refreshes its data. this.ip is not updated, so later calls on the same
        /// object still target the old address. Returns -1 on connection failure and 0 otherwise;
        /// the SDK calls' own results do not affect the return.
        /// </summary>
        public override Int32 SetIP(string newip)
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip+":"+this.port);
                return -1;
            }
            // Programar o dispositivo
            czk.EnableDevice(ZK.MachineNumber, false);
            czk.SetDeviceIP(ZK.MachineNumber, newip);
            czk.RefreshData(ZK.MachineNumber);
            czk.EnableDevice(ZK.MachineNumber, true);

            czk.Disconnect();
            
            return 0;
        }

        public override void GetInfo(JObject info)
        {
            string SDKVersion = null;
            // The SDK version is read before connecting, so "sdk" is added to info even when the
            // connection below fails.
            czk.GetSDKVersion(ref SDKVersion);

            // Informar as caracteristicas
            info.Add("sdk", SDKVersion);

            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return;
            }

                string firm = "";
                string cod = "";
                string plat = "";
                string sn = "";
                string producter = "";
                string devicename = "";
                string producttime = "";
                string version = "";

                // The device stays disabled while the queries run and is re-enabled before
                // disconnecting. Only after disconnecting are the results copied into info.
                czk.EnableDevice(ZK.MachineNumber, false);

                czk.GetSysOption(ZK.MachineNumber, "~ZKFPVersion", out version);
                czk.GetSysOption(ZK.MachineNumber, "ZKFaceVersion", out version);
                czk.GetVendor(ref producter);
                czk.GetProductCode(MachineNumber, out devicename);
                czk.GetDeviceMAC(MachineNumber, ref cod);
                czk.GetFirmwareVersion(ZK.MachineNumber, ref firm);
                czk.GetPlatform(ZK.MachineNumber, ref plat);
                czk.GetSerialNumber(MachineNumber,out sn);
                czk.GetDeviceStrInfo(MachineNumber,1, out producttime);
                czk.EnableDevice(ZK.MachineNumber, true);

                czk.Disconnect();

                // JObject.Add throws if info already holds a property of the same name, so the
                // caller must pass an object without these keys.
                info.Add("Firmver", firm);
                info.Add("Mac", cod);
                info.Add("Platform", plat);
                info.Add("SN", sn);
                info.Add("Producter", producter);
                info.Add("DeviceName", devicename);
                info.Add("ProductTime", producttime);
        }

        /// <summary>
        /// Returns DateTime.MinValue both when the connection fails and when GetDeviceTime reports
        /// failure, so callers test for that value rather than catch an exception. The six parts
        /// come straight from the device, and an out-of-range part makes the DateTime constructor
        /// throw.
        /// </summary>
        public override DateTime GetTime()
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return DateTime.MinValue;
            }

            int  year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            if (!czk.GetDeviceTime(MachineNumber, ref year, ref month, ref day, ref hour, ref minute, ref second))
                return DateTime.MinValue;
            czk.Disconnect();
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// The target time is the host's local clock shifted by diff hours; for example, diff = -3
        /// at 12:00 local gives 09:00 on the device. result starts true after a successful
        /// connection and turns false only if SetDeviceTime2 fails.
        /// </summary>
        public override bool SetTime(Int32 diff)
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return false;
            }

            DateTime now = DateTime.Now;
            now = now.AddHours(diff);
            int y = Convert.ToInt32(now.Year.ToString());
            int M = Convert.ToInt32(now.Month.ToString());
            int d = Convert.ToInt32(now.Day.ToString());
            int h = Convert.ToInt32(now.Hour.ToString());
            int m = Convert.ToInt32(now.Minute.ToString());
            int s = Convert.ToInt32(now.Second.ToString());

            if (!czk.SetDeviceTime2(ZK.MachineNumber,y,M,d,h,m,s) ) result = false;
            czk.Disconnect();

            return result;
        }
    }

    /// <summary>
    /// Uses the SDK for every operation, with the SSR_ calls for user upload and download. Both
    /// biometric methods do nothing and return 0.
    /// </summary>
    public class ZK1 : ZK
    {
        public ZK1(JObject c) : base(c)
        {
        }

        /// <summary>
        /// Connects once, then Utils.jsonIter hands each user to SendUser with the results array as
        /// context. Each user's outcome is recorded through AddResult, and the method returns ret
        /// as jsonIter leaves it.
        /// </summary>
        public override int SendUsers(JArray users, JArray results)
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return -1;
            }
            // Programar o dispositivo
            int ret = 0;
            object[] context = new object[] { results};
            Utils.jsonIter(users, SendUser, context, ref ret);
            
            czk.Disconnect();
            return ret;
        }

        /// <summary>
        /// Records 130 and skips the user when codigo or nome is missing. Otherwise it records 0
        /// when SSR_SetUserInfo succeeds, and 600 with the SDK error text logged when it fails.
        /// Every path returns 0, and count is not touched here.
        /// </summary>
        protected int SendUser(JObject user, object[] context, ref int count)
        {
            JArray results = (JArray)context[0];

            string[] elements = new string[] { "codigo", "nome" };
            foreach (string elem in elements)
                if (!user.ContainsKey(elem))
                {
                    AddResult(user, results, 130);
                    return 0;
                }

            // Parser
            // letras - privillege	== 0 NORMAL USER
            // numeros- privillege == 14 ADMIN USER
            int privilege = 0;
            int ret = 0;
            string codigo = user.GetValue("codigo").ToString();
            string nome = user.GetValue("nome").ToString();
            string senha = "";
            string cracha = "";
            // senha and cracha are optional; when they are absent, empty strings are sent.
            if (user.ContainsKey("senha") && user.GetValue("senha") != null)
                senha = user.GetValue("senha").ToString();
            if (user.ContainsKey("cracha") && user.GetValue("cracha") != null)
                cracha = user.GetValue("cracha").ToString();
            // Every user is written with privilege 0 and enabled set to true.
            bool enabled = true;

            // Each user gets its own cycle of disable, write, RefreshData and enable. The card
            // number is set first so that the following SSR_SetUserInfo call stores it with this
            // user.
            czk.EnableDevice(ZK.MachineNumber, false);
            czk.SetStrCardNumber(cracha);
            if (czk.SSR_SetUserInfo(ZK.MachineNumber, codigo, nome, senha, privilege, enabled))
            {
                AddResult(user, results, 0);
            }
            else
            {
                czk.GetLastError(ref ret);
                verboseERROR("Erro ao tentar inserir usuario: " + ZK.GetErrorMessage(ret));
                AddResult(user, results, 600);
            }
            czk.RefreshData(ZK.MachineNumber);
            czk.EnableDevice(ZK.MachineNumber, true);

            return 0;
        }

        /// <summary>
        /// Returns null when the connection fails, and an empty array when ReadAllUserID fails or
        /// the device has no users. ReadAllUserID loads the user table into the SDK, and each
        /// SSR_GetAllUserInfo call yields the next user until it returns false. GetStrCardNumber
        /// then reads that user's card.
        /// </summary>
        public override JArray GetUsers()
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return null;
            }

            int ret = 0, privilege = 0;
            string codigo = "", name = "", cardnumber = "", password = "";
            bool enabled = false;
            JArray users = new JArray();

            czk.EnableDevice(ZK.MachineNumber, false);

            if (czk.ReadAllUserID(ZK.MachineNumber))
            {
                while (czk.SSR_GetAllUserInfo(ZK.MachineNumber, out codigo, out name, out password, out privilege, out enabled))
                {
                    czk.GetStrCardNumber(out cardnumber);

                    JObject user = new JObject();
                    users.Add(user);

                    user.Add("codigo", codigo);
                    user.Add("nome", name);
                    user.Add("senha", password);
                    user.Add("cracha", cardnumber);
                    user.Add("privilegio", privilege);
                }
            }
            else
            {
                // Only a non-zero code is logged; either way the returned array stays empty.
                czk.GetLastError(ref ret);
                if (ret != 0)
                    verboseERROR("Erro ao tentar recuperar usuario: " + ZK.GetErrorMessage(ret));
            }

            czk.EnableDevice(ZK.MachineNumber, true);

            czk.Disconnect();
            return users;
        }

        /// <summary>
        /// Appends one object per log record to offs, holding codigo and datahora. It returns
        /// offs.Count on success, -1 when the connection fails, -2 when the log read fails with a
        /// non-zero SDK error, and 0 when it fails with error 0. The count is taken from offs, so
        /// entries already there before the call are included.
        /// </summary>
        public override int GetEvents(JArray offs)
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return -1;
            }

            // Obtem os atributos
            string codigo = "";
            int verifymode = 0, inout = 0, eventtype = 0, dw = 0, year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            int ret = 0;
            if (czk.ReadGeneralLogData(ZK.MachineNumber))
            {
                while (czk.SSR_GetGeneralLogData(ZK.MachineNumber,
                    out codigo, out verifymode, out inout, out eventtype, out year, out month, out day, out hour,
                    out minute, out second, ref dw))
                {
                    JObject o = new JObject();
                    o.Add("codigo", codigo);
                    // Parts are not zero-padded, so 5 March 2020 08:07:09 becomes "2020-3-5
                    // 8:7:9", unlike the padded format ZK2 produces.
                    o.Add("datahora", year.ToString() + "-" + month.ToString() + "-"
                        + day.ToString() + " " + hour.ToString() + ":" + minute.ToString() + ":" + second.ToString());

                    offs.Add(o);
                }
                ret = offs.Count;
            }
            else
            {
                czk.GetLastError(ref ret);
                if (ret != 0)
                {
                    verboseERROR("Falha ao tentar realizar coleta: " + ZK.GetErrorMessage(ret));
                    ret = -2;
                }
            }

            czk.EnableDevice(ZK.MachineNumber, true);

            czk.Disconnect();

            return ret;
        }

        /// <summary>
        /// Biometric transfer is not performed here; both methods return 0 without touching their
        /// arguments.
        /// </summary>
        public override int SendBio(JArray users, JArray results)
        {
             return 0;
        }

        public override int GetBio(JArray users)
        {
            return 0;
        }
    }

    /// <summary>
    /// Talks to the device through its own TCP socket and framed packets. sock, session and seq are
    /// per-instance connection state that Connect, Enable, SendRecv, Disable and Disconnect read
    /// and update.
    /// </summary>
    public class ZK2 : ZK
    {

        public Socket sock = null;
        /// <summary>
        /// Session id taken from the Enable reply and sent in every later header; Disable sets it
        /// back to 0.
        /// </summary>
        public ushort session = 0;
        /// <summary>
        /// Incremented by SendRecv before each packet. Nothing resets it, so it keeps counting
        /// across connections and wraps from 255 to 0.
        /// </summary>
        public byte seq = 0;

        /// <summary>
        /// Two-entry table that lets CrcIbmRound apply the XOR with 0xA001 only when the bit being
        /// shifted out is 1.
        /// </summary>
        static ushort[] crcTbl = new ushort[] { 0x0000, 0xA001 };
        static byte START_BLOCK_1 = 0xAA;
        static byte START_BLOCK_2 = 01;
        static byte CMD_RESPONSE = 200;
        static byte CMD_INIT = 0x76;
        static byte CMD_FINALIZE = 0x02;
        static byte CMD_SET_INFO = 0x03;
        static byte CMD_GET_INFO = 0x04;
        static byte CMD_GET_EVENTS = 0x08;
        static byte CMD_SEND_USER = 0x07;
        static byte CMD_REFRESH = 0x19;
        /// <summary>
        /// Number of 32-bit columns in each event row. The COLUMN_ constants are 1-based positions,
        /// so a column's byte offset within a row is 4 * (column - 1).
        /// </summary>
        static byte SIZE_COLUMNS_EVENTS = 7;
        static byte COLUMN_CARD_NO = 1;
        static byte COLUMN_PIN = 2;
        static byte COLUMN_VERIFIED = 3;
        static byte COLUMN_DOOR_ID = 4;
        static byte COLUMN_EVENT_TYPE = 5;
        static byte COLUMN_IN_OUT_STATE = 6;
        static byte COLUMN_TIME_SECOND = 7;
        static byte END_BYTE = 0x55;

        /// <summary>
        /// Byte positions inside the 8-byte header, in order: two start bytes, command, 16-bit
        /// length (low, then high), 16-bit session (low, then high), and sequence.
        /// </summary>
        static int HEADER_START_1 = 0;
        static int HEADER_START_2 = 1;
        static int HEADER_CMD = 2;
        static int HEADER_LLEN = 3;
        static int HEADER_HLEN = 4;
        static int HEADER_LSESS = 5;
        static int HEADER_HSESS = 6;
        static int HEADER_SEQ = 7;
        static int HEADER_LEN = 8;
        /// <summary>
        /// Two checksum bytes follow the data, and the end byte after them makes the trailer three
        /// bytes long.
        /// </summary>
        static int CHECKSUM_LEN = 2;

        /// <summary>
        /// Equals the 8-byte header plus 11 more bytes that come before the first row.
        /// </summary>
        static int DATA_INIT_EVENTS = 19;




        /// <summary>
        /// One bit step of a reflected CRC: shift right, then XOR in the table entry picked by the
        /// bit shifted out. Eight steps process one byte.
        /// </summary>
        private static void CrcIbmRound(ref ushort crc)
        {
            crc = (ushort)((crc >> 1) ^ crcTbl[crc & 1]);
        }

        /// <summary>
        /// Fills the last three bytes of pack in place with the CRC low byte, the CRC high byte,
        /// then END_BYTE. The CRC starts at 0 and covers bytes 1 through Length - 4, so the first
        /// start byte is excluded. A 12-byte packet has indices 1 to 8 processed and indices 9, 10
        /// and 11 written. The array must already have room for the trailer; a null array is left
        /// alone.
        /// </summary>
        private static void Checksum(byte[] pack)
        {
            ushort crc = 0;

            if (pack == null)
                return;

            for (int i = 1, j = pack.Length - 4; j > 0; j--, i++)
            {
                crc ^= pack[i];

                for (int k = 0; k < 8; k++)
                    CrcIbmRound(ref crc);
            }

            pack[pack.Length - CHECKSUM_LEN] = (byte)(crc >> 8);
            pack[pack.Length - CHECKSUM_LEN - 1] = (byte)(crc & 0xff);
            pack[pack.Length - 1] = END_BYTE;
        }

        /// <summary>
        /// Packs a date into seconds on a calendar where every month has 31 days and years count
        /// from 2000. The value is not true elapsed seconds, but it round-trips exactly through
        /// DecodeZKTime. Example: 2020-03-15 10:20:30 gives (20*372 + 2*31 + 14) * 86400 + 37230 =
        /// 7516 * 86400 + 37230 = 649,419,630. The result fits in an int only up to about 2066, and
        /// years before 2000 give negative values.
        /// </summary>
        public static int encodeZKTime(DateTime dt)
        {
            int year = dt.Year;
            int month = dt.Month;
            int day = dt.Day;
            int hour = dt.Hour;
            int minute = dt.Minute;
            int second = dt.Second;
            int d = ((year - 2000) * 12 * 31 + ((month - 1) * 31) + day - 1) *
                    (24 * 60 * 60) + (hour * 60 + minute) * 60 + second;
            return d;
        }

        /// <summary>
        /// Reverses encodeZKTime by peeling off seconds, minutes, hours, 31-day days, 12 months and
        /// the year in turn. For example, 649,419,630 yields 30 s, 20 min, 10 h, day 15, month 3,
        /// year 2020. A negative input, or a day past the month's real length such as 31 in April,
        /// makes the DateTime constructor throw.
        /// </summary>
        public static DateTime DecodeZKTime(int zktime)
        {
            int second = zktime % 60;
            zktime /= 60;
            int minute = zktime % 60;
            zktime /= 60;
            int hour = zktime % 24;
            zktime /= 24;
            int day = zktime % 31 + 1;
            zktime /= 31;
            int month = 1 + zktime % 12;
            zktime /= 12;
            int year = zktime + 2000;
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Builds one frame, sends it and collects the reply. The frame is the header, then the
        /// data, then the checksum and end byte that Checksum adds. The length field counts the
        /// data plus the three trailer bytes, so a one-byte payload gives length 4 in a 12-byte
        /// frame. Returns the raw reply bytes, header included, or null when nothing arrived or a
        /// SocketException occurred.
        /// </summary>
        public static byte[] SendRecv(Socket socket, byte cmd, ushort sess, ref byte seq, byte[] data)
        {
            // seq is incremented before use and written back through ref, so the caller's field
            // matches the number carried in this frame.
            seq++;

            // Monta pacote
            byte[] header = new byte[HEADER_LEN];
            int packlen = HEADER_LEN + data.Length + CHECKSUM_LEN + 1;
            byte[] pack = new byte[packlen];

            int restot = data.Length + CHECKSUM_LEN + 1;
            byte[] recv = null;

            header[HEADER_START_1] = START_BLOCK_1;
            header[HEADER_START_2] = START_BLOCK_2;
            header[HEADER_CMD] = cmd;
            header[HEADER_LLEN] = (byte)(0xFF & restot);
            header[HEADER_HLEN] = (byte)(0xFF & (restot >> 8));
            header[HEADER_LSESS] = (byte)(0xFF & sess);
            header[HEADER_HSESS] = (byte)(sess >> 8);
            header[HEADER_SEQ] = seq;

            int i = 0;

            // Copia o cabeçalho para o pacote
            for (; i < HEADER_LEN; i++)
                pack[i] = header[i];

            // Copia os dados para o pacote
            for (int j = 0; j < data.Length; j++, i++)
                pack[i] = data[j];

            // Calcula o checksum do pacote
            Checksum(pack);

            try
            {
                // Envia um pacote e espera a resposta
                socket.Send(pack);

                int tot = 0;
                int k = 0;
                int av = 0, av_ant = 0, timeout_packs = 0;
                // Polls every 100 ms for at most 50 rounds (about 5 s), treating growth of
                // socket.Available as new bytes. Once some bytes have arrived, more than 10 rounds
                // in a row without growth (over 1 s of quiet) end the wait early. Nothing is read
                // inside the loop, so tot tracks the total buffered.
                do
                {
                    System.Threading.Thread.Sleep(100);

                    k++;
                    av = socket.Available;
                    if (av > av_ant)
                    {
                        tot += av - av_ant;
                        timeout_packs = 0;
                    }
                    else timeout_packs++;
                    av_ant = av;

                    if (tot > 0 && timeout_packs > 10)
                    {
                        break;
                    }

                } while (k < 50);

                if (tot <= 0)
                    return null;  // TIMEOUT

                recv = new byte[tot];
                socket.Receive(recv);

            }
            catch (SocketException)
            {
                return null;
            }
            return recv;
        }


        /// <summary>
        /// Construtor.
        /// </summary>
        public ZK2(JObject c) : base(c)
        {
        }

        /// <summary>
        /// Conecta com o dispositivo.
        /// </summary>
        /// <returns>0 - Em caso de sucesso, outro valor - Falha.</returns>
        public Int32 Connect()
        {
            byte[] bytes = new byte[1024];

            // Connect to a remote device.
            try
            {
                // Resolve nome
                IPHostEntry ipHostInfo = Dns.GetHostEntry(this.ip);
                // Resolving through DNS lets the configured value also be a host name. The first
                // address returned is used, whatever its family, and any failure, including a
                // non-numeric port, returns -1.
                IPAddress ipAddress = ipHostInfo.AddressList[0];
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, int.Parse(this.port));

                sock = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // Connect to the remote endpoint.  
                sock.Connect(remoteEP);

            }
            catch (Exception e)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port + " - " + e.ToString());
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns -1 when there is no socket, otherwise shuts down both directions and closes it.
        /// sock is cleared only on success, so after a -2 it still refers to the old socket.
        /// </summary>
        public Int32 Disconnect()
        {
            if (sock == null)
                return -1;

            try
            {
                // Release the socket.  
                sock.Shutdown(SocketShutdown.Both);
                sock.Close();
                sock = null;
            }
            catch (Exception e)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port + " - " + e.ToString());
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Needs a connected socket and returns -1 otherwise. It sends CMD_INIT with a single zero
        /// byte and the current session, then takes the new session id from reply bytes 5 and 6,
        /// low byte first. -2 means no reply arrived.
        /// </summary>
        public Int32 Enable()
        {
            if (sock == null || !sock.Connected)
                return -1;

            try
            {
                byte[] recv = SendRecv(sock, CMD_INIT, this.session, ref this.seq, new byte[1]);
                if (recv == null)
                {
                    verboseERROR("Falha de comunicação");
                    return -2;
                }
                session = recv[HEADER_LSESS];
                session += (ushort)(recv[HEADER_HSESS] << 8);
            }
            catch (SocketException)
            {
                verboseERROR("Falha de comunicação");
                return -3;
            }

            return 0;
        }

        /// <summary>
        /// Sends CMD_FINALIZE and resets session to 0 whether or not a reply came back; only a
        /// SocketException gives -2.
        /// </summary>
        public Int32 Disable()
        {
            if (sock == null || !sock.Connected)
                return -1;

            try
            {
                SendRecv(sock, CMD_FINALIZE, this.session, ref this.seq, new byte[1]);
                session = 0;
            }
            catch (SocketException)
            {
                verboseERROR("Falha de comunicação");
                return -2;
            }

            return 0;
        }

        /// <summary>
        /// Requests the six names in items as one comma-separated list after a leading zero byte,
        /// such as "\0DateTime,~Platform,...,FirmVer". It then copies each name=value pair of the
        /// reply into jinfo. The reply text starts one byte after the header and is len - 4 bytes
        /// long, which drops that byte and the three trailer bytes. A frame too short for this is
        /// rejected.
        /// </summary>
        public override void GetInfo(JObject jinfo)
        {
            string[] items = new string[] { "DateTime", "~Platform", "~SerialNumber", "~DeviceName", "MAC", "FirmVer" };
            int ret;
            int i = 0;

            ret = Connect();

            if (ret == 0)
                ret = this.Enable();

            if (ret != 0)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port);
                return;
            }

            string cmd = items[i++];
            for (; i < items.Length; i++)
                cmd += "," + items[i];

            byte[] msg = Encoding.ASCII.GetBytes(cmd);
            byte[] data = new byte[msg.Length + 1];

            // Monta o pacote
            i = 0;
            data[i++] = 0x00;
            foreach (byte b in msg)
                data[i++] = b;

            byte[] recv = SendRecv(sock, CMD_GET_INFO, this.session, ref this.seq, data);
            if (recv == null)
            {
                verboseERROR("Falha de comunicação");
                Disable();
                Disconnect();
                return;
            }
            if (recv.Length < HEADER_LEN + 1)
            {
                verboseERROR("Falha de comunicação");
                Disable();
                Disconnect();
                return;
            }
            // len is the reply's length field, which, like the request's, counts the payload plus
            // the checksum and end byte. For example, len 40 in a 48-byte frame gives 36 text
            // bytes starting at index 9, and the bounds test 9 + 36 = 45 <= 48 passes.
            ushort len = (ushort)(recv[HEADER_LLEN] + (recv[HEADER_HLEN] << 8));
            if (len < 4 || HEADER_LEN + 1 + (len - 4) > recv.Length)
            {
                verboseERROR("Falha de comunicação");
                Disable();
                Disconnect();
                return;
            }
            string str = Encoding.ASCII.GetString(recv, HEADER_LEN + 1, len - 4);

            // Pairs without '=' are skipped, and only the text between the first and second '=' is
            // kept. A name already present in jinfo makes JObject.Add throw.
            string[] vals = str.Split(new[] { ',' });
            foreach (string val in vals)
            {
                string[] item_val = val.Split(new[] { '=' });
                if (item_val.Length < 2)
                    continue;
                jinfo.Add(item_val[0], item_val[1]);
            }

            Disable();

            Disconnect();

        }        

        /// <summary>
        /// Runs a full GetInfo session and decodes its DateTime item. It returns DateTime.MinValue
        /// when that item is missing, as after a connection failure, and a non-numeric value makes
        /// Int32.Parse throw.
        /// </summary>
        public override DateTime GetTime()
        {
            JObject info = new JObject();
            this.GetInfo(info);
            if (!info.ContainsKey("DateTime"))
                return DateTime.MinValue;

            int zktime = Int32.Parse(info.GetValue("DateTime").ToString());
            return DecodeZKTime(zktime);
        }

        /// <summary>
        /// Encodes the host's local time shifted by diff hours and sends it as
        /// "DateTime=&lt;value&gt;" with CMD_SET_INFO. Returns true whenever any reply arrived,
        /// whatever it contains.
        /// </summary>
        public override bool SetTime(Int32 diff)
        {
            int ret;

            ret = Connect();
            if (ret == 0)
                ret = Enable();

            if (ret != 0)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port);
                return false;
            }

            DateTime now = DateTime.Now;
            DateTime newdate = now.AddHours(diff);

            int zktime = encodeZKTime(newdate);
            string cmd = "DateTime=" + zktime;

            byte[] msg = Encoding.ASCII.GetBytes(cmd);
            byte[] data = new byte[msg.Length + 1];

            // Monta o pacote
            int i = 0;
            data[i++] = 0x00;
            foreach (byte b in msg)
                data[i++] = b;

            byte[] recv = SendRecv(sock, CMD_SET_INFO, this.session, ref this.seq, data);

            Disable();

            Disconnect();

            return recv != null;
        }

        /// <summary>
        /// Sends the fixed request below with CMD_GET_EVENTS and turns each complete row of the
        /// reply into an object with codigo, cracha and datahora. It then sends CMD_REFRESH with
        /// payload 00 05 and ignores that reply. Returns offs.Count, so rows the caller had already
        /// added are counted too.
        /// </summary>
        public override Int32 GetEvents(JArray offs)
        {
            int ret = Connect();
            if (ret == 0)
                ret = Enable();
            if (ret != 0)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port);
                return -1;
            }


            byte[] val = new byte[] {
                0x00,
                0x05,
                0x07,
                0x01,0x02,0x03,0x04,0x05,0x06,0x07,
                0x01,
                0x01,
                0x00
                              };
            byte[] recv = SendRecv(sock, CMD_GET_EVENTS, this.session, ref this.seq, val);
            // Rows start at DATA_INIT_EVENTS and hold the requested columns in order, each a
            // 32-bit little-endian value; they end before the checksum and end byte.
            if (recv != null && recv.Length >= HEADER_LEN)
            {
                // end stops the rows before the trailer: the header length plus the length field
                // minus the three trailer bytes, capped at the bytes actually received. Example: a
                // length field of 60 gives end 65, so one row fits at bytes 19 to 46. The next row
                // would need bytes up to 75 and is not read, so a partial row is never decoded.
                int end = Math.Min(recv.Length, HEADER_LEN + recv[HEADER_LLEN] + (recv[HEADER_HLEN] << 8) - CHECKSUM_LEN - 1);
                for (int i = DATA_INIT_EVENTS; i + 4 * SIZE_COLUMNS_EVENTS <= end; i += 4 * SIZE_COLUMNS_EVENTS)
                {
                    JObject o = new JObject();
                    // Within a row, the PIN sits at byte offset 4, the card number at offset 0 and
                    // the time at offset 24, following the COLUMN_ positions.
                    o.Add("codigo", BitConverter.ToUInt32(recv, i + 4 * (COLUMN_PIN - 1)).ToString());
                    o.Add("cracha", BitConverter.ToUInt32(recv, i + 4 * (COLUMN_CARD_NO - 1)).ToString());
                    o.Add("datahora", DecodeZKTime((int)BitConverter.ToUInt32(recv, i + 4 * (COLUMN_TIME_SECOND - 1))).ToString("yyyy-MM-dd HH:mm:ss"));
                    offs.Add(o);
                }
            }

            // The refresh is sent whether or not the event read returned anything.
            byte[] ans = new byte[] { 0x00, 0x05 };
            recv = SendRecv(sock, CMD_REFRESH, this.session, ref this.seq, ans);

            Disable();

            Disconnect();

            return offs.Count;
        }
        
        /// <summary>
        /// Uses one Connect and Enable session for the whole batch. SendUser writes each user in
        /// its own SendRecv exchange, and the session closes only after every user has been tried.
        /// </summary>
        public override Int32 SendUsers(JArray users, JArray results)
        {
            int ret = Connect();
            if (ret == 0)
                ret = Enable();
            if (ret != 0)
            {
                verboseERROR("Falha ao tentar conectar " + ip + ":" + port);
                return -1;
            }

            // Programar o dispositivo
            ret = 0;
            object[] context = new object[] { results };
            Utils.jsonIter(users, SendUser, context, ref ret);

            Disable();

            Disconnect();

            return ret;
        }

        /// <summary>
        /// Records 130 and skips the user when codigo or cracha is missing or null. Otherwise it
        /// sends one CMD_SEND_USER frame and records 600 when no reply came, 0 when any reply came.
        /// Every path returns 0.
        /// </summary>
        protected int SendUser(JObject user, object[] context, ref int count)
        {
            JArray results = (JArray)context[0];

            string[] elements = new string[] { "codigo", "cracha" };
            foreach (string elem in elements)
                if (!user.ContainsKey(elem) || user.GetValue(elem) == null )
                {
                    AddResult(user, results, 130);
                    return 0;
                }

            string cracha = user.GetValue("cracha").ToString();
            // Only the last five characters of the card are sent, so "1234567" becomes "34567";
            // shorter values pass unchanged.
            if (cracha.Length > 5)
                cracha = cracha.Substring(cracha.Length - 5);
            string codigo = user.GetValue("codigo").ToString();
            string senha = "";
            if (user.ContainsKey("senha") && user.GetValue("senha") != null)
                senha = user.GetValue("senha").ToString();

            // Fields are tab-separated name=value text after a leading NUL, for example
            // "\0CardNo=34567\tPin=12\tPassword=" for an empty password. Because of
            // Encoding.Default, the bytes for non-ASCII characters depend on the host's default
            // encoding.
            byte[] data = Encoding.Default.GetBytes("\0CardNo=" + cracha + "\tPin=" + codigo + "\tPassword=" + senha);

            byte[] recv = SendRecv(sock, CMD_SEND_USER, this.session, ref this.seq, data);
            AddResult(user, results, recv == null ? 600 : 0);
            return 0;
        }

        /// <summary>
        /// Reads users through the SDK rather than the socket protocol, fetching the whole user
        /// table in one SSR_GetDeviceData call with a 10485760-byte (10 MiB) buffer. Returns an
        /// empty array, not null, when the connection fails.
        /// </summary>
        public override JArray GetUsers()
        {
            bool result = czk.Connect_Net(this.ip, int.Parse(this.port));
            if (!result)
            {
                verboseERROR("Falha ao tentar conectar " + this.ip + ":" + this.port);
                return new JArray();
            }

            JArray sent_users = new JArray();

            czk.EnableDevice(ZK.MachineNumber, false);

            string sVerifyData = "";
            czk.EnableDevice(ZK.MachineNumber, false);
            czk.SSR_GetDeviceData(ZK.MachineNumber, out sVerifyData, 10485760, "user", "*","","");
            // One line per user of tab-separated name=value fields.
            foreach (string line in (sVerifyData ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                JObject user = new JObject();
                foreach (string field in line.Split('\t'))
                {
                    // Splitting at the first '=' only keeps values that themselves contain '='.
                    // Only Pin, CardNo and Password are copied, and a line with none of them still
                    // adds an empty object. A repeated key within a line makes JObject.Add throw.
                    string[] kv = field.Split(new[] { '=' }, 2);
                    if (kv.Length < 2)
                        continue;
                    if (kv[0] == "Pin")
                        user.Add("codigo", kv[1]);
                    else if (kv[0] == "CardNo")
                        user.Add("cracha", kv[1]);
                    else if (kv[0] == "Password")
                        user.Add("senha", kv[1]);
                }
                sent_users.Add(user);
            }

            czk.EnableDevice(ZK.MachineNumber, true);

            czk.Disconnect();

            return sent_users;
        }

        /// <summary>
        /// Both biometric methods do nothing and return 0.
        /// </summary>
        public override int SendBio(JArray users, JArray results)
        {
            return 0;
        }

        public override int GetBio(JArray users)
        {
            return 0;
        }


    }
}

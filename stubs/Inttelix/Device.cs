// Stand-in for the F300AC face-access device SDK (namespaces Inttelix.Device.*), which is not
// available here: the types and members org.pelravio.brividex.watchComm calls, in the form it calls
// them. The terminal dials in (server mode); SecureTransport checks that it knows the 16-byte key
// (an HMAC-SHA256 of a random challenge, answered with the terminal's type) and then carries calls
// on the socket: each FaceAccessDevice member asks the terminal (see Terminal.cs) for the member of
// the same name, and the terminal sends its events back. Frames are a 32-bit length and a
// serialized object[]: {"call", name, args}, {"reply", result, args after the call, error} or
// {"event", name, argument}. The traffic itself is not encrypted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;

namespace Inttelix.Device.Connection
{
    public delegate void DisconnectionHandler(SecureTransport transport);
    public delegate void ErrorHandler(SecureTransport transport, Exception error);
    public delegate void NegotiationHandler(SecureTransport transport, Exception error);

    public class TransportPort
    {
        public int RecommendedMtu
        {
            get { return 1024; }
        }
    }

    public class SecureTransport : IDisposable
    {
        public event DisconnectionHandler on_disconnect;
        public event ErrorHandler on_error;
        internal event Action<string, object> on_event;

        private readonly Socket socket;
        private readonly NetworkStream stream;
        private readonly byte[] key;
        private readonly object calling = new object(), oneCall = new object();
        private object[] reply;

        public SecureTransport(Socket socket, byte[] key)
        {
            this.socket = socket;
            this.key = key;
            stream = new NetworkStream(socket);
        }

        public int remote_peer_type { get; private set; }

        public TransportPort port
        {
            get { return new TransportPort(); }
        }

        // Server side: a random challenge; the peer answers its type and HMAC(key, challenge).
        public void begin_negotiate_server(NegotiationHandler callback)
        {
            new Thread(() =>
            {
                Exception error = null;
                try
                {
                    byte[] challenge = new byte[16];
                    new RNGCryptoServiceProvider().GetBytes(challenge);
                    stream.Write(challenge, 0, 16);
                    BinaryReader r = new BinaryReader(stream);
                    int type = r.ReadInt32();
                    byte[] answer = r.ReadBytes(32);
                    if (Convert.ToBase64String(answer) != Convert.ToBase64String(new HMACSHA256(key).ComputeHash(challenge)))
                        throw new IOException("The peer does not know the encryption key.");
                    remote_peer_type = type;
                }
                catch (Exception e)
                {
                    error = e;
                }
                callback(this, error);
            }) { IsBackground = true }.Start();
        }

        // Peer side of the negotiation (the terminal).
        internal void negotiate_client(int type)
        {
            byte[] challenge = new BinaryReader(stream).ReadBytes(16);
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(type);
            w.Write(new HMACSHA256(key).ComputeHash(challenge));
        }

        internal void Send(params object[] message)
        {
            MemoryStream m = new MemoryStream();
            new BinaryFormatter().Serialize(m, message);
            lock (stream)
            {
                stream.Write(BitConverter.GetBytes((int)m.Length), 0, 4);
                stream.Write(m.GetBuffer(), 0, (int)m.Length);
            }
        }

        internal object[] Receive()
        {
            BinaryReader r = new BinaryReader(stream);
            byte[] frame = r.ReadBytes(r.ReadInt32());
            return (object[])new BinaryFormatter().Deserialize(new MemoryStream(frame));
        }

        // Reads replies and events until the peer goes away.
        internal void Listen()
        {
            new Thread(() =>
            {
                try
                {
                    for (;;)
                    {
                        object[] m = Receive();
                        if ((string)m[0] == "event")
                            ThreadPool.QueueUserWorkItem(s => { if (on_event != null) on_event((string)m[1], m[2]); });
                        else
                            lock (calling) { reply = m; Monitor.PulseAll(calling); }
                    }
                }
                catch (Exception e)
                {
                    lock (calling) { reply = new object[] { "reply", null, null, "Disconnected." }; Monitor.PulseAll(calling); }
                    if (e is EndOfStreamException || e is IOException || e is ObjectDisposedException)
                    {
                        if (on_disconnect != null) on_disconnect(this);
                    }
                    else if (on_error != null)
                        on_error(this, e);
                }
            }) { IsBackground = true }.Start();
        }

        // One call at a time: sends it and waits for the reply (10 s).
        internal object[] Call(string name, object[] args)
        {
            lock (oneCall)
            lock (calling)
            {
                reply = null;
                Send("call", name, args);
                if (!Monitor.Wait(calling, 10000) || reply == null)
                    throw new TimeoutException("The terminal did not answer " + name + ".");
                if (reply[3] != null)
                    throw new InvalidOperationException((string)reply[3]);
                return reply;
            }
        }

        public void Dispose()
        {
            socket.Close();
        }
    }
}

namespace Inttelix.Device.Util
{
    using Inttelix.Device.Connection;

    [Serializable]
    public class VersionInfo
    {
        public string model;
        public uint version_number;
        public string version_string;
    }

    public class Firmware
    {
        internal byte[] image;

        public static Firmware from_stream(Stream stream)
        {
            MemoryStream m = new MemoryStream();
            stream.CopyTo(m);
            return new Firmware { image = m.ToArray() };
        }
    }

    // Sends the image in pieces, then asks the terminal to write it and polls its progress.
    public class FirmwareWriter
    {
        private readonly SecureTransport transport;
        private readonly Firmware firmware;

        public FirmwareWriter(SecureTransport transport, Firmware firmware)
        {
            this.transport = transport;
            this.firmware = firmware;
            transport.Call("firmware_begin", new object[] { firmware.image.Length });
        }

        public bool transfer_complete
        {
            get { return transferred == total_length; }
        }

        public int transferred { get; private set; }

        public int total_length
        {
            get { return firmware.image.Length; }
        }

        public void transfer(int mtu)
        {
            byte[] piece = new byte[Math.Min(mtu, total_length - transferred)];
            Array.Copy(firmware.image, transferred, piece, 0, piece.Length);
            transport.Call("firmware_piece", new object[] { piece });
            transferred += piece.Length;
        }

        public void start()
        {
            transport.Call("firmware_start", new object[0]);
        }

        public bool check_status(out int status)
        {
            object[] r = transport.Call("firmware_status", new object[] { 0 });
            status = (int)((object[])r[2])[0];
            return (bool)r[1];
        }
    }
}

namespace Inttelix.Device.FaceAccess
{
    using Inttelix.Device.Connection;

    public delegate void CardCaptureHandler(byte[] data);
    public delegate void FaceCaptureHandler(byte[] data);
    public delegate void PinCaptureHandler(string data);
    public delegate void PinInputCancellationHandler();
    public delegate void SystemLogHandler(long log_id);
    public delegate void VerificationLogHandler(long log_id);

    public enum CaptureMode { Disable, Accept, Prompt, ContiguousAccept }

    [Serializable]
    public class UserVersion
    {
        public long id;
        public long version;
    }

    [Serializable]
    public class UserInfo : UserVersion
    {
        public string name;
        public string pin;
        public long? card_id;
        public DateTime? valid_from;
        public DateTime? valid_until;
    }

    [Serializable]
    public class FaceVersion
    {
        public long id;
        public long version;
    }

    [Serializable]
    public class FaceData : FaceVersion
    {
        public byte[] data;
    }

    [Serializable]
    public class Bell
    {
        public bool enabled;
        public int hour;
        public int minute;
        public int tone;
    }

    [Serializable]
    public class AttendanceTimeSection
    {
        public bool enabled;
        public int status;
        public int start_hour;
        public int start_minute;
        public int end_hour;
        public int end_minute;
    }

    [Serializable]
    public class SystemLog
    {
        public long id;
        public long param1;
        public DateTime time;
        public int type;
    }

    [Serializable]
    public class VerificationLog
    {
        public long id;
        public long? user;
        public bool has_photo;
        public int status;
        public DateTime time;
    }

    public class FaceAccessDevice : IDisposable
    {
        public const int device_type = 1;
        public const int NumBells = 16;
        public const int NumAttendanceTimeSections = 6;

        public event CardCaptureHandler on_capture_card;
        public event FaceCaptureHandler on_capture_face;
        public event PinCaptureHandler on_capture_pin;
        public event PinInputCancellationHandler on_pin_cancel;
        public event SystemLogHandler on_system_log;
        public event VerificationLogHandler on_verification_log;

        private readonly SecureTransport link;

        public FaceAccessDevice(SecureTransport transport)
        {
            link = transport;
            link.on_event += (name, arg) =>
            {
                switch (name)
                {
                    case "on_capture_card": if (on_capture_card != null) on_capture_card((byte[])arg); break;
                    case "on_capture_face": if (on_capture_face != null) on_capture_face((byte[])arg); break;
                    case "on_capture_pin": if (on_capture_pin != null) on_capture_pin((string)arg); break;
                    case "on_pin_cancel": if (on_pin_cancel != null) on_pin_cancel(); break;
                    case "on_system_log": if (on_system_log != null) on_system_log((long)arg); break;
                    case "on_verification_log": if (on_verification_log != null) on_verification_log((long)arg); break;
                }
            };
        }

        private object call(string name, params object[] args)
        {
            return link.Call(name, args)[1];
        }

        private T get<T>([CallerMemberName] string name = null)
        {
            return (T)call("get_" + name);
        }

        private void set(object value, [CallerMemberName] string name = null)
        {
            call("set_" + name, value);
        }

        public SecureTransport transport
        {
            get { return link; }
        }

        public DateTime time { get { return get<DateTime>(); } set { set(value); } }
        public string room_id { get { return get<string>(); } set { set(value); } }
        public Inttelix.Device.Util.VersionInfo version { get { return get<Inttelix.Device.Util.VersionInfo>(); } set { set(value); } }
        public string master_pin { get { return get<string>(); } set { set(value); } }
        public int sound_volume { get { return get<int>(); } set { set(value); } }
        public int reverify_time { get { return get<int>(); } set { set(value); } }
        public int verification_log_warning { get { return get<int>(); } set { set(value); } }
        public int system_log_warning { get { return get<int>(); } set { set(value); } }
        public int auto_sleep { get { return get<int>(); } set { set(value); } }
        public int door_open_time { get { return get<int>(); } set { set(value); } }
        public int door_open_timeout { get { return get<int>(); } set { set(value); } }
        public bool watch_tamper { get { return get<bool>(); } set { set(value); } }
        public int language { get { return get<int>(); } set { set(value); } }
        public int verify_mode { get { return get<int>(); } set { set(value); } }
        public int door_sensor_type { get { return get<int>(); } set { set(value); } }
        public int wiegand_type { get { return get<int>(); } set { set(value); } }
        public int photo_setting { get { return get<int>(); } set { set(value); } }
        public CaptureMode face_capture_mode { get { return get<CaptureMode>(); } set { set(value); } }
        public CaptureMode card_capture_mode { get { return get<CaptureMode>(); } set { set(value); } }
        public CaptureMode pin_input_mode { get { return get<CaptureMode>(); } set { set(value); } }
        public AttendanceTimeSection[] attendance_time_section { get { return get<AttendanceTimeSection[]>(); } set { set(value); } }
        public UserVersion[] all_user_version { get { return get<UserVersion[]>(); } set { set(value); } }

        // Starts receiving the terminal's events.
        public void start() { link.Listen(); }
        public void ping() { call("ping"); }
        public void restart() { call("restart"); }
        public void sleep() { call("sleep"); }
        public void reset_state() { call("reset_state"); }
        public void clear_data() { call("clear_data"); }
        public void camera_led_on() { call("camera_led_on"); }
        public void camera_led_off() { call("camera_led_off"); }
        public void unlock_door(int timeout) { call("unlock_door", timeout); }
        public void show_verify_error(int timeout) { call("show_verify_error", timeout); }
        public UserInfo get_user(long id) { return (UserInfo)call("get_user", id); }
        public long add_user(UserInfo user) { return (long)call("add_user", user); }
        public void delete_user(UserVersion user) { call("delete_user", user); }
        public FaceData get_face(long id) { return (FaceData)call("get_face", id); }
        public long add_face(FaceData face) { return (long)call("add_face", face); }
        public void delete_face(FaceVersion face) { call("delete_face", face); }
        public void set_bells(Bell[] bells, int count) { call("set_bells", bells, count); }
        public SystemLog[] get_system_logs(long start, long end) { return (SystemLog[])call("get_system_logs", start, end); }
        public void delete_system_logs(long start, long end) { call("delete_system_logs", start, end); }
        public VerificationLog[] get_verification_logs(long start, long end) { return (VerificationLog[])call("get_verification_logs", start, end); }
        public void delete_verification_logs(long start, long end) { call("delete_verification_logs", start, end); }

        public void get_bells(out Bell[] bells, out int count)
        {
            object[] after = (object[])link.Call("get_bells", new object[2])[2];
            bells = (Bell[])after[0];
            count = (int)after[1];
        }

        public void get_system_log_range(out long start, out long end)
        {
            object[] after = (object[])link.Call("get_system_log_range", new object[] { 0L, 0L })[2];
            start = (long)after[0];
            end = (long)after[1];
        }

        public void get_verification_log_range(out long start, out long end)
        {
            object[] after = (object[])link.Call("get_verification_log_range", new object[] { 0L, 0L })[2];
            start = (long)after[0];
            end = (long)after[1];
        }

        public void Dispose()
        {
            link.Dispose();
        }
    }
}

// Stand-in for an F300AC face-access terminal on the network (not the real device): it dials the
// server, proves it knows the key (see SecureTransport) and answers the calls of FaceAccessDevice
// from its memory: clock, settings, users, faces, bells, system logs (kept for each change, with
// on_system_log) and verification logs. Log ranges are [first id, last id + 1), or 0..0 when empty.
//   new Terminal(roomId, "n-n-n-n" key).Dial(host, port)
//   terminal.Verify(userId)   a user shows the face: a verification log and on_verification_log
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Inttelix.Device.Connection;
using Inttelix.Device.Util;

namespace Inttelix.Device.FaceAccess
{
    public class Terminal
    {
        private readonly string roomId;
        private readonly byte[] key = new byte[16];
        private TimeSpan offset;
        private readonly Dictionary<string, object> settings = new Dictionary<string, object>();
        private readonly SortedDictionary<long, UserInfo> users = new SortedDictionary<long, UserInfo>();
        private readonly Dictionary<long, FaceData> faces = new Dictionary<long, FaceData>();
        private readonly List<SystemLog> systemLogs = new List<SystemLog>();
        private readonly List<VerificationLog> verificationLogs = new List<VerificationLog>();
        private long nextSystemLog = 1, nextVerificationLog = 1, nextVersion = 1;
        private Bell[] bells = new Bell[FaceAccessDevice.NumBells];
        private int bellCount;
        private byte[] firmware;
        private int firmwareWritten;
        private SecureTransport link;

        public Terminal(string roomId, string key)
        {
            this.roomId = roomId;
            string[] parts = key.Split('-');
            for (int i = 0; i < 4; i++)
                Array.Copy(BitConverter.GetBytes(uint.Parse(parts[i])).Reverse().ToArray(), 0, this.key, i * 4, 4);
            settings["master_pin"] = "0000";
            foreach (string n in new[] { "sound_volume", "door_open_time", "door_open_timeout" })
                settings[n] = 5;
            foreach (string n in new[] { "reverify_time", "verification_log_warning", "system_log_warning", "auto_sleep", "language",
                                         "verify_mode", "door_sensor_type", "wiegand_type", "photo_setting" })
                settings[n] = 0;
            settings["watch_tamper"] = false;
            settings["face_capture_mode"] = settings["card_capture_mode"] = settings["pin_input_mode"] = CaptureMode.Disable;
            settings["attendance_time_section"] = Enumerable.Range(0, FaceAccessDevice.NumAttendanceTimeSections).Select(i => new AttendanceTimeSection()).ToArray();
        }

        public void Dial(string host, int port)
        {
            TcpClient client = null;
            // The server may not be listening yet: the terminal tries again for a few seconds.
            for (int i = 0; client == null; i++)
            {
                try { client = new TcpClient(host, port); }
                catch (SocketException) { if (i == 50) throw; Thread.Sleep(100); }
            }
            link = new SecureTransport(client.Client, key);
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Close()
        {
            link.Dispose();
        }

        public void Verify(long user)
        {
            long id;
            lock (this)
            {
                id = nextVerificationLog++;
                verificationLogs.Add(new VerificationLog { id = id, user = user, status = 1, time = get_time() });
            }
            link.Send("event", "on_verification_log", id);
        }

        private void serve()
        {
            try
            {
                link.negotiate_client(FaceAccessDevice.device_type);
                for (;;)
                {
                    object[] m = link.Receive();
                    string name = (string)m[1];
                    object[] args = (object[])m[2];
                    object result = null;
                    string error = null;
                    lock (this)
                    {
                        try
                        {
                            MethodInfo method = GetType().GetMethod(name);
                            string setting = name.Substring(4);
                            if (method != null)
                                result = method.Invoke(this, args);
                            else if (name.StartsWith("get_") && settings.ContainsKey(setting))
                                result = settings[setting];
                            else if (name.StartsWith("set_") && settings.ContainsKey(setting))
                            {
                                settings[setting] = args[0];
                                log(14, 0);
                            }
                            else
                                error = "Unknown command " + name;
                        }
                        catch (TargetInvocationException e)
                        {
                            error = e.InnerException.Message;
                        }
                    }
                    link.Send("reply", result, args, error);
                }
            }
            catch (Exception)
            {
                link.Dispose();
            }
        }

        private void log(int type, long param1)
        {
            long id = nextSystemLog++;
            systemLogs.Add(new SystemLog { id = id, type = type, param1 = param1, time = get_time() });
            link.Send("event", "on_system_log", id);
        }

        private static void range<T>(List<T> logs, Func<T, long> id, out long start, out long end)
        {
            start = logs.Count == 0 ? 0 : id(logs[0]);
            end = logs.Count == 0 ? 0 : id(logs[logs.Count - 1]) + 1;
        }

        // The calls, by the name FaceAccessDevice sends.
        public DateTime get_time() { return DateTime.Now + offset; }
        public void set_time(DateTime value) { offset = value - DateTime.Now; log(22, 0); }
        public string get_room_id() { return roomId; }
        public VersionInfo get_version() { return new VersionInfo { model = "F300AC", version_number = 0x010000, version_string = "1.0.0 (stand-in)" }; }
        public UserVersion[] get_all_user_version() { return users.Values.Select(u => new UserVersion { id = u.id, version = u.version }).ToArray(); }
        public void ping() { }
        public void restart() { }
        public void sleep() { }
        public void reset_state() { }
        public void camera_led_on() { }
        public void camera_led_off() { }
        public void unlock_door(int timeout) { }
        public void show_verify_error(int timeout) { }
        public void clear_data() { users.Clear(); faces.Clear(); log(21, 0); }
        public UserInfo get_user(long id) { UserInfo u; return users.TryGetValue(id, out u) ? u : null; }
        public FaceData get_face(long id) { FaceData f; return faces.TryGetValue(id, out f) ? f : null; }

        public long add_user(UserInfo user)
        {
            log(users.ContainsKey(user.id) ? 2 : 1, user.id);
            user.version = nextVersion++;
            users[user.id] = user;
            return user.version;
        }

        public void delete_user(UserVersion user)
        {
            if (!users.Remove(user.id))
                throw new InvalidOperationException("No user " + user.id);
            faces.Remove(user.id);
            log(3, user.id);
        }

        public long add_face(FaceData face)
        {
            if (!users.ContainsKey(face.id))
                throw new InvalidOperationException("No user " + face.id);
            log(faces.ContainsKey(face.id) ? 5 : 4, face.id);
            face.version = nextVersion++;
            faces[face.id] = face;
            return face.version;
        }

        public void delete_face(FaceVersion face)
        {
            if (!faces.Remove(face.id))
                throw new InvalidOperationException("No face " + face.id);
            log(6, face.id);
        }

        public void get_bells(out Bell[] bells, out int count) { bells = this.bells; count = bellCount; }
        public void set_bells(Bell[] bells, int count) { this.bells = bells; bellCount = count; log(14, 0); }
        public void get_system_log_range(out long start, out long end) { range(systemLogs, l => l.id, out start, out end); }
        public SystemLog[] get_system_logs(long start, long end) { return systemLogs.Where(l => l.id >= start && l.id < end).ToArray(); }
        public void delete_system_logs(long start, long end) { systemLogs.RemoveAll(l => l.id >= start && l.id < end); }
        public void get_verification_log_range(out long start, out long end) { range(verificationLogs, l => l.id, out start, out end); }
        public VerificationLog[] get_verification_logs(long start, long end) { return verificationLogs.Where(l => l.id >= start && l.id < end).ToArray(); }
        public void delete_verification_logs(long start, long end) { verificationLogs.RemoveAll(l => l.id >= start && l.id < end); log(24, 0); }
        public void firmware_begin(int length) { firmware = new byte[0]; firmwareWritten = 0; }
        public void firmware_piece(byte[] piece) { firmware = firmware.Concat(piece).ToArray(); }
        public void firmware_start() { firmwareWritten = 0; }

        // Writes a tenth of the image per poll; true once all of it is written.
        public bool firmware_status(out int status)
        {
            firmwareWritten = Math.Min(100, firmwareWritten + 10);
            status = firmwareWritten;
            return firmwareWritten == 100;
        }
    }
}

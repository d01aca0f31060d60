// Stand-in for the F300AC face-access device SDK (namespaces Inttelix.Device.*), which is not
// available here. Only the types and members org.pelravio.brividex.watchComm calls; they do nothing yet.
using System;
using System.IO;
using System.Net.Sockets;

namespace Inttelix.Device.Connection
{
    public delegate void DisconnectionHandler(SecureTransport transport);
    public delegate void ErrorHandler(SecureTransport transport, Exception error);
    public delegate void NegotiationHandler(SecureTransport transport, Exception error);

    public class TransportPort
    {
        public int RecommendedMtu
        {
            get { throw new NotImplementedException(); }
        }
    }

    public class SecureTransport : IDisposable
    {
        public event DisconnectionHandler on_disconnect;
        public event ErrorHandler on_error;

        public SecureTransport(Socket socket, byte[] key)
        {
            throw new NotImplementedException();
        }

        public int remote_peer_type
        {
            get { throw new NotImplementedException(); }
        }

        public TransportPort port
        {
            get { throw new NotImplementedException(); }
        }

        public void begin_negotiate_server(NegotiationHandler callback)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }
}

namespace Inttelix.Device.Util
{
    using Inttelix.Device.Connection;

    public class VersionInfo
    {
        public string model;
        public uint version_number;
        public string version_string;
    }

    public class Firmware
    {
        public static Firmware from_stream(Stream stream)
        {
            throw new NotImplementedException();
        }
    }

    public class FirmwareWriter
    {
        public FirmwareWriter(SecureTransport transport, Firmware firmware)
        {
            throw new NotImplementedException();
        }

        public bool transfer_complete
        {
            get { throw new NotImplementedException(); }
        }

        public int transferred
        {
            get { throw new NotImplementedException(); }
        }

        public int total_length
        {
            get { throw new NotImplementedException(); }
        }

        public void transfer(int mtu)
        {
            throw new NotImplementedException();
        }

        public void start()
        {
            throw new NotImplementedException();
        }

        public bool check_status(out int status)
        {
            throw new NotImplementedException();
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

    public class UserVersion
    {
        public long id;
        public long version;
    }

    public class UserInfo : UserVersion
    {
        public string name;
        public string pin;
        public long? card_id;
        public DateTime? valid_from;
        public DateTime? valid_until;
    }

    public class FaceVersion
    {
        public long id;
        public long version;
    }

    public class FaceData : FaceVersion
    {
        public byte[] data;
    }

    public class Bell
    {
        public bool enabled;
        public int hour;
        public int minute;
        public int tone;
    }

    public class AttendanceTimeSection
    {
        public bool enabled;
        public int status;
        public int start_hour;
        public int start_minute;
        public int end_hour;
        public int end_minute;
    }

    public class SystemLog
    {
        public long id;
        public long param1;
        public DateTime time;
        public int type;
    }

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

        public FaceAccessDevice(SecureTransport transport)
        {
            throw new NotImplementedException();
        }

        public SecureTransport transport
        {
            get { throw new NotImplementedException(); }
        }

        public DateTime time { get; set; }
        public string room_id { get; set; }
        public Inttelix.Device.Util.VersionInfo version { get; set; }
        public string master_pin { get; set; }
        public int sound_volume { get; set; }
        public int reverify_time { get; set; }
        public int verification_log_warning { get; set; }
        public int system_log_warning { get; set; }
        public int auto_sleep { get; set; }
        public int door_open_time { get; set; }
        public int door_open_timeout { get; set; }
        public bool watch_tamper { get; set; }
        public int language { get; set; }
        public int verify_mode { get; set; }
        public int door_sensor_type { get; set; }
        public int wiegand_type { get; set; }
        public int photo_setting { get; set; }
        public CaptureMode face_capture_mode { get; set; }
        public CaptureMode card_capture_mode { get; set; }
        public CaptureMode pin_input_mode { get; set; }
        public AttendanceTimeSection[] attendance_time_section { get; set; }
        public UserVersion[] all_user_version { get; set; }

        public void start() { throw new NotImplementedException(); }
        public void ping() { throw new NotImplementedException(); }
        public void restart() { throw new NotImplementedException(); }
        public void sleep() { throw new NotImplementedException(); }
        public void reset_state() { throw new NotImplementedException(); }
        public void clear_data() { throw new NotImplementedException(); }
        public void camera_led_on() { throw new NotImplementedException(); }
        public void camera_led_off() { throw new NotImplementedException(); }
        public void unlock_door(int timeout) { throw new NotImplementedException(); }
        public void show_verify_error(int timeout) { throw new NotImplementedException(); }
        public UserInfo get_user(long id) { throw new NotImplementedException(); }
        public long add_user(UserInfo user) { throw new NotImplementedException(); }
        public void delete_user(UserVersion user) { throw new NotImplementedException(); }
        public FaceData get_face(long id) { throw new NotImplementedException(); }
        public long add_face(FaceData face) { throw new NotImplementedException(); }
        public void delete_face(FaceVersion face) { throw new NotImplementedException(); }
        public void get_bells(out Bell[] bells, out int count) { throw new NotImplementedException(); }
        public void set_bells(Bell[] bells, int count) { throw new NotImplementedException(); }
        public void get_system_log_range(out long start, out long end) { throw new NotImplementedException(); }
        public SystemLog[] get_system_logs(long start, long end) { throw new NotImplementedException(); }
        public void delete_system_logs(long start, long end) { throw new NotImplementedException(); }
        public void get_verification_log_range(out long start, out long end) { throw new NotImplementedException(); }
        public VerificationLog[] get_verification_logs(long start, long end) { throw new NotImplementedException(); }
        public void delete_verification_logs(long start, long end) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }
}

/*
 * Runs the service through native callbacks: Main parses options and hands start and stop to
 * siin_start_service. start creates the tunnel server limited to the admin IPs, opens the port,
 * and starts one background thread accepting peers and one reading messages. Each message is
 * copied into managed strings, its native memory is freed, and answer handles it on the thread
 * pool, sending back the two strings that Dispatch returns. Dispatch builds a new driver for every
 * message by reflection and maps the command to one of its methods. stop closes the server, joins
 * both threads, then frees it.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WatchComm;

namespace lantavex
{
    /// <summary>
    /// The service: opens the tunnel server and answers each message [command, device config
    /// JSON, argument JSON] with [code, result JSON], driving the device named in the config.
    /// </summary>
    public static class Service
    {
        private delegate void ServiceFunc();

        // Kept referenced while tunnel.dll can call them.
        private static readonly ServiceFunc onStart = start;
        private static readonly ServiceFunc onStop = stop;
        /// <summary>
        /// Set in Main before the service starts; start reads port and admins from it.
        /// </summary>
        private static Getopts opts;
        /// <summary>
        /// Zero until start runs; shared by the accept thread, the message thread and stop.
        /// </summary>
        private static IntPtr server = IntPtr.Zero;
        private static Thread acceptThread, messageThread;

        /// <summary>
        /// Each row is name, default value and help text: port 15000 and admins limited to loopback
        /// by default.
        /// </summary>
        public static string[,] makeParams()
        {
            string[,] p = {
                {"port", "15000", "Porta do servico."},
                {"admins", "127.0.0.1", "IPs autorizados, separados por virgula (vazio: todos)."}
            };
            return p;
        }

        public static int Main(string[] args)
        {
            // Options are parsed before the callbacks are registered, since start reads them.
            opts = new Getopts(makeParams(), args);
            NativeLibrary.siin_start_service(Marshal.GetFunctionPointerForDelegate(onStart), Marshal.GetFunctionPointerForDelegate(onStop));
            return 0;
        }

        private static void verbose(string msg)
        {
            // Every line gets the "|lantavex| " prefix; the unmanaged copy is freed right after
            // the native call.
            IntPtr p = Marshal.StringToHGlobalAnsi("|lantavex| " + msg);
            NativeLibrary.verbose_base(p);
            Marshal.FreeHGlobal(p);
        }

        private static void start()
        {
            IntPtr admins = Marshal.StringToHGlobalAnsi(opts.getValue("admins"));
            server = NativeLibrary.tunnel_server_new(admins, IntPtr.Zero);
            Marshal.FreeHGlobal(admins);
            // int.Parse throws on a non-numeric port. A port that fails to open is logged and ends
            // the process with exit code 1.
            int port = int.Parse(opts.getValue("port"));
            if (NativeLibrary.tunnel_server_open(server, port) != 0)
            {
                verbose("Falha ao abrir a porta " + port);
                Environment.Exit(1);
            }
            verbose("Servico na porta " + port);
            // Background threads do not keep the process alive on their own.
            acceptThread = new Thread(acceptPeers) { IsBackground = true };
            acceptThread.Start();
            messageThread = new Thread(readMessages) { IsBackground = true };
            messageThread.Start();
        }

        private static void stop()
        {
            // Closing comes before the joins and freeing after them, so neither loop can still be
            // inside a call on a freed server.
            NativeLibrary.tunnel_server_close(server);
            acceptThread.Join();
            messageThread.Join();
            NativeLibrary.tunnel_server_free(server);
        }

        private static void acceptPeers()
        {
            IntPtr peer;
            // Runs until accept returns Zero, logging the IP of each peer.
            while ((peer = NativeLibrary.tunnel_server_accept(server, IntPtr.Zero)) != IntPtr.Zero)
                verbose("Conexao de " + Marshal.PtrToStringAnsi(NativeLibrary.tunnel_peer_get_ip(peer)));
        }

        private static void readMessages()
        {
            IntPtr peer = IntPtr.Zero;
            IntPtr msg;
            // peer is filled by reference with the sender of each message.
            while ((msg = NativeLibrary.tunnel_server_next_message(server, ref peer)) != IntPtr.Zero)
            {
                // Each part is copied to a managed string before the message is freed.
                string[] parts = new string[NativeLibrary.tunnel_message_count(msg)];
                for (int i = 0; i < parts.Length; i++)
                    parts[i] = Marshal.PtrToStringAnsi(NativeLibrary.tunnel_message_index(msg, i));
                NativeLibrary.tunnel_message_free(msg);
                // peer is declared outside the loop, so the lambda captures a per-message copy
                // instead of the variable the next iteration overwrites.
                IntPtr from = peer;
                // Answers run concurrently, so replies can go out in a different order than
                // requests arrived.
                ThreadPool.QueueUserWorkItem(o => answer(from, parts));
            }
        }

        private static void answer(IntPtr peer, string[] parts)
        {
            // reply starts as Zero; each add returns the message handle that the next add extends.
            IntPtr reply = IntPtr.Zero;
            foreach (string s in Dispatch(parts))
            {
                IntPtr p = Marshal.StringToHGlobalAnsi(s);
                reply = NativeLibrary.tunnel_message_add(reply, p);
                Marshal.FreeHGlobal(p);
            }
            NativeLibrary.tunnel_peer_sendMessage(peer, reply);
            NativeLibrary.tunnel_message_free(reply);
        }

        /// <summary>
        /// Creates the driver named by "driver" in the config (a NativeDevice of this assembly),
        /// or null when there is none by that name.
        /// </summary>
        private static NativeDevice CreateDevice(JObject cfg)
        {
            // The type name is "lantavex." plus the driver value, so driver "Foo" looks up
            // lantavex.Foo. Missing, abstract or non-NativeDevice types give null.
            Type t = typeof(Service).Assembly.GetType("lantavex." + cfg.Value<string>("driver"));
            if (t == null || t.IsAbstract || !typeof(NativeDevice).IsAssignableFrom(t))
                return null;
            // Needs a constructor taking the config; a constructor exception arrives wrapped in
            // TargetInvocationException.
            return (NativeDevice)Activator.CreateInstance(t, cfg);
        }

        private static string[] reply(object code, JToken result)
        {
            // Every reply has exactly two parts. The code goes through ToString, and the result is
            // compact JSON, so reply(-2, "Driver desconhecido") gives "-2" and the quoted JSON
            // string.
            return new string[] { code.ToString(), result == null ? "null" : result.ToString(Formatting.None) };
        }

        /// <summary>
        /// Codes: the driver's return (0 = OK), -1 failure, -2 unknown driver, -3 unknown
        /// command; an exception gives -1 and its text.
        /// </summary>
        public static string[] Dispatch(string[] msg)
        {
            try
            {
                // The config is read before the command, so an unknown driver answers -2 even when
                // the command is also unknown. Fewer than two parts throw and answer -1.
                NativeDevice dev = CreateDevice(JObject.Parse(msg[1]));
                if (dev == null)
                    return reply(-2, "Driver desconhecido");
                // The argument part is optional; without it arg is null.
                JToken arg = msg.Length > 2 ? JToken.Parse(msg[2]) : null;
                JArray res = new JArray();
                switch (msg[0])
                {
                case "getInfo":
                    JObject info = new JObject();
                    dev.GetInfo(info);
                    return reply(0, info);
                case "getTime":
                    DateTime t = dev.GetTime();
                    // The driver signals a failed read with DateTime.MinValue; a good read is sent
                    // as "yyyy-MM-dd HH:mm:ss".
                    if (t == DateTime.MinValue)
                        return reply(-1, null);
                    return reply(0, t.ToString("yyyy-MM-dd HH:mm:ss"));
                case "setTime":
                    // arg must be a JSON integer, converted explicitly to the difference SetTime
                    // receives.
                    return reply(dev.SetTime((int)arg) ? 0 : -1, null);
                case "getEvents":
                    int ret = dev.GetEvents(res);
                    return reply(ret, res);
                case "sendUsers":
                    return reply(dev.SendUsers((JArray)arg, res), res);
                case "getUsers":
                    JArray users = dev.GetUsers();
                    // A null user list from the driver is sent as code -1 with result null.
                    return reply(users == null ? -1 : 0, users);
                case "sendBio":
                    return reply(dev.SendBio((JArray)arg, res), res);
                case "getBio":
                    // The result is arg itself, which the driver fills in place.
                    return reply(dev.GetBio((JArray)arg), arg);
                case "setIP":
                    return reply(dev.SetIP((string)arg), null);
                }
                return reply(-3, "Comando desconhecido");
            }
            catch (Exception e)
            {
                // Unwraps exceptions raised inside the driver's constructor by Activator, so the
                // message sent is the driver's own.
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                verbose(e.ToString());
                return reply(-1, e.Message);
            }
        }
    }
}

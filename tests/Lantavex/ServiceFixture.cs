/*
 * Starts the service as a child process on a loopback port and exchanges length-prefixed string
 * frames with it, opening one TCP connection per call. The constructor finds a free port, launches
 * the process and polls until it accepts connections. Call writes a part count and each UTF-8 part
 * with its byte length, then reads the reply in the same framing. The simulated ZK device and REP
 * clock live as long as the fixture, and Dispose stops the service before shutting them down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Brimeno.Tests.Lantavex
{
    /// <summary>
    /// Runs `mono lantavex.exe --port P`, the simulated ZK device and REP clock, and talks to the service as
    /// a peer: [command, config JSON, argument JSON] -> [code, result JSON].
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly ZKDevice.Device Zk = new ZKDevice.Device(0);
        public readonly Stubs.RelogioRep.SimuladorRepPlus Rep = new Stubs.RelogioRep.SimuladorRepPlus(0);
        private readonly Process proc;
        private readonly int port;

        public ServiceFixture()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            // Binding to port 0 makes the OS pick a free port, which is released at once so the
            // service can bind it.
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lantavex.exe");
            proc = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port) { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, for about ten seconds. If the service never
            // accepts, the constructor still returns and the first Call fails instead.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            }
        }

        public string Cfg(string driver, int porta)
        {
            // Builds the config JSON sent as a call's second part; ip is always loopback.
            return new JObject { { "driver", driver }, { "ip", "127.0.0.1" }, { "porta", porta } }.ToString();
        }

        public string[] Call(params string[] parts)
        {
            using (TcpClient c = new TcpClient("127.0.0.1", port))
            {
                NetworkStream s = c.GetStream();
                BinaryWriter w = new BinaryWriter(s);
                // BinaryWriter writes the count and each length as 4-byte little-endian integers,
                // which BinaryReader reads back the same way. Lengths are byte counts of the UTF-8
                // text, not character counts.
                w.Write(parts.Length);
                foreach (string p in parts)
                {
                    byte[] b = Encoding.UTF8.GetBytes(p);
                    w.Write(b.Length);
                    w.Write(b);
                }
                BinaryReader r = new BinaryReader(s);
                // Reads the part count, then each part's byte length followed by that many bytes.
                return Enumerable.Range(0, r.ReadInt32()).Select(i => Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()))).ToArray();
            }
        }

        public void Dispose()
        {
            // Sends SIGTERM first so the service can shut down, and falls back to Kill after ten
            // seconds.
            Process.Start("kill", "-TERM " + proc.Id).WaitForExit();
            if (!proc.WaitForExit(10000))
                proc.Kill();
            Zk.Stop();
            Rep.Dispose();
        }
    }
}

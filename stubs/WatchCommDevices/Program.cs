// Stand-in: starts simulated time clocks on loopback (see Device.cs).
// Usage: WatchCommDevices.exe Family:port [Family:port ...] [Family@host:port] [--punches N]
//   Family: PrintPoint, MiniPrint, TimePoint, PrintPointIII, REPC, MicroPoint, MiniPoint,
//           BioPoint, MicroPointIp, HenryPrisma, HenryHexa, Modem
//   Family:port       serves the clock on 127.0.0.1:port
//   Family@host:port  the clock dials out to a listener (a modem in front of the clock), again
//                     each second until one listens
//   --punches N       each clock starts with N punch records of employee 012345678901
using System;
using System.Collections.Generic;
using System.Threading;

namespace WatchCommDevices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int punches = 0;
            var devices = new List<Device>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--punches") { punches = int.Parse(args[++i]); continue; }
                bool dial = args[i].Contains("@");
                string[] part = args[i].Split(dial ? '@' : ':');
                Device device = Device.Create(part[0]);
                devices.Add(device);
                if (dial)
                {
                    string[] target = part[1].Split(':');
                    DeviceHost.Dial(device, target[0], int.Parse(target[1]));
                    Console.WriteLine("{0} dials {1} (each second until it listens)", part[0], part[1]);
                }
                else
                {
                    var host = new DeviceHost(device, int.Parse(part[1]));
                    Console.WriteLine("{0} on 127.0.0.1:{1}", part[0], host.Port);
                }
                var a1 = device as PrintPointDevice;
                if (part[0] == "PrintPointIII" || part[0] == "REPC")
                    Console.WriteLine("  WATCHCOMM_RSA={0},{1},{2},{3}", a1.RsaModulus, a1.RsaExponent, a1.User, a1.Password);
                var hexa = device as HenryDevice;
                if (part[0] == "HenryHexa") // the clock gives its key itself; the link needs its user
                    Console.WriteLine("  WATCHCOMM_RSA=,,{0},{1}", hexa.User, hexa.Password);
            }
            foreach (Device d in devices)
                for (int n = 0; n < punches; n++)
                    d.Data.AddPunch("012345678901", d.Data.Now.AddMinutes(n - punches));
            if (devices.Count == 0)
            {
                Console.WriteLine("Usage: WatchCommDevices.exe Family:port [Family@host:port] [--punches N]");
                return;
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

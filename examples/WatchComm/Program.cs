// Example caller of the watchComm library: connects to one clock and runs the job named on the
// command line, as a program that loads the library would.
// Usage: WatchCommExample.exe <type> <ip> <port> <job> [access key]
//   type: a WatchProtocolType (PrintPoint, REPC, MicroPoint, MicroPointIp, HenryPrisma, ...)
//   job:  connect, listen, clock, mrp, collect, employees, credentials, masters, templates,
//         settings, admin, status, relogio (see the cases below)
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace WatchCommExample
{
    public static class Program
    {
        const string Pis = "012345678901", Pis2 = "098765432109";

        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("Usage: WatchCommExample.exe <type> <ip> <port> <job> [access key]");
                return 2;
            }
            var type = (WatchProtocolType)Enum.Parse(typeof(WatchProtocolType), args[0]);
            if (SdkDevices.Handles(type))
                return SdkDevices.Run(type, args[1], int.Parse(args[2]), args[3]);
            string key = args.Length > 4 ? args[4] : "";
            if (args[3] == "listen")
                return Listen(type, args[1], int.Parse(args[2]), key);
            // In connected mode the link stays open between calls; otherwise each call opens its own.
            WatchConnectionType mode = args[3] == "connect" ? WatchConnectionType.ConnectedMode : WatchConnectionType.DisconnectedMode;
            var w = new WatchComm(type, new TCPComm(args[1], int.Parse(args[2])), 1, key, mode, "1.0.0");
            switch (args[3])
            {
                case "connect":
                    w.OpenConnection();
                    Console.WriteLine("Connected: {0}", Status(w, type));
                    w.CloseConnection();
                    break;
                case "clock":
                    w.SetDateTime(DateTime.Now);
                    w.AddConfiguration(EConfigurationType.DST, new DateTime(DateTime.Now.Year, 10, 20), new DateTime(DateTime.Now.Year + 1, 2, 16));
                    w.SendSettings();
                    Console.WriteLine("Clock set to {0}, DST from {1:d}", DateTime.Now, w.GetPrintPointStatus().DSTStart);
                    break;
                case "mrp":
                    for (MRPRecord[] batch = w.InquiryMRPRecords(false, false, true, false); batch != null; batch = w.ConfirmationReceiptMRPRecords())
                        foreach (MRPRecord r in batch)
                            Console.WriteLine(r);
                    break;
                case "employees":
                    w.AddEmployee(Pis, "JOSE DA SILVA", "1234");
                    w.AddEmployee(Pis2, "MARIA SOUZA", "4321");
                    w.IncludeEmployeesList(true, false);
                    w.AddEmployee(Pis2);
                    w.ExcludeEmployeesList();
                    foreach (PrintPointEmployee e in w.InquiryEmployeeList())
                        Console.WriteLine("{0} {1}", e.Pis, e.Name.Trim());
                    w.ClearClockEmployeesList();
                    break;
                case "credentials":
                    w.AddCredential("12345678901234567890", Pis, 1);
                    w.IncludeCredentialList(false);
                    foreach (PrintPointCredential c in w.InquiryCredentialsList(Pis))
                        Console.WriteLine("{0} {1}", c.Pis, c.Credential);
                    w.AddMaster(Pis, "00000000000000001234", "123456", true, true, false);
                    w.SendMasterList();
                    Console.WriteLine("Masters: {0}", w.GetPrintPointStatus().MasterOccupation);
                    w.ClearClockCredentialsList();
                    break;
                case "templates":
                    w.IncludeFingerPrint(Pis, "0123456789012345", EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem);
                    PrintPointFingerPrintMessage fp = w.InquiryFingerPrint(InquiryFingerPrintType.All);
                    Console.WriteLine("{0} {1}", fp.PIS, fp.FingerPrint);
                    w.ExcludeFingerPrint(Pis);
                    break;
                case "settings":
                    w.AddConfiguration(EConfigurationType.EnabledWiegand26Bits, true);
                    w.SendSettings();
                    w.AddParcialConfiguration(ParcialConfigurationType.LenghtBobbin, 50);
                    w.SendParcialSettings();
                    w.SendDisplayMessage(1, "BOM DIA");
                    w.IncludeCostCenter(12, "VENDAS");
                    PrintPointStatusMessage st = w.GetPrintPointStatus();
                    Console.WriteLine("Wiegand 26: {0}, bobbin {1}", st.Enabled_Wiegand26Bits, st.LenghtBobbin);
                    break;
                case "admin":
                    w.FirstActivation("00004003650012345", "123456");
                    w.Activation("123456");
                    w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                    Console.WriteLine("Employer: {0}", w.InquiryEmployeer().Name.Trim());
                    w.SendSerialNumber(12345, 678, 9012);
                    w.ExchangeSealREP("123456");
                    w.ReplaceMRP("00004003650012345", "123456");
                    string firmware = Path.GetTempFileName();
                    File.WriteAllBytes(firmware, Enumerable.Repeat((byte)0xAA, 1000).Concat(new byte[] { 0x01, 0x02, 0x00, 0x03 }).ToArray());
                    w.UpdateFirmware(firmware);
                    File.Delete(firmware);
                    Console.WriteLine("Serial {0}, firmware {1}", w.InquirySerialNumberOfREPAndMemory().SerialNumber, w.GetPrintPointStatus().FirmwareVersion);
                    break;
                case "status":
                    PrintPointStatusMessage s = w.GetPrintPointStatus();
                    Console.WriteLine("Clock {0}, employees {1}, last NSR {2}", s.DataAndTime, s.EmployeesOccupation, s.FinallyNSR);
                    Console.WriteLine("Immediate: {0}, MAC {1}", w.GetImmediateStatus().MRPState, w.GetMAC().MACAddress);
                    break;
                default:
                    Console.WriteLine("Unknown job " + args[3]);
                    return 2;
            }
            return 0;
        }

        // The status inquiry each family answers.
        static object Status(WatchComm w, WatchProtocolType type)
        {
            switch (type)
            {
                case WatchProtocolType.PrintPoint: case WatchProtocolType.MiniPrint: case WatchProtocolType.TimePointCV9814:
                case WatchProtocolType.PrintPointIII: case WatchProtocolType.REPC:
                    return w.GetPrintPointStatus().DataAndTime;
                case WatchProtocolType.MicroPointIp:
                    return w.GetMicroPointIpStatus();
                default:
                    return w.GetStatus();
            }
        }

        // Server mode: the clock's modem dials in; the listener identifies it and hands over the link.
        static int Listen(WatchProtocolType type, string ip, int port, string key)
        {
            var connected = new ManualResetEvent(false);
            TcpClient link = null;
            var listener = new WatchListener(ip, port, 1);
            listener.watchConnectEvent += (id, client) => { link = client; connected.Set(); };
            listener.Listening();
            Console.WriteLine("Waiting for clock 1 on {0}:{1}", ip, port);
            connected.WaitOne();
            var w = new WatchComm(type, link, 1, key, WatchConnectionType.ConnectedMode, "1.0.0");
            w.SetDateTime(DateTime.Now);
            Console.WriteLine("Clock 1 connected in; clock set to {0}", DateTime.Now);
            listener.StopListening();
            return 0;
        }
    }
}

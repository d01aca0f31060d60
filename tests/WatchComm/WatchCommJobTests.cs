using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.printpoint;
using WatchCommDevices;
using Xunit;
using WC = org.pelravio.brividex.watchComm.impl.WatchComm;

namespace Brimeno.Tests.WatchComm
{
    /// <summary>
    /// One test per job of the watchComm library, through WatchComm against the simulated clocks
    /// on loopback. The library keeps state in statics, so these run one at a time.
    /// </summary>
    [Collection("WatchComm")]
    public class WatchCommJobTests
    {
        const string Key = "FA260434-A8F7-4c22-885C-2CD8391D7AAD";
        const string Pis = "012345678901", Pis2 = "098765432109";

        static WC Connect(WatchProtocolType type, DeviceHost host, Device device, string key = Key)
        {
            var a1 = device as PrintPointDevice;
            if (type == WatchProtocolType.PrintPointIII)
                return new WC(type, new TCPComm("127.0.0.1", host.Port), 1, key, WatchConnectionType.DisconnectedMode, "1.0.0",
                    a1.RsaModulus, a1.RsaExponent, a1.User, a1.Password);
            return new WC(type, new TCPComm("127.0.0.1", host.Port), 1, key, WatchConnectionType.DisconnectedMode, "1.0.0");
        }

        static void WithDevice(string family, WatchProtocolType type, Action<WC, Device> job)
        {
            Device device = Device.Create(family);
            using (var host = new DeviceHost(device, 0))
                job(Connect(type, host, device), device);
        }

        static void AddPunches(Device d, int count)
        {
            for (int i = 0; i < count; i++)
                d.Data.AddPunch(Pis, new DateTime(2024, 3, 15, 8, i, 0));
        }

        [Fact]
        public void ConnectsAsClientAndAcceptsAClockThatDialsIn()
        {
            Device device = Device.Create("PrintPoint");
            using (var host = new DeviceHost(device, 0))
            {
                var w = new WC(WatchProtocolType.PrintPoint, new TCPComm("127.0.0.1", host.Port), 1, Key, WatchConnectionType.ConnectedMode, "1.0.0");
                w.OpenConnection();
                w.SetDateTime(new DateTime(2024, 3, 15, 8, 30, 0));
                Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), w.GetPrintPointStatus().DataAndTime, TimeSpan.FromSeconds(5));
                w.CloseConnection();
            }

            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var watchListener = new WatchListener("127.0.0.1", port, 7);
            TcpClient link = null;
            var connected = new ManualResetEvent(false);
            watchListener.watchConnectEvent += (id, client) => { if (id == 7) { link = client; connected.Set(); } };
            watchListener.Listening();
            try
            {
                Thread.Sleep(300);
                Device dialling = Device.Create("PrintPoint");
                dialling.WatchId = 7;
                DeviceHost.Dial(dialling, "127.0.0.1", port);
                Assert.True(connected.WaitOne(20000));
                var w = new WC(WatchProtocolType.PrintPoint, link, 1, Key, WatchConnectionType.ConnectedMode, "1.0.0");
                w.SetDateTime(new DateTime(2024, 3, 15, 9, 0, 0));
                Assert.Equal(new DateTime(2024, 3, 15, 9, 0, 0), dialling.Data.Now, TimeSpan.FromSeconds(5));
            }
            finally
            {
                watchListener.StopListening();
            }
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("MicroPointIp", WatchProtocolType.MicroPointIp)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        [InlineData("MicroPoint", WatchProtocolType.MicroPoint)]
        public void SetsTheClockAndDst(string family, WatchProtocolType type)
        {
            var now = new DateTime(2024, 3, 15, 8, 30, 0);
            DateTime dstStart = new DateTime(2024, 10, 20), dstEnd = new DateTime(2024, 12, 16);
            WithDevice(family, type, (w, d) =>
            {
                if (type == WatchProtocolType.PrintPoint)
                {
                    w.SetDateTime(now);
                    w.AddConfiguration(EConfigurationType.DST, dstStart, dstEnd);
                    w.SendSettings();
                    Assert.Equal(dstEnd, w.GetPrintPointStatus().DSTEnd);
                }
                else if (type == WatchProtocolType.MicroPointIp)
                {
                    w.SetDateTime(now);
                    w.SetDST(dstStart, dstEnd);
                }
                else
                    w.SetDateTimeAndDST(now, dstStart, dstEnd);
                Assert.Equal(now, d.Data.Now, TimeSpan.FromSeconds(5));
                Assert.Equal(dstStart, d.Data.DstStart);
                Assert.Equal(dstEnd, d.Data.DstEnd);
            });
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("PrintPointIII", WatchProtocolType.PrintPointIII)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        public void ReadsMrpRecords(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                AddPunches(d, 3);
                var read = w.InquiryMRPRecords(false, false, true, false).Cast<MRPRecord_RegistrationMarkingPoint>().ToList();
                if (type != WatchProtocolType.HenryPrisma)
                {
                    for (MRPRecord[] batch = w.ConfirmationReceiptMRPRecords(); batch != null; batch = w.ConfirmationReceiptMRPRecords())
                        read.AddRange(batch.Cast<MRPRecord_RegistrationMarkingPoint>());
                    Assert.Empty(w.InquiryMRPRecords(false, false, true, false) ?? new MRPRecord[0]);
                }
                Assert.Equal(new[] { 1L, 2L, 3L }, read.Select(r => long.Parse(r.NSR)));
                Assert.Equal(new DateTime(2024, 3, 15, 8, 2, 0), read[2].DateTimeMarkingPoint);
                Assert.All(read, r => Assert.Equal(Pis, r.Pis));
            });
        }

        [Theory]
        [InlineData("MicroPointIp", WatchProtocolType.MicroPointIp)]
        [InlineData("MicroPoint", WatchProtocolType.MicroPoint)]
        public void CollectsPunchesOneByOneAndAgainFromTheStart(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                AddPunches(d, 2);
                if (type == WatchProtocolType.MicroPoint)
                {
                    Assert.Equal(2, w.CollectAll().Count);
                    w.StartBackupCollect();
                }
                var dates = new System.Collections.Generic.List<DateTime>();
                for (AbstractMessage p = w.GetCurrentPunch(); p != null; p = w.RemoveCurrentPunch())
                    dates.Add(((AbstractPunchMessage)p).Date);
                Assert.Equal(d.Data.Punches.Select(p => p.Time), dates);
                Assert.Null(w.GetCurrentPunch());
                w.StartBackupCollect();
                Assert.Equal(12345678901UL, ((AbstractPunchMessage)w.GetCurrentPunch()).ID);
            });
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        public void IncludesListsExcludesAndClearsEmployees(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                bool henry = type == WatchProtocolType.HenryPrisma;
                foreach (string pis in new[] { Pis, Pis2 })
                    if (henry) w.AddEmployee(pis, "JOSE " + pis, false, "100" + pis[1]);
                    else w.AddEmployee(pis, "JOSE " + pis, "1234");
                if (henry) w.IncludeEmployeesList(); else w.IncludeEmployeesList(true, false);
                if (henry) w.AddEmployee(Pis2, "JOSE " + Pis2, false, "1009"); else w.AddEmployee(Pis2);
                w.ExcludeEmployeesList();
                PrintPointEmployee only = Assert.Single(w.InquiryEmployeeList());
                Assert.Equal(Pis, only.Pis);
                Assert.Equal("JOSE " + Pis, only.Name.Trim());
                if (henry)
                    Assert.Equal("1001", only.Credentials[0].Credential);
                else
                {
                    Assert.Equal("001234", only.Password);
                    w.ClearClockEmployeesList();
                    Assert.Empty(d.Data.Employees);
                }
            });
        }

        [Fact]
        public void SendsCredentialsCardsAndMasters()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                w.AddCredential("12345678901234567890", Pis, 1);
                w.IncludeCredentialList(false);
                Assert.Equal("12345678901234567890", Assert.Single(w.InquiryCredentialsList(Pis)).Credential);
                w.AddMaster(Pis2, "00000000000000001234", "123456", true, true, false);
                w.SendMasterList();
                Assert.Equal("00000000000000001234", d.Data.Masters[Pis2]);
            });
            WithDevice("MicroPointIp", WatchProtocolType.MicroPointIp, (w, d) =>
            {
                var header = new MicroPointIpCredentialListHeader { OperationMode = EOperationMode.WhiteList, CardReaderApplies = ECardReader.CardReader1, HasPassword = true, CardReaderPasswordApplies = ECardReader.CardReader1 };
                w.SendSettings(8, false, false, EEntryDirection.RightToLeft, ETriggerType.None, 0, ENumberCardReaders.One);
                w.SetCredentialListHeader(header);
                w.SendCredential(header, 8, new MicroPointIpCredential { CredentialNumber = 12345678, HasPassword = true, Password = "4321", OutOfPeriodBehavior = ECredentialOutOfPeriodBehavior.Grant });
                MicroPointIpCredential back = w.GetCredentialFromList(header, 8, 12345678);
                Assert.Equal("4321", back.Password);
                Assert.Equal(ECredentialOutOfPeriodBehavior.Grant, back.OutOfPeriodBehavior);
                w.RemoveCredentialFromList(8, 12345678);
                Assert.Null(w.GetCredentialFromList(header, 8, 12345678));
            });
            WithDevice("MicroPoint", WatchProtocolType.MicroPoint, (w, d) =>
            {
                var cards = new CardCollection();
                cards.Add(new Card { Code = "00000000000000012345" });
                w.setCardList(cards);
                Assert.Equal(1U, ((MicroPointStatusMessage)w.GetStatus()).CardsInList);
            });
            WithDevice("HenryPrisma", WatchProtocolType.HenryPrisma, (w, d) =>
            {
                w.AddMaster("12345678909", "supervisor", "1234", "1", true, true, true, true, true, true);
                w.SendMasterList();
                Assert.Equal("supervisor", d.Data.Masters["12345678909"]);
                w.ClearMasterList();
                Assert.Empty(d.Data.Masters);
            });
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        public void IncludesInquiresAndExcludesTemplates(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                if (type == WatchProtocolType.PrintPoint)
                {
                    w.IncludeFingerPrint(Pis, "0123456789012345", EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem);
                    PrintPointFingerPrintMessage fp = w.InquiryFingerPrint(InquiryFingerPrintType.All);
                    Assert.Equal("0123456789012345", fp.FingerPrint);
                    Assert.Equal(EFingerPrintType.RightThumb, fp.FingerprintTypeTwo);
                    w.ExcludeFingerPrint(Pis);
                    string face = string.Concat(Enumerable.Range(0, 2200).Select(i => (char)('0' + i % 10)));
                    w.IncludeFace(Pis2, face, EFaceTemplateFormat.Visica, "");
                    PrintPointFaceTemplateMessage back = w.InquiryFace(InquiryFaceType.All);
                    Assert.True(back.IsValid);
                    Assert.Equal(face, back.FaceDataTemplate);
                    w.ExcludeFace(Pis2);
                    Assert.Empty(d.Data.Faces);
                }
                else
                {
                    string template = Convert.ToBase64String(Enumerable.Range(0, 384).Select(i => (byte)(i % 250 + 1)).ToArray());
                    w.IncludeFingerPrint("1", EFingerPrintType.RightIndicator, template);
                    Assert.Equal(template, Assert.Single(w.InquiryFingerPrint("1")).Digital);
                    w.ExcludeFingerPrint("1");
                }
                Assert.Empty(d.Data.Templates);
            });
        }

        [Fact]
        public void SendsSettingsTablesAndMessages()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                w.AddConfiguration(EConfigurationType.EnabledWiegand26Bits, true);
                w.SendSettings();
                w.AddParcialConfiguration(ParcialConfigurationType.LenghtBobbin, 50);
                w.SendParcialSettings();
                w.SendDisplayMessage(1, "BOM DIA");
                w.IncludeCostCenter(12, "VENDAS");
                PrintPointStatusMessage s = w.GetPrintPointStatus();
                Assert.True(s.Enabled_Wiegand26Bits);
                Assert.Equal(50, s.LenghtBobbin);
                Assert.Equal("BOM DIA", d.Data.Texts[1]);
                Assert.Equal("VENDAS", d.Data.CostCenters[12]);
            });
            WithDevice("MicroPointIp", WatchProtocolType.MicroPointIp, (w, d) =>
            {
                var slots = new ShiftTableCollection { Id = 1 };
                slots.Add(new ShiftTable { Inicio = "0800", Fim = "1200" });
                w.UpdateShiftTable(slots);
                var rings = new AlarmRingsCollection();
                rings.Add(new MicroPointIpAlarmRings { WeekDay = EWeekDay.Monday, TimeAlarm = "08:00", Duration = 5 });
                w.AlarmRing(rings);
                w.AlarmRing(true);
                MicroPointIpStatusMessage s = w.GetMicroPointIpStatus();
                Assert.True(s.TimeSlotsLoaded);
                Assert.True(s.AlarmRingsLoaded);
                Assert.False(s.MessagesLoaded);
            });
            WithDevice("MicroPoint", WatchProtocolType.MicroPoint, (w, d) =>
            {
                w.ConfigureCard("NNNNNNNNXXXX");
                Assert.Equal("NNNNNNNNXXXX", w.InquiryCardFormat());
            });
        }

        [Fact]
        public void RepAdministrationNeedsTheAccessKey()
        {
            Device device = Device.Create("PrintPoint");
            using (var host = new DeviceHost(device, 0))
            {
                Assert.Throws<InvalidOperationException>(() => Connect(WatchProtocolType.PrintPoint, host, device, "").FirstActivation("00004003650012345", "123456"));
                WC w = Connect(WatchProtocolType.PrintPoint, host, device);
                w.FirstActivation("00004003650012345", "123456");
                Assert.Throws<InvalidOperationException>(() => w.Activation("654321"));
                w.Activation("123456");
                w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                Assert.Equal("EMPRESA EXEMPLO", w.InquiryEmployeer().Name.Trim());
                w.SendSerialNumber(12345, 678, 9012);
                w.ExchangeSealREP("123456");
                w.ReplaceMRP("00004003650012346", "123456");
                string firmware = Path.GetTempFileName();
                File.WriteAllBytes(firmware, Enumerable.Repeat((byte)0xAA, 1000).Concat(new byte[] { 0x01, 0x02, 0x00, 0x03 }).ToArray());
                w.UpdateFirmware(firmware);
                File.Delete(firmware);
                Assert.Equal("4003650012346", w.InquirySerialNumberOfREPAndMemory().SerialNumber);
                PrintPointStatusMessage s = w.GetPrintPointStatus();
                Assert.Equal("01020003", s.FirmwareVersion);
                Assert.Equal("9012", s.MRPSealNumber);
            }
        }

        [Fact]
        public void ReportsStatus()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                AddPunches(d, 2);
                Assert.Equal("2", w.GetPrintPointStatus().RecordsPointToCollect);
                Assert.Equal(MRPStateType.WithoutInitialActivation, w.GetImmediateStatus().MRPState);
                Assert.Equal("00 1A 2B 3C 4D 5E", w.GetMAC().MACAddress);
            });
            WithDevice("MicroPointIp", WatchProtocolType.MicroPointIp, (w, d) =>
            {
                AddPunches(d, 2);
                Assert.Equal(2, w.GetMicroPointIpStatus().TotalRecords);
            });
            WithDevice("HenryPrisma", WatchProtocolType.HenryPrisma, (w, d) =>
            {
                AddPunches(d, 2);
                Assert.Equal(2, ((HenryStatus)w.GetStatus()).CountRecords);
            });
        }

        [Fact]
        public void RelogioSetsTheClockAndCollectsToAFile()
        {
            Device device = Device.Create("MicroPoint");
            AddPunches(device, 2);
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            using (new DeviceHost(device, 3000))
            {
                var r = new Relogio();
                Assert.True(r.setDataHora("127.0.0.1", "15/03/2024 08:30:00", "01001"));
                Assert.True(r.coletaPorIP("127.0.0.1", folder, "coleta.txt", "01001"));
            }
            Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), device.Data.Now, TimeSpan.FromSeconds(5));
            Assert.Equal(new[] { "0,012345678901,240315,08,00,01,001", "0,012345678901,240315,08,01,01,001" },
                File.ReadAllLines(Path.Combine(folder, "coleta.txt")));
            Directory.Delete(folder, true);
        }
    }
}

/*
 * Each test builds a simulated clock with Device.Create, serves it on loopback through DeviceHost
 * and drives it with a disconnected WatchComm from Connect. It then checks both what WatchComm
 * returns and the Data the device kept. Connect picks the constructor by protocol. PrintPointIII
 * and REPC get the PrintPointDevice's RSA values, user and password plus a CPF; HenryHexa gets the
 * HenryDevice's user and password. Many jobs take two steps: Add calls gather entries that a later
 * Include, Exclude or Send call delivers. Record reads start with an Inquiry and go on with
 * ConfirmationReceipt until it returns null.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.minipoint;
using org.pelravio.brividex.watchComm.impl.printpoint;
using WatchCommDevices;
using Xunit;
using WC = org.pelravio.brividex.watchComm.impl.WatchComm;

namespace Brimeno.Tests.WatchComm
{
    /// <summary>
    /// One test per job of the watchComm library, through WatchComm against the simulated clocks
    /// on loopback, as a caller without the library owner's private-functions key. The library
    /// keeps state in statics, so these run one at a time.
    /// </summary>
    [Collection("WatchComm")]
    public class WatchCommJobTests
    {
        /// <summary>
        /// Pis and Pis2 are twelve digits, with the leading zero the clocks return; Cpf is eleven,
        /// and REPC answers it with a zero in front.
        /// </summary>
        const string Pis = "012345678901", Pis2 = "098765432109", Cpf = "12345678909";

        static WC Connect(WatchProtocolType type, DeviceHost host, Device device)
        {
            // The casts give null for other device kinds. Each is used only in its matching
            // branch, which relies on Device.Create giving a PrintPointDevice for PrintPointIII
            // and REPC and a HenryDevice for HenryHexa.
            var a1 = device as PrintPointDevice;
            if (type == WatchProtocolType.PrintPointIII || type == WatchProtocolType.REPC)
                return new WC(type, new TCPComm("127.0.0.1", host.Port), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0",
                    a1.RsaModulus, a1.RsaExponent, a1.User, a1.Password, Cpf);
            var hexa = device as HenryDevice;
            if (type == WatchProtocolType.HenryHexa)
                return new WC(type, new TCPComm("127.0.0.1", host.Port), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0",
                    "", "", hexa.User, hexa.Password);
            return new WC(type, new TCPComm("127.0.0.1", host.Port), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
        }

        static void WithDevice(string family, WatchProtocolType type, Action<WC, Device> job)
        {
            // The host is disposed when the job returns or throws, so each job gets a fresh device
            // and host.
            Device device = Device.Create(family);
            using (var host = new DeviceHost(device, 0))
                job(Connect(type, host, device), device);
        }

        static void AddPunches(Device d, int count)
        {
            // Punch i is at minute i of the same hour, so the record with NSR n carries minute n -
            // 1.
            for (int i = 0; i < count; i++)
                d.Data.AddPunch(Pis, new DateTime(2024, 3, 15, 8, i, 0));
        }

        [Fact]
        public void ConnectsAsClientAndAcceptsAClockThatDialsIn()
        {
            Device device = Device.Create("PrintPoint");
            using (var host = new DeviceHost(device, 0))
            {
                // In connected mode the test opens and closes the connection itself, unlike the
                // disconnected WatchComms from Connect.
                var w = new WC(WatchProtocolType.PrintPoint, new TCPComm("127.0.0.1", host.Port), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
                w.OpenConnection();
                w.SetDateTime(new DateTime(2024, 3, 15, 8, 30, 0));
                Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), w.GetPrintPointStatus().DataAndTime, TimeSpan.FromSeconds(5));
                w.CloseConnection();
            }

            // Listening on port 0 and stopping at once takes a port number the system just handed
            // out, so WatchListener can bind it next.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var watchListener = new WatchListener("127.0.0.1", port, 7);
            TcpClient link = null;
            var connected = new ManualResetEvent(false);
            // Only a clock announcing id 7 is taken; its TcpClient is kept for the WatchComm
            // below, and the event releases the waiting thread.
            watchListener.watchConnectEvent += (id, client) => { if (id == 7) { link = client; connected.Set(); } };
            // Stopped once, the listener listens again.
            watchListener.Listening();
            // The pauses give the listener time to start before it is stopped or dialled.
            Thread.Sleep(300);
            watchListener.StopListening();
            watchListener.Listening();
            try
            {
                Thread.Sleep(300);
                Device dialling = Device.Create("PrintPoint");
                dialling.WatchId = 7;
                // The simulated clock dials in with WatchId 7, the id WatchListener was built
                // with.
                DeviceHost.Dial(dialling, "127.0.0.1", port);
                Assert.True(connected.WaitOne(20000));
                // Built on the accepted TcpClient instead of a TCPComm, so commands travel over
                // the connection the clock opened.
                var w = new WC(WatchProtocolType.PrintPoint, link, 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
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
        [InlineData("BioPoint", WatchProtocolType.BioPoint)]
        [InlineData("MiniPoint", WatchProtocolType.MiniPoint)]
        [InlineData("REPC", WatchProtocolType.REPC)]
        [InlineData("HenryHexa", WatchProtocolType.HenryHexa)]
        public void SetsTheClockAndDst(string family, WatchProtocolType type)
        {
            var now = new DateTime(2024, 3, 15, 8, 30, 0);
            DateTime dstStart = new DateTime(2024, 10, 20), dstEnd = new DateTime(2024, 12, 16);
            WithDevice(family, type, (w, d) =>
            {
                // PrintPoint and REPC take DST as a configuration sent by SendSettings and report
                // its end in status; REPC's SetDateTime also takes -3 and the CPF. MicroPointIp
                // sets time and DST in separate calls, and the others in one call.
                if (type == WatchProtocolType.PrintPoint || type == WatchProtocolType.REPC)
                {
                    if (type == WatchProtocolType.REPC) w.SetDateTime(now, -3, Cpf); else w.SetDateTime(now);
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
                // Five seconds allow for the device clock running between the set and this read.
                Assert.Equal(now, d.Data.Now, TimeSpan.FromSeconds(5));
                // MiniPoint takes the day and month of the DST dates only.
                string day = type == WatchProtocolType.MiniPoint ? "dd/MM" : "d";
                // The "d" short date pattern compares dates only, in the current culture.
                Assert.Equal(dstStart.ToString(day), d.Data.DstStart.Value.ToString(day));
                Assert.Equal(dstEnd.ToString(day), d.Data.DstEnd.Value.ToString(day));
            });
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("PrintPointIII", WatchProtocolType.PrintPointIII)]
        [InlineData("REPC", WatchProtocolType.REPC)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        public void ReadsMrpRecords(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                AddPunches(d, 7);
                // The first inquiry returns a first batch. For every type but HenryPrisma,
                // ConfirmationReceiptMRPRecords then yields further batches until null, after
                // which a new inquiry is empty or null.
                var read = w.InquiryMRPRecords(false, false, true, false).ToList();
                if (type != WatchProtocolType.HenryPrisma)
                {
                    for (MRPRecord[] batch = w.ConfirmationReceiptMRPRecords(); batch != null; batch = w.ConfirmationReceiptMRPRecords())
                        read.AddRange(batch);
                    Assert.Empty(w.InquiryMRPRecords(false, false, true, false) ?? new MRPRecord[0]);
                }
                // HenryPrisma must give all seven in its one inquiry, since the same NSRs 1 to 7
                // are required from every type.
                Assert.Equal(Enumerable.Range(1, 7).Select(n => (long)n), read.Select(r => long.Parse(r.NSR)));
                // REPC keeps people by CPF and gives its records in its own layout.
                var repc = read.OfType<MRPRecord_RegistrationMarkingPointWithCpf>().ToList();
                var pis = read.OfType<MRPRecord_RegistrationMarkingPoint>().ToList();
                // Index 6 is the seventh record, at minute 6; the CPF list is used when REPC
                // filled it, otherwise the PIS list.
                Assert.Equal(new DateTime(2024, 3, 15, 8, 6, 0), repc.Count > 0 ? repc[6].DateTimeMarkingPoint : pis[6].DateTimeMarkingPoint);
                Assert.All(repc.Select(r => r.Cpf).Concat(pis.Select(r => r.Pis)), id => Assert.Equal(Pis, id));
            });
        }

        [Fact]
        public void ReadsTimePointAccessEvents()
        {
            WithDevice("TimePoint", WatchProtocolType.TimePointCV9814, (w, d) =>
            {
                AddPunches(d, 3);
                // TimePoint events follow the same inquiry and confirmation loop; once all three
                // are read, a new inquiry returns null.
                var read = w.InquiryTimePointCV9814EventRecords().ToList();
                for (var batch = w.ConfirmationReceiptTimePointCV9814EventRecords(); batch != null; batch = w.ConfirmationReceiptTimePointCV9814EventRecords())
                    read.AddRange(batch);
                Assert.Equal(new[] { 1L, 2L, 3L }, read.Select(r => long.Parse(r.NSR)));
                Assert.Equal(new DateTime(2024, 3, 15, 8, 2, 0), read[2].DateTimeMarkingPoint);
                Assert.All(read, r => Assert.Equal(Pis, r.Pis));
                Assert.Null(w.InquiryTimePointCV9814EventRecords());
            });
        }

        [Theory]
        [InlineData("MicroPointIp", WatchProtocolType.MicroPointIp)]
        [InlineData("MicroPoint", WatchProtocolType.MicroPoint)]
        [InlineData("BioPoint", WatchProtocolType.BioPoint)]
        public void CollectsPunchesOneByOneAndAgainFromTheStart(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                AddPunches(d, 2);
                // MicroPoint and BioPoint first collect everything at once, then restart from the
                // oldest with StartBackupCollect; MicroPointIp walks its punches without that
                // step.
                if (type != WatchProtocolType.MicroPointIp)
                {
                    Assert.Equal(2, w.CollectAll().Count);
                    w.StartBackupCollect();
                }
                var dates = new System.Collections.Generic.List<DateTime>();
                // GetCurrentPunch reads the current punch, and RemoveCurrentPunch drops it and
                // returns the next one, or null at the end.
                for (AbstractMessage p = w.GetCurrentPunch(); p != null; p = w.RemoveCurrentPunch())
                    dates.Add(((AbstractPunchMessage)p).Date);
                Assert.Equal(d.Data.Punches.Select(p => p.Time), dates);
                Assert.Null(w.GetCurrentPunch());
                w.StartBackupCollect();
                // After the restart the first punch's ID is Pis as a number, so the leading zero
                // is gone.
                Assert.Equal(12345678901UL, ((AbstractPunchMessage)w.GetCurrentPunch()).ID);
            });
        }

        [Fact]
        public void MiniPointGivesTheCurrentPunchThenCollectsTheRest()
        {
            WithDevice("MiniPoint", WatchProtocolType.MiniPoint, (w, d) =>
            {
                AddPunches(d, 3);
                Assert.Equal(d.Data.Punches[0].Time, ((AbstractPunchMessage)w.GetCurrentPunch()).Date);
                w.RemoveCurrentPunch();
                // With the first punch removed, CollectAll returns the other two in order.
                Assert.Equal(d.Data.Punches.Skip(1).Select(p => p.Time), w.CollectAll().Cast<AbstractPunchMessage>().Select(p => p.Date));
                // With every punch collected, GetCurrentPunch gives no ConcretePunchMessage.
                Assert.IsNotType<ConcretePunchMessage>(w.GetCurrentPunch());
                // A punch record as the clocks send it: card, then day, month, year, hour, minute, event.
                var record = new ConcretePunchMessage(new byte[] { 0x01, 0x89, 0x67, 0x45, 0x23, 0x01, 0, 0, 0x15, 0x03, 0x24, 0x08, 0x30, 0x01 });
                Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), record.Date);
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
                // HenryPrisma takes a card per employee, built from 100 and the PIS's second
                // digit: 1001 for Pis and 1009 for Pis2. The other clocks take the password 1234.
                foreach (string pis in new[] { Pis, Pis2 })
                    if (henry) w.AddEmployee(pis, "JOSE " + pis, false, "100" + pis[1]);
                    else w.AddEmployee(pis, "JOSE " + pis, "1234");
                if (henry) w.IncludeEmployeesList(); else w.IncludeEmployeesList(true, false);
                // Adding Pis2 again, with no details on PrintPoint, marks it for the exclusion
                // that follows.
                if (henry) w.AddEmployee(Pis2, "JOSE " + Pis2, false, "1009"); else w.AddEmployee(Pis2);
                w.ExcludeEmployeesList();
                PrintPointEmployee only = Assert.Single(w.InquiryEmployeeList());
                Assert.Equal(Pis, only.Pis);
                Assert.Equal("JOSE " + Pis, only.Name.Trim());
                if (henry)
                {
                    Assert.Equal("1001", only.Credentials[0].Credential);
                    // One enrolled at the clock without a card is listed, then given one.
                    d.Data.Employees[Pis2] = new WatchCommDevices.Employee { Id = Pis2, Name = "ANA" };
                    // Writing straight into the device data puts Pis2 on the clock without
                    // credentials, and the inquiry lists it with an empty credential list.
                    Assert.Empty(w.InquiryEmployeeList().Single(e => e.Pis == Pis2).Credentials);
                    w.AddEmployee(Pis2, "ANA", false, "1009");
                    w.IncludeEmployeesList();
                    // The include then maps card 1009 to Pis2 on the clock.
                    Assert.Equal(Pis2, d.Data.Credentials["1009"]);
                }
                else
                {
                    // The four-digit password reads back padded to six digits.
                    Assert.Equal("001234", only.Password);
                    w.ClearClockEmployeesList();
                    Assert.Empty(d.Data.Employees);
                }
            });
        }

        [Fact]
        public void RepcKeepsEmployeesByCpf()
        {
            WithDevice("REPC", WatchProtocolType.REPC, (w, d) =>
            {
                w.AddEmployeeWithCpf(Cpf, "JOSE DA SILVA", "1234");
                w.AddEmployeeWithCpf("98765432100", "MARIA SOUZA", "4321");
                w.IncludeEmployeesList(true, false);
                w.AddEmployeeWithCpf("98765432100");
                w.ExcludeEmployeesList();
                PrintPointEmployee only = Assert.Single(w.InquiryEmployeeList());
                // The CPF comes back with a leading zero, making twelve digits.
                Assert.Equal("0" + Cpf, only.Cpf);
                Assert.Equal("JOSE DA SILVA", only.Name.Trim());
                w.ClearClockEmployeesList();
                Assert.Empty(d.Data.Employees);
            });
        }

        [Fact]
        public void TimePointTakesEmployeesWithTheirTimeSlots()
        {
            WithDevice("TimePoint", WatchProtocolType.TimePointCV9814, (w, d) =>
            {
                // One empty slot array for each of the seven slot arguments, with
                // DateTime.MinValue for both dates.
                var none = new TimeSlot[0];
                foreach (string pis in new[] { Pis, Pis2 })
                    w.AddTimePointCV9814Employee(pis, "JOSE " + pis, "1234", DateTime.MinValue, DateTime.MinValue, 1, 1, 1, 1, true,
                        none, none, none, none, none, none, none);
                w.IncludeTimePointCV9814EmployeesList();
                w.AddTimePointCV9814Employee(Pis2, "JOSE " + Pis2, "1234", DateTime.MinValue, DateTime.MinValue, 1, 1, 1, 1, true,
                    none, none, none, none, none, none, none);
                w.ExcludeTimePointCV9814EmployeesList();
                // Read from the device data, where only Pis remains after Pis2's exclusion, with
                // its password padded to six digits.
                Employee only = Assert.Single(d.Data.Employees.Values);
                Assert.Equal("JOSE " + Pis, only.Name.Trim());
                Assert.Equal("001234", only.Password);
            });
        }

        [Fact]
        public void SendsCredentialsCardsAndMasters()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                // One twenty-digit credential for each PIS, sent together by IncludeCredentialList
                // and then queried per PIS.
                w.AddCredential("12345678901234567890", Pis, 1);
                w.AddCredential("98765432109876543210", Pis2, 1);
                w.IncludeCredentialList(false);
                Assert.Equal("12345678901234567890", Assert.Single(w.InquiryCredentialsList(Pis)).Credential);
                Assert.Equal("98765432109876543210", Assert.Single(w.InquiryCredentialsList(Pis2)).Credential);
                w.AddMaster(Pis2, "00000000000000001234", "123456", true, true, false);
                w.SendMasterList();
                // The master's card is stored under its PIS.
                Assert.Equal("00000000000000001234", d.Data.Masters[Pis2]);
            });
            WithDevice("MicroPointIp", WatchProtocolType.MicroPointIp, (w, d) =>
            {
                // The same header is set on the clock and passed with each credential call,
                // together with the 8 also given to SendSettings.
                var header = new MicroPointIpCredentialListHeader { OperationMode = EOperationMode.WhiteList, CardReaderApplies = ECardReader.CardReader1, HasPassword = true, CardReaderPasswordApplies = ECardReader.CardReader1 };
                w.SendSettings(8, false, false, EEntryDirection.RightToLeft, ETriggerType.None, 0, ENumberCardReaders.One);
                w.SetCredentialListHeader(header);
                w.SendCredential(header, 8, new MicroPointIpCredential { CredentialNumber = 12345678, HasPassword = true, Password = "4321", OutOfPeriodBehavior = ECredentialOutOfPeriodBehavior.Grant });
                MicroPointIpCredential back = w.GetCredentialFromList(header, 8, 12345678);
                Assert.Equal("4321", back.Password);
                Assert.Equal(ECredentialOutOfPeriodBehavior.Grant, back.OutOfPeriodBehavior);
                // After removal, reading the same credential number returns null.
                w.RemoveCredentialFromList(8, 12345678);
                Assert.Null(w.GetCredentialFromList(header, 8, 12345678));
            });
            WithDevice("MicroPoint", WatchProtocolType.MicroPoint, (w, d) =>
            {
                var cards = new CardCollection();
                cards.Add(new Card { Code = "00000000000000012345" });
                w.setCardList(cards);
                // After setCardList the status reports one card in the list.
                Assert.Equal(1U, ((MicroPointStatusMessage)w.GetStatus()).CardsInList);
            });
            WithDevice("REPC", WatchProtocolType.REPC, (w, d) =>
            {
                w.AddCredencialWithCpf("12345678901234567890", Cpf, 1);
                w.IncludeCredentialList(false);
                PrintPointCredential back = Assert.Single(w.InquiryCredentialsList(InquiryCredentialListSearchType.AllOrderedByCredential));
                Assert.Equal("0" + Cpf, back.Cpf);
                // Twenty digits, above the range of a 64-bit integer, come back whole and in order.
                w.AddCredencialWithCpf("98765432100123456789", Cpf, 1);
                w.IncludeCredentialList(false);
                Assert.Equal(new[] { "12345678901234567890", "98765432100123456789" },
                    w.InquiryCredentialsList(InquiryCredentialListSearchType.AllOrderedByCredential).Select(c => c.Credential));
                w.AddMasterWithCpf(Cpf, "00000000000000001234", "123456", true, true, false, false, Cpf);
                w.SendMasterList();
                // The master is stored under the CPF with its leading zero.
                Assert.Equal("00000000000000001234", d.Data.Masters["0" + Cpf]);
            });
            WithDevice("BioPoint", WatchProtocolType.BioPoint, (w, d) =>
            {
                var cards = new CardCollection();
                cards.Add(new Card { Code = "12345" });
                w.setCardList(cards);
                Assert.Equal(1U, w.GetStatus().CardsInList);
            });
            WithDevice("HenryPrisma", WatchProtocolType.HenryPrisma, (w, d) =>
            {
                // For HenryPrisma the clock stores the second argument for the master;
                // ClearMasterList then empties the list.
                w.AddMaster("12345678909", "supervisor", "1234", "1", true, true, true, true, true, true);
                w.SendMasterList();
                Assert.Equal("supervisor", d.Data.Masters["12345678909"]);
                w.ClearMasterList();
                Assert.Empty(d.Data.Masters);
            });
        }

        [Theory]
        [InlineData("PrintPoint", WatchProtocolType.PrintPoint)]
        [InlineData("MiniPrint", WatchProtocolType.MiniPrint)]
        [InlineData("PrintPointIII", WatchProtocolType.PrintPointIII)]
        [InlineData("REPC", WatchProtocolType.REPC)]
        [InlineData("HenryPrisma", WatchProtocolType.HenryPrisma)]
        [InlineData("BioPoint", WatchProtocolType.BioPoint)]
        public void IncludesInquiresAndExcludesTemplates(string family, WatchProtocolType type)
        {
            WithDevice(family, type, (w, d) =>
            {
                if (d is PrintPointDevice)
                {
                    // A Sagem template of two fingers (MiniPrint and A1 clocks send it in two parts);
                    // REPC keeps people by CPF.
                    const string template = "03112233024455";
                    // REPC uses the WithCpf calls, each with an extra trailing CPF.
                    bool repc = type == WatchProtocolType.REPC;
                    if (repc) w.IncludeFingerPrintWithCpf(Cpf, template, EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem, Cpf);
                    else w.IncludeFingerPrint(Pis, template, EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem);
                    PrintPointFingerPrintMessage fp = w.InquiryFingerPrint(InquiryFingerPrintType.All);
                    Assert.Equal(template, fp.FingerPrint);
                    // The second finger type given at include comes back in FingerprintTypeTwo.
                    Assert.Equal(EFingerPrintType.RightThumb, fp.FingerprintTypeTwo);
                    if (repc) w.ExcludeFingerPrintWithCpf(Cpf, EfingerPrintSensor.Sagem, Cpf); else w.ExcludeFingerPrint(Pis);
                    // A 2200-character face template of the digits 0 to 9 repeating; the clocks
                    // other than REPC store it for Pis2.
                    string face = string.Concat(Enumerable.Range(0, 2200).Select(i => (char)('0' + i % 10)));
                    if (repc) w.IncludeFaceWithCpf(Cpf, face, EFaceTemplateFormat.Visica, Cpf); else w.IncludeFace(Pis2, face, EFaceTemplateFormat.Visica, "");
                    Assert.Equal(face, repc ? w.InquiryFaceWithCpf(InquiryFaceType.All).FaceDataTemplate : w.InquiryFace(InquiryFaceType.All).FaceDataTemplate);
                    if (repc) w.ExcludeFaceWithCpf(Cpf); else w.ExcludeFace(Pis2);
                    // Both exclusion paths must leave no faces on the device.
                    Assert.Empty(d.Data.Faces);
                }
                else if (type == WatchProtocolType.BioPoint)
                {
                    w.IncludeBioPointFingerPrint("12345", "0123456789", EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb);
                    w.IncludeBioPointFingerPrint("67890", "9876543210", EFingerPrintType.LeftIndicator, EFingerPrintType.LeftThumb);
                    // The inquiry returns the first template and each ConfirmationReceipt the
                    // next, then null after the last; the first keeps card 12345 and its second
                    // finger type.
                    BioPointFingerPrintMessage first = w.InquiryBioPointFingerPrint();
                    Assert.Equal(new[] { "12345", "9876543210" }, new[] { first.Card, w.ConfirmationReceiptBioPointFingerPrint().FingerPrint });
                    Assert.Equal(EFingerPrintType.RightThumb, first.FingerprintTypeTwo);
                    Assert.Null(w.ConfirmationReceiptBioPointFingerPrint());
                    // Both cards are excluded so the shared check below finds no templates.
                    w.ExcludeBioPointFingerPrint("12345");
                    w.ExcludeBioPointFingerPrint("67890");
                }
                else
                {
                    // 384 bytes with values from 1 to 250, none of them zero, encoded as base64.
                    string template = Convert.ToBase64String(Enumerable.Range(0, 384).Select(i => (byte)(i % 250 + 1)).ToArray());
                    w.IncludeFingerPrint("1", EFingerPrintType.RightIndicator, template);
                    w.IncludeFingerPrint("2", EFingerPrintType.LeftIndicator, template);
                    Assert.Equal(template, Assert.Single(w.InquiryFingerPrint("1")).Digital);
                    w.ExcludeFingerPrint("1");
                    // Finger 1 is excluded alone, then the list call removes finger 2 too.
                    w.ExcludeFingerPrintList();
                }
                // Every branch must leave the device without templates.
                Assert.Empty(d.Data.Templates);
            });
            if (type != WatchProtocolType.HenryPrisma)
                return;
            // A clock that does not answer the first query of its biometric module fails the
            // include, and once it answers, the next include asks again and sends the template.
            var silent = new TcpListener(System.Net.IPAddress.Loopback, 0);
            // This listener never accepts, so connections wait in its backlog and nothing answers.
            silent.Start();
            int port = ((System.Net.IPEndPoint)silent.LocalEndpoint).Port;
            // The same WatchComm is kept for the retry; the device host then binds the port freed
            // by silent.Stop.
            var henry = new WC(type, new TCPComm("127.0.0.1", port), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
            Assert.ThrowsAny<Exception>(() => henry.IncludeFingerPrint("1", EFingerPrintType.RightIndicator, "AQID"));
            silent.Stop();
            Device clock = Device.Create(family);
            using (new DeviceHost(clock, port))
            {
                henry.IncludeFingerPrint("1", EFingerPrintType.RightIndicator, "AQID");
                Assert.Single(clock.Data.Templates);
            }
        }

        [Fact]
        public void SendsSettingsTablesAndMessages()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                // Full and partial settings go out in separate calls, and one status read shows
                // both.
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
                // AlarmRing(true) follows the loaded list. No message was sent, so MessagesLoaded
                // stays false.
                w.AlarmRing(true);
                MicroPointIpStatusMessage s = w.GetMicroPointIpStatus();
                Assert.True(s.TimeSlotsLoaded);
                Assert.True(s.AlarmRingsLoaded);
                Assert.False(s.MessagesLoaded);
            });
            WithDevice("MicroPoint", WatchProtocolType.MicroPoint, (w, d) =>
            {
                w.ConfigureCard("NNNNNNNNXXXX");
                // The card format string reads back unchanged.
                Assert.Equal("NNNNNNNNXXXX", w.InquiryCardFormat());
            });
            WithDevice("MiniPoint", WatchProtocolType.MiniPoint, (w, d) =>
            {
                w.ConfigureCard(8, true);
                // ConfigureCard(8, true) appears in status as CheckType 1.
                Assert.Equal(1, w.GetStatus().CheckType);
            });
            WithDevice("TimePoint", WatchProtocolType.TimePointCV9814, (w, d) =>
            {
                w.IncludeHolidaysList(new[] { new DateTime(2024, 12, 25) });
                var slot = new[] { new TimeSlot { InitialTime = new DateTime(2024, 1, 1, 8, 0, 0), FinalTime = new DateTime(2024, 1, 1, 18, 30, 0) } };
                w.IncludePermission(1, slot);
                w.IncludePermission(2, slot);
                w.RemovePermission(2);
                Assert.Equal(new DateTime(2024, 12, 25), Assert.Single(d.Data.Holidays));
                // TimePoint's device is a PrintPointDevice whose Permissions maps a permission id
                // to its stored bytes.
                var permissions = ((PrintPointDevice)d).Permissions;
                // The first four bytes hold the slot's start and end hour and minute, each byte's
                // hex digits equal to the decimal ones: 08 00 and 18 30.
                Assert.Equal(new byte[] { 0x08, 0x00, 0x18, 0x30 }, permissions[1].Take(4));
                // Permission 2 was removed, so only 1 remains.
                Assert.Equal(new[] { 1 }, permissions.Keys);
            });
        }

        [Fact]
        public void RepAdministrationRefusesTheKeyCheckedFunctionsWithoutTheKey()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                // Activation, serial numbers, seal and MRP need the library owner's key.
                Assert.Throws<InvalidOperationException>(() => w.FirstActivation("00004003650012345", "123456"));
                Assert.Throws<InvalidOperationException>(() => w.Activation("123456"));
                Assert.Throws<InvalidOperationException>(() => w.SendSerialNumber(12345, 678, 9012));
                Assert.Throws<InvalidOperationException>(() => w.ExchangeSealREP("123456"));
                Assert.Throws<InvalidOperationException>(() => w.ReplaceMRP("00004003650012346", "123456"));
                // The refused calls leave the device not activated, with no serial number and no
                // seal.
                Assert.False(d.Data.Activated);
                Assert.Equal("", d.Data.RepSerialNumber);
                Assert.Equal(0L, d.Data.SealNumber);
                // ChangeEmployer is not refused and goes through.
                w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                Assert.Equal("EMPRESA EXEMPLO", w.InquiryEmployeer().Name.Trim());
                string firmware = Path.GetTempFileName();
                // 1000 bytes of 0xAA then four more; the status must report those last four as the
                // firmware version, 01020003.
                File.WriteAllBytes(firmware, Enumerable.Repeat((byte)0xAA, 1000).Concat(new byte[] { 0x01, 0x02, 0x00, 0x03 }).ToArray());
                w.UpdateFirmware(firmware);
                File.Delete(firmware);
                Assert.Equal("01020003", w.GetPrintPointStatus().FirmwareVersion);
            });
            // REPC's employer record has its own codes and a longer CEI.
            WithDevice("REPC", WatchProtocolType.REPC, (w, d) =>
            {
                w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "123456789012", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                PrintPointEmployerMessage employer = w.InquiryEmployeer();
                Assert.Equal("EMPRESA EXEMPLO", employer.Name.Trim());
                Assert.Equal("123456789012", employer.CEI.Trim());
            });
        }

        [Fact]
        public void ReportsStatus()
        {
            WithDevice("PrintPoint", WatchProtocolType.PrintPoint, (w, d) =>
            {
                AddPunches(d, 2);
                // PrintPoint reports the punch count as text, while the other clocks below report
                // numbers.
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
                var henry = (HenryStatus)w.GetStatus();
                Assert.Equal(2, henry.CountRecords);
                Assert.Equal(new[] { 250, 180, 300 }, new[] { henry.MaxCountTicketsCanBePrinted, henry.CurrentLengthBobin, henry.MaxLengthBobin });
            });
            // The family names match WatchProtocolType member names, so Enum.Parse gives the
            // protocol.
            foreach (string family in new[] { "MiniPoint", "BioPoint" })
                WithDevice(family, (WatchProtocolType)Enum.Parse(typeof(WatchProtocolType), family), (w, d) =>
                {
                    AddPunches(d, 2);
                    AbstractStatusMessage s = w.GetStatus();
                    Assert.Equal(2U, s.RecordsCount);
                    // The status date must be within a minute of the device clock.
                    Assert.Equal(d.Data.Now, s.Date, TimeSpan.FromMinutes(1));
                });
        }

        [Fact]
        public void RelogioSetsTheClockAndCollectsToAFile()
        {
            Device device = Device.Create("MicroPoint");
            AddPunches(device, 2);
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // A fixed port 3000, since Relogio's calls take an address but no port.
            using (new DeviceHost(device, 3000))
            {
                var r = new Relogio();
                // The date is given as text in dd/MM/yyyy HH:mm:ss.
                Assert.True(r.setDataHora("127.0.0.1", "15/03/2024 08:30:00", "01001"));
                Assert.True(r.coletaPorIP("127.0.0.1", folder, "coleta.txt", "01001"));
            }
            Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), device.Data.Now, TimeSpan.FromSeconds(5));
            // One line per punch, in the order added, the two lines differing only in the minute
            // field.
            Assert.Equal(new[] { "0,012345678901,240315,08,00,01,001", "0,012345678901,240315,08,01,01,001" },
                File.ReadAllLines(Path.Combine(folder, "coleta.txt")));
            Directory.Delete(folder, true);
        }
    }
}

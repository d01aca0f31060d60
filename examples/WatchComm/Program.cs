// Example caller of the watchComm library: connects to one clock and runs the job named on the
// command line, as a program that loads the library would.
// Usage: WatchCommExample.exe <type> <ip> <port> <job> [access key]
//   type: a WatchProtocolType: PrintPoint, MiniPrint, TimePointCV9814, PrintPointIII, REPC,
//         MicroPoint, MiniPoint, BioPoint, MicroPointIp, HenryPrisma, HenryHexa, Modem
//   job:  connect, listen, clock, mrp, collect, employees, credentials, templates, settings,
//         admin, status, relogio
// PrintPointIII and REPC also need the clock's RSA key and the link user: set WATCHCOMM_RSA to
// "modulus,exponent,user,password" (hex modulus and exponent); HenryHexa needs the user only
// (",,user,password"), as it gives its key itself.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.micropointip;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace WatchCommExample
{
    /// <summary>
    /// Holds the sample data and the dispatch. Main picks one of three paths: SdkDevices, the
    /// listener or the Relogio facade. Otherwise a switch keyed on job and family drives one
    /// WatchComm. The helpers below map a type to its family, read the family's status and build
    /// the WatchComm.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sample identifiers: the PIS pair serves the PIS-based jobs and the CPF pair the REPC
        /// jobs. In the employees jobs the second of each pair is sent and then excluded again.
        /// </summary>
        const string Pis = "012345678901", Pis2 = "098765432109", Cpf = "12345678909", Cpf2 = "98765432100";
        // A Sagem template of two fingers: each part is its length byte and its bytes.
        const string Template = "03112233024455";
        /// <summary>
        /// The face template is 2200 characters that cycle through the digits, so it reads
        /// "0123456789" repeated 220 times. The templates jobs print the length they read back,
        /// which can be compared with 2200.
        /// </summary>
        static readonly string Face = string.Concat(Enumerable.Range(0, 2200).Select(i => (char)('0' + i % 10)));

        /// <summary>
        /// Returns 2 for too few arguments or a job the chosen family does not offer, and 0 when a
        /// job runs to its end. Parse errors and library exceptions are not caught here, so they
        /// end the program.
        /// </summary>
        public static int Main(string[] args)
        {
            // The access key is the only optional argument, so four is the minimum.
            if (args.Length < 4)
            {
                Console.WriteLine("Usage: WatchCommExample.exe <type> <ip> <port> <job> [access key]");
                return 2;
            }
            // Enum.Parse throws ArgumentException for a name outside WatchProtocolType and matches
            // case-sensitively, so "printpoint" fails while "PrintPoint" works.
            var type = (WatchProtocolType)Enum.Parse(typeof(WatchProtocolType), args[0]);
            // Types accepted by SdkDevices never reach the code below: they get the raw job string
            // and no access key.
            if (SdkDevices.Handles(type))
                return SdkDevices.Run(type, args[1], int.Parse(args[2]), args[3]);
            // The key defaults to the empty string, and the admin job stops before its
            // key-protected calls when it is empty.
            string ip = args[1], job = args[3], key = args.Length > 4 ? args[4] : "";
            int port = int.Parse(args[2]);
            // The listen and relogio jobs skip the switch; relogio uses only the address and
            // ignores type, port and key.
            if (job == "listen")
                return Listen(type, ip, port, key);
            if (job == "relogio")
                return Relogio(ip);
            // In connected mode the link stays open between calls; otherwise each call opens its own.
            WatchConnectionType mode = job == "connect" ? WatchConnectionType.ConnectedMode : WatchConnectionType.DisconnectedMode;
            // Only this path opens the link through TCPComm; Listen builds its WatchComm over the
            // TcpClient handed in by the listener instead.
            WatchComm w = Create(type, new TCPComm(ip, port), key, mode);
            // Several protocol types share one family string so a single case serves them, e.g.
            // REPC and TimePointCV9814 both give "PrintPoint" and BioPoint gives "MicroPoint".
            string family = Family(type);
            // The key is the job, a space and the family, e.g. "mrp PrintPoint". The guarded cases
            // that test a specific type must stay above the unguarded case with the same label, or
            // the compiler reports them as subsumed.
            switch (job + " " + family)
            {
                // Connect is the one job run in connected mode, so the link is opened and closed
                // explicitly around the status read.
                case "connect PrintPoint": case "connect MicroPointIp": case "connect Henry": case "connect MicroPoint": case "connect MiniPoint":
                    w.OpenConnection();
                    Console.WriteLine("Connected: {0}", Status(w, family));
                    w.CloseConnection();
                    break;
                // The modem connection is terminated before the link itself is closed.
                case "connect Modem":
                    w.OpenConnection();
                    Console.WriteLine("Modem of clock {0}", w.GetModemStatus().WatchIdentification);
                    w.TerminateModemConnection();
                    w.CloseConnection();
                    break;
                // Only REPC takes the extra time-zone and CPF arguments; the other
                // PrintPoint-family types set the local time alone.
                case "clock PrintPoint":
                    // REPC takes the time zone and the CPF of the person who sets the clock.
                    if (type == WatchProtocolType.REPC)
                        w.SetDateTime(DateTime.Now, -3, Cpf);
                    else
                        w.SetDateTime(DateTime.Now);
                    // Summer time runs from 20 October of the current year to 16 February of the
                    // next, so the span crosses the new year; the text argument is left empty.
                    w.AddConfiguration(EConfigurationType.DST, new DateTime(DateTime.Now.Year, 10, 20), new DateTime(DateTime.Now.Year + 1, 2, 16), "");
                    w.SendSettings();
                    // GetPrintPointStatus is called once for each of the two printed fields.
                    Console.WriteLine("Clock {0}, DST from {1:d}", w.GetPrintPointStatus().DataAndTime, w.GetPrintPointStatus().DSTStart);
                    break;
                // This family sets the time and the summer-time span in separate calls and then
                // reads both back through its own status message.
                case "clock MicroPointIp":
                    w.SetDateTime(DateTime.Now);
                    w.SetDST(new DateTime(DateTime.Now.Year, 10, 20), new DateTime(DateTime.Now.Year, 2, 16));
                    MicroPointIpStatusMessage ips = w.GetMicroPointIpStatus();
                    Console.WriteLine("Clock {0}, DST {1}", ips.DateAndTime, ips.DstStatus);
                    break;
                case "clock Henry":
                case "clock MicroPoint":
                case "clock MiniPoint":
                    // These families set the time and the summer-time span in one call, with the
                    // same October-to-February span as the PrintPoint case.
                    w.SetDateTimeAndDST(DateTime.Now, new DateTime(DateTime.Now.Year, 10, 20), new DateTime(DateTime.Now.Year + 1, 2, 16));
                    Console.WriteLine("Clock set: {0}", Status(w, family));
                    break;
                // TimePointCV9814 reads event records rather than MRP records.
                case "mrp PrintPoint" when type == WatchProtocolType.TimePointCV9814:
                    // The first batch comes from the inquiry and each later one from the
                    // confirmation call. The loop ends only when a call returns null, so an empty
                    // batch prints nothing and the loop goes on.
                    for (var events = w.InquiryTimePointCV9814EventRecords(); events != null; events = w.ConfirmationReceiptTimePointCV9814EventRecords())
                        foreach (var r in events)
                            Console.WriteLine("{0} {1} {2} {3}", r.NSR, r.DateTimeMarkingPoint, r.Pis, r.EventRecordType);
                    break;
                case "mrp PrintPoint" when type == WatchProtocolType.REPC:
                    // The typed foreach casts each record, so a record that is not
                    // MRPRecord_RegistrationMarkingPointWithCpf throws InvalidCastException.
                    for (MRPRecord[] batch = w.InquiryMRPRecords(false, false, true, false); batch != null; batch = w.ConfirmationReceiptMRPRecords())
                        foreach (MRPRecord_RegistrationMarkingPointWithCpf r in batch)
                            Console.WriteLine("{0} {1} CPF {2}", r.NSR, r.DateTimeMarkingPoint, r.Cpf);
                    break;
                case "mrp PrintPoint":
                    // Same batch-and-confirm loop as REPC, but each record is cast to the
                    // PIS-based record type.
                    for (MRPRecord[] batch = w.InquiryMRPRecords(false, false, true, false); batch != null; batch = w.ConfirmationReceiptMRPRecords())
                        foreach (MRPRecord_RegistrationMarkingPoint r in batch)
                            Console.WriteLine("{0} {1} {2}", r.NSR, r.DateTimeMarkingPoint, r.Pis);
                    break;
                case "mrp Henry":
                    // Henry takes a single inquiry, with no confirmation loop.
                    foreach (MRPRecord_RegistrationMarkingPoint r in w.InquiryMRPRecords(false, false, true, false))
                        Console.WriteLine("{0} {1} {2}", r.NSR, r.DateTimeMarkingPoint, r.Pis);
                    break;
                case "collect MicroPointIp":
                case "collect MicroPoint":
                    // MicroPointIp and MicroPoint share this case; the family test limits
                    // CollectAll and CollectWithoutRemoving to MicroPoint and BioPoint.
                    if (family == "MicroPoint")
                        foreach (AbstractPunchMessage p in w.CollectAll())
                            Console.WriteLine("Collected {0} {1}", p.ID, p.Date);
                    // After StartBackupCollect, GetCurrentPunch gives the first record and each
                    // RemoveCurrentPunch gives the next, until one of them returns null.
                    w.StartBackupCollect();
                    if (family == "MicroPoint")
                        Console.WriteLine("Current (kept): {0}", Punch(w.CollectWithoutRemoving()));
                    for (AbstractMessage p = w.GetCurrentPunch(); p != null; p = w.RemoveCurrentPunch())
                        Console.WriteLine("Collected {0}", Punch(p));
                    break;
                case "collect MiniPoint":
                    // MiniPoint reads and removes the current punch first, then collects the rest
                    // with CollectAll.
                    Console.WriteLine("Current: {0}", Punch(w.GetCurrentPunch()));
                    w.RemoveCurrentPunch();
                    foreach (AbstractPunchMessage p in w.CollectAll())
                        Console.WriteLine("Collected {0} {1}", p.ID, p.Date);
                    break;
                case "employees PrintPoint" when type == WatchProtocolType.TimePointCV9814:
                    // Weekdays 08:00-12:00 under permission 1; no removal period.
                    var morning = new[] { new TimeSlot { InitialTime = DateTime.Today.AddHours(8), FinalTime = DateTime.Today.AddHours(12) } };
                    var none = new TimeSlot[0];
                    // Both employees are added with the morning slot from Monday to Friday and
                    // empty slots on the first and last day, then sent together by the include
                    // call.
                    foreach (string pis in new[] { Pis, Pis2 })
                        w.AddTimePointCV9814Employee(pis, "JOSE " + pis, "1234", DateTime.MinValue, DateTime.MinValue, 1, 1, 1, 1, true,
                            none, morning, morning, morning, morning, morning, none);
                    w.IncludeTimePointCV9814EmployeesList();
                    // Pis2 is added again with seven empty slot arrays only to name it for the
                    // exclude call that follows.
                    w.AddTimePointCV9814Employee(Pis2, "JOSE " + Pis2, "1234", DateTime.MinValue, DateTime.MinValue, 1, 1, 1, 1, true,
                        none, none, none, none, none, none, none);
                    w.ExcludeTimePointCV9814EmployeesList();
                    Console.WriteLine("Employees: {0}", w.GetPrintPointStatus().EmployeesOccupation);
                    break;
                case "employees PrintPoint" when type == WatchProtocolType.REPC:
                    // REPC identifies employees by CPF; the one-argument call on the third line
                    // names Cpf2 for the exclude list.
                    w.AddEmployeeWithCpf(Cpf, "JOSE DA SILVA", "1234");
                    w.AddEmployeeWithCpf(Cpf2, "MARIA SOUZA", "4321");
                    w.IncludeEmployeesList(true, false);
                    w.AddEmployeeWithCpf(Cpf2);
                    w.ExcludeEmployeesList();
                    // Trim strips surrounding blanks from each returned name before printing.
                    foreach (PrintPointEmployee e in w.InquiryEmployeeList())
                        Console.WriteLine("CPF {0} {1}", e.Cpf, e.Name.Trim());
                    w.ClearClockEmployeesList();
                    break;
                case "employees PrintPoint":
                    w.AddEmployee(Pis, "JOSE DA SILVA", "1234");
                    w.AddEmployee(Pis2, "MARIA SOUZA", "4321");
                    w.IncludeEmployeesList(true, false);
                    w.AddEmployee(Pis2);
                    w.ExcludeEmployeesList();
                    foreach (PrintPointEmployee e in w.InquiryEmployeeList())
                        Console.WriteLine("{0} {1}", e.Pis, e.Name.Trim());
                    w.ClearClockEmployeesList();
                    break;
                case "employees Henry":
                    // Henry employees carry a card number, and Pis2 is added again with the same
                    // data for the exclude list.
                    w.AddEmployee(Pis, "JOSE DA SILVA", false, "1001");
                    w.AddEmployee(Pis2, "MARIA SOUZA", false, "1002");
                    w.IncludeEmployeesList();
                    w.AddEmployee(Pis2, "MARIA SOUZA", false, "1002");
                    w.ExcludeEmployeesList();
                    foreach (PrintPointEmployee e in w.InquiryEmployeeList())
                        Console.WriteLine("{0} {1} card {2}", e.Pis, e.Name, e.Credentials[0].Credential);
                    break;
                case "credentials PrintPoint" when type == WatchProtocolType.REPC:
                    // The credential is a 20-digit string tied to the CPF; the REPC inquiry takes
                    // a search order rather than an owner.
                    w.AddCredencialWithCpf("12345678901234567890", Cpf, 1);
                    w.IncludeCredentialList(false);
                    foreach (PrintPointCredential c in w.InquiryCredentialsList(InquiryCredentialListSearchType.AllOrderedByCredential))
                        Console.WriteLine("CPF {0} {1}", c.Cpf, c.Credential);
                    // The master is Cpf2, and the last argument passes Cpf.
                    w.AddMasterWithCpf(Cpf2, "00000000000000001234", "123456", true, true, false, false, Cpf);
                    w.SendMasterList();
                    Console.WriteLine("Masters: {0}", w.GetPrintPointStatus().MasterOccupation);
                    w.ClearClockCredentialsList();
                    break;
                case "credentials PrintPoint":
                    // Same sequence as REPC, but the inquiry is filtered by the owner's PIS.
                    w.AddCredential("12345678901234567890", Pis, 1);
                    w.IncludeCredentialList(false);
                    foreach (PrintPointCredential c in w.InquiryCredentialsList(Pis))
                        Console.WriteLine("{0} {1}", c.Pis, c.Credential);
                    w.AddMaster(Pis, "00000000000000001234", "123456", true, true, false);
                    w.SendMasterList();
                    Console.WriteLine("Masters: {0}", w.GetPrintPointStatus().MasterOccupation);
                    w.ClearClockCredentialsList();
                    break;
                case "credentials MicroPointIp":
                    // The same header object and the same value 8 go to every call in this block,
                    // so the credential is read back and removed under the settings it was sent
                    // with.
                    var header = new MicroPointIpCredentialListHeader { OperationMode = EOperationMode.WhiteList, CardReaderApplies = ECardReader.CardReader1, HasPassword = true, CardReaderPasswordApplies = ECardReader.CardReader1 };
                    w.SendSettings(8, false, false, EEntryDirection.RightToLeft, ETriggerType.None, 0, ENumberCardReaders.One);
                    w.SetCredentialListHeader(header);
                    w.SendCredential(header, 8, new MicroPointIpCredential { CredentialNumber = 12345678, HasPassword = true, Password = "4321" });
                    w.CredentialList(true);
                    Console.WriteLine("Credential password {0}", w.GetCredentialFromList(header, 8, 12345678).Password);
                    w.RemoveCredentialFromList(8, 12345678);
                    break;
                case "credentials MicroPoint":
                    // One 20-digit card goes to the clock as a list, followed by a master entry.
                    var cards = new CardCollection();
                    cards.Add(new Card { Code = "00000000000000012345" });
                    w.setCardList(cards);
                    w.Master(77, 1234, true, true, false);
                    Console.WriteLine("Status: {0}", Status(w, family));
                    break;
                case "credentials Henry":
                    // Henry sends the supervisor list and then clears it.
                    w.AddMaster("12345678909", "supervisor", "1234", "1", true, true, true, true, true, true);
                    w.SendMasterList();
                    w.ClearMasterList();
                    Console.WriteLine("Supervisors sent and cleared");
                    break;
                case "templates PrintPoint" when type == WatchProtocolType.REPC:
                    // The CPF is given twice: as the owner of the fingers and again as the last
                    // argument.
                    w.IncludeFingerPrintWithCpf(Cpf, Template, EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem, Cpf);
                    PrintPointFingerPrintMessage fpc = w.InquiryFingerPrint(InquiryFingerPrintType.All);
                    Console.WriteLine("CPF {0} {1}", fpc.Cpf, fpc.FingerPrint);
                    w.ExcludeFingerPrintWithCpf(Cpf, EfingerPrintSensor.Sagem, Cpf);
                    // The face template is the 2200-digit Face string; reading all faces back
                    // prints that length.
                    w.IncludeFaceWithCpf(Cpf, Face, EFaceTemplateFormat.Visica, Cpf);
                    Console.WriteLine("Face of CPF {0}: {1} digits", Cpf, w.InquiryFaceWithCpf(InquiryFaceType.All).FaceDataTemplate.Length);
                    w.ExcludeFaceWithCpf(Cpf);
                    Console.WriteLine("Templates left: {0}", w.GetPrintPointStatus().FingerPrintOccupation);
                    break;
                case "templates PrintPoint":
                    // Same round trip as REPC, keyed by PIS; the face call takes an empty last
                    // argument.
                    w.IncludeFingerPrint(Pis, Template, EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb, EfingerPrintSensor.Sagem);
                    PrintPointFingerPrintMessage fp = w.InquiryFingerPrint(InquiryFingerPrintType.All);
                    Console.WriteLine("{0} {1}", fp.PIS, fp.FingerPrint);
                    w.ExcludeFingerPrint(Pis);
                    w.IncludeFace(Pis, Face, EFaceTemplateFormat.Visica, "");
                    Console.WriteLine("Face of {0}: {1} digits", Pis, w.InquiryFace(InquiryFaceType.All).FaceDataTemplate.Length);
                    w.ExcludeFace(Pis);
                    Console.WriteLine("Templates left: {0}", w.GetPrintPointStatus().FingerPrintOccupation);
                    break;
                case "templates MicroPoint" when type == WatchProtocolType.BioPoint:
                    // BioPoint keys each pair of fingers by a card string.
                    w.IncludeBioPointFingerPrint("12345", "0123456789", EFingerPrintType.RightIndicator, EFingerPrintType.RightThumb);
                    w.IncludeBioPointFingerPrint("67890", "9876543210", EFingerPrintType.LeftIndicator, EFingerPrintType.LeftThumb);
                    // Inquiry and confirmation alternate as in the MRP loops, stopping at the
                    // first null.
                    for (var bp = w.InquiryBioPointFingerPrint(); bp != null; bp = w.ConfirmationReceiptBioPointFingerPrint())
                        Console.WriteLine("Card {0}: {1}", bp.Card, bp.FingerPrint);
                    w.ExcludeBioPointFingerPrint("12345");
                    w.ExcludeBioPointFingerPrint("67890");
                    Console.WriteLine("Templates left: {0}", w.InquiryBioPointFingerPrint() == null ? 0 : 1);
                    break;
                case "templates Henry":
                    // 384 bytes valued i % 250 + 1, so they run 1 to 250 and restart at 1 and no
                    // byte is zero. As Base64 they become 512 characters, since 384 / 3 * 4 = 512.
                    string template = Convert.ToBase64String(Enumerable.Range(0, 384).Select(i => (byte)(i % 250 + 1)).ToArray());
                    w.IncludeFingerPrint("1", EFingerPrintType.RightIndicator, template);
                    w.IncludeFingerPrint("2", EFingerPrintType.LeftIndicator, template);
                    // Length counts the templates returned for employee "1", two fingers' worth at
                    // most from the calls above.
                    Console.WriteLine("Templates of 1: {0}", w.InquiryFingerPrint("1").Length);
                    // Employee "1" is excluded alone first, then ExcludeFingerPrintList is called.
                    w.ExcludeFingerPrint("1");
                    w.ExcludeFingerPrintList();
                    Console.WriteLine("Every template excluded");
                    break;
                case "settings PrintPoint" when type == WatchProtocolType.TimePointCV9814:
                    // The holidays are Christmas and 15 November of the current year.
                    w.IncludeHolidaysList(new[] { new DateTime(DateTime.Now.Year, 12, 25), new DateTime(DateTime.Now.Year, 11, 15) });
                    var slot = new[] { new TimeSlot { InitialTime = DateTime.Today.AddHours(8), FinalTime = DateTime.Today.AddHours(18) } };
                    // Both permissions get 08:00 to 18:00 today; permission 2 is sent only so it
                    // can be removed.
                    w.IncludePermission(1, slot);
                    w.IncludePermission(2, slot);
                    w.RemovePermission(2);
                    Console.WriteLine("Holidays and permission 1 sent, permission 2 removed");
                    break;
                case "settings PrintPoint":
                    // Full settings and partial settings go through separate add-and-send pairs;
                    // the status read at the end prints one value from each.
                    w.AddConfiguration(EConfigurationType.EnabledWiegand26Bits, true);
                    w.SendSettings();
                    w.AddParcialConfiguration(ParcialConfigurationType.LenghtBobbin, 50);
                    w.SendParcialSettings();
                    w.SendDisplayMessage(1, "BOM DIA");
                    w.IncludeCostCenter(12, "VENDAS");
                    PrintPointStatusMessage st = w.GetPrintPointStatus();
                    Console.WriteLine("Wiegand 26: {0}, bobbin {1}", st.Enabled_Wiegand26Bits, st.LenghtBobbin);
                    break;
                case "settings MicroPointIp":
                    var holidays = new HolidayCollection();
                    holidays.Add(new Holiday { Day = 25, Month = 12 });
                    w.setHoliday(holidays);
                    // The shift table collection gets Id 1, the value that every weekday of the
                    // journey below refers to.
                    var slots = new ShiftTableCollection { Id = 1 };
                    slots.Add(new ShiftTable { Inicio = "0800", Fim = "1200" });
                    w.UpdateShiftTable(slots);
                    w.setJourneyWorking(new WeeklyJourneyWorking { Id = 1, Sunday = 1, Monday = 1, Tuesday = 1, Wednesday = 1, Thursday = 1, Friday = 1, Saturday = 1 });
                    var rings = new AlarmRingsCollection();
                    rings.Add(new MicroPointIpAlarmRings { WeekDay = EWeekDay.Monday, TimeAlarm = "08:00", Duration = 5 });
                    // The ring list is loaded first and then switched on with AlarmRing(true);
                    // messages follow the same load-then-enable order.
                    w.AlarmRing(rings);
                    w.AlarmRing(true);
                    w.ConfigureMessage(1, "BOM DIA");
                    w.Message(true);
                    MicroPointIpStatusMessage ms = w.GetMicroPointIpStatus();
                    Console.WriteLine("Shift tables {0}, alarms {1}, messages {2}", ms.TimeSlotsLoaded, ms.AlarmRingsLoaded, ms.MessagesLoaded);
                    break;
                case "settings MicroPoint":
                    // Card format and holiday are set, then the format is read back.
                    w.ConfigureCard("NNNNNNNNXXXX");
                    w.setHoliday(25, 12);
                    Console.WriteLine("Card format {0}", w.InquiryCardFormat());
                    break;
                case "settings MiniPoint":
                    w.ConfigureCard(8, true);
                    Console.WriteLine("Check type {0}", w.GetStatus().CheckType);
                    break;
                case "settings Henry":
                    // The admin login setting is sent; Status then prints the login the clock
                    // reports.
                    w.AddConfiguration(EConfigurationType.HenryLoginForAdmSystem, "admin");
                    w.SendSettings();
                    Console.WriteLine("Status: {0}", Status(w, family));
                    break;
                case "admin PrintPoint":
                    // The CNPJ employer replaces the current one, and its name is read back
                    // trimmed.
                    w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                    Console.WriteLine("Employer: {0}", w.InquiryEmployeer().Name.Trim());
                    string firmware = Path.GetTempFileName();
                    // The firmware file is 1000 bytes of 0xAA followed by four bytes, 1004 in all,
                    // written to a temporary file and deleted after the upload.
                    File.WriteAllBytes(firmware, Enumerable.Repeat((byte)0xAA, 1000).Concat(new byte[] { 0x01, 0x02, 0x00, 0x03 }).ToArray());
                    w.UpdateFirmware(firmware);
                    File.Delete(firmware);
                    Console.WriteLine("Firmware {0}", w.GetPrintPointStatus().FirmwareVersion);
                    // Activation, serial numbers, seal and MRP need the owner's key and refuse without it.
                    if (key == "")
                        break;
                    // These calls run only with a non-empty access key, in this order: activation,
                    // serial number, seal, MRP replacement, then serial inquiry.
                    w.FirstActivation("00004003650012345", "123456");
                    w.Activation("123456");
                    w.SendSerialNumber(12345, 678, 9012);
                    w.ExchangeSealREP("123456");
                    w.ReplaceMRP("00004003650012345", "123456");
                    Console.WriteLine("Serial {0}", w.InquirySerialNumberOfREPAndMemory().SerialNumber);
                    break;
                case "admin Henry":
                    w.ChangeEmployer(EmployeerType.CNPJ, "12345678000190", "", "EMPRESA EXEMPLO", "RUA DAS FLORES 10");
                    Console.WriteLine("Employer: {0}", w.InquiryEmployeer().Name);
                    break;
                case "status PrintPoint":
                    // This case makes three separate inquiries: full status, immediate status and
                    // MAC.
                    PrintPointStatusMessage s = w.GetPrintPointStatus();
                    Console.WriteLine("Clock {0}, employees {1}, last NSR {2}", s.DataAndTime, s.EmployeesOccupation, s.FinallyNSR);
                    Console.WriteLine("Immediate: {0}, MAC {1}", w.GetImmediateStatus().MRPState, w.GetMAC().MACAddress);
                    break;
                case "status MicroPointIp": case "status Henry": case "status MicroPoint": case "status MiniPoint":
                    Console.WriteLine(Status(w, family));
                    break;
                // Any pair without a case lands here, e.g. "templates MiniPoint", or "templates
                // MicroPoint" with type MicroPoint, since its case requires BioPoint.
                default:
                    Console.WriteLine("Job {0} is not offered for {1}", job, type);
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// Without WATCHCOMM_RSA the six-argument constructor is used. Otherwise the value is split
        /// on commas, e.g. ",,user,password" gives "", "", "user", "password". Fewer than four
        /// parts throw IndexOutOfRangeException. A fixed CPF is passed as the last argument.
        /// </summary>
        static WatchComm Create(WatchProtocolType type, IComm comm, string key, WatchConnectionType mode)
        {
            string rsa = Environment.GetEnvironmentVariable("WATCHCOMM_RSA");
            if (string.IsNullOrEmpty(rsa))
                return new WatchComm(type, comm, 1, key, mode, "1.0.0");
            string[] r = rsa.Split(',');
            return new WatchComm(type, comm, 1, key, mode, "1.0.0", r[0], r[1], r[2], r[3], "12345678909");
        }

        /// <summary>
        /// Types without a shared family keep their enum name, so MicroPointIp, MiniPoint and Modem
        /// each match cases of their own.
        /// </summary>
        static string Family(WatchProtocolType type)
        {
            switch (type)
            {
                case WatchProtocolType.PrintPoint: case WatchProtocolType.MiniPrint: case WatchProtocolType.TimePointCV9814:
                case WatchProtocolType.PrintPointIII: case WatchProtocolType.REPC:
                    return "PrintPoint";
                case WatchProtocolType.HenryPrisma: case WatchProtocolType.HenryHexa:
                    return "Henry";
                case WatchProtocolType.MicroPoint: case WatchProtocolType.BioPoint:
                    return "MicroPoint";
                default:
                    return type.ToString();
            }
        }

        // The status inquiry each family answers.
        static object Status(WatchComm w, string family)
        {
            // The result is boxed as object so that each family can return its own field or a
            // built string. The Henry case casts GetStatus to HenryStatus and throws
            // InvalidCastException for any other status type.
            switch (family)
            {
                case "PrintPoint":
                    return w.GetPrintPointStatus().DataAndTime;
                case "MicroPointIp":
                    MicroPointIpStatusMessage s = w.GetMicroPointIpStatus();
                    return s.DateAndTime + ", " + s.TotalRecords + " records";
                case "Henry":
                    var h = (org.pelravio.brividex.watchComm.impl.Henry.HenryStatus)w.GetStatus();
                    return h.DateTimeCurrent + ", login " + h.LoginForAdmSystem + ", " + h.CountRecords + " records";
                default:
                    AbstractStatusMessage m = w.GetStatus();
                    return m.Date + ", " + m.RecordsCount + " records, " + m.CardsInList + " cards";
            }
        }

        /// <summary>
        /// Returns "none" both for null and for a message that is not a punch, so the collect loops
        /// can print without a check.
        /// </summary>
        static string Punch(AbstractMessage m)
        {
            var p = m as AbstractPunchMessage;
            return p == null ? "none" : p.ID + " " + p.Date;
        }

        // Server mode: the clock's modem dials in; the listener identifies it and hands over the link.
        static int Listen(WatchProtocolType type, string ip, int port, string key)
        {
            // The event handler fills link and then sets the event, and WaitOne releases only
            // after the handler has run, so link is read only once it is set. WaitOne has no
            // timeout, so the program waits until a clock connects.
            var connected = new ManualResetEvent(false);
            TcpClient link = null;
            // The listener is given clock number 1, and the handler ignores the id it receives.
            var listener = new WatchListener(ip, port, 1);
            listener.watchConnectEvent += (id, client) => { link = client; connected.Set(); };
            listener.Listening();
            Console.WriteLine("Waiting for clock 1 on {0}:{1}", ip, port);
            connected.WaitOne();
            // PrintPointIII, REPC and HenryHexa: the link's AES key is agreed with the RSA key and user.
            string rsa = Environment.GetEnvironmentVariable("WATCHCOMM_RSA");
            // The RSA parts are passed as in Create but without the extra CPF argument; a missing
            // variable leaves r null and picks the shorter constructor.
            string[] r = string.IsNullOrEmpty(rsa) ? null : rsa.Split(',');
            var w = r == null ? new WatchComm(type, link, 1, key, WatchConnectionType.ConnectedMode, "1.0.0")
                : new WatchComm(type, link, 1, key, WatchConnectionType.ConnectedMode, "1.0.0", r[0], r[1], r[2], r[3]);
            Console.WriteLine("Clock 1 connected in: {0}", Status(w, Family(type)));
            // The listener stops only after the first status read over the handed-in link.
            listener.StopListening();
            return 0;
        }

        // The simple facade: clock and punch collection of a MicroPoint on TCP port 3000.
        static int Relogio(string ip)
        {
            // The clock is set to the current time, passed as a string in the local format.
            var r = new Relogio();
            r.setDataHora(ip, DateTime.Now.ToString(), "01001");
            string folder = Path.Combine(Path.GetTempPath(), "relogio");
            // CreateDirectory does nothing when the folder already exists, so reruns reuse it, and
            // the collection file is printed whole after the collection.
            Directory.CreateDirectory(folder);
            r.coletaPorIP(ip, folder, "coleta.txt", "01001");
            Console.WriteLine(File.ReadAllText(Path.Combine(folder, "coleta.txt")));
            return 0;
        }
    }
}

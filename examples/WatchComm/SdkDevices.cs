// The jobs of the devices watchComm reaches through vendor SDKs, run against their stand-ins:
//   WatchCommExample.exe <type> <ip> <port> <job>
//   Zd2911, InBio, FaceHanvonF810, NU1100: connect, clock, logs, employees, settings, status
//     (Zd2911 also pendrive). These SDK stand-ins hold the device in the memory of this process,
//     so each job first does what it reads back.
//   FaceAccess (F300AC): the same jobs in server mode: the example listens on ip:port and the
//     stand-in terminal (room 1, key below) dials in.
//   Face, PrintPointLi, BioLite: connect, clock, status, logs, against the simulated ZK device
//     (mono stubs/ZKDevice/bin/Debug/ZKDevice.exe <port>).
// Lines marked "stand-in:" play the person at the clock; a real clock needs none of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.FaceF300AC;
using org.pelravio.brividex.watchComm.impl.faceHanvon;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.NU1100;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.ZD2911;

namespace WatchCommExample
{
    /// <summary>
    /// Sends a device type and job name to a routine for that family; each routine builds a
    /// WatchComm, runs the job and prints what it reads back. It returns the exit code: 0 when a
    /// job ran, 1 when no FaceAccess terminal dialed in, 2 for an unknown job.
    /// </summary>
    public static class SdkDevices
    {
        /// <summary>
        /// Given to the listener, the dialing terminal and the WatchComm built on the accepted
        /// link; only FaceAccess uses it.
        /// </summary>
        const string Key = "0000000001-0000000002-0000000003-0000000004";

        /// <summary>
        /// Native entry points resolved from the named libraries at first call. Each takes the same
        /// ip and port as the WatchComm, so the action lands on the device the job then reads.
        /// </summary>
        [DllImport("plcommpro")] static extern int Standin_Swipe(string ip, int port, string pin);
        [DllImport("HwDevComm")] static extern int Standin_FaceCheck(string ip, int port, string id);
        [DllImport("SBXPC")] static extern int Standin_Verify(string ip, int port, int enroll, int verifyMode);

        /// <summary>
        /// Lists the eight types Run can serve. Run has no case of its own for Face, PrintPointLi
        /// or BioLite and sends every unmatched type to ZkFamily, so callers check this first.
        /// </summary>
        public static bool Handles(WatchProtocolType type)
        {
            return new[] { WatchProtocolType.Zd2911, WatchProtocolType.InBio, WatchProtocolType.FaceHanvonF810, WatchProtocolType.NU1100,
                           WatchProtocolType.FaceAccess, WatchProtocolType.Face, WatchProtocolType.PrintPointLi, WatchProtocolType.BioLite }.Contains(type);
        }

        /// <summary>
        /// Example: (Zd2911, …, "logs") runs Zd2911, while (BioLite, …, "clock") falls to the
        /// default and runs ZkFamily. Exceptions from device calls reach the caller, except in
        /// ZkFamily's clock job.
        /// </summary>
        public static int Run(WatchProtocolType type, string ip, int port, string job)
        {
            switch (type)
            {
                case WatchProtocolType.Zd2911: return Zd2911(ip, port, job);
                case WatchProtocolType.InBio: return InBio(ip, port, job);
                case WatchProtocolType.FaceHanvonF810: return FaceHanvon(ip, port, job);
                case WatchProtocolType.NU1100: return NU1100(ip, port, job);
                case WatchProtocolType.FaceAccess: return FaceAccess(ip, port, job);
                default: return ZkFamily(type, ip, port, job);
            }
        }

        /// <summary>
        /// Exit code 2 marks a job name the calling routine has no case for.
        /// </summary>
        static int Unknown(string job)
        {
            Console.WriteLine("Unknown job " + job);
            return 2;
        }

        /// <summary>
        /// Opens the link before the switch. Jobs that read employees or punches first enroll what
        /// they read, since nothing is kept between runs.
        /// </summary>
        static int Zd2911(string ip, int port, string job)
        {
            // Some calls (volume) use the open link, so the clock is used in connected mode.
            var w = new WatchComm(WatchProtocolType.Zd2911, new TCPComm(1, ip, port, ""), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            w.OpenConnection();
            // Id 11 is the one the punch, the fingerprint calls and the exclusion below all refer
            // to.
            var jose = new Zd2911Employee { EmployeeId = 11, Name = "JOSE", Password = "1234", Enable = true };
            switch (job)
            {
                case "connect":
                    Console.WriteLine("Connected: {0}", w.Zd2911GetStatus().Model);
                    break;
                case "clock":
                    w.SetDateTime((DateTime?)DateTime.Now);
                    Console.WriteLine("Clock set to {0}", w.Zd2911GetStatus().DeviceDateTime);
                    break;
                case "logs":
                    // Enrolled before the punch so the punch belongs to a known employee. The
                    // window runs from today's midnight to one minute past now, so a run at 10:30
                    // reads 00:00 to 10:31 and includes the punch just made.
                    w.Zd2911SetEmployee(jose);
                    Riss.Devices.Terminal.At(ip, port).Punch(11, 1);   // stand-in: JOSE punches in
                    foreach (Zd2911EventRecords r in w.CollectNewRecordsPerInteval(DateTime.Today, DateTime.Now.AddMinutes(1), false))
                        Console.WriteLine("Punch {0} at {1} ({2})", r.EmployeeId, r.DateTimeRecord, string.Join("+", r.GLogTypeList));
                    // System events are read over the same window.
                    foreach (Zd2911EventSystem e in w.Zd2911GetEventsSystem(DateTime.Today, DateTime.Now.AddMinutes(1), false, true))
                        Console.WriteLine("System log {0} of {1} at {2}", e.SystemLogType, e.EmployeeId, e.DateTimeRecord);
                    break;
                case "employees":
                    w.Zd2911SetEmployee(jose);
                    // A blank template array of fixed length for finger 1. The listing then shows
                    // each employee's existing fingers joined by commas.
                    w.Zd2911SetFingerPrint(new Zd2911FingerPrint { EmployeeID = 11, FingerPrintType = ZD2911FingerPrintType.Finger1, FingerPrint = new byte[498] });
                    foreach (Zd2911Employee e in w.Zd2911InquireEmployeeList())
                        Console.WriteLine("{0} {1} fingers {2}", e.EmployeeId, e.Name, string.Join(",", e.FingerPrintExisting));
                    // The finger is removed before its employee, and the count is read afterwards,
                    // so it reports what remains once employee 11 is gone.
                    w.Zd2911ExcludeFingerPrint(11, ZD2911FingerPrintType.Finger1);
                    w.Zd2911ExcludeEmployee(11);
                    Console.WriteLine("Employees left: {0}", w.Zd2911GetRecordsInformation().EmployeesCount);
                    break;
                case "settings":
                    // Each value is written, then read back by a separate query: volume from the
                    // status, the title message, and the hour of bell 0. GetBells()[0] expects at
                    // least one bell in the reply.
                    w.SetSoundVolume(8);
                    w.Zd2911SetSystemMessages(ZD2911SystemMessagesType.Title, "BOM DIA");
                    w.SetBells(new[] { new Zd2911Bell { BellIndex = 0, AlarmHour = 12, AlarmMinute = 0, AlarmDelay = 5 } });
                    Console.WriteLine("Volume {0}, title {1}, bell 0 at {2}h", w.Zd2911GetStatus().Volume,
                                      w.Zd2911GetSystemMessages(ZD2911SystemMessagesType.Title), w.Zd2911GetBells()[0].AlarmHour);
                    break;
                case "status":
                    Zd2911Status s = w.Zd2911GetStatus();
                    Console.WriteLine("{0} serial {1} firmware {2} MAC {3} IP {4} users {5}", s.Model, s.SerialNumber, s.FirmwareVersion, s.MacAddress, s.IpAddress, s.UsersOccupation);
                    break;
                case "pendrive":
                    // Round trip through both pen-drive formats: the list goes to an FPS file and
                    // is read back, then goes to a DB file and is read again. The printed name,
                    // card and fingers show what survived both conversions. The employee is valid
                    // from today to one year later.
                    var emp = new Zd2911EmployeeFingerPrintList { EmployeeId = 5, Name = "ANA", CardId = "99", Enable = true, ValidStartDate = DateTime.Today, ValidEndDate = DateTime.Today.AddYears(1) };
                    emp.FingerPrintList.Add(new Zd2911FingerPrint { EmployeeID = 5, FingerPrintType = ZD2911FingerPrintType.Finger0, FingerPrint = new byte[498] });
                    // GetTempFileName creates both files empty; they are deleted once the round
                    // trip finishes.
                    string fps = Path.GetTempFileName(), db = Path.GetTempFileName();
                    w.ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(fps, new List<Zd2911EmployeeFingerPrintList> { emp });
                    // Single throws unless exactly one employee comes back from the FPS file.
                    var read = w.ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(fps).Single();
                    w.ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(db, read);
                    var fromDb = w.ConvertPenDriveDBFileToEmployeeFingerPrintList(db);
                    Console.WriteLine("Pen drive: {0} card {1} fingers {2}", fromDb.Name, fromDb.CardId, string.Join(",", fromDb.FingerPrintExisting));
                    File.Delete(fps);
                    File.Delete(db);
                    break;
                default:
                    return Unknown(job);
            }
            // Closes the link opened above once a job has completed.
            w.CloseConnection();
            return 0;
        }

        /// <summary>
        /// Person 7 with card 555 is built up front but only added by the jobs that read persons or
        /// transactions back.
        /// </summary>
        static int InBio(string ip, int port, string job)
        {
            // Person and log calls use the open link, so the panel is used in connected mode.
            var w = new WatchComm(WatchProtocolType.InBio, new TCPComm(ip, port), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            w.OpenConnection();
            var persons = new ListPersonAllDataF300AC();
            persons.Add(new PersonAllDataF300AC { PersonNumber = "7", PasswordAccess = "123", CardData = new CardF300AC { CardId = 555 } });
            switch (job)
            {
                case "connect":
                    // Asks for one named status key, then indexes the returned dictionary with
                    // that same key to print its value.
                    Console.WriteLine("Connected: {0}", w.GetStatusInDictionary("~SerialNumber")["~SerialNumber"]);
                    break;
                case "clock":
                    w.SetDateTime((DateTime?)DateTime.Now);
                    Console.WriteLine("Clock set to {0}", w.GetStatusInDictionary("DateTime")["DateTime"]);
                    break;
                case "logs":
                    w.AddPersonAllDataInList(persons);
                    // The person is added first so the swipe with pin 7 matches a known person and
                    // yields a transaction with door, person and card.
                    Standin_Swipe(ip, port, "7");   // stand-in: card 555 at door 1
                    foreach (Transaction t in w.GetTransactions(true))
                        Console.WriteLine("Door {0}: person {1} card {2} at {3}", t.DoorId, t.PersonId, t.CardNumber, t.Time);
                    break;
                case "employees":
                    w.AddPersonAllDataInList(persons);
                    w.AddPersonAuthorize("7", 1, 1);
                    w.IncludeFingerPrint(7, EFingerPrintType.RightIndicator, "TEMPLATE");
                    // PersonNumber is a string, so it is parsed to long for the fingerprint query;
                    // the printed count is the length of the array returned for that person.
                    foreach (PersonAllDataF300AC p in w.GetAllPersons())
                        Console.WriteLine("Person {0} card {1} fingers {2}", p.PersonNumber, p.CardData.CardId, w.InquiryFingerPrint(long.Parse(p.PersonNumber)).Length);
                    // Removes the persons this job added.
                    w.ClearPersonsData();
                    break;
                case "settings":
                    w.SetDoorConfig(1, "1111", "2222", true, org.pelravio.brividex.watchComm.impl.InBio.DoorSensorTypeEnum.NormalOpen, 5, 15, VerifyModeTypeEnum.CardOrPassword, false, false, 1, false, 0);
                    w.SetAntiPassBackRule(false, 1);
                    Console.WriteLine("Door 1 verify {0}, anti-passback {1}", w.GetStatusInDictionary("Door1VerifyType")["Door1VerifyType"],
                                      w.GetStatusInDictionary("AntiPassback")["AntiPassback"]);
                    break;
                case "status":
                    // Only the first twelve entries of the full status dictionary are printed, in
                    // the order it enumerates them.
                    foreach (var kv in w.GetStatusInDictionary().Take(12))
                        Console.WriteLine("{0} = {1}", kv.Key, kv.Value);
                    break;
                default:
                    return Unknown(job);
            }
            w.CloseConnection();
            return 0;
        }

        /// <summary>
        /// Disconnected mode: unlike Zd2911 and InBio, no OpenConnection or CloseConnection is
        /// called. connect and status run the same status query.
        /// </summary>
        static int FaceHanvon(string ip, int port, string job)
        {
            var w = new WatchComm(WatchProtocolType.FaceHanvonF810, new TCPComm(ip, port), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
            var jose = new FaceHanvonEmployee { Id = 21, Name = "JOSE", CardNumber = "", Face = "", EnterType = FaceHanvonEmployeeEnterType.Face, PermissionType = FaceHanvonEmployeePermissionType.AttendanceOnly };
            switch (job)
            {
                case "connect":
                case "status":
                    FaceHanvonStatus s = w.GetFaceHanvonStatus();
                    Console.WriteLine("Terminal {0} firmware {1} at {2}, users {3}/{4}", s.SerialNumber, s.FirmwareVersion, s.Date, s.UsersOccupation, s.UsersCapacity);
                    break;
                case "clock":
                    w.SetDateTime(DateTime.Now);
                    // The DST period starts this year and ends next year, so it crosses the year
                    // change. The end is printed as day and month only.
                    w.SetDST(new DateTime(DateTime.Now.Year, 10, 20), new DateTime(DateTime.Now.Year + 1, 2, 16));
                    Console.WriteLine("Clock set to {0}, DST until {1:dd/MM}", w.GetFaceHanvonStatus().Date, w.GetFaceHanvonStatus().DstEnd);
                    break;
                case "logs":
                    w.SetFaceHanvonEmployee(new[] { jose });
                    Standin_FaceCheck(ip, port, "21");   // stand-in: JOSE shows the face
                    foreach (FaceHanvonLogRecord r in w.InquiryFaceHanvonLogRecords())
                        Console.WriteLine("Record {0} at {1}", r.EmployeeId, r.DateTimeMarkingPoint);
                    break;
                case "employees":
                    w.SetFaceHanvonEmployee(new[] { jose });
                    // Face holds templates joined by the separator literal. Splitting with
                    // RemoveEmptyEntries counts the pieces, so an empty Face prints 0 and two
                    // pieces print 2.
                    foreach (FaceHanvonEmployee e in w.GetAllFaceHanvonEmployee())
                        Console.WriteLine("{0} {1} {2} face templates {3}", e.Id, e.Name, e.EnterType, e.Face.Split(new[] { "76F%B1*FC73*41E7" }, StringSplitOptions.RemoveEmptyEntries).Length);
                    // Removes employee 21 after the listing.
                    w.DeleteFaceHanvonEmployee(21);
                    break;
                case "settings":
                    // Both settings are written, then read back from the status.
                    w.SetVolume(3);
                    w.SetAttendanceInterval(5);
                    Console.WriteLine("Volume {0}, interval {1}", w.GetFaceHanvonStatus().Volume, w.GetFaceHanvonStatus().AttendanceInterval);
                    break;
                default:
                    return Unknown(job);
            }
            return 0;
        }

        static int NU1100(string ip, int port, string job)
        {
            // The SBXPC calls name the clock by the device number the link was opened with (1).
            var w = new WatchComm(WatchProtocolType.NU1100, new TCPComm(1, ip, port, ""), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
            // Employee 41 carries one fingerprint in slot 0, whose data is the Base64 text of a
            // blank array of NU1100SBXPCDLLImport.TemplateSize bytes.
            var jose = new NU1100Employee { Id = 41, Name = "JOSE", Password = "1234", CardNumber = "987654", FingerPrints = new[] {
                new NU1100FingerPrint { IdFingerPrint = 0, FingerPrintData = Convert.ToBase64String(new byte[NU1100SBXPCDLLImport.TemplateSize]) } } };
            switch (job)
            {
                // Disconnected mode, as for FaceHanvon; connect and status share one query, as do
                // clock and settings below.
                case "connect":
                case "status":
                    NU1100Status s = w.NU1100GetStatus();
                    Console.WriteLine("{0}: users {1}, fingerprints {2}, records {3}", w.NU1100SystemInfo().SerialNumber, s.CurrentNumberOfUsersInDevice,
                                      s.CurrentFingerPrintInDevice, s.CurrentNumberOfTimeRecordedLogsInDevice);
                    break;
                case "clock":
                case "settings":
                    // Read, modify, write: the whole system info is read, only the time and the
                    // door opening (7 s) change, and the object is written back, so every other
                    // field goes back as it was read.
                    NU1100SystemInfo info = w.NU1100SystemInfo();
                    info.DeviceTime = DateTime.Now;
                    info.DoorOpeningTimeSec = 7;
                    w.NU1100SetSystemInfo(info);
                    Console.WriteLine("Clock {0}, door opens {1} s", w.NU1100SystemInfo().DeviceTime, w.NU1100SystemInfo().DoorOpeningTimeSec);
                    break;
                case "logs":
                    // Set before the verify for enroll 41 so the log record read next belongs to a
                    // known employee; all system logs are then read.
                    w.NU1100SetEmployee(jose);
                    Standin_Verify(ip, port, 41, 1);   // stand-in: JOSE's finger at the clock
                    foreach (NU1100LogRecord r in w.NU1100InquiryLogRecord())
                        Console.WriteLine("Punch {0} at {1} ({2})", r.EnrollNumber, r.DateTimeRecord, r.RecordVerifyMode.VerifyModeRecord);
                    foreach (NU1100LogSystem l in w.NU1100GetAllLogsSystem())
                        Console.WriteLine("Log {0} of {1} at {2}", l.Manipulation, l.EnrollNumber, l.DateTimeLog);
                    break;
                case "employees":
                    w.NU1100SetEmployee(jose);
                    foreach (NU1100Employee e in w.NU1100GetAllEmployees())
                        Console.WriteLine("{0} {1} card {2} fingers {3}", e.Id, e.Name, e.CardNumber, e.FingerPrints.Length);
                    // Removes employee 41 after the listing.
                    w.NU1100ExcludeEmployeeById(41);
                    break;
                default:
                    return Unknown(job);
            }
            return 0;
        }

        /// <summary>
        /// Roles are reversed here: this process listens and the terminal dials in. Only the link
        /// handed over by the connect event is used to build the WatchComm.
        /// </summary>
        static int FaceAccess(string ip, int port, string job)
        {
            var listener = new WatchListener(WatchProtocolType.FaceAccess, ip, Key, port, 1);
            TCPComm link = null;
            var connected = new ManualResetEvent(false);
            // The handler stores the link before setting the event, so once WaitOne returns true,
            // link is set.
            listener.watchFaceConnectEvent += (id, comm) => { link = comm; connected.Set(); };
            // Listening starts before Dial, so the port is open when the terminal connects.
            listener.Listening();
            var terminal = new Inttelix.Device.FaceAccess.Terminal("1", Key);   // stand-in: the terminal dials in
            terminal.Dial(ip, port);
            // Waits up to 20000 ms (20 s). Without a connection the routine returns 1 before any
            // job runs.
            if (!connected.WaitOne(20000))
            {
                Console.WriteLine("No terminal connected");
                return 1;
            }
            var w = new WatchComm(WatchProtocolType.FaceAccess, link, 1, "", Key, WatchConnectionType.ConnectedMode, "1.0.0");
            var jose = new PersonAllDataF300AC { PersonNumber = "31", PersonName = "JOSE", PasswordAccess = "12", TemplateData = new TemplateF300AC { data = new byte[27664] } };
            switch (job)
            {
                case "connect":
                case "status":
                    Console.WriteLine("Terminal room {0}: {1} {2}", w.QueryRoomId(), w.GetFirmwareVersion().model, w.GetFirmwareVersion().version_string);
                    break;
                case "clock":
                    w.SetDateTimeF300AC(DateTime.Now);
                    Console.WriteLine("Clock set to {0}", w.GetDateTimeF300AC());
                    break;
                case "logs":
                    w.AddUserWithFace(jose);
                    // The 200 ms pause lies between the verification and the read of the
                    // registers.
                    terminal.Verify(31);   // stand-in: JOSE shows the face
                    Thread.Sleep(200);
                    foreach (FaceLogRecordF300AC r in w.GetALLRegisters())
                        Console.WriteLine("Verification {0}: person {1} {2} at {3}", r.IdLog, r.IdPerson, r.status, r.DateTimeRecord);
                    // The system-log id range is queried first; its start and end bound the read.
                    RangeID range = w.QueryRangeIDSystemLogs();
                    foreach (SystemLogF300AC l in w.GetSystemLogs(range.Start, range.End))
                        Console.WriteLine("System log {0} {1} ({2})", l.id, l.type, l.param1);
                    break;
                case "employees":
                    w.AddUserWithFace(jose);
                    foreach (PersonAllDataF300AC p in w.GetAllPersons())
                        Console.WriteLine("Person {0} {1} face {2}", p.PersonNumber, p.PersonName, p.TemplateData != null);
                    // Removes person 31 after the listing.
                    w.ExcludePerson("31");
                    break;
                case "settings":
                    w.SetSoundVolume(7);
                    w.SetLanguage(TypeLanguage.English);
                    Console.WriteLine("Volume {0}, language {1}", w.GetSoundVolume(), w.GetLanguage());
                    break;
                default:
                    return Unknown(job);
            }
            // Stops listening and closes the dialing terminal after the job.
            listener.StopListening();
            terminal.Close();
            return 0;
        }

        /// <summary>
        /// Serves Face, PrintPointLi, BioLite and any other type Run passes down through one
        /// connected-mode WatchComm. It handles connect, clock, status and logs; employees and
        /// settings end in Unknown.
        /// </summary>
        static int ZkFamily(WatchProtocolType type, string ip, int port, string job)
        {
            var w = new WatchComm(type, new TCPComm(ip, port), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            w.OpenConnection();
            switch (job)
            {
                case "connect":
                    Console.WriteLine("Connected through the ZK driver: {0}", w.Connected);
                    break;
                case "clock":
                    // Face refuses to set the clock; the other two accept and send nothing.
                    try
                    {
                        // BioLite sets the clock through SetDateTimeAndDST with now for all three
                        // values; the others use SetDateTime. A thrown exception is printed, and
                        // the job still returns 0.
                        if (type == WatchProtocolType.BioLite)
                            w.SetDateTimeAndDST(DateTime.Now, DateTime.Now, DateTime.Now);
                        else
                            w.SetDateTime(DateTime.Now);
                        Console.WriteLine("Clock set");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Clock not set: " + e.Message);
                    }
                    break;
                case "status":
                    // Picks the status getter by type: every type other than Face and BioLite uses
                    // the PrintPointLi getter. The result is printed through its ToString.
                    object status = type == WatchProtocolType.Face ? (object)w.GetFaceStatus() : type == WatchProtocolType.BioLite ? (object)w.GetBioLiteStatus() : w.GetPrintPointLiStatus();
                    Console.WriteLine("Status: {0}", status);
                    break;
                case "logs":
                    bool failed = false;
                    // Only the number of records is printed: array length for Face and for the MRP
                    // query (asked with "1"), and Count for BioLite's collection.
                    Console.WriteLine("Records: {0}", type == WatchProtocolType.Face ? w.InquiryFaceLogRecords().Length
                        : type == WatchProtocolType.BioLite ? w.CollectAll().Count : w.InquiryMRPRecords("1", ref failed).Length);
                    break;
                default:
                    return Unknown(job);
            }
            // Closes the link opened above once a job has completed.
            w.CloseConnection();
            return 0;
        }
    }
}

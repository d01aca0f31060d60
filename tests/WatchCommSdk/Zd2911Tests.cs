/*
 * Tests the Zd2911 protocol through Watch against in-memory device terminals that Terminal.At
 * finds by ip and port. Each test uses its own port, 42101 to 42103, so the tests share no device
 * state. The first test covers settings, user messages and their 30-character limit, writes that
 * fail, and the connection password. The second covers employees, fingerprints, punch records and
 * system events. The third converts employees with fingerprints to pen-drive .fps and .db files
 * and reads them back. Open builds a connected Watch for a port and password and opens it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using org.pelravio.brividex.watchComm.impl.ZD2911;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // ZD2911 through the Riss.Devices stand-in (a clock in memory per ip:port).
    public class Zd2911Tests
    {
        /// <summary>
        /// OpenConnection throws DeviceConnectionException when the password given here differs
        /// from the one set on the device, as the password check at the end of the first test
        /// shows.
        /// </summary>
        static Watch Open(int port, string password)
        {
            var w = new Watch(WatchProtocolType.Zd2911, new TCPComm(1, "127.0.0.1", port, password), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            w.OpenConnection();
            return w;
        }

        // A fingerprint slot: 496 bytes and their sum (16 bits, little-endian).
        static byte[] Template(byte v)
        {
            // The slot is 498 bytes of v: 496 data bytes followed by a two-byte sum.
            byte[] t = Enumerable.Repeat(v, 498).ToArray();
            // The sum 496*v is split into a low byte and a high byte. For v=3 the sum is 1488 =
            // 0x05D0, giving 0xD0, 0x05. For v=200 the sum is 99200 = 0x18380, and the byte casts
            // keep 0x80, 0x83, dropping bit 16.
            t[496] = (byte)(496 * v); t[497] = (byte)(496 * v >> 8);
            return t;
        }

        [Fact]
        public void ClockSettingsAndConnectionPassword()
        {
            Watch w = Open(42101, "");
            DateTime clock = new DateTime(2024, 3, 15, 8, 30, 0);
            // The cast to DateTime? selects the nullable SetDateTime overload.
            w.SetDateTime((DateTime?)clock);
            w.SetSoundVolume(7);
            w.Zd2911SetLanguage(ZD2911LanguageType.English);
            w.SetIpAddress("10.0.0.5");
            w.SetBells(new[] { new Zd2911Bell { BellIndex = 2, AlarmHour = 12, AlarmMinute = 5, AlarmDelay = 3 } });
            w.Zd2911SetSystemMessages(ZD2911SystemMessagesType.Title, "BOM DIA");
            Zd2911Status s = w.Zd2911GetStatus();
            // One minute of slack covers the device clock ticking on from the set value.
            Assert.InRange(s.DeviceDateTime, clock, clock.AddMinutes(1));
            Assert.Equal(7, s.Volume);
            Assert.Equal(ZD2911LanguageType.English, s.LanguageType);
            Assert.Equal("10.0.0.5", s.IpAddress);
            // The returned bells are indexed by slot, so element 2 is the bell written with
            // BellIndex 2.
            Assert.Equal(12, w.Zd2911GetBells()[2].AlarmHour);
            Assert.Equal("BOM DIA", w.Zd2911GetSystemMessages(ZD2911SystemMessagesType.Title));
            // A user message over a longer one, and one past the 30 characters of its record.
            Func<byte, string, Zd2911MessageUser> message = (i, text) => new Zd2911MessageUser { MessageIndex = i, Message = text, DatetimeBegin = clock, DatetimeEnd = clock };
            // This text is exactly 30 characters, filling the record of slot 0 before the shorter
            // "BOM DIA" is written over it.
            w.Zd2911SetMessageUserList(new List<Zd2911MessageUser> { message(0, "REUNIAO AS DEZ HORAS NA SALA 2") });
            w.Zd2911SetMessageUserList(new List<Zd2911MessageUser> { message(0, "BOM DIA"), message(1, new string('A', 40)) });
            List<Zd2911MessageUser> messages = w.Zd2911GetMessageUserList();
            // Reading back only "BOM DIA" shows that no tail of the older, longer text is kept;
            // the 40 A's come back cut to 30.
            Assert.Equal(new[] { "BOM DIA", new string('A', 30) }, messages.Take(2).Select(m => m.Message));
            // Indexing element 9 relies on the list returning at least ten slots, unused ones
            // included.
            Assert.Equal(default(DateTime), messages[9].DatetimeBegin);   // an unused slot: its date bytes are 0
            // A clock that fails the writes (its link lost) is reported, not taken as done.
            Riss.Devices.Terminal.At("127.0.0.1", 42101).Refuses = true;
            // Only SetIpAddress is held to InvalidOperationException; the timer and message writes
            // may throw any exception type.
            Assert.Throws<InvalidOperationException>(() => w.SetIpAddress("10.0.0.6"));
            Assert.ThrowsAny<Exception>(() => w.Zd2911SetTimerOnOffList(new List<Zd2911TimerOnOff> { new Zd2911TimerOnOff { Hour = 7 } }));
            Assert.ThrowsAny<Exception>(() => w.Zd2911SetMessageUserList(new List<Zd2911MessageUser> { message(2, "OI") }));
            // Refusal is turned off again so the password change and the reopen below can succeed.
            Riss.Devices.Terminal.At("127.0.0.1", 42101).Refuses = false;
            w.SetDevicePassword("1234");
            w.CloseConnection();
            // The device keeps its state per ip:port across Watch instances, so the new password
            // set above applies to these fresh connections.
            Assert.Throws<DeviceConnectionException>(() => Open(42101, "999"));
            Open(42101, "1234").CloseConnection();
        }

        [Fact]
        public void EmployeesFingerprintsAndLogs()
        {
            Watch w = Open(42102, "");
            // Starting the window a minute back keeps the punch made below inside it.
            DateTime from = DateTime.Now.AddMinutes(-1);
            w.Zd2911SetEmployeeList(new List<Zd2911Employee> {
                new Zd2911Employee { EmployeeId = 11, Name = "JOSE", Password = "1234", Enable = true },
                new Zd2911Employee { EmployeeId = 12, Name = "MARIA", CardId = "777", Enable = true } });
            byte[] template = Template(3);
            w.Zd2911SetFingerPrint(new Zd2911FingerPrint { EmployeeID = 11, FingerPrintType = ZD2911FingerPrintType.Finger3, FingerPrint = template });
            Zd2911Employee jose = w.Zd2911InquiryEmployeeById(11);
            Assert.Equal(new[] { ZD2911FingerPrintType.Finger3 }, jose.FingerPrintExisting.ToArray());
            Assert.Equal("1234", jose.Password);
            Assert.Equal(template, w.Zd2911InquireFingerPrint(11, ZD2911FingerPrintType.Finger3).FingerPrint);
            w.Zd2911EmployeeSetName(12, "MARIA S");
            Assert.Equal(new[] { "JOSE", "MARIA S" }, w.Zd2911InquireEmployeeList().Select(e => e.Name));

            Riss.Devices.Terminal.At("127.0.0.1", 42102).Punch(11, 1);
            // The records come back as objects and are cast to Zd2911EventRecords for inspection.
            var punches = w.CollectNewRecordsPerInteval(from, DateTime.Now.AddMinutes(1), false).Cast<Zd2911EventRecords>().ToList();
            Assert.Equal("11", punches.Single().EmployeeId);
            Assert.Equal(new[] { ZD2911GLogType.FingerPrint }, punches[0].GLogTypeList);
            // A second read of new records in the same window yields null rather than an empty
            // collection.
            Assert.Null(w.CollectNewRecordsPerInteval(from, DateTime.Now.AddMinutes(1), false));
            // CollectPerInteval still returns the punch already reported as new.
            Assert.Single(w.CollectPerInteval(from, DateTime.Now.AddMinutes(1), true));
            Assert.Equal(0u, w.Zd2911GetRecordsInformation().RecordsLogsCount);
            // Setting up employee 11 must have left a Register system event naming that employee
            // inside the window.
            Assert.Contains(w.Zd2911GetEventsSystem(from, DateTime.Now.AddMinutes(1), false, true),
                e => e.SystemLogType == ZD2911SystemLogType.Register && e.EmployeeId == "11");

            w.Zd2911ExcludeFingerPrint(11, ZD2911FingerPrintType.Finger3);
            Assert.Empty(w.Zd2911InquiryEmployeeById(11).FingerPrintExisting);
            w.Zd2911ExcludeEmployee(12);
            // Only employee 11 remains after 12 is excluded.
            Assert.Equal(1u, w.Zd2911GetRecordsInformation().EmployeesCount);
            w.Zd2911ExcludeAllEmployee();
            Assert.Empty(w.Zd2911InquireEmployeeList());
        }

        [Fact]
        public void PenDriveFilesBothWays()
        {
            // DisconnectedMode with no OpenConnection call: the conversions below only read and
            // write files.
            var w = new Watch(WatchProtocolType.Zd2911, new TCPComm("127.0.0.1", 42103), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
            // A unique directory under the temp path keeps runs apart; the finally block deletes
            // it with everything in it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            byte[] fp = Template(7);
            var emp = new Zd2911EmployeeFingerPrintList { EmployeeId = 5, Name = "ANA", CardId = "99", Enable = true,
                ValidStartDate = new DateTime(2024, 1, 1), ValidEndDate = new DateTime(2030, 1, 1) };
            emp.FingerPrintList.Add(new Zd2911FingerPrint { EmployeeID = 5, FingerPrintType = ZD2911FingerPrintType.Finger0, FingerPrint = fp });
            try
            {
                w.ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(Path.Combine(dir, "u.fps"), new List<Zd2911EmployeeFingerPrintList> { emp });
                // Writing the .fps file and reading it back must keep name, card id and template
                // bytes.
                var back = w.ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(Path.Combine(dir, "u.fps")).Single();
                Assert.Equal("ANA", back.Name);
                Assert.Equal("99", back.CardId);
                Assert.Equal(fp, back.FingerPrintList.Single().FingerPrint);

                // The list read back carries the enroll bits in FingerPrintType, as the DB writer expects.
                w.ConvertZd2911EmployeeFingerPrintListToPenDriveDBFile(Path.Combine(dir, "u.db"), back);
                var db = w.ConvertPenDriveDBFileToEmployeeFingerPrintList(Path.Combine(dir, "u.db"));
                // The DB reader returns a single employee with a ulong EmployeeId.
                Assert.Equal(5ul, db.EmployeeId);
                Assert.Equal(new[] { ZD2911FingerPrintType.Finger0 }, db.FingerPrintExisting.ToArray());
                Assert.Equal(fp, db.FingerPrintList.Single().FingerPrint);

                // A template whose bytes sum past 16 bits (the stored word keeps the low 16) reads back.
                emp.FingerPrintList[0].FingerPrint = Template(200);
                // A separate v.fps holds the template whose sum overflows 16 bits, written and
                // read the same way as u.fps.
                w.ConvertListZd2911EmployeeFingerPrintListToPenDriveFpsFile(Path.Combine(dir, "v.fps"), new List<Zd2911EmployeeFingerPrintList> { emp });
                Assert.Equal(Template(200), w.ConvertPenDriveFpsFileToListZd2911EmployeeFingerPrintList(Path.Combine(dir, "v.fps")).Single().FingerPrintList.Single().FingerPrint);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.NU1100;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // NU1100 through the SBXPC stand-in (a clock in memory per ip:port, named by device number 1).
    public class NU1100Tests
    {
        [DllImport("SBXPC")]
        static extern int Standin_Verify(string ip, int port, int enroll, int verifyMode);

        static Watch Clock(int port, string password)
        {
            // This TCPComm overload takes the device number as its first argument.
            return new Watch(WatchProtocolType.NU1100, new TCPComm(1, "127.0.0.1", port, password), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
        }

        [Fact]
        public void ClockSettingsStatusAndDoor()
        {
            Watch w = Clock(42401, "");
            // System info is read, changed and written back whole, then read again to confirm the
            // change.
            NU1100SystemInfo info = w.NU1100SystemInfo();
            DateTime clock = new DateTime(2024, 3, 15, 8, 30, 0);
            info.DeviceTime = clock;
            info.DoorOpeningTimeSec = 9;
            info.VerificationMode = VerificationModeTypeEnum.CardAndPwd;
            w.NU1100SetSystemInfo(info);
            info = w.NU1100SystemInfo();
            Assert.InRange(info.DeviceTime, clock, clock.AddMinutes(1));
            Assert.Equal(9, info.DoorOpeningTimeSec);
            Assert.Equal(VerificationModeTypeEnum.CardAndPwd, info.VerificationMode);
            // The expected serial ends with this test's port.
            Assert.Equal("NU1100-42401", info.SerialNumber);
            w.NU1100SetHolidayList(new[] { new NU1100Holiday { DayAndMonth = new DateTime(2024, 12, 25), Period = HolidayPeriodTypeEnum.Period_2 } });
            Assert.Equal(HolidayPeriodTypeEnum.Period_2, w.NU1100GetHolidayList().Single().Period);
            // Cleaning the holiday list leaves it empty, not null.
            w.NU1100CleanHolidayList();
            Assert.Empty(w.NU1100GetHolidayList());
            w.NU1100DoorChangeStatus(1, DoorStatusTypeEnum.ForcedOpen);
            Assert.Equal(DoorStatusReturnTypeEnum.UncondDoorOpenState, w.NU1100GetDoorStatus(1));
            // Door 2 is refused with NU1100Exception, while door 1 reports the forced-open state.
            Assert.Throws<NU1100Exception>(() => w.NU1100GetDoorStatus(2));
            // Setting the time above must leave a DateTimeChanged entry in the system log.
            Assert.Contains(w.NU1100GetAllLogsSystem(), l => l.Manipulation == ManipulationTypeEnum.DateTimeChanged);
            // A clock built with password 5 fails at its first call.
            Assert.Throws<DeviceConnectionException>(() => Clock(42401, "5").NU1100GetStatus());
        }

        [Fact]
        public void EmployeesTemplatesAndRecords()
        {
            Watch w = Clock(42402, "");
            // A template of exactly TemplateSize bytes, encoded in base64.
            string template = Convert.ToBase64String(Enumerable.Repeat((byte)5, NU1100SBXPCDLLImport.TemplateSize).ToArray());
            var jose = new NU1100Employee { Id = 41, Name = "JOSE", Password = "1234", CardNumber = "987654", Permission = PermissionTypeEnum.Supervisor,
                FingerPrints = new[] { new NU1100FingerPrint { IdFingerPrint = 2, FingerPrintData = template } } };
            // The second employee's four-character template is far shorter than a valid one.
            var bad = new NU1100Employee { Id = 42, Name = "MARIA", Password = "1", FingerPrints = new[] { new NU1100FingerPrint { IdFingerPrint = 3, FingerPrintData = "AAAA" } } };
            // The send throws, and IdsWithError lists only id 42, while employee 41 is still
            // stored.
            var e = Assert.Throws<NU1100Exception>(() => w.NU1100SetEmployeesList(new[] { jose, bad }));
            Assert.Equal(new[] { 42 }, e.IdsWithError.Keys.ToArray());
            NU1100Employee back = w.NU1100GetAllEmployees().Single();
            Assert.Equal(new object[] { 41, "JOSE", "1234", "987654", PermissionTypeEnum.Supervisor },
                         new object[] { back.Id, back.Name, back.Password, back.CardNumber, back.Permission });
            Assert.Equal(template, back.FingerPrints.Single().FingerPrintData);
            NU1100Status status = w.NU1100GetStatus();
            // The only stored employee is a supervisor and counts as a manager, alongside one
            // fingerprint and one card.
            Assert.Equal(new long[] { 1, 1, 1, 1 }, new[] { status.CurrentNumberOfUsersInDevice, status.CurrentNumberOfManagersInDevice,
                                                            status.CurrentFingerPrintInDevice, status.CurrentNumberOfCardsInDevice });

            // Verify mode 1 must come back as FingerPrintBased on the record.
            Assert.Equal(0, Standin_Verify("127.0.0.1", 42402, 41, 1));
            NU1100LogRecord r = w.NU1100InquiryLogRecord().Single();
            Assert.Equal(41, r.EnrollNumber);
            Assert.Equal(VerifyModeRecordTypeEnum.FingerPrintBased, r.RecordVerifyMode.VerifyModeRecord);
            // A second inquiry returns no records.
            Assert.Empty(w.NU1100InquiryLogRecord());

            // Removing finger 2 of employee 41 leaves the new-fingerprint list empty.
            w.NU1100ExcludeTemplateByEmployeeId(41, 2);
            Assert.Empty(w.NU1100GetFingerPrintNewList());
            w.NU1100ExcludeEmployeeById(41);
            Assert.Empty(w.NU1100GetAllEmployees());
            // Deleting an employee who is no longer stored throws.
            Assert.Throws<NU1100Exception>(() => w.NU1100ExcludeEmployeeById(41));
        }
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.faceHanvon;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // FaceHanvon F810 through the HwDevComm and kernel32 stand-ins (a terminal in memory per ip:port).
    public class FaceHanvonTests
    {
        [DllImport("HwDevComm")]
        static extern int Standin_FaceCheck(string ip, int port, string id);

        static Watch Terminal(int port, string password)
        {
            // The mode is DisconnectedMode, and no OpenConnection call precedes the operations in
            // these tests.
            return new Watch(WatchProtocolType.FaceHanvonF810, new TCPComm("127.0.0.1", port, password), 1, "", WatchConnectionType.DisconnectedMode, "1.0.0");
        }

        [Fact]
        public void ClockSettingsAndStatus()
        {
            Watch w = Terminal(42301, "");
            DateTime clock = new DateTime(2024, 3, 15, 8, 30, 0);
            w.SetDateTime(clock);
            w.SetDST(new DateTime(2024, 10, 20), new DateTime(2025, 2, 16));
            w.SetVolume(3);
            w.SetAttendanceInterval(2);
            w.SetBell(new[] { new FaceHanvonBell { BellNumber = 1, IsEnable = true, BellSound = 2, AlarmTime = new DateTime(1900, 1, 1, 7, 5, 0), BellTimes = 3 } });
            FaceHanvonStatus s = w.GetFaceHanvonStatus();
            // The terminal clock keeps running, so a one-minute window is allowed.
            Assert.InRange(s.Date, clock, clock.AddMinutes(1));
            Assert.True(s.DstEnabled);
            // DstEnd comes back in year 2000, so only the day and month of the end date are kept.
            Assert.Equal(new DateTime(2000, 2, 16), s.DstEnd);
            Assert.Equal(3, s.Volume);
            Assert.Equal(2, s.AttendanceInterval);
            Assert.Equal(new DateTime(1900, 1, 1, 7, 5, 0), s.Bells.Single().AlarmTime);
            // The IP is reported with each octet zero-padded to three digits.
            Assert.Equal("127.000.000.001", s.IpAddress);
            // The last argument becomes the terminal password. After this, the empty-password
            // terminal is refused with FaceHanvonException, and a new one using 77 succeeds.
            w.SetNetInfo("127.0.0.1", "255.255.255.0", "127.0.0.1", "77");
            Assert.Throws<FaceHanvonException>(() => w.SetVolume(4));
            Terminal(42301, "77").SetVolume(4);
        }

        [Fact]
        public void EmployeesMastersAndRecords()
        {
            Watch w = Terminal(42302, "");
            // Two 875-character blocks, each followed by the same 16-character marker; the whole
            // template must come back unchanged.
            string face = new string('A', 875) + "76F%B1*FC73*41E7" + new string('B', 875) + "76F%B1*FC73*41E7";
            w.SetFaceHanvonEmployee(new[] {
                new FaceHanvonEmployee { Id = 21, Name = "JOSE", CardNumber = "", Face = face, EnterType = FaceHanvonEmployeeEnterType.Face, PermissionType = FaceHanvonEmployeePermissionType.AttendanceOnly },
                new FaceHanvonEmployee { Id = 22, Name = "MARIA", CardNumber = "123456", Face = "", EnterType = FaceHanvonEmployeeEnterType.Card, PermissionType = FaceHanvonEmployeePermissionType.AccessOnly } });
            w.SetFaceHanvonMaster(new[] { new FaceHanvonMaster { Id = 1, Name = "CHEFE", CardNumber = "", Password = "9", Face = "", EnterType = FaceHanvonMasterEnterType.IdAndPassword } });
            FaceHanvonEmployee[] all = w.GetAllFaceHanvonEmployee();
            Assert.Equal(new[] { 21, 22 }, all.Select(e => e.Id));
            Assert.Equal(face, all[0].Face);
            Assert.Equal("123456", all[1].CardNumber);
            Assert.Equal("CHEFE", w.GetAllFaceHanvonMaster().Single().Name);
            FaceHanvonStatus s = w.GetFaceHanvonStatus();
            // Two users, one face (only the first employee has one) and one master.
            Assert.Equal(new[] { 2, 1, 1 }, new[] { s.UsersOccupation, s.FaceOccupation, s.MasterOccupation });

            Assert.Equal(0, Standin_FaceCheck("127.0.0.1", 42302, "21"));
            FaceHanvonLogRecord r = w.InquiryFaceHanvonLogRecords().Single();
            Assert.Equal("21", r.EmployeeId);
            Assert.Equal(FaceHanvonMarkingPointType.FromCheck, r.MarkingPointType.Single());
            // A window that starts a minute ahead excludes the record.
            Assert.Empty(w.InquiryFaceHanvonLogRecords(DateTime.Now.AddMinutes(1), DateTime.Now.AddMinutes(2)));
            w.DeleteFaceHanvonLogRecords();
            Assert.Empty(w.InquiryFaceHanvonLogRecords());

            w.DeleteFaceHanvonEmployee(22);
            // Reading an employee after it has been deleted throws.
            Assert.Throws<FaceHanvonException>(() => w.GetFaceHanvonEmployee(22));
            w.DeleteAllFaceHanvonEmployees();
            w.DeleteAllFaceHanvonMaster();
            Assert.Empty(w.GetAllFaceHanvonEmployee());
            Assert.Empty(w.GetAllFaceHanvonMaster());
        }
    }
}

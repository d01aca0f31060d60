using System;
using System.Linq;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.InBio;
using org.pelravio.brividex.watchComm.impl.printpoint;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // InBio through the plcommpro stand-in (a panel in memory per ip:port).
    public class InBioTests
    {
        [DllImport("plcommpro")]
        static extern int Standin_Swipe(string ip, int port, string pin);

        static Watch Open(int port, string password)
        {
            var w = new Watch(WatchProtocolType.InBio, new TCPComm("127.0.0.1", port, password), 1, "", WatchConnectionType.ConnectedMode, "1.0.0");
            // Connects at once, so a wrong password fails here with DeviceConnectionException.
            w.OpenConnection();
            return w;
        }

        [Fact]
        public void ClockSettingsAndStatus()
        {
            Watch w = Open(42201, "");
            // The clock is set to 29 February at 23:59, so the one-minute window below crosses
            // into March.
            DateTime clock = new DateTime(2024, 2, 29, 23, 59, 0);
            w.SetDateTime((DateTime?)clock);
            w.SetDoorConfig(2, "11", "22", true, DoorSensorTypeEnum.NormalOpen, 5, 15, VerifyModeTypeEnum.CardAndPassword, false, false, 1, true, 3);
            w.SetAntiPassBackRule(true, 2);
            var status = w.GetStatusInDictionary();
            Assert.InRange((DateTime)status["DateTime"], clock, clock.AddMinutes(1));
            // The third SetDoorConfig argument comes back as door 2's super password.
            Assert.Equal("22", status["Door2SupperPassWord"]);
            Assert.Equal("2", status["Door2KeepOpenTimeZone"]);
            Assert.Equal("2", status["AntiPassback"]);
            Assert.Equal("INBIO0001", status["~SerialNumber"]);
            w.SetDevicePassword("4321");
            w.CloseConnection();
            Assert.Throws<DeviceConnectionException>(() => Open(42201, ""));
            Open(42201, "4321").CloseConnection();
        }

        [Fact]
        public void PersonsTemplatesAndTransactions()
        {
            Watch w = Open(42202, "");
            var persons = new ListPersonAllDataF300AC();
            persons.Add(new PersonAllDataF300AC { PersonNumber = "7", PasswordAccess = "123", CardData = new CardF300AC { CardId = 555 } });
            persons.Add(new PersonAllDataF300AC { PersonNumber = "8", PasswordAccess = "", CardData = new CardF300AC { CardId = 556 } });
            w.AddPersonAllDataInList(persons);
            w.AddPersonAuthorize("7", 1, 1);
            Assert.Equal(new[] { "7", "8" }, w.GetAllPersons().Select(p => p.PersonNumber));
            // The lookup uses card number 555 and must return person 7.
            Assert.Equal("7", w.GetPersonAllData("555").PersonNumber);
            Assert.Equal(1, w.GetPersonAuthorize("7").Single().DoorId);

            w.IncludeFingerPrint(7, EFingerPrintType.RightThumb, "TPL7");
            Assert.Equal("TPL7", w.InquiryFingerPrint(7L).Single().FingerPrint);
            Assert.Single(w.InquiryFingerPrints(false));
            w.ExcludeFingerPrint(7, EFingerPrintType.RightThumb);
            // With no templates left, the query returns null rather than an empty list.
            Assert.Null(w.InquiryFingerPrints(false));

            Assert.Equal(0, Standin_Swipe("127.0.0.1", 42202, "7"));
            // The swipe creates one transaction for card 555. GetTransactions(true) returns it
            // once and null on the next call, yet the time-range query still finds it.
            Transaction t = w.GetTransactions(true).Single();
            Assert.Equal("555", t.CardNumber);
            Assert.InRange(t.Time, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Null(w.GetTransactions(true));
            Assert.Single(w.GetTransactions(DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1)));
            Transaction live = null;
            // The handler keeps the last transaction and ignores calls whose second argument is
            // true.
            w.OnRtLogCompletedEvent += (tr, none) => live = none ? live : tr;
            // live is read right after this call, so GetRTLog must raise the event before
            // returning.
            w.GetRTLog();
            Assert.Equal("7", live.PersonId);
            w.DeleteAllTransactions();
            Assert.Null(w.GetTransactions(false));

            w.ExcludePerson("8");
            Assert.Single(w.GetAllPersons());
            w.ClearPersonsData();
            // After ClearPersonsData, both persons and authorisations read back as null.
            Assert.Null(w.GetAllPersons());
            Assert.Null(w.GetPersonAuthorize("7"));
        }
    }
}

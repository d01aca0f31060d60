/*
 * Exercises the FaceAccess (F300AC) protocol in server mode. A Terminal dials into a WatchListener
 * bound to a free loopback port, and the listener raises watchFaceConnectEvent with the accepted
 * TCPComm. A Watch built on that TCPComm then drives clock, settings, person, log and deletion
 * calls against the terminal. The first test also checks that a terminal dialing with a different
 * key is not reported as connected within one second. The second checks that a listener given a
 * null id accepts a terminal whose id is 9.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Inttelix.Device.FaceAccess;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl;
using Watch = org.pelravio.brividex.watchComm.impl.WatchComm;
using Xunit;

namespace Brimeno.Tests.WatchCommSdk
{
    // F300AC in server mode: the Inttelix terminal stand-in dials the WatchListener.
    public class FaceF300ACTests
    {
        const string Key = "0000000001-0000000002-0000000003-4000000000";

        [Fact]
        public void TerminalDialsInAndServesItsData()
        {
            // Binding to port 0 lets the system choose a free port; stopping the probe listener
            // releases that number for WatchListener to bind.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The listener gets id 7, the same id the accepted terminal announces; the other test
            // passes null instead.
            var listener = new WatchListener(WatchProtocolType.FaceAccess, "127.0.0.1", Key, port, 7);
            TCPComm link = null;
            var connected = new ManualResetEvent(false);
            // The handler stores the accepted TCPComm before calling Set, so link is already
            // assigned when WaitOne returns true on the test thread.
            listener.watchFaceConnectEvent += (id, comm) => { link = comm; connected.Set(); };
            listener.Listening();
            // This terminal uses id 7 but a key that differs from Key, and the next assert expects
            // no connect event from it within one second.
            new Terminal("7", "0000000001-0000000002-0000000003-0000000009").Dial("127.0.0.1", port);
            Assert.False(connected.WaitOne(1000));
            var terminal = new Terminal("7", Key);
            terminal.Dial("127.0.0.1", port);
            Assert.True(connected.WaitOne(10000));
            // The Watch reuses the already accepted link with the same id 7 and Key, and no
            // OpenConnection call is made on it.
            var w = new Watch(WatchProtocolType.FaceAccess, link, 7, "", Key, WatchConnectionType.ConnectedMode, "1.0.0");
            try
            {
                DateTime clock = new DateTime(2024, 3, 15, 8, 30, 0);
                w.SetDateTimeF300AC(clock);
                // The range allows one minute because the terminal's clock keeps running from the
                // set value between the set and the get.
                Assert.InRange(w.GetDateTimeF300AC(), clock, clock.AddMinutes(1));
                w.SetSoundVolume(7);
                w.SetBells(new[] { new BellF300AC { enabled = true, hour = 12, minute = 0 } });
                Assert.Equal(7, w.GetSoundVolume());
                Assert.Equal(12, w.GetBells()[0].hour);
                Assert.Equal("F300AC", w.GetFirmwareVersion().model);

                // The template is 27664 bytes of 9; the later check takes only that many bytes of
                // what comes back, so a longer returned buffer still passes.
                byte[] face = Enumerable.Repeat((byte)9, 27664).ToArray();
                w.AddUserWithFace(new PersonAllDataF300AC { PersonNumber = "31", PersonName = "JOSE", PasswordAccess = "12", TemplateData = new TemplateF300AC { data = face } });
                // A count of 1 is released by the first progress event the list dispatch raises.
                var sent = new CountdownEvent(1);
                w.OnPersonsListTransmissionProgressEvent += (id, total, done) => sent.Signal();
                var list = new ListPersonAllDataF300AC();
                list.Add(new PersonAllDataF300AC { PersonNumber = "32", PersonName = "MARIA", PasswordAccess = "", CardData = new CardF300AC { CardId = 444 } });
                w.AddPersonAllDataInList(list);
                // The list is only queued by AddPersonAllDataInList; dispatch begins here, and the
                // test waits for the progress event before reading persons back.
                w.StartDispatchPersonInList();
                Assert.True(sent.Wait(10000));
                // Person 31 was added directly and 32 through the list, and both must come back in
                // that order.
                Assert.Equal(new[] { "31", "32" }, w.GetAllPersons().Select(p => p.PersonNumber));
                Assert.Equal(face, w.GetPersonAllData("31").TemplateData.data.Take(27664));
                Assert.Equal(444, w.GetPersonAllData("32").CardData.CardId);

                int verified = 0;
                var logged = new ManualResetEvent(false);
                w.OnVerificationLogEvent += (id, log) => { verified = log; logged.Set(); };
                // The terminal produces a verification for person 31; the event hands over a log
                // id that must match the single register's IdLog.
                terminal.Verify(31);
                Assert.True(logged.WaitOne(10000));
                FaceLogRecordF300AC r = w.GetALLRegisters().Single();
                // Both sides become long?[] so the int from the event and the nullable record
                // fields compare element by element.
                Assert.Equal(new long?[] { verified, 31 }, new[] { r.IdLog, r.IdPerson });
                RangeID range = w.QueryRangeIDSystemLogs();
                Assert.Contains(w.GetSystemLogs(range.Start, range.End), l => l.type == SystemLogF300AC.SystemLogType.FaceAdded && l.param1 == 31);
                w.ClearAllRegisters();
                Assert.Empty(w.GetALLRegisters());

                w.ExcludeFaceById("31");
                // Removing the face clears TemplateData while person 31 itself can still be
                // fetched.
                Assert.Null(w.GetPersonAllData("31").TemplateData);
                w.ExcludePerson("32");
                w.ClearPersonsData();
                Assert.Empty(w.GetAllPersons());
            }
            finally
            {
                // The finally block releases the port and the terminal's socket even when an
                // assert fails.
                listener.StopListening();
                terminal.Close();
            }
        }

        [Fact]
        public void ListenerWithoutIdsTakesAnyTerminal()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // A null id makes the listener accept a terminal with any id; the handler reacts only
            // to id 9, the id this terminal dials with.
            var listener = new WatchListener(WatchProtocolType.FaceAccess, "127.0.0.1", Key, port, null);
            var connected = new ManualResetEvent(false);
            listener.watchFaceConnectEvent += (id, comm) => { if (id == 9) connected.Set(); };
            listener.Listening();
            var terminal = new Terminal("9", Key);
            terminal.Dial("127.0.0.1", port);
            try
            {
                Assert.True(connected.WaitOne(10000));
            }
            finally
            {
                listener.StopListening();
                terminal.Close();
            }
        }
    }
}

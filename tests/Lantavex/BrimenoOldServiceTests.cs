/*
 * Runs the BrimenoOld service through the shared fixture against its simulated clock. The tests
 * cover paper status, setting the time with an hour offset, punches from an NSR, a clock that
 * never answers, and user upload with read-back.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Brimeno.Tests.Lantavex
{
    public class BrimenoOldServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture f;
        private readonly string cfg;

        public BrimenoOldServiceTests(ServiceFixture f)
        {
            this.f = f;
            // Every call uses the fixture's settings for this service, with a company name added.
            JObject c = JObject.Parse(f.Cfg("BrimenoOld", f.Rep.Porta));
            c.Add("razao", "Empresa Teste");
            cfg = c.ToString();
        }

        [Fact]
        public void GetInfoGivesThePaperStatus()
        {
            f.Rep.Impressora1 = 0;
            string[] r = f.Call("getInfo", cfg);
            // The paper flag is put back before the assert, so a failure does not leave the other
            // tests without paper.
            f.Rep.Impressora1 = 1;
            Assert.Equal("Impressora 1 sem papel", (string)JObject.Parse(r[1])["status"]);
        }

        [Fact]
        public void SetAndGetTime()
        {
            // The argument is an hour offset from local time, and the tolerance of 0.01 h is 36
            // seconds.
            Assert.Equal("0", f.Call("setTime", cfg, "-3")[0]);
            Assert.InRange((f.Rep.Relogio - DateTime.Now).TotalHours, -3.01, -2.99);
            string[] r = f.Call("getTime", cfg);
            Assert.InRange((DateTime.Parse((string)JToken.Parse(r[1])) - f.Rep.Relogio).TotalMinutes, -1, 1);
        }

        [Fact]
        public void GetEventsFromAnNsr()
        {
            f.Rep.Marcar("12345678903");
            JObject c = JObject.Parse(cfg);
            c.Add("nsr", f.Rep.UltimoNsr);
            string[] r = f.Call("getEvents", c.ToString());
            // The first result is the next NSR to ask for, which is the last one plus one.
            Assert.Equal(f.Rep.UltimoNsr + 1, int.Parse(r[0]));
            // The 11-digit PIS comes back padded to 12 digits.
            Assert.Equal("012345678903", (string)JArray.Parse(r[1]).Single()["pis"]);
        }

        [Fact]
        public void GetEventsFromAClockThatDoesNotAnswerEnds()
        {
            // Port 0 lets the system pick a free port, and the listener never sends a byte.
            TcpListener mudo = new TcpListener(IPAddress.Loopback, 0);
            mudo.Start();
            JObject c = JObject.Parse(f.Cfg("BrimenoOld", ((IPEndPoint)mudo.LocalEndpoint).Port));
            c.Add("nsr", 5);
            // Running the call on a task with a 30-second wait turns a hang into a failed assert
            // instead of a stuck run.
            Task<string[]> t = Task.Run(() => f.Call("getEvents", c.ToString()));
            bool fim = t.Wait(30000);
            mudo.Stop();
            Assert.True(fim);
            // The NSR asked for comes back unchanged, with no events.
            Assert.Equal(new[] { "5", "[]" }, t.Result);
        }

        [Fact]
        public void SendUsersAndReadThemBack()
        {
            string[] r = f.Call("sendUsers", cfg, "[{\"nome\":\"Maria\",\"pis\":\"12345678901\",\"cracha\":\"1001\"}," +
                "{\"nome\":\"Jose\",\"pis\":\"12345678902\",\"cracha\":\"1002\"},{\"nome\":\"Sem PIS\",\"cracha\":\"3\"}]");
            Assert.Equal("2", r[0]);
            // Only the two users with a PIS are counted, and the one without a PIS gets status
            // 130.
            Assert.Equal(new[] { 0, 0, 130 }, JArray.Parse(r[1]).Select(x => (int)x["status"]));
            Assert.Equal(new[] { "012345678901", "012345678902" }, JArray.Parse(f.Call("getUsers", cfg)[1]).Select(u => (string)u["pis"]));
            // A list without Jose leaves him out of the clock.
            f.Call("sendUsers", cfg, "[{\"nome\":\"Maria\",\"pis\":\"12345678901\",\"cracha\":\"1001\"}]");
            Assert.Equal(new[] { "012345678901" }, JArray.Parse(f.Call("getUsers", cfg)[1]).Select(u => (string)u["pis"]));
        }
    }
}

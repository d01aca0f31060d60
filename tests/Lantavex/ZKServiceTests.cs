/*
 * Drives the service's getInfo, setTime, getTime, getEvents, sendUsers, getUsers and setIP calls
 * through ServiceFixture.Call, whose result the assertions read as a status string followed by a
 * JSON payload. Each call gets a configuration from Cfg, built from a driver name (ZK1 or ZK2) and
 * a port, usually the port of the fixture's Zk. The tests compare results against that object's
 * Now and Params, or feed it with Punch. xUnit shares one ServiceFixture across the class, so
 * clock changes, punches and users left by one test are still there in the next.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Brimeno.Tests.Lantavex
{
    public class ZKServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture f;
        private string zk1, zk2;

        public ZKServiceTests(ServiceFixture f)
        {
            this.f = f;
            zk1 = f.Cfg("ZK1", f.Zk.Port);
            zk2 = f.Cfg("ZK2", f.Zk.Port);
        }

        [Fact]
        public void GetInfo()
        {
            string[] r1 = f.Call("getInfo", zk1);
            string[] r2 = f.Call("getInfo", zk2);
            Assert.Equal("SIM0001", (string)JObject.Parse(r1[1])["SN"]);
            Assert.Equal("SIM0001", (string)JObject.Parse(r2[1])["~SerialNumber"]);
        }

        [Theory]
        [InlineData("ZK1", -3)]
        [InlineData("ZK2", 2)]
        public void SetAndGetTime(string driver, int diff)
        {
            string cfg = f.Cfg(driver, f.Zk.Port);
            Assert.Equal("0", f.Call("setTime", cfg, diff.ToString())[0]);
            // The offset is in hours, and the ±0.01 hour window is 36 seconds, so ZK1 with -3
            // needs the Zk clock between 3.01 and 2.99 hours behind local time.
            Assert.InRange((f.Zk.Now - DateTime.Now).TotalHours, diff - 0.01, diff + 0.01);
            string[] r = f.Call("getTime", cfg);
            Assert.Equal("0", r[0]);
            // getTime's payload is a JSON string; once parsed to a date it must lie within one
            // minute of the Zk clock.
            Assert.InRange((DateTime.Parse((string)JToken.Parse(r[1])) - f.Zk.Now).TotalMinutes, -1, 1);
        }

        [Fact]
        public void ZK2SetTimeFailsWhenTheDeviceDoesNotAnswer()
        {
            ZKDevice.Device d = new ZKDevice.Device(0);
            d.Unanswered.Add(0x03);
            string[] r = f.Call("setTime", f.Cfg("ZK2", d.Port), "1");
            // Stopped before the assertion, so a failing check does not leave this device running.
            d.Stop();
            Assert.Equal("-1", r[0]);
        }

        [Theory]
        [InlineData("ZK1", "301")]
        [InlineData("ZK2", "302")]
        public void GetEventsReadsThePunches(string driver, string pin)
        {
            f.Zk.Punch(pin);
            string[] r = f.Call("getEvents", f.Cfg(driver, f.Zk.Port));
            // The check is for a count above zero rather than an exact total, since punches from
            // other tests may already be on the shared Zk.
            Assert.True(int.Parse(r[0]) > 0);
            Assert.Contains(JArray.Parse(r[1]), o => (string)o["codigo"] == pin && o["datahora"] != null);
        }

        [Fact]
        public void ZK1SendsUsersAndReadsThemBack()
        {
            string[] r = f.Call("sendUsers", zk1, "[{\"codigo\":\"401\",\"nome\":\"Ana\",\"cracha\":\"77\"},{\"nome\":\"Sem codigo\"}]");
            // One status comes back per sent entry, in order: 0 for the complete entry and 130 for
            // the one without codigo.
            Assert.Equal(new[] { 0, 130 }, JArray.Parse(r[1]).Select(x => (int)x["status"]));
            JArray users = JArray.Parse(f.Call("getUsers", zk1)[1]);
            Assert.Contains(users, u => (string)u["codigo"] == "401" && (string)u["nome"] == "Ana" && (string)u["cracha"] == "77");
        }

        [Fact]
        public void ZK2SendsUsersAndReadsThemBack()
        {
            string[] r = f.Call("sendUsers", zk2, "[{\"codigo\":\"402\",\"cracha\":\"1234567\"},{\"codigo\":\"403\"}]");
            Assert.Equal(new[] { 0, 130 }, JArray.Parse(r[1]).Select(x => (int)x["status"]));
            JArray users = JArray.Parse(f.Call("getUsers", zk2)[1]);
            // ZK2 keeps only the last five digits of the card, so 1234567 reads back as 34567.
            Assert.Contains(users, u => (string)u["codigo"] == "402" && (string)u["cracha"] == "34567");
        }

        [Fact]
        public void SetIP()
        {
            // The address is passed as a JSON string literal, quotes included, and arrives in
            // Params without them.
            Assert.Equal("0", f.Call("setIP", zk1, "\"127.0.0.9\"")[0]);
            Assert.Equal("127.0.0.9", f.Zk.Params["IPAddress"]);
        }

        [Fact]
        public void UnknownDriverAndUnreachableDevice()
        {
            // ZK is neither ZK1 nor ZK2 and gets -2; ZK1 on port 1 gets -1.
            Assert.Equal("-2", f.Call("getUsers", f.Cfg("ZK", f.Zk.Port))[0]);
            Assert.Equal("-1", f.Call("getUsers", f.Cfg("ZK1", 1))[0]);
        }
    }
}

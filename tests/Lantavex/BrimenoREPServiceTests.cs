/*
 * Runs the BrimenoREP service through the shared fixture against a simulated clock that has an
 * employer registered. The tests cover device info, time, punches beyond the first memory block,
 * user inclusion and deletion with per-user results, deletion by PIS alone, and biometric template
 * upload and read-back.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Brimeno.Tests.Lantavex
{
    public class BrimenoREPServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture f;
        private readonly string cfg;

        public BrimenoREPServiceTests(ServiceFixture f)
        {
            this.f = f;
            // The employer is registered on the simulated clock before any call is made.
            f.Rep.CadastrarEmpregador("72041049000101", "EMPRESA TESTE");
            cfg = f.Cfg("BrimenoREP", f.Rep.Porta);
        }

        /// <summary>
        /// Builds a 404-byte template as hex, where byte i is (i * n + 1) mod 256. For example, n =
        /// 3 gives 01 04 07 and so on, 808 characters in all.
        /// </summary>
        private static string Template(int n)
        {
            return string.Concat(Enumerable.Range(0, 404).Select(i => ((byte)(i * n + 1)).ToString("x2")));
        }

        /// <summary>
        /// Wraps one PIS and its templates in the sendBio user form, tagging each template with
        /// vendor Brimeno.
        /// </summary>
        private static JObject Bio(string pis, params string[] templates)
        {
            return new JObject { { "pis", pis }, { "templates", new JArray(templates.Select(t => new JObject { { "vendor", "Brimeno" }, { "template", t } })) } };
        }

        [Fact]
        public void GetInfoGivesPaperAndDevice()
        {
            f.Rep.StatusPapel1 = 13;
            JObject info = JObject.Parse(f.Call("getInfo", cfg)[1]);
            // Paper status 13 is reported as indefinido.
            Assert.Equal("indefinido", (string)info["printer"]);
            Assert.Equal("00004003750012345", (string)info["serial"]);
        }

        [Fact]
        public void SetAndGetTime()
        {
            // Here the offset is two hours ahead of local time.
            Assert.Equal("0", f.Call("setTime", cfg, "2")[0]);
            Assert.InRange((f.Rep.Relogio - DateTime.Now).TotalHours, 1.99, 2.01);
            string[] r = f.Call("getTime", cfg);
            Assert.InRange((DateTime.Parse((string)JToken.Parse(r[1])) - f.Rep.Relogio).TotalMinutes, -1, 1);
        }

        [Fact]
        public void GetEventsFromAnNsr()
        {
            // The punch asked for lies past the first 512-byte block of the clock's memory.
            while (f.Rep.FimMemoria < 512)
                f.Rep.Marcar("12345678902");
            f.Rep.Marcar("12345678903");
            JObject c = JObject.Parse(cfg);
            c.Add("nsr", f.Rep.UltimoNsr);
            string[] r = f.Call("getEvents", c.ToString());
            // The next NSR is one past the punch just made, and only that punch is returned.
            Assert.Equal(f.Rep.UltimoNsr + 1, int.Parse(r[0]));
            JToken e = JArray.Parse(r[1]).Single();
            Assert.Equal("012345678903", (string)e["pis"]);
            Assert.NotNull(e["datahora"]);
        }

        [Fact]
        public void SendUsersIncludeAndDeleteThenReadThemBack()
        {
            JArray r1 = JArray.Parse(f.Call("sendUsers", cfg, "[{\"nome\":\"Ana\",\"pis\":\"11111111111\",\"cracha\":\"1\"}," +
                "{\"nome\":\"Bad\",\"pis\":\"1111111111x\",\"cracha\":\"2\"},{\"nome\":\"Caio\",\"pis\":\"22222222222\",\"cracha\":\"3\"}," +
                "{\"nome\":\"Sem cracha\",\"pis\":\"33333333333\"}]")[1]);
            // The results are sorted ordinally because their order is not asserted. An invalid PIS
            // gets 603, and a user without a badge gets 130.
            Assert.Equal(new[] { "11111111111:0", "1111111111x:603", "22222222222:0", "33333333333:130" },
                r1.Select(x => x["pis"] + ":" + x["status"]).OrderBy(s => s, StringComparer.Ordinal));
            // tipo_operacao 3 asks for deletion, so Ana is removed while Dora is added.
            JArray r2 = JArray.Parse(f.Call("sendUsers", cfg, "[{\"nome\":\"Dora\",\"pis\":\"44444444444\",\"cracha\":\"4\"}," +
                "{\"nome\":\"Ana\",\"pis\":\"11111111111\",\"cracha\":\"1\",\"tipo_operacao\":\"3\"}]")[1]);
            // Each result read from the clock names the user's own PIS.
            Assert.All(r1.Concat(r2).Where(x => ((string)x["msg"]).StartsWith("PIS:")), x => Assert.StartsWith("PIS: " + x["pis"] + " ", (string)x["msg"]));
            // Substring(5, 20) skips the "PIS: " prefix and keeps the 11-digit PIS, a space and
            // the eight-letter operation word.
            Assert.Equal(new[] { "11111111111 exclusao", "44444444444 inclusao" },
                r2.Select(x => (string)x["msg"]).Where(m => m.StartsWith("PIS:")).Select(m => m.Substring(5, 20)).OrderBy(s => s));
            // Only Caio and Dora remain: Ana was deleted, and the invalid and badge-less users
            // never got in.
            Assert.Equal(new[] { "22222222222", "44444444444" }, JArray.Parse(f.Call("getUsers", cfg)[1]).Select(u => (string)u["pis"]));
            // A PIS without its leading zero gets its own result too: the clock answers in the order of the padded PIS.
            JArray r3 = JArray.Parse(f.Call("sendUsers", cfg, "[{\"nome\":\"Eva\",\"pis\":\"9876543210\",\"cracha\":\"5\"}," +
                "{\"nome\":\"Caio\",\"pis\":\"22222222222\",\"cracha\":\"3\"}]")[1]);
            // Split('.') keeps each message up to its first period. Eva's 10-digit PIS is reported
            // padded to 11 digits, and Caio, sent with the same data as before, gets sem
            // alteracoes.
            Assert.Equal(new[] { "22222222222:PIS: 22222222222 sem alteracoes", "9876543210:PIS: 09876543210 inclusao OK" },
                r3.Select(x => x["pis"] + ":" + ((string)x["msg"]).Split('.')[0]).OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void SendUsersDeletesAUserGivenOnlyItsPis()
        {
            f.Call("sendUsers", cfg, "[{\"nome\":\"Fabio\",\"pis\":\"66666666666\",\"cracha\":\"6\"}]");
            // A deletion entry needs no name or badge, because the PIS and tipo_operacao 3 are
            // enough.
            JArray r = JArray.Parse(f.Call("sendUsers", cfg, "[{\"pis\":\"66666666666\",\"tipo_operacao\":\"3\"}]")[1]);
            Assert.All(r, x => Assert.Equal(0, (int)x["status"]));
            Assert.DoesNotContain(JArray.Parse(f.Call("getUsers", cfg)[1]), u => (string)u["pis"] == "66666666666");
        }

        [Fact]
        public void SendBioAndGetBio()
        {
            JArray users = new JArray(Bio("01234567890", Template(3), Template(5)), Bio("22222222222", Template(7)),
                new JObject { { "pis", "55555555555" }, { "templates", new JArray(new JObject { { "vendor", "Outro" }, { "template", "00" } }) } });
            // The third user's only template has another vendor, so it gets 302 while the first
            // two succeed.
            Assert.Equal(new[] { 0, 0, 302 }, JArray.Parse(f.Call("sendBio", cfg, users.ToString())[1]).Select(x => (int)x["status"]));
            // A PIS with no templates on the clock is skipped.
            string[] r = f.Call("getBio", cfg, "[{\"pis\":\"01234567890\"},{\"pis\":\"22222222222\"},{\"pis\":\"33333333333\"}]");
            // The count covers only the two PIS that have templates.
            Assert.Equal("2", r[0]);
            // A user with no templates field is treated as having an empty list.
            Assert.Equal(new[] { new[] { Template(3), Template(5) }, new[] { Template(7) }, new string[0] },
                JArray.Parse(r[1]).Select(u => (u["templates"] ?? new JArray()).Select(t => (string)t["template"]).ToArray()));
        }
    }
}

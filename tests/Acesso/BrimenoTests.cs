/*
 * Tests drive acesso.Brimeno in two ways: in process, built from command-line arguments with its
 * methods called directly (private ones through reflection), and as a child mono process whose
 * status file, exit code and web posts are checked. Each test gets its own temporary folder as the
 * current directory, plus a clock simulator and a web-system server whose ports are read back and
 * passed in the arguments. Dispose restores the directory, stops both servers and deletes the
 * folder. Three tests use Sdk_Inner_Rep.InnerRepSdk directly: one against a listener that never
 * answers, one against a closed port, and one against the simulator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Stubs.RelogioRep;
using Stubs.SistemaWeb;
using Xunit;

namespace Brimeno.Tests.Acesso
{
    /// <summary>
    /// The jobs of Brimeno.exe against the clock simulator and the web system stand-in, each in a
    /// fresh working folder with log/ and conf/.
    /// </summary>
    public class BrimenoTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format (32 hex digits without dashes) gives each test a folder that no
        /// other run shares.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string _pastaAnterior = Environment.CurrentDirectory;
        /// <summary>
        /// Argumentos passes the Porta of both servers, so the tests never depend on a fixed port
        /// number.
        /// </summary>
        private readonly SimuladorRep _relogio = new SimuladorRep(0);
        private readonly ServidorWeb _web = new ServidorWeb(0, null);

        public BrimenoTests()
        {
            // Tests read and write "log" and "conf" through relative paths, which resolve only
            // because the constructor moves the current directory into _pasta.
            Directory.CreateDirectory(Path.Combine(_pasta, "log"));
            Directory.CreateDirectory(Path.Combine(_pasta, "conf"));
            Environment.CurrentDirectory = _pasta;
        }

        public void Dispose()
        {
            // The directory is restored before the delete, so the folder being removed is not the
            // current directory; an IOException from the delete is ignored so that leftover files
            // do not fail the test.
            Environment.CurrentDirectory = _pastaAnterior;
            _relogio.Dispose();
            _web.Dispose();
            try
            {
                Directory.Delete(_pasta, true);
            }
            catch (IOException)
            {
            }
        }

        private string[] Argumentos()
        {
            // --RAZAO sets the employer name; the employee-list test looks for it in the
            // simulator's employer record.
            return new[] { "--host", "127.0.0.1", "--port", _relogio.Porta.ToString(), "--WEBHOST", "127.0.0.1",
                "--WEBPORT", _web.Porta.ToString(), "--RAZAO", "EMPRESA TESTE", "--VERBOSITY", "1" };
        }

        private static object Chamar(global::acesso.Brimeno brimeno, string metodo, params object[] argumentos)
        {
            // Only non-public instance methods are found; the result comes back boxed as object,
            // so the callers compare it against int literals.
            return typeof(global::acesso.Brimeno).GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(brimeno, argumentos);
        }

        private Process Iniciar(params string[] argumentos)
        {
            string exe = typeof(global::acesso.Brimeno).Assembly.Location;
            // Each argument is wrapped in double quotes so that values with spaces, such as
            // "EMPRESA TESTE", stay one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", argumentos.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = _pasta,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process processo = Process.Start(info);
            // Output is redirected and drained asynchronously into an empty handler, so the child
            // never blocks on a full output pipe.
            processo.OutputDataReceived += delegate { };
            processo.BeginOutputReadLine();
            return processo;
        }

        /// <summary>
        /// Polls every 200 ms; the condition is always checked at least once, and the method
        /// returns false only after more than segundos seconds have passed without it holding.
        /// </summary>
        private static bool Esperar(Func<bool> condicao, int segundos)
        {
            Stopwatch relogio = Stopwatch.StartNew();
            while (!condicao())
            {
                if (relogio.Elapsed.TotalSeconds > segundos)
                {
                    return false;
                }
                Thread.Sleep(200);
            }
            return true;
        }

        [Fact]
        public void SemArgumentosMostraAjudaESaiComUm()
        {
            string exe = typeof(global::acesso.Brimeno).Assembly.Location;
            // No arguments: the process must print its help, including the version and the
            // --WEBHOST and --SENHABIO options, and exit with code 1.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process processo = Process.Start(info))
            {
                string saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                Assert.Equal(1, processo.ExitCode);
                Assert.Contains("Versao: siin stand-in", saida);
                Assert.Contains("--WEBHOST", saida);
                Assert.Contains("--SENHABIO", saida);
            }
        }

        [Fact]
        public void InicioAcertaORelogio()
        {
            global::acesso.Brimeno brimeno = new global::acesso.Brimeno(Argumentos());

            // setTime must succeed and leave the simulator's clock within 5 seconds of local time.
            Assert.True(brimeno.setTime());
            Assert.InRange((_relogio.Relogio - DateTime.Now).TotalSeconds, -5, 5);
        }

        [Fact]
        public void RelogioMudoEncerraOAcertoEmCincoSegundos()
        {
            // This listener accepts connections but never reads or answers, so EnviaRelogio
            // connects and then has to give up by timeout.
            TcpListener mudo = new TcpListener(IPAddress.Loopback, 0);
            mudo.Start();
            try
            {
                Sdk_Inner_Rep.InnerRepSdk sdk = new Sdk_Inner_Rep.InnerRepSdk();
                sdk.DefineParametrosComunicacao("127.0.0.1", "**AUTENTICACAO**");
                sdk.DefinePortaComunicacao(((IPEndPoint)mudo.LocalEndpoint).Port);
                Stopwatch tempo = Stopwatch.StartNew();

                Assert.Equal(1, sdk.EnviaRelogio());
                // A return of 1 after 4 to 7 seconds shows that the SDK waits about five seconds
                // before giving up.
                Assert.InRange(tempo.Elapsed.TotalSeconds, 4, 7);
            }
            finally
            {
                mudo.Stop();
            }
        }

        [Fact]
        public void RelogioFechadoFalhaNoTempoDeConexao()
        {
            // Starting and then stopping a listener yields a port that was free a moment ago, so
            // the connection is refused.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            Sdk_Inner_Rep.InnerRepSdk sdk = new Sdk_Inner_Rep.InnerRepSdk();
            sdk.DefineParametrosComunicacao("127.0.0.1", "**AUTENTICACAO**");
            sdk.DefinePortaComunicacao(porta);
            sdk.DefinirTempoEsperaConexao(1);
            // ConfiguraEmpregador returns 0 even though nothing listens, so it needs no connection
            // to the clock.
            Assert.Equal(0, sdk.ConfiguraEmpregador("EMPRESA TESTE", "72041049000101", "522068660101", 1));

            // Run on a task so that a hang fails the 3-second Wait instead of blocking the test;
            // with a one-second connection wait, EnviaConfiguracoes must return 1.
            Task<int> envio = Task.Run(() => sdk.EnviaConfiguracoes());

            Assert.True(envio.Wait(3000));
            Assert.Equal(1, envio.Result);
        }

        [Fact]
        public void MesmoSdkLeAListaBioEColetaDepoisDoPapel()
        {
            // One SDK object runs three requests in a row (paper status, bio user list, NSR record
            // 1), and each must return 0 before FinalizaLeitura.
            Sdk_Inner_Rep.InnerRepSdk sdk = new Sdk_Inner_Rep.InnerRepSdk();
            sdk.DefineParametrosComunicacao("127.0.0.1", "**AUTENTICACAO**");
            sdk.DefinePortaComunicacao(_relogio.Porta);
            sdk.DefineModeloBio((int)Sdk_Inner_Rep.InnerRepSdk.ModeloBio.MODELO_BIO_4000_USUARIOS);

            Assert.Equal(0, sdk.SolicitaStatusPapel());
            Assert.Equal(0, sdk.GerenciamentoBio((int)Sdk_Inner_Rep.InnerRepSdk.TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO));
            Assert.Equal(0, sdk.SolicitaRegistroDoNsr(1));
            sdk.FinalizaLeitura();
        }

        [Fact]
        public void ListaDeEmpregadosVaiAoRelogioEAsMensagensAoSistema()
        {
            // Two list files for device 1; the second employee in the first file repeats card
            // 1001, so the clock must reject only that one.
            File.WriteAllText(Path.Combine("log", "list_1_001.json"),
                "[{\"nome\":\"JOSE DA SILVA\",\"pis\":\"12345678901\",\"cracha\":\"1001\",\"verifica_bio\":\"0\",\"tipo_operacao\":\"1\"}," +
                "{\"nome\":\"CARTAO REPETIDO\",\"pis\":\"11111111111\",\"cracha\":\"1001\",\"verifica_bio\":\"0\",\"tipo_operacao\":\"1\"}]");
            File.WriteAllText(Path.Combine("log", "list_1_002.json"),
                "[{\"nome\":\"MARIA SOUZA\",\"pis\":\"10987654321\",\"cracha\":\"1002\",\"verifica_bio\":\"1\",\"tipo_operacao\":\"1\"}]");
            global::acesso.Brimeno brimeno = new global::acesso.Brimeno(Argumentos());

            Assert.Equal(2, Chamar(brimeno, "sendList"));

            Assert.Contains("EMPRESA TESTE", System.Text.Encoding.Default.GetString(_relogio.Empregador));
            // Only the two accepted employees reach the clock and conf/empregados_1.json, the
            // processed list files are removed, and each result is posted to /online.php.
            Assert.Equal(new[] { "10987654321", "12345678901" }, new[] { _relogio.PisEmpregado(0), _relogio.PisEmpregado(1) }.OrderBy(p => p));
            Assert.Contains("MARIA SOUZA", new[] { _relogio.NomeEmpregado(0), _relogio.NomeEmpregado(1) });
            List<Dictionary<string, string>> salvos = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(
                File.ReadAllText(Path.Combine("conf", "empregados_1.json")));
            Assert.Equal(new[] { "JOSE DA SILVA", "MARIA SOUZA" }, salvos.Select(e => e["nome"]).OrderBy(n => n));
            Assert.Empty(Directory.GetFiles("log", "list_1_*.json"));
            string mensagens = string.Join("\n", _web.Recebidos.Where(r => r.Key == "/online.php").Select(r => r.Value));
            Assert.Contains("Falha ao tentar incluir empregado 'CARTAO REPETIDO': ERRO CARTAO REPETIDO", mensagens);
            Assert.Contains("Cartao cadastrado: 1001 - (JOSE DA SILVA)", mensagens);
            Assert.Contains("Cartao cadastrado: 1002 - (MARIA SOUZA)", mensagens);
        }

        [Fact]
        public void ColetaEnviaAsMarcacoesEGuardaOProximoNsr()
        {
            // The two punches are marked at a fixed clock time so that the posted datahora can be
            // compared exactly.
            _relogio.Relogio = new DateTime(2024, 3, 25, 15, 30, 0);
            _relogio.Marcar("12345678901");
            _relogio.Marcar("10987654321");
            global::acesso.Brimeno brimeno = new global::acesso.Brimeno(Argumentos());

            // Starting at NSR 2, only the second punch is posted; conf/1.nsr then holds 3, the
            // next NSR to read, and the 11-digit PIS comes back padded to 12 digits with a leading
            // zero.
            Assert.Equal(1, Chamar(brimeno, "execColeta", 2));

            Assert.Equal("3", File.ReadAllText(Path.Combine("conf", "1.nsr")).Trim());
            KeyValuePair<string, string> enviado = Assert.Single(_web.Recebidos);
            Assert.Equal("/offline.php", enviado.Key);
            Dictionary<string, string> marcacao = Assert.Single(JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(enviado.Value));
            Assert.Equal("2", marcacao["nsr"]);
            Assert.Equal("010987654321", marcacao["pis"]);
            Assert.Equal("2024-03-25 15:30:00", marcacao["datahora"]);
        }

        [Fact]
        public void ColetaSemRespostaOkDoSistemaNaoAvancaONsr()
        {
            _relogio.Marcar("12345678901");
            // With the web server stopped, no post gets an OK, so conf/1.nsr must keep its value
            // of 1 and the punch stays to be read again.
            _web.Dispose();
            File.WriteAllText(Path.Combine("conf", "1.nsr"), "1\n");
            global::acesso.Brimeno brimeno = new global::acesso.Brimeno(Argumentos());

            Assert.Equal(1, Chamar(brimeno, "execColeta", 1));

            Assert.Equal("1", File.ReadAllText(Path.Combine("conf", "1.nsr")).Trim());
        }

        [Fact]
        public void StatusDoPapelEBatimentoVaoParaOArquivoDeStatus()
        {
            _relogio.Impressora1 = 0;
            string status = Path.Combine(_pasta, "log", "status_1.json");
            using (Process processo = Iniciar(Argumentos()))
            {
                try
                {
                    Assert.True(Esperar(() => File.Exists(status) && File.ReadAllText(status).Contains("Impressora 1 sem papel"), 90));
                    Dictionary<string, object> contexto = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(status));
                    Assert.InRange(Convert.ToDouble(contexto["unixtime"]), (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - 120,
                        (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds + 5);
                    Assert.Equal(_relogio.Serial, contexto["serial"]);
                }
                finally
                {
                    processo.Kill();
                }
            }
        }

        [Fact]
        public void VigiaAvisaOSistemaESaiComDoisQuandoOStatusEstaParado()
        {
            // A status file whose unixtime is 1 looks long stopped, so the process must post a
            // restart message to /online.php and exit with code 2 within 60 seconds.
            File.WriteAllText(Path.Combine("log", "status_1.json"), "{\"nro\":1,\"unixtime\":1,\"msg\":\"ONLINE\"}");
            using (Process processo = Iniciar(Argumentos()))
            {
                try
                {
                    Assert.True(processo.WaitForExit(60000));
                    Assert.Equal(2, processo.ExitCode);
                    Assert.Contains(_web.Recebidos, r => r.Key == "/online.php" && r.Value.Contains("SDK Brimeno nao responde... Reinicia processo."));
                }
                finally
                {
                    // Kill is called only while the process still runs, because calling Kill on a
                    // process that has already exited throws an InvalidOperationException.
                    if (!processo.HasExited)
                    {
                        processo.Kill();
                    }
                }
            }
        }
    }
}

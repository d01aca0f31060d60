/*
 * Calls the InnerRepPlusSDK against a SimuladorRepPlus, with a new pair for every test because
 * xUnit builds a new instance per test; Dispose disposes the simulator. The constructor sets
 * model, CPF, loopback address, key and port before any test runs, so every request goes to that
 * test's simulator. Most jobs take two steps: a Solicitar or Enviar call returns 0, then Ler calls
 * read the answer the SDK kept, sometimes after LerResultado or a position call picks one entry of
 * a list. Assertions also read the simulator's own state to see what reached the clock.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Sdk_Inner_Rep;
using Stubs.RelogioRep;
using Xunit;

namespace Brimeno.Tests.Plus
{
    /// <summary>
    /// The jobs of the REP Plus SDK (InnerRepPlusSDK, as lantavex's BrimenoREP calls it) against the
    /// clock simulator speaking REP Plus.
    /// </summary>
    public class InnerRepPlusSdkTests : IDisposable
    {
        private const string Cpf = "10000000019";
        private const string Chave = "**AUTENTICACAO**";
        /// <summary>
        /// 404 bytes written as 808 hex characters; the byte cast wraps i*7+1, so i = 37 gives 260,
        /// which is written as 04.
        /// </summary>
        private static readonly string Template = string.Concat(Enumerable.Range(0, 404).Select(i => ((byte)(i * 7 + 1)).ToString("x2")));

        private readonly SimuladorRepPlus _relogio = new SimuladorRepPlus(0);
        private readonly InnerRepPlusSDK _sdk = new InnerRepPlusSDK();

        public InnerRepPlusSdkTests()
        {
            _sdk.DefinirModeloRede(0);
            _sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave, 0);
            _sdk.DefinirPortaComunicacao(_relogio.Porta);
        }

        public void Dispose()
        {
            _relogio.Dispose();
        }

        /// <summary>
        /// Used where a test needs an employer on the clock: location first, then the employer
        /// fields, then the send, each expected to return 0.
        /// </summary>
        private void EnviarEmpregador()
        {
            Assert.Equal(0, _sdk.DefinirLocal("MATRIZ"));
            Assert.Equal(0, _sdk.DefinirEmpregador("EMPRESA TESTE", "72041049000101", "522068660101", 1));
            Assert.Equal(0, _sdk.EnviarEmpregador());
        }

        [Fact]
        public void ParametrosDeComunicacaoSaoConferidos()
        {
            InnerRepPlusSDK sdk = new InnerRepPlusSDK();
            // Both malformed CPFs give 6. A host name in place of a numeric address gives 1, and a
            // key shorter than the 16-character Chave gives 2.
            Assert.Equal(6, sdk.DefinirParametrosComunicacao("12345678900", "127.0.0.1", Chave, 0));
            Assert.Equal(6, sdk.DefinirParametrosComunicacao("1000000001X", "127.0.0.1", Chave, 0));
            Assert.Equal(1, sdk.DefinirParametrosComunicacao(Cpf, "relogio.local", Chave, 0));
            Assert.Equal(2, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", "CURTA", 0));

            // Changing the simulator's key after setup makes the configured key fail, so sending
            // the clock returns 1.
            _relogio.Chave = "OUTRA CHAVE 1234";
            Assert.Equal(1, _sdk.EnviarRelogio());
        }

        [Fact]
        public void RelogioEnviadoComIncrementoELidoDeVolta()
        {
            // With increment 2 the clock must read two hours ahead of local time, within five
            // seconds, both on the simulator and when read back.
            Assert.Equal(0, _sdk.EnviarRelogioComIncremento(2));
            Assert.InRange((_relogio.Relogio - DateTime.Now.AddHours(2)).TotalSeconds, -5, 5);

            Assert.Equal(0, _sdk.SolicitarRelogio());
            // LerRelogio returns the time as text in dd/MM/yy HH:mm:ss.
            DateTime lido = DateTime.ParseExact(_sdk.LerRelogio(), "dd/MM/yy HH:mm:ss", new CultureInfo("pt-BR"));
            Assert.InRange((lido - DateTime.Now.AddHours(2)).TotalSeconds, -5, 5);
        }

        [Fact]
        public void EmpregadorEnviadoELidoDeVolta()
        {
            EnviarEmpregador();

            Assert.Equal(0, _sdk.SolicitarDadosEmpregador());
            Assert.Equal("EMPRESA TESTE", _sdk.LerRazaoSocial());
            Assert.Equal("1", _sdk.LerIdentificador());
            Assert.Equal("72041049000101", _sdk.LerCNPJ());
            Assert.Equal("522068660101", _sdk.LerCEI());
            Assert.Equal("MATRIZ", _sdk.LerLocal());
        }

        [Fact]
        public void LocalMaiorQueOCampoCortadoEmCemCaracteres()
        {
            string local = "AVENIDA PRESIDENTE JUSCELINO KUBITSCHEK, 1830 - TORRE 2, SALA 1504 - VILA NOVA CONCEICAO - SAO PAULO/SP - 04543-900";
            Assert.Equal(0, _sdk.DefinirLocal(local));
            Assert.Equal(0, _sdk.DefinirEmpregador("EMPRESA TESTE", "72041049000101", "522068660101", 1));
            Assert.Equal(0, _sdk.EnviarEmpregador());

            Assert.Equal(0, _sdk.SolicitarDadosEmpregador());
            Assert.Equal("EMPRESA TESTE", _sdk.LerRazaoSocial());
            // The location reads back as its first 100 characters, trimmed, so a cut that lands
            // after a space reads back without it.
            Assert.Equal(local.Substring(0, 100).Trim(), _sdk.LerLocal());
        }

        [Fact]
        public void EmpregadosIncluidosListadosEExcluidos()
        {
            EnviarEmpregador();
            _sdk.InicializarListaEmpregados();
            // The last argument sets biometric checking; the second employee has it on, and
            // LerVerificarBiometria later reads that as Sim.
            Assert.Equal(0, _sdk.IncluirEmpregadosLista("MARIA SOUZA", "10987654321", "1002", "0", "0", "MARIA", "1234", false));
            Assert.Equal(0, _sdk.IncluirEmpregadosLista("JOSE DA SILVA", "12345678901", "1001", "0", "0", "JOSE", "", true));

            Assert.Equal(0, _sdk.EnviarListaIndividualEmpregados());
            Assert.Equal(2, _sdk.LerQuantidade());
            // LerResultado picks the entry whose PIS and status the following calls read; index 1
            // is the second employee included.
            _sdk.LerResultado(1);
            Assert.Equal("12345678901", _sdk.LerPis());
            Assert.Equal(0, _sdk.LerStatus());

            Assert.Equal(0, _sdk.SolicitarListaEmpregados());
            Assert.Equal(2, _sdk.LerQtdeEmpregados());
            // Position 1 of the listed employees is again the second one included.
            _sdk.LerPosicaoEmpregado(1);
            Assert.Equal("JOSE DA SILVA", _sdk.LerNome());
            Assert.Equal("JOSE", _sdk.LerNomeExibicao());
            Assert.Equal("1001", _sdk.LerCartaoBarras());
            Assert.Equal("Sim", _sdk.LerVerificarBiometria());

            _sdk.InicializarListaPisEmpregadosExclusao();
            _sdk.IncluirPisEmpregadoListaExclusao("10987654321");
            // This PIS was never included, so its exclusion entry gets status 1 while the real one
            // gets 0.
            _sdk.IncluirPisEmpregadoListaExclusao("11111111111");
            Assert.Equal(0, _sdk.EnviarListaExclusaoEmpregados());
            _sdk.LerResultado(0);
            Assert.Equal(0, _sdk.LerStatus());
            _sdk.LerResultado(1);
            Assert.Equal(1, _sdk.LerStatus());
            // The clock keeps the remaining PIS padded to twelve digits with a leading zero.
            Assert.Equal("012345678901", Assert.Single(_relogio.EmpregadosRepPlus.Select((e, i) => _relogio.PisEmpregadoRepPlus(i))));
        }

        [Fact]
        public void InclusaoSemEmpregadorNoRelogioERecusada()
        {
            _sdk.InicializarListaEmpregados();
            _sdk.IncluirEmpregadosLista("MARIA SOUZA", "10987654321", "1002", "0", "0", "MARIA", "1234", false);

            Assert.Equal(0, _sdk.EnviarListaIndividualEmpregados());
            _sdk.LerResultado(0);
            // Without an employer on the clock, the send still returns 0, but the entry carries
            // status 5 and nothing is stored.
            Assert.Equal(5, _sdk.LerStatus());
            Assert.Empty(_relogio.EmpregadosRepPlus);
        }

        [Fact]
        public void ColetaPorNsrAteOFimDosRegistros()
        {
            // A fixed clock time makes the record line below exact; the two marks take NSR 1 and
            // 2.
            _relogio.Relogio = new DateTime(2024, 3, 25, 15, 30, 0);
            _relogio.Marcar("12345678901");
            _relogio.Marcar("10987654321");

            string[] linhas = new string[2];
            // Each NSR request runs in the background, so AguardarColeta waits for the collection
            // status to leave 1; 2 is expected for a record found. Asking for NSR 3, past the last
            // one, ends with status 4 and result 3.
            for (int nsr = 1; nsr <= 2; nsr++)
            {
                Assert.Equal(0, _sdk.SolicitarRegistroNsr(nsr));
                Assert.Equal(2, AguardarColeta());
                linhas[nsr - 1] = _sdk.LerRegistroLinha();
            }
            Assert.Equal(0, _sdk.SolicitarRegistroNsr(3));
            Assert.Equal(4, AguardarColeta());
            Assert.Equal(3, _sdk.LerResultadoColeta());
            // The reading is finished before the serial number and last NSR are read.
            _sdk.FinalizarLeitura();

            // Nine digits of NSR (2), one type digit, the clock time set above as day, month,
            // year, hour and minute, then the second PIS padded to twelve digits.
            Assert.Equal("0000000023250320241530010987654321", linhas[1]);
            Assert.Equal("00004003750012345", _sdk.LerNumSerieRep());
            Assert.Equal("2", _sdk.LerNumUltimoNsr());
        }

        /// <summary>
        /// Polls every 25 ms, at most 400 times (about 10 seconds), while the status is 1, then
        /// returns the status it ends on, which is still 1 if the limit ran out.
        /// </summary>
        private int AguardarColeta()
        {
            for (int i = 0; i < 400 && _sdk.LerStatusColeta() == 1; i++)
            {
                Thread.Sleep(25);
            }
            return _sdk.LerStatusColeta();
        }

        [Fact]
        public void StatusDoPapelEInformacoesDoRelogio()
        {
            // The paper status set on the simulator, 4, must come back unchanged through the SDK.
            _relogio.StatusPapel1 = 4;

            Assert.Equal(0, _sdk.SolicitarStatusPapel());
            Assert.Equal(4, _sdk.LerStatusPapel());

            Assert.Equal(0, _sdk.SolicitarInformacoesRep());
            Assert.Equal("05.02.11", _sdk.LerVersaoFirmware());
            Assert.Equal("Nitgen", _sdk.LerModeloBiometrico());
            Assert.Equal("Liberado", _sdk.LerStatusRep());
            Assert.Equal("00004003750012345", _sdk.LerNumSerieRep());
        }

        [Fact]
        public void TemplatesBiometricosEnviadosLidosEExcluidos()
        {
            // Each of the three jobs starts by emptying the SDK's biometric list.
            _sdk.InicializarListaBio();
            Assert.Equal(0, _sdk.IncluirEmpregadoListaBio("12345678901", Template));
            Assert.Equal(0, _sdk.EnviarListaBioEmpregados());
            _sdk.LerPosicaoListaBio(0);
            // The single included entry gets result 1 at position 0.
            Assert.Equal(1, _sdk.LerResultadoBiometria());

            _sdk.InicializarListaBio();
            _sdk.IncluirPisEmpregadoListaBio("12345678901");
            Assert.Equal(0, _sdk.SolicitarTemplatesListaBio());
            _sdk.LerPosicaoListaBio(0);
            Assert.Equal(Template, _sdk.LerTemplate());
            // Only one template was sent for this PIS, so the second slot reads back empty.
            Assert.Equal("", _sdk.LerTemplate2());

            _sdk.InicializarListaBio();
            _sdk.IncluirPisEmpregadoListaBio("12345678901");
            Assert.Equal(0, _sdk.EnviarListaBioExclusao());
            Assert.Empty(_relogio.UsuariosBio);
        }

        [Fact]
        public void ArquivosRB1ERB2GeradosEImportados()
        {
            // A unique temporary folder per run; finally deletes it even when an assertion fails.
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                _sdk.DefinirLocal("MATRIZ");
                _sdk.DefinirEmpregador("EMPRESA TESTE", "72041049000101", "522068660101", 1);
                _sdk.IncluirEmpregadosLista("MARIA SOUZA", "10987654321", "1002", "0", "0", "MARIA", "1234", false);
                // Daylight saving start and then end, each as day, month, year, hour and minute.
                _sdk.DefinirHorarioVerao(4, 11, 2029, 0, 0, 17, 2, 2030, 0, 0);

                // The last argument selects the file kind: the imports below read 2 from the
                // employee RB1, 33 from the employer RB2 and 32 from the settings RB2.
                Assert.Equal(0, _sdk.GerarArquivoRB1("123", pasta, 2));
                Assert.Equal(0, _sdk.GerarArquivoRB2("123", pasta, 33));
                Assert.Equal(0, _sdk.GerarArquivoRB2("123", pasta, 32));

                // A fresh SDK instance does the imports, so everything read back comes from the
                // files and not from the writer's state.
                InnerRepPlusSDK leitor = new InnerRepPlusSDK();
                Assert.Equal(0, leitor.ImportarArquivoRB1("123", Path.Combine(pasta, "BASE_IMPORTA_EMPREGADOS_REP_123.RB1"), 2));
                Assert.Equal(1, leitor.LerQtdeEmpregadosRB1());
                leitor.DefinirPosicaoLeituraListaEmpregadosRB1(0);
                Assert.Equal("MARIA SOUZA", leitor.LerNome());
                Assert.Equal("10987654321", leitor.LerPis());
                Assert.Equal(0, leitor.ImportarArquivoRB2("123", Path.Combine(pasta, "EMPREGADOR_123.RB2"), 33));
                Assert.Equal("EMPRESA TESTE", leitor.LerRazaoSocial());
                Assert.Equal("72041049000101", leitor.LerCNPJ());
                Assert.Equal(0, leitor.ImportarArquivoRB2("123", Path.Combine(pasta, "CONFIGURACOES_123.RB2"), 32));
                // The daylight saving start reads back as dd/MM/yyyy HH:mm:ss, matching the
                // arguments given to DefinirHorarioVerao.
                Assert.Equal("04/11/2029 00:00:00", leitor.LerInicioHorarioVerao());

                // Each bad import returns 1: the wrong code, an RB2 file given to the RB1 import,
                // a missing file, and a file of just three characters.
                Assert.Equal(1, leitor.ImportarArquivoRB2("999", Path.Combine(pasta, "EMPREGADOR_123.RB2"), 33));
                Assert.Equal(1, leitor.ImportarArquivoRB1("123", Path.Combine(pasta, "EMPREGADOR_123.RB2"), 2));
                Assert.Equal(1, leitor.ImportarArquivoRB1("123", Path.Combine(pasta, "NAO_EXISTE.RB1"), 13));
                File.WriteAllText(Path.Combine(pasta, "CURTO.RB1"), "RB1");
                Assert.Equal(1, leitor.ImportarArquivoRB1("123", Path.Combine(pasta, "CURTO.RB1"), 13));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}

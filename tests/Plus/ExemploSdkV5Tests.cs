/*
 * Runs the SdkV5 example program as a separate mono process against a REP Plus simulator, then
 * checks its exit code, its standard output and the simulator's state. Each test gets a new
 * simulator and its own temporary folder. Executar passes both to the program on the command line,
 * and Dispose removes them.
 */
using System;
using System.Diagnostics;
using System.IO;
using Stubs.RelogioRep;
using Xunit;

namespace Brimeno.Tests.Plus
{
    /// <summary>
    /// The V5 SDK's jobs through its example (examples/SdkV5), run as a program against the clock
    /// simulator.
    /// </summary>
    public class ExemploSdkV5Tests : IDisposable
    {
        private readonly SimuladorRepPlus _relogio = new SimuladorRepPlus(0);
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ExemploSdkV5Tests()
        {
            Directory.CreateDirectory(_pasta);
        }

        public void Dispose()
        {
            _relogio.Dispose();
            Directory.Delete(_pasta, true);
        }

        private int Executar(out string saida, params string[] argumentos)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExemploSdkV5.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" --porta " + _relogio.Porta + " --pasta \"" + _pasta + "\" "
                + string.Join(" ", argumentos)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process processo = Process.Start(info))
            {
                // Output is read to the end before waiting, so the child cannot block on a full
                // pipe; a run longer than 60 seconds fails the test. Extra arguments are joined
                // without quotes, so each must be free of spaces.
                saida = processo.StandardOutput.ReadToEnd();
                Assert.True(processo.WaitForExit(60000));
                return processo.ExitCode;
            }
        }

        [Fact]
        public void ExemploFazOsTrabalhosDoSdkV5()
        {
            _relogio.Marcar("11144477735");

            Assert.Equal(0, Executar(out string saida));

            // The simulator clock must end one hour ahead of local time, within five seconds.
            Assert.InRange((_relogio.Relogio - DateTime.Now.AddHours(1)).TotalSeconds, -5, 5);
            Assert.Contains("Empregador: EMPRESA EXEMPLO 72041049000101 MATRIZ", saida);
            Assert.Contains("Inclusao: 52998224725 0", saida);
            Assert.Contains("Exclusao: 52998224725 0", saida);
            // The employee's 11-digit identifier is stored with a leading zero, making twelve
            // digits.
            Assert.Equal("011144477735", _relogio.PisEmpregadoRepPlus(0));
            Assert.Single(_relogio.EmpregadosRepPlus);
            Assert.Contains("Registro: 0000000013", saida);
            Assert.Contains("Fim da coleta: status 4, resultado 4", saida);
            Assert.Contains("Serie: 00004003750012345, ultimo NSR " + _relogio.UltimoNsr, saida);
            Assert.Contains("Informacoes: 05.02.11 Nitgen Liberado", saida);
            Assert.Contains("Template lido igual ao enviado: True", saida);
            Assert.Empty(_relogio.UsuariosBio);
            Assert.Contains("Funcionario do arquivo: BRUNO LIMA 11144477735", saida);
        }

        [Fact]
        public void ExemploRecusaCpfInvalido()
        {
            // Each malformed CPF makes the program exit with 2 after it prints code 6 from
            // DefinirParametrosComunicacao.
            Assert.Equal(2, Executar(out string saida, "--cpf", "12345678900"));
            Assert.Contains("DefinirParametrosComunicacao: 6", saida);
            Assert.Equal(2, Executar(out saida, "--cpf", "1000000001X"));
            Assert.Contains("DefinirParametrosComunicacao: 6", saida);
        }
    }
}

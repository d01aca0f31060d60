/*
 * Runs the ExemploSdkRep program under mono against a clock simulator and then checks its standard
 * output, the simulator's stored state, or both. Each test passes the simulator's port and one
 * command word. Executar fails the test on a timeout or a nonzero exit code and uses the captured
 * output as the failure message. Some tests set up simulator state, such as marks, employees or
 * the clock, before running the program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Stubs.RelogioRep;
using Xunit;

namespace Brimeno.Tests.Plus
{
    /// <summary>
    /// The jobs of InnerRepSdk and InnerRepPlusSDK that no program reaches, through their example
    /// (examples/SdkRep) run as a program against the clock simulator.
    /// </summary>
    public class ExemploSdkRepTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test and disposes it afterwards, so every test gets a
        /// fresh simulator.
        /// </summary>
        private readonly SimuladorRepPlus _relogio = new SimuladorRepPlus(0);

        public void Dispose()
        {
            _relogio.Dispose();
        }

        private string Executar(params string[] argumentos)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExemploSdkRep.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" --porta " + _relogio.Porta + " "
                + string.Join(" ", argumentos)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process processo = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full pipe buffer cannot stall the
                // child process.
                string saida = processo.StandardOutput.ReadToEnd();
                // The child process gets up to 60 seconds to exit.
                Assert.True(processo.WaitForExit(60000));
                Assert.True(processo.ExitCode == 0, saida);
                return saida;
            }
        }

        [Fact]
        public void HorarioDeVeraoEnviadoComAsConfiguracoesGerais()
        {
            Executar("verao");

            // Skips the first two bytes of the stored block and compares the next ten with the
            // values the example sends.
            Assert.Equal(new byte[] { 4, 11, 29, 0, 0, 17, 2, 30, 0, 0 }, _relogio.Configuracoes[1].Skip(2).Take(10));
        }

        [Fact]
        public void RelogioComoRepClientDiscaParaOPc()
        {
            // The port is released again, so nothing listens on it. The test checks only the
            // configuration byte stored and that the simulator's clock was set to within five
            // seconds of now.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();

            Executar("--porta-servidor", porta.ToString(), "repclient");

            Assert.Equal(1, _relogio.Configuracoes[4][2]);
            Assert.InRange((_relogio.Relogio - DateTime.Now).TotalSeconds, -5, 5);
        }

        [Fact]
        public void UsuarioBiometricoEnviadoLidoListadoEExcluido()
        {
            string saida = Executar("bio");

            // The output must show user 1001 sent, read back with matching templates, listed and
            // deleted, and the simulator must end with no biometric users.
            Assert.Contains("Envio: 1001 1", saida);
            Assert.Contains("Templates lidos iguais aos enviados: True", saida);
            Assert.Contains("Usuario biometrico: 1001", saida);
            Assert.Contains("Exclusao: 1001 1", saida);
            Assert.Empty(_relogio.UsuariosBio);
        }

        [Fact]
        public void ArquivoTlmEnviado()
        {
            Executar("tlm");

            // Compares everything after the first two stored bytes: ten data bytes plus two
            // trailing bytes.
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0x2B, 0x1A }, _relogio.Configuracoes[3].Skip(2));
        }

        [Fact]
        public void EmpregadorEnviadoELidoDeVolta()
        {
            Assert.Contains("Empregador: EMPRESA EXEMPLO | CNPJ 72041049000101 | CPF  | CEI 522068660101 | MATRIZ", Executar("empregador"));
        }

        [Fact]
        public void ColetaComCabecalhoTrailerEDatas()
        {
            // The simulator's clock is set before each mark, which gives NSRs 1 and 2 on two
            // different days and the date range checked below.
            _relogio.Relogio = new DateTime(2024, 3, 25, 15, 30, 0);
            _relogio.Marcar("12345678901");
            _relogio.Relogio = new DateTime(2024, 3, 27, 9, 5, 0);
            _relogio.Marcar("10987654321");

            string saida = Executar("coleta");

            // The record line is NSR 2, type 3, the punch date and time in ddMMyyyyHHmm, and the
            // 11-digit number padded to 12 digits.
            Assert.Contains("Registro: 0000000023270320240905010987654321", saida);
            Assert.Contains("Ultimo NSR: 2", saida);
            Assert.Contains("Datas: 25032024 a 27032024", saida);
            Assert.Contains("Cabecalho: 0000000001000040037500123452503202427032024", saida);
            Assert.Contains("Trailer: 9999999990000000000000000020000000000000000009", saida);
        }

        [Fact]
        public void ConfiguracoesEnviadasELidasDeVolta()
        {
            string saida = Executar("plus-config");

            Assert.Contains("Verao: 04/11/2029 00:00:00 a 17/02/2030 00:00:00", saida);
            Assert.Contains("Senhas: 111111 222222 333333", saida);
            Assert.Contains("Cartoes: 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 | 4 | 00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", saida);
            Assert.Contains(" 127.0.0.1:3000 255.0.0.0 127.0.0.1 1", saida);
            Assert.Contains("Biometria: 1 0 7 4 10 2", saida);
        }

        [Fact]
        public void ListaCompletaDeEmpregadosSubstituiADoRelogio()
        {
            // One blank 100-byte entry is stored before the run. Only the two employees the
            // example sends may remain, so the sent list replaces the stored one.
            _relogio.EmpregadosRepPlus.Add(new byte[100]);
            string saida = Executar("plus-lista");

            // PisEmpregadoRepPlus reads the PIS of each stored entry by its index.
            Assert.Equal(new[] { "010987654321", "012345678901" }, _relogio.EmpregadosRepPlus.Select((e, i) => _relogio.PisEmpregadoRepPlus(i)));
            Assert.Contains("Empregado: BRUNO LIMA 10987654321", saida);
        }

        [Fact]
        public void ListaDeUsuariosBiometricosLida()
        {
            Assert.Contains("Usuario biometrico: 12345678901", Executar("plus-bio"));
        }

        [Fact]
        public void ChavePublicaLidaEChaveErradaRecusada()
        {
            string saida = Executar("plus-chave");

            // The key is printed as hex without BitConverter's dashes and must equal the
            // simulator's key. A request made with the wrong key must report 1.
            Assert.Contains("Chave publica: " + BitConverter.ToString(_relogio.ChavePublica).Replace("-", ""), saida);
            Assert.Contains("SolicitarChavePublica com chave errada: 1", saida);
        }
    }
}

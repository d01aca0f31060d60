/*
 * Drives GerenciadorConfigGerais against a simulated clock over loopback. Users are uploaded in
 * packets, and the process must finish with biometric settings and report success through its
 * notification event. A second class checks that LogManagerBI adds lines to a daily log file under
 * the program's LOG folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Brimeno.Tests.Da;
using Stubs.RelogioRep;
using Xunit;
using Dal = BrimeNo.GerenciadorRep.Da;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Dominio
{
    public class DominioTests : BancoTeste
    {
        /// <summary>
        /// Adds a rep and its configuration row so tests can use its ids.
        /// </summary>
        private Ent.RepBase NovoRep()
        {
            var rep = new Ent.RepBase { TerminalId = 1, Ip = "127.0.0.1", Desc = "Portaria", EmpregadorId = 1, Porta = 3000, Local = "Portaria" };
            var dao = new Dal.RepBase();
            dao.InserirRep(rep);
            dao.InserirConfiguracoes(rep);
            return rep;
        }

        [Fact]
        public void ConfigGeraisChegaAoFimNoRelogio()
        {
            var cadastro = NovoRep();
            // Preset 2 of the biometric settings is attached to this rep's configuration.
            new Dal.RepBase().InserirConfiguracoesBio(cadastro.ConfiguracaoId, 2, new Ent.AjusteBiometrico());
            Executar(Banco, "INSERT INTO Empregado (nomeExibicao, numero, senha) VALUES ('ANA', 101, '1234'), ('BETO', 102, '')");
            for (int i = 3; i <= 16; i++) // 16 users: a packet of 15, then one of the last user
                Executar(Banco, "INSERT INTO Empregado (nomeExibicao, numero, senha) VALUES ('EMPREGADO" + i + "', " + (100 + i) + ", '')");
            Ent.RegistrySingleton.GetInstance().PINGINATIVO = 1;
            var eventos = new List<string>();
            NotificarParaUsuarioEventArgs fim = null;
            var terminou = new ManualResetEventSlim();
            using (var relogio = new SimuladorRep(0))
            {
                // The callback may fire on another thread, so the list is locked here and when it
                // is read.
                relogio.Evento += texto => { lock (eventos) eventos.Add(texto); };
                var rep = new RepBio("127.0.0.1", relogio.Porta, (ushort)cadastro.RepId, relogio.Chave, null, "Portaria", "", "", "", false, 0, 0, 5000);
                var gerenciador = GerenciadorConfigGerais.getInstance(rep);
                gerenciador.ChamadaSDK = true; // no log file in the test host's folder
                // The handler stores the final result and releases the wait below.
                gerenciador.OnNotificarParaUsuario += (s, e) => { fim = e; terminou.Set(); };
                gerenciador.CarregarDados();
                gerenciador.IniciarProcesso();
                // The process runs in the background; the test fails if no notification arrives
                // within 15 seconds.
                Assert.True(terminou.Wait(15000));
                gerenciador.EncerrarConexao();
            }
            Assert.Equal(EnumEstadoResultadoFinalProcesso.SUCESSO, fim.EstadoResultadoProcesso);
            lock (eventos)
            {
                // With 15 users per packet, the 16th user comes alone in the second list.
                Assert.Contains("Lista 2 recebida: registros 16 a 16 de 16", eventos);
                Assert.Contains("Lista 4 recebida: registros 17 a 32 de 32", eventos);
                // Preset 2 of the database: identification 7, verification 4, filter 1, capture 1.
                Assert.Equal("Configurações biométricas recebidas: 00-07-04-01-01", eventos[eventos.Count - 1]);
            }
        }
    }

    public class LogManagerBITests
    {
        [Fact]
        public void GravaLogDoDiaNaPastaDoPrograma()
        {
            // A GUID in the type gives a file name no other run or test shares.
            string tipo = "Teste" + Guid.NewGuid().ToString("N");
            // Each call adds a line to the same file, named by type plus day and month.
            LogManagerBI.GravarLog(tipo, "primeira", false);
            LogManagerBI.GravarLog(tipo, "segunda", false);
            string pasta = Path.Combine(System.Windows.Forms.Application.StartupPath, "LOG");
            string arquivo = Path.Combine(pasta, "Log_" + tipo + "_" + DateTime.Now.ToString("dd.MM") + ".txt");
            try
            {
                Assert.Equal(new[] { "primeira", "segunda" }, File.ReadAllLines(arquivo));
            }
            finally
            {
                File.Delete(arquivo);
                // The LOG folder is removed only if empty, so other log files are left in place.
                if (Directory.GetFileSystemEntries(pasta).Length == 0)
                    Directory.Delete(pasta);
            }
        }
    }
}

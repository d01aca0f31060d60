/*
 * Runs the maintenance and settings data classes on a fresh database. Backup and compaction are
 * made to write into the temp folder, and then general settings, last settings, the service time
 * and the per-machine flags are written and read back. A second test checks the timeout kept in
 * the registry.
 */
using System;
using System.IO;
using BrimeNo.GerenciadorRep.Da;
using Microsoft.Win32;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class ManutencaoTests : BancoTeste
    {
        [Fact]
        public void TestaCopiaEGuardaConfiguracoes()
        {
            var manutencao = new ManutencaoDB();
            // The connection test returns zero on the new database.
            Assert.Equal(0, manutencao.TestarConexaoDB());
            manutencao.InserirManutencaoDB(new Ent.ManutencaoDB { ManutencaoHabilitada = true, CaminhoParaBkp = Pasta });
            Assert.Equal(Pasta, manutencao.PesquisarManutencaoDB().CaminhoParaBkp);

            // The backup copies DB\Rep.mdb under the working folder.
            string pastaAnterior = Environment.CurrentDirectory;
            // Pointing the working folder at the temp folder makes the relative DB\Rep.mdb resolve
            // to the test database. The finally block restores it so that later tests are
            // unaffected even if the copy throws.
            Environment.CurrentDirectory = Pasta;
            try
            {
                manutencao.CopiarBase(new Ent.ManutencaoDB { CaminhoParaBkp = Pasta });
            }
            finally
            {
                Environment.CurrentDirectory = pastaAnterior;
            }
            // Exactly one file named bkp_*.mdb lands in the backup path.
            Assert.Single(Directory.GetFiles(Pasta, "bkp_*.mdb"));

            // Compaction writes a compacted copy of the database into the backup folder.
            string compactada = Path.Combine(Pasta, "compactada");
            Directory.CreateDirectory(compactada);
            Environment.CurrentDirectory = Pasta;
            try
            {
                manutencao.CompactAccessDB(compactada);
            }
            finally
            {
                Environment.CurrentDirectory = pastaAnterior;
            }
            Assert.Single(Directory.GetFiles(compactada, "bkp_*.mdb"));

            var gerais = new ConfiguracoesGerais();
            var configuracoes = gerais.PesquisarConfigGerais();
            configuracoes.TempoStatusPapel = 30;
            gerais.AtualizarConfiguracoesGerais(configuracoes);
            Assert.Equal(30, gerais.PesquisarConfigGerais().TempoStatusPapel);
            // A null REDE_REMOTA does not stop the read of the columns after it.
            Executar(Banco, "UPDATE Configuracoes SET REDE_REMOTA = NULL, portaLeitorFacial = 7800");
            Assert.Equal(7800, gerais.PesquisarConfigGeraisSenior().PortaleitorFacial);

            var ultimas = new UltimasConfiguracoes();
            ultimas.GravarUltimasConfiguracoes(new Ent.UltimasConfiguracoes { IndexCelula = 2, SerialLibera1 = "ABC" });
            // The last settings written come back from RecuperarUltimasConfiguracoes.
            Assert.Equal("ABC", ultimas.RecuperarUltimasConfiguracoes().SerialLibera1);

            var servico = new ServicoDAO();
            servico.InserirServico(new Ent.Servico { DtHrUtilizacao = new DateTime(2024, 1, 2, 3, 4, 5) });
            // The date and time come back exact to the second.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), servico.PesquisarServico().DtHrUtilizacao);

            var maquinas = new MultiGerenciadorDAO();
            maquinas.InserirMultiGerenciador(new Ent.MultiGerenciador { NomeMaquina = "PC1" });
            maquinas.AtualizaEmpregado();
            // AtualizaEmpregado sets the flag that the machine's row then reports.
            Assert.True(maquinas.PesquisarMultiGerenciador("PC1").AtualizaEmpregado);
        }

        [Fact]
        public void RegistroGuardaTimeoutMinimo()
        {
            const string chave = @"SOFTWARE\Brimeno\Gerenciador Inner Rep";
            // Whether the key already existed decides cleanup: only a key this test created is
            // deleted.
            bool existia = Registry.CurrentUser.OpenSubKey(chave) != null;
            try
            {
                AtualizadorRegistroDAO.VerificaRegistros();
                // The value is stored as a string and must be at least 5000.
                Assert.True(int.Parse((string)Registry.CurrentUser.OpenSubKey(chave).GetValue("TIMEOUT_BASE")) >= 5000);
            }
            finally
            {
                if (!existia)
                    Registry.CurrentUser.DeleteSubKeyTree(chave, false);
            }
        }
    }
}

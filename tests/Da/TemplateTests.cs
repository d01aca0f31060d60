/*
 * Builds an employee, a rep group and a rep, then stores biometric templates and queues them for
 * sending. The queue entry disappears once it is marked processed. It also imports templates from
 * another product's SQLite file, matching its card number to an employee and turning each
 * template's bytes into hex text.
 */
using System;
using System.IO;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class TemplateTests : BancoTeste
    {
        [Fact]
        public void GravaTemplatesEFilasDeEnvioEImportaDeOutraBase()
        {
            var empregador = new Ent.Empregador { EmpregadorId = 1 };
            var ana = new Ent.Empregado { Nome = "Ana", Pis = "012345678901", Cartao = 1001, EmpregadorId = 1 };
            new Empregado().InserirEmpregadoPorEmpregador(ana);
            new GrupoRepXempregadosDAO().InserirGrupoRepXempregados(new Ent.GrupoRepXempregados { grupoID = 1, empregadoId = ana.EmpregadoId });
            var rep = new Ent.RepBase { TerminalId = 13, Desc = "Portaria", EmpregadorId = 1, grupoId = 1 };
            new RepBase().InserirRep(rep);
            // The rep id is read back and stored on the object, so later queue entries point at
            // this rep.
            rep.RepId = new RepBase().PesquisarUltimoIdRep();

            var templates = new TemplateBio();
            templates.InserirTemplateBio(new Ent.TemplatesBio { EmpregadoID = ana.EmpregadoId, EmpregadorID = 1, Template1 = "AAAA", Template2 = "BBBB", Senha = "" }, "TemplatesNitgen");
            var template = Assert.Single(templates.PesquisarTemplatesPorEmpregado(ana));
            // For the employer lookup, the biometric id comes from the employee's card number,
            // 1001.
            Assert.Equal(1001UL, Assert.Single(templates.PesquisarTemplatesPorEmpresa(empregador, 0)).IdBiometria);

            var envio = new EnvioRep();
            var fila = new Ent.EnvioTemplatesRep { empregadoID = ana.EmpregadoId, empregadorID = 1, Rep = rep.RepId, TemplatesId = template.Id, Acao = "I" };
            envio.InserirTemplatesEnvioREP(fila);
            Assert.True(envio.TemplateEnvioRepExiste(fila));
            Assert.Equal("AAAA", Assert.Single(envio.PesquisarEnvioTemplatesREPPorRep(rep.RepId, "I")).Template1);
            envio.AtualizarTemplatesEnvioRepProcessado(ana.EmpregadoId, rep.RepId);
            // After the employee and rep are marked processed, the same entry no longer counts as
            // existing.
            Assert.False(envio.TemplateEnvioRepExiste(fila));

            var pedido = new Ent.EnvioRep { empregadorID = 1, Rep = rep.RepId, TipoRegistro = 1, AcaoTemplate = "I" };
            envio.InserirEnvioRep(pedido);
            Assert.True(envio.ExisteEnvioRep(pedido));

            var horarios = HorarioEnvioTemplateDAO.getInstance();
            horarios.Inserir(new Ent.HorarioEnvioTemplate { Horario = new TimeSpan(8, 30, 0) });
            Assert.Equal(new TimeSpan(8, 30, 0), Assert.Single(horarios.Listar()).Horario);

            // Another product's database with an 8-digit card: its bytes come back as hex.
            string outraBase = Path.Combine(Pasta, "Inner5.mdb");
            // The card '00001001' has leading zeros but still matches card 1001.
            Executar(outraBase, "CREATE TABLE UsuariosBio (CARTAO TEXT, Template1 TEXT, Template2 TEXT); INSERT INTO UsuariosBio VALUES ('00001001', 'ab', 'cd')");
            var importado = Assert.Single(ImportadorTemplatesBio.RecTemplatesGerInner5(outraBase, 1));
            Assert.Equal(ana.EmpregadoId, importado.EmpregadoID);
            // The template text 'ab' comes back as its byte values in hex, 0x61 and 0x62, giving
            // "6162".
            Assert.Equal("6162", importado.Template1);
        }
    }
}

/*
 * Creates a group for employer 1, links Ana to it and logs inclusion updates for Ana and Bia on
 * REP 5. It then checks the group queries before and after the link is removed.
 */
using System.Linq;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class GrupoTests : BancoTeste
    {
        [Fact]
        public void CriaGrupoEAssociaEmpregados()
        {
            var grupos = new GrupoRepDAO();
            grupos.InserirGrupoRep(new Ent.GrupoRep { empregadorId = 1, nomeGrupo = "Matriz", descGrupo = "Sede" });
            Assert.True(grupos.ExisteNomeCadastrado("Matriz", 1));
            // Assert.Single hands back the one group, and the links use its key.
            var grupo = Assert.Single(grupos.PesquisarGrupoPorEmpregador(1));

            var ana = new Ent.Empregado { Nome = "Ana", Pis = "012345678901", Cartao = 1001, Senha = "1234", EmpregadorId = 1 };
            var bia = new Ent.Empregado { Nome = "Bia", Pis = "012345678912", Cartao = 1002, EmpregadorId = 1 };
            // Insertion fills EmpregadoId, which both the link and the log rows need.
            new Empregado().InserirEmpregadoPorEmpregador(ana);
            new Empregado().InserirEmpregadoPorEmpregador(bia);
            var dao = new GrupoRepXempregadosDAO();
            var associacao = new Ent.GrupoRepXempregados { grupoID = grupo.grupoID, empregadoId = ana.EmpregadoId };
            dao.InserirGrupoRepXempregados(associacao);
            var log = new Empregado();
            log.InserirLogAtualizacao(new Ent.StatusAtualizacao { EmpregadoId = ana.EmpregadoId, Pis = ana.Pis, TipoAtualizacao = "I", RepId = 5, EmpregadorId = 1 });
            log.InserirLogAtualizacao(new Ent.StatusAtualizacao { EmpregadoId = bia.EmpregadoId, Pis = bia.Pis, TipoAtualizacao = "I", RepId = 5, EmpregadorId = 1 });
            // Both PIS come back in ascending order, even though only Ana is linked to the group.
            Assert.Equal(new[] { ana.Pis, bia.Pis }, log.PesquisarLstPISOrdenadaGrupoRepInclusao(grupo.grupoID, 5));

            // The group's employees, then those in no group at all.
            var doGrupo = dao.PesquisarEmpregadosDoGrupo(grupo.grupoID, 1, 0);
            Assert.Equal(new[] { 1001UL, 1002UL }, doGrupo.Select(e => e.Cartao));
            // The password is read back along with the group's employees.
            Assert.Equal("1234", doGrupo[0].Senha);
            Assert.Single(dao.PesquisarGruposDoEmpregado(ana.EmpregadoId));

            dao.ExcluirEmpregadoDoGrupo(associacao);
            // Once the link is removed, the group has no employees of its own.
            Assert.Empty(dao.PesquisarSomenteEmpregadosDoGrupo(grupo.grupoID));
        }
    }
}

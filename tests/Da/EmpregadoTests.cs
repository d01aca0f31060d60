/*
 * Drives the employee data layer on a fresh database. An employer is inserted so its id can be
 * read back, and two employees are added under it. They are then found by card and by PIS, checked
 * for PIS, CPF and card clashes, updated and marked processed, and one of them is deleted.
 */
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class EmpregadoTests : BancoTeste
    {
        [Fact]
        public void InsereComCartaoESenhaProcuraAlteraVerificaEExclui()
        {
            new Empregador().InserirEmpregador(new Ent.Empregador { RazaoSocial = "Alfa", Cnpj = "11222333000181", Cei = "", isCnpj = true });
            int empregadorId = new Empregador().PesquisarEmpregadores()[0].EmpregadorId;
            var dao = new Empregado();
            var ana = new Ent.Empregado { Nome = "Ana", NomeExibicao = "Ana", Pis = "012345678901", Cpf = "11144477735", Cartao = 1001, Senha = "1234", PersonId = "P1", EmpregadorId = empregadorId };
            var bia = new Ent.Empregado { Nome = "Bia", NomeExibicao = "Bia", Pis = "012345678912", Cartao = 1002, CartaoProx = 5002, Senha = "4321", PersonId = "P2", EmpregadorId = empregadorId };
            // Each insert reports one row and writes the new key into EmpregadoId, which the later
            // searches compare against.
            Assert.Equal(1, dao.InserirEmpregadoPorEmpregador(ana));
            Assert.Equal(1, dao.InserirEmpregadoPorEmpregador(bia));

            var lista = new EmpregadoAT().PesquisarEmpregadosPorEmpregador(empregadorId);
            Assert.Equal(2, lista.Count);
            Assert.Equal(1002UL, lista[1].Cartao);
            Assert.Equal("4321", lista[1].Senha);
            Assert.Equal(bia.EmpregadoId, dao.PesquisarEmpregadoPorCartao(empregadorId, 1002).EmpregadoId);
            // The PIS search finds Ana even though the query carries a different PersonId.
            Assert.Equal(ana.EmpregadoId, dao.PesquisarEmpregadoPorPis(new Ent.Empregado { Pis = ana.Pis, EmpregadorId = empregadorId, PersonId = "P9" }).EmpregadoId);

            // Another person with Ana's PIS and CPF and Bia's proximity card.
            var outro = new Ent.Empregado { EmpregadoId = 99, PersonId = "P9", Pis = ana.Pis, Cpf = ana.Cpf, CartaoProx = 5002, CartaoBarras = 9999, EmpregadorId = empregadorId };
            Assert.True(dao.PisUtilizado(outro));
            Assert.True(dao.CpfUtilizado(outro));
            Assert.True(dao.CartaoUtilizado(outro));
            // With Bia's own id, proximity card 5002 is her own, so it no longer counts as used.
            outro.EmpregadoId = bia.EmpregadoId;
            Assert.False(dao.CartaoUtilizado(outro));
            Assert.Equal(1002UL, new CartaoEmpregado().PesquisarCartoesEmpregados()[1].CartaoNum);

            ana.Nome = "Ana Maria";
            ana.Cartao = 2001;
            Assert.Equal(1, dao.AtualizarEmpregado(ana));
            // Names are stored and read back in capitals.
            Assert.Equal("ANA MARIA", dao.PesquisarEmpregadoPorCartao(empregadorId, 2001).Nome);
            Assert.Equal(1, dao.AtualizarEmpregadoProcessado(ana));
            // Both employees of the employer are counted as updated.
            Assert.Equal(2, dao.AtualizarTodosEmpregadoProcessadoPorEmpregador(empregadorId));

            Assert.Equal(1, dao.ExcluirEmpregado(bia));
            Assert.Single(dao.PesquisarEmpregadosPorEmpregador(empregadorId));
        }
    }
}

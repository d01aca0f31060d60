/*
 * Runs an employer record through insert, lookup, duplicate checks, update and delete against a
 * fresh database. It shows that names are stored in upper case and that the exists-checks skip the
 * record with the same id.
 */
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class EmpregadorTests : BancoTeste
    {
        [Fact]
        public void InsereProcuraAlteraVerificaEExclui()
        {
            var dao = new Empregador();
            var novo = new Ent.Empregador { RazaoSocial = "Alfa Ltda", EmpregadorDesc = "Alfa", Cnpj = "11222333000181", Cei = "123456789012", isCnpj = true };
            // The insert is expected to return 1.
            Assert.Equal(1, dao.InserirEmpregador(novo));

            var lido = dao.PesquisarEmpregadorPorCNPJ("11222333000181", "123456789012");
            // The corporate name is stored upper-cased, so "Alfa Ltda" reads back as "ALFA LTDA".
            Assert.Equal("ALFA LTDA", lido.RazaoSocial);

            // The exists-checks look at the other employers only.
            var outro = new Ent.Empregador { EmpregadorId = lido.EmpregadorId + 1, RazaoSocial = lido.RazaoSocial, Cnpj = lido.Cnpj, Cei = lido.Cei, Cpf = "12345678909" };
            Assert.True(dao.ExisteRazaoSocial(outro));
            Assert.True(dao.ExisteCnpj(outro));
            Assert.True(dao.ExisteCei(outro));
            // No CPF was stored for the employer, so this check finds no match.
            Assert.False(dao.ExisteCpf(outro));
            // Checked against its own id, the record finds no duplicate of itself.
            Assert.False(dao.ExisteCnpj(lido));
            Assert.False(dao.ExisteCei(lido));

            lido.RazaoSocial = "Alfa Comercio";
            Assert.Equal(1, dao.AtualizarEmpregador(lido));
            Assert.Equal("ALFA COMERCIO", dao.PesquisarEmpregadorPorID(lido.EmpregadorId).RazaoSocial);

            Assert.Equal(1, dao.ExcluirEmpregador(lido));
            // After the only employer is removed, the count falls to zero.
            Assert.Equal(0, dao.PesquisarQuatidadeEmpregadores());
        }
    }
}

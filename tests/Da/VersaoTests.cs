using System.Linq;
using BrimeNo.GerenciadorRep.Da;
using Xunit;

namespace Brimeno.Tests.Da
{
    public class VersaoTests : BancoTeste
    {
        [Fact]
        public void LeVersaoEAplicaPassoDeAtualizacaoAccess()
        {
            var atualizador = new AtualizadorDAO();
            Assert.Equal("5.0.2.0", atualizador.GetVersaoDB());

            // Step 4.1.0.4 of AtualizaBaseAccess: a new terminal model, then the version is recorded.
            atualizador.AtualizarPara4_1_0_4();

            var versao = new VersaoDA().PesquisarVersao();
            Assert.Equal("4.1.0.4", versao.VersaoDB);
            Assert.Equal("4.1.0.4", versao.VersaoEXE);
            Assert.Equal(2, new TipoTerminal().PesquisarDescricaoTipoTerminal().Count(t => t.Descricao == "Inova 3"));
        }
    }
}

/*
 * Checks the version recorded in a freshly created database.
 */
using BrimeNo.GerenciadorRep.Da;
using Xunit;

namespace Brimeno.Tests.Da
{
    public class VersaoTests : BancoTeste
    {
        [Fact]
        public void LeVersaoDoBanco()
        {
            Assert.Equal("5.0.2.0", new AtualizadorDAO().GetVersaoDB());
        }
    }
}

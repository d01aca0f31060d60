using BrimeNo.GerenciadorRep.Ferramentas;
using Xunit;

namespace Brimeno.Tests.Ferramentas
{
    public class ValidaFormatoTests
    {
        [Fact]
        public void AceitaERecusaHora()
        {
            Assert.True(ValidaFormato.IsHour("09:05"));
            Assert.False(ValidaFormato.IsHour("24:00"));
        }
    }
}

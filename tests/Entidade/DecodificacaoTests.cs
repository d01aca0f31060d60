/*
 * Builds raw clock response buffers by hand and checks the fields that Empregador and Relogio
 * decode from them.
 */
using System;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using Xunit;

namespace Brimeno.Tests.Entidade
{
    public class DecodificacaoTests
    {
        [Fact]
        public void EmpregadorDaRespostaDoRelogio()
        {
            byte[] dados = new byte[266];
            // Bytes from offset 10 onward are set to 0xB0, and the exact string assertions below
            // require that filler to be left out of the decoded text.
            for (int i = 10; i < dados.Length; i++) dados[i] = 0xB0;
            dados[2] = 0x31;
            new byte[] { 0x72, 0x04, 0x10, 0x49, 0x00, 0x01, 0x01 }.CopyTo(dados, 3);
            // The accented name is written with Encoding.Default, the platform's default encoding,
            // and must read back unchanged.
            Encoding.Default.GetBytes("Empresa São João").CopyTo(dados, 16);
            Encoding.Default.GetBytes("Matriz").CopyTo(dados, 166);

            var emp = new Empregador(dados, 1);

            Assert.Equal("72041049000101", emp.Cnpj);
            Assert.Equal(string.Empty, emp.Cei);
            Assert.Equal("Empresa São João", emp.RazaoSocial);
            Assert.Equal("Matriz", emp.Local);
        }

        [Fact]
        public void HorarioDeVeraoDaRespostaDoRelogio()
        {
            // Twelve bytes from which the daylight-saving start and end are expected; no other
            // Relogio property is checked.
            byte[] dados = { 0x0A, 0x65, 0x05, 0x11, 0x24, 0x00, 0x00, 0x16, 0x02, 0x25, 0x23, 0xFF };
            var relogio = new Relogio(dados);
            Assert.Equal(new DateTime(2024, 11, 5, 0, 0, 0), relogio.InicioHorVerao);
            Assert.Equal(new DateTime(2025, 2, 16, 23, 0, 0), relogio.FimHorVerao);
        }
    }
}

using System.Collections.Generic;
using System.Data;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Entidade = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class OperadorTests : BancoTeste
    {
        [Fact]
        public void CadastraOperadorEntraELePrivilegios()
        {
            new GrupoOperador().InserirListaGrupoOperador(new List<Entidade.GrupoOperador> { new Entidade.GrupoOperador { GrupoOperadorId = 2, Nome = "Consulta" } });
            new GrupoOperadorPrivilegio().InserirListaGrupoOperadorPrivilegio(new List<Entidade.GrupoOperadorPrivilegio>
            {
                new Entidade.GrupoOperadorPrivilegio { PrivilegioId = 2, GrupoOperadorId = 2, PrivilegioCadastro = 1, PrivilegioConfiguracao = 2, PrivilegioComunicacao = 4, PrivilegioRelatorio = 8 }
            });
            Assert.Equal(2, new GrupoOperador().PesquisarGrupoOperador().Count);

            var dao = new Operador();
            Assert.Equal(0, dao.TemOperador());
            dao.InserirOperador(new Entidade.Operador { Usuario = "Admin", Senha = "Segredo", Cpf = "", GrupoOperador = new Entidade.GrupoOperador { GrupoOperadorId = 2 } });
            Assert.Equal(0, dao.ValidarLogin(new Entidade.Operador { Usuario = "admin", Senha = "outra" }));
            int id = dao.ValidarLogin(new Entidade.Operador { Usuario = "ADMIN", Senha = "segredo" });
            Assert.NotEqual(0, id);

            var operador = new Entidade.Operador { OperadorId = id };
            dao.RecuperarInformacaoOperador(operador, CommandType.Text);
            Assert.Equal("Consulta", operador.NomeGrupo);
            Assert.Equal(new long[] { 1, 2, 4, 8 }, new[] { operador.PrivilegioCadastro, operador.PrivilegioConfiguracao, operador.PrivilegioComunicacao, operador.PrivilegiosRelatorio });
        }
    }
}

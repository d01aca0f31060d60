/*
 * Seeds an operator group with its privileges and adds an operator to it. The test then logs in,
 * reads the operator's group and privileges back, and renames the operator.
 */
using System.Collections.Generic;
using System.Data;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class OperadorTests : BancoTeste
    {
        [Fact]
        public void CadastraOperadorEntraELePrivilegios()
        {
            new GrupoOperador().InserirListaGrupoOperador(new List<Ent.GrupoOperador> { new Ent.GrupoOperador { GrupoOperadorId = 2, Nome = "Consulta" } });
            new GrupoOperadorPrivilegio().InserirListaGrupoOperadorPrivilegio(new List<Ent.GrupoOperadorPrivilegio>
            {
                new Ent.GrupoOperadorPrivilegio { PrivilegioId = 2, GrupoOperadorId = 2, PrivilegioCadastro = 1, PrivilegioConfiguracao = 2, PrivilegioComunicacao = 4, PrivilegioRelatorio = 8 }
            });
            // There are two groups after inserting one, so the new database already holds another.
            Assert.Equal(2, new GrupoOperador().PesquisarGrupoOperador().Count);

            var dao = new Operador();
            Assert.Equal(0, dao.TemOperador());
            dao.InserirOperador(new Ent.Operador { Usuario = "Admin", Nome = "Ana Souza", Senha = "Segredo", Cpf = "", GrupoOperador = new Ent.GrupoOperador { GrupoOperadorId = 2 } });
            // A wrong password gives 0.
            Assert.Equal(0, dao.ValidarLogin(new Ent.Operador { Usuario = "admin", Senha = "outra" }));
            // Login succeeds with the user name and password in other letter cases.
            int id = dao.ValidarLogin(new Ent.Operador { Usuario = "ADMIN", Senha = "segredo" });
            Assert.NotEqual(0, id);

            var operador = new Ent.Operador { OperadorId = id };
            dao.RecuperarInformacaoOperador(operador, CommandType.Text);
            Assert.Equal("Consulta", operador.NomeGrupo);
            // Each privilege field returns the value stored for group 2.
            Assert.Equal(new long[] { 1, 2, 4, 8 }, new[] { operador.PrivilegioCadastro, operador.PrivilegioConfiguracao, operador.PrivilegioComunicacao, operador.PrivilegiosRelatorio });
            Assert.Equal("Ana Souza", operador.Nome);

            operador.Nome = "Ana Lima";
            // The group id read back goes into the nested GrupoOperador, which is where the insert
            // took the group from.
            operador.GrupoOperador.GrupoOperadorId = operador.IdGrupo;
            dao.AtualizarOperador(operador);
            dao.RecuperarInformacaoOperador(operador, CommandType.Text);
            Assert.Equal("Ana Lima", operador.Nome);
        }
    }
}

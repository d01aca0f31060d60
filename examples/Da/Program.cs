// Example of the data layer (003): opens the database the settings name (ConfigBD.ini beside the
// program; DB/Rep.mdb under the working folder by default, created when missing), registers an
// employer and two employees with cards, lists the employer's employees and prints the schema
// version.
using System;
using BrimeNo.GerenciadorRep.Da;
using Entidade = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace ExemploDa
{
    class Program
    {
        static void Main()
        {
            var empregadorDa = new Empregador();
            var empregador = new Entidade.Empregador
            {
                RazaoSocial = "Exemplo Comercio Ltda",
                EmpregadorDesc = "Exemplo",
                Cnpj = "11222333000181",
                Cei = "",
                isCnpj = true
            };
            if (!empregadorDa.ExisteCnpj(empregador))
                empregadorDa.InserirEmpregador(empregador);
            empregador = empregadorDa.PesquisarEmpregadorPorCNPJ(empregador.Cnpj, empregador.Cei);

            var empregadoDa = new Empregado();
            var empregados = new[]
            {
                new Entidade.Empregado { Nome = "Ana Souza", NomeExibicao = "Ana", Pis = "012345678901", Cartao = 1001, Senha = "1234" },
                new Entidade.Empregado { Nome = "Bruno Lima", NomeExibicao = "Bruno", Pis = "012345678912", Cartao = 1002, Senha = "4321" }
            };
            foreach (var empregado in empregados)
            {
                empregado.EmpregadorId = empregador.EmpregadorId;
                if (empregadoDa.PesquisarEmpregadoPorCartao(empregador.EmpregadorId, (long)empregado.Cartao).EmpregadoId == 0)
                    empregadoDa.InserirEmpregadoPorEmpregador(empregado);
            }

            Console.WriteLine("Empregador {0}: {1}", empregador.EmpregadorId, empregador.RazaoSocial);
            foreach (var empregado in empregadoDa.PesquisarEmpregadosPorEmpregador(empregador.EmpregadorId))
                Console.WriteLine("  {0} {1} PIS {2} cartao {3}", empregado.EmpregadoId, empregado.Nome, empregado.Pis, empregado.Cartao);

            Console.WriteLine("Versao do banco: {0}", new AtualizadorDAO().GetVersaoDB());
        }
    }
}

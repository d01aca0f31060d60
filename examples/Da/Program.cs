// Example of the data layer (Da) with the clock tasks (Bi.Dominio), the format checks (Ferramentas) and the AFD
// records (Bi.Entidade). It opens the database the settings name (ConfigBD.ini beside the program;
// DB/Rep.mdb under the working folder by default, created when missing) and does each job once:
//   mono ExemploDa.exe [--host 127.0.0.1] [--porta 51000] [--chave **AUTENTICACAO**] [--afd arquivo]
//                      [data-ou-hora ...]
// The general settings go to the clock at --host/--porta (the stand-in stubs/RelogioRep); --afd
// names a Portaria 1510 AFD file, converted line by line to the Portaria 671 layout; each other
// argument is checked as an hour (HH:mm) when it holds ':', else as a date (dd/MM/yyyy). Prints
// each result; exits 1 when a job fails.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using BrimeNo.GerenciadorRep.Da;
using BrimeNo.GerenciadorRep.Ferramentas;
using Afd = BrimeNo.GerenciadorRep.Bi.Entidade.AFD;
using Dominio = BrimeNo.GerenciadorRep.Bi.Dominio;
using Entidade = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace ExemploDa
{
    class Program
    {
        private static bool _falhou;

        private static void Passo(string nome, object resultado, bool sucesso)
        {
            Console.WriteLine("{0}: {1}{2}", nome, resultado, sucesso ? "" : " (falhou)");
            _falhou |= !sucesso;
        }

        static int Main(string[] args)
        {
            var opcoes = new Dictionary<string, string> { { "--host", "127.0.0.1" }, { "--porta", "51000" }, { "--chave", "**AUTENTICACAO**" }, { "--afd", null } };
            var valores = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (opcoes.ContainsKey(args[i]) && i + 1 < args.Length)
                    opcoes[args[i]] = args[++i];
                else
                    valores.Add(args[i]);
            }

            // Employer: register when missing, read back, update; a second one registered and deleted.
            var empregadorDa = new Empregador();
            var empregador = new Entidade.Empregador { RazaoSocial = "Exemplo Comercio Ltda", EmpregadorDesc = "Exemplo", Cnpj = "11222333000181", Cei = "", isCnpj = true };
            if (!empregadorDa.ExisteCnpj(empregador))
                empregadorDa.InserirEmpregador(empregador);
            empregador = empregadorDa.PesquisarEmpregadorPorCNPJ(empregador.Cnpj, empregador.Cei);
            Console.WriteLine("Empregador {0}: {1}", empregador.EmpregadorId, empregador.RazaoSocial);
            empregador.EmpregadorDesc = "Matriz";
            Passo("Empregador.AtualizarEmpregador", empregadorDa.AtualizarEmpregador(empregador), empregadorDa.PesquisarEmpregadorPorID(empregador.EmpregadorId).EmpregadorDesc == "MATRIZ");
            var filial = new Entidade.Empregador { RazaoSocial = "Exemplo Filial Ltda", EmpregadorDesc = "Filial", Cnpj = "11222333000262", Cei = "", isCnpj = true };
            empregadorDa.InserirEmpregador(filial);
            filial = empregadorDa.PesquisarEmpregadorPorCNPJ(filial.Cnpj, filial.Cei);
            Passo("Empregador.ExcluirEmpregador", empregadorDa.ExcluirEmpregador(filial), empregadorDa.PesquisarEmpregadorPorID(filial.EmpregadorId).EmpregadorId == 0);

            // Employees: register two with cards, list them, rename one; the other is deleted at the end.
            var empregadoDa = new Empregado();
            var empregados = new[]
            {
                new Entidade.Empregado { Nome = "Ana Souza", NomeExibicao = "Ana", Pis = "012345678901", Cpf = "52998224725", Cartao = 1001, Senha = "1234" },
                new Entidade.Empregado { Nome = "Bruno Lima", NomeExibicao = "Bruno", Pis = "012345678912", Cartao = 1002, Senha = "4321" }
            };
            foreach (var empregado in empregados)
            {
                empregado.EmpregadorId = empregador.EmpregadorId;
                empregado.EmpregadoId = empregadoDa.PesquisarEmpregadoPorCartao(empregador.EmpregadorId, (long)empregado.Cartao).EmpregadoId;
                if (empregado.EmpregadoId == 0)
                    empregadoDa.InserirEmpregadoPorEmpregador(empregado);
            }
            var ana = empregados[0];
            ana.Nome = "Ana Souza Lima";
            Passo("Empregado.AtualizarEmpregado", empregadoDa.AtualizarEmpregado(ana), empregadoDa.PesquisarEmpregadoPorCartao(empregador.EmpregadorId, 1001).Nome == "ANA SOUZA LIMA");
            var lista = empregadoDa.PesquisarEmpregadosPorEmpregador(empregador.EmpregadorId);
            foreach (var empregado in lista)
                Console.WriteLine("  {0} {1} PIS {2} cartao {3}", empregado.EmpregadoId, empregado.Nome, empregado.Pis, empregado.Cartao);

            // Clock: register it with its configuration and a biometric preset.
            var repDa = new RepBase();
            var rep = new Entidade.RepBase { TerminalId = 1, Ip = opcoes["--host"], Porta = int.Parse(opcoes["--porta"]), ChaveComunicacao = opcoes["--chave"], Desc = "Portaria", Local = "Portaria", EmpregadorId = empregador.EmpregadorId, FormatoCartaoId = 7 };
            int inseridos = repDa.InserirRep(rep);
            Passo("RepBase.InserirRep", inseridos, inseridos == 1);
            inseridos = repDa.InserirConfiguracoes(rep);
            Passo("RepBase.InserirConfiguracoes (rep " + rep.RepId + ")", inseridos, inseridos == 2);
            repDa.InserirConfiguracoesBio(rep.ConfiguracaoId, 2, new Entidade.AjusteBiometrico());

            // Group of clocks.
            var grupos = new GrupoRepDAO();
            if (!grupos.ExisteNomeCadastrado("Matriz", empregador.EmpregadorId))
                grupos.InserirGrupoRep(new Entidade.GrupoRep { empregadorId = empregador.EmpregadorId, nomeGrupo = "Matriz", descGrupo = "Sede" });
            Passo("GrupoRepDAO.InserirGrupoRep", string.Join(", ", grupos.PesquisarGrupoPorEmpregador(empregador.EmpregadorId).Select(g => g.grupoID + " " + g.nomeGrupo)), grupos.ExisteNomeCadastrado("Matriz", empregador.EmpregadorId));

            // Punch of Ana on the new clock, then the punches not yet processed, which are then marked processed.
            var bilheteDa = new Bilhete();
            inseridos = bilheteDa.InserirBilheteRep(new Entidade.Bilhete { Nsr = 1, RepId = rep.RepId, Data = DateTime.Today, Hora = DateTime.Now, Pis = ana.Pis, Carimbo = 1 }, CommandType.Text);
            Passo("Bilhete.InserirBilheteRep", inseridos, inseridos == 1);
            var bilhetes = bilheteDa.PesquisarBilhetesRep();
            foreach (var bilhete in bilhetes)
                Console.WriteLine("  NSR {0} cartao {1} {2:dd/MM/yyyy} {3:HH:mm}", bilhete.Nsr, bilhete.Cartao, bilhete.Data, bilhete.Hora);
            Passo("Bilhete.PesquisarBilhetesRep", bilhetes.Count, bilhetes.Any(b => b.Cartao == ana.Cartao));
            bilheteDa.AtualizarBilhetesRepProcessados(CommandType.Text);

            // Fingerprint templates of Ana.
            var templates = new TemplateBio();
            if (templates.PesquisarTemplatesPorEmpregado(ana).Count == 0)
                templates.InserirTemplateBio(new Entidade.TemplatesBio { EmpregadoID = ana.EmpregadoId, EmpregadorID = empregador.EmpregadorId, Template1 = "AAAA", Template2 = "BBBB", Senha = "" }, "TemplatesNitgen");
            Passo("TemplateBio.InserirTemplateBio", templates.PesquisarTemplatesPorEmpregado(ana).Count + " template(s) de " + ana.NomeExibicao, templates.PesquisarTemplatesPorEmpregado(ana).Count == 1);

            // Operator of the Administrador group, then a login with the right and a wrong password.
            var operadorDa = new Operador();
            var operador = new Entidade.Operador { Usuario = "exemplo", Senha = "segredo", Cpf = "", GrupoOperador = new Entidade.GrupoOperador { GrupoOperadorId = 1 } };
            if (!operadorDa.ExisteOperador(operador))
                operadorDa.InserirOperador(operador);
            int operadorId = operadorDa.ValidarLogin(new Entidade.Operador { Usuario = "Exemplo", Senha = "SEGREDO" });
            Passo("Operador.ValidarLogin (senha certa)", operadorId, operadorId != 0);
            operadorId = operadorDa.ValidarLogin(new Entidade.Operador { Usuario = "exemplo", Senha = "errada" });
            Passo("Operador.ValidarLogin (senha errada)", operadorId, operadorId == 0);

            // Maintenance: connection test, backup into ./Backup, compaction into ./Compactado
            // (folders given in full, as a folder dialog gives them).
            var manutencao = new ManutencaoDB();
            int conexao = manutencao.TestarConexaoDB();
            Passo("ManutencaoDB.TestarConexaoDB", conexao, conexao == 0);
            string backup = Directory.CreateDirectory("Backup").FullName, compactado = Directory.CreateDirectory("Compactado").FullName;
            manutencao.CopiarBase(new Entidade.ManutencaoDB { CaminhoParaBkp = backup });
            Passo("ManutencaoDB.CopiarBase", string.Join(" ", Directory.GetFiles(backup)), Directory.GetFiles(backup).Length > 0);
            manutencao.CompactAccessDB(compactado);
            Passo("ManutencaoDB.CompactAccessDB", string.Join(" ", Directory.GetFiles(compactado)), Directory.GetFiles(compactado).Length > 0);

            // Bi.Dominio: the registered clock's general settings sent to the clock; the log goes to LOG/.
            var repBio = new Dominio.RepBio(rep.Ip, rep.Porta, (ushort)rep.RepId, rep.ChaveComunicacao, empregador, rep.Local, "", "", "", false, 0, 0, 5000);
            var gerenciador = Dominio.GerenciadorConfigGerais.getInstance(repBio);
            gerenciador.ChamadaSDK = false;
            Dominio.NotificarParaUsuarioEventArgs fim = null;
            var terminou = new ManualResetEventSlim();
            gerenciador.OnNotificarParaUsuario += (s, e) => { fim = e; terminou.Set(); };
            gerenciador.CarregarDados();
            gerenciador.IniciarProcesso();
            bool chegou = terminou.Wait(30000);
            gerenciador.EncerrarConexao();
            Passo("GerenciadorConfigGerais", chegou ? fim.EstadoResultadoProcesso + " " + fim.Msg : "sem resposta", chegou && fim.EstadoResultadoProcesso == Dominio.EnumEstadoResultadoFinalProcesso.SUCESSO);

            // Bi.Dominio: company code of a barcode clock.
            var barras = new Dominio.RepBarras(rep.Ip, rep.Porta, (ushort)rep.RepId);
            int atualizados = barras.AtualizarCodigoEmpresa(new Entidade.RepBarras { CodEmpresa = 88 }, CommandType.Text);
            Console.WriteLine("RepBarras.AtualizarCodigoEmpresa: {0}; PesquisarCodigoEmpresa: {1}", atualizados, barras.PesquisarCodigoEmpresa(CommandType.Text));

            // Ferramentas: each argument with ':' checked as an hour (HH:mm), each other as a date (dd/MM/yyyy).
            foreach (string valor in valores)
                Console.WriteLine("ValidaFormato {0}: {1}", valor, valor.Contains(":") ? ValidaFormato.IsHour(valor) : ValidaFormato.IsDate(valor));

            // Bi.Entidade: a Portaria 1510 AFD file converted line by line to the 671 layout.
            if (opcoes["--afd"] != null)
            {
                foreach (string linha in File.ReadAllLines(opcoes["--afd"]))
                {
                    Afd.AFDAbstract registro;
                    if (linha.StartsWith("999999999"))
                        registro = new Afd.AFDRodape { quandidadeTipo6 = "0", quandidadeTipo7 = "0" };
                    else
                    {
                        switch (linha[9])
                        {
                            case '1': registro = new Afd.AFDCabecalho { convencaoColetiva = "" }; break;
                            case '2': registro = new Afd.AFDAlteracaoEmpregador(); break;
                            case '4': registro = new Afd.AFDReajusteRelogio(); break;
                            case '5': registro = new Afd.AFDRegistroEmpregado(); break;
                            default: Console.WriteLine("AFD tipo {0} sem classe de registro: {1}", linha[9], linha); continue;
                        }
                        registro.nsr = linha.Substring(0, 9);
                        registro.tipo = linha[9] - '0';
                    }
                    registro.gmt = "-0300";
                    registro.cpfResponsavel = "11144477735";
                    registro.lstEmpregado = lista.ToList();
                    registro.formarObjeto(linha);
                    Console.WriteLine("AFD 671: " + registro.formarAFD671());
                    if (registro.erro != null)
                        Passo("AFD", registro.erro, false);
                }
            }

            // Employee delete, then the schema version.
            var bruno = empregados[1];
            Passo("Empregado.ExcluirEmpregado", empregadoDa.ExcluirEmpregado(bruno), empregadoDa.PesquisarEmpregadoPorCartao(empregador.EmpregadorId, 1002).EmpregadoId == 0);
            Console.WriteLine("Versao do banco: {0}", new AtualizadorDAO().GetVersaoDB());
            return _falhou ? 1 : 0;
        }
    }
}

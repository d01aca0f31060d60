// Example of the V5 SDK (Sdk_Inner_Rep InnerRepPlus_V5), which only COM callers reach: it does a caller's
// part for each job against a REP V5 at --host/--porta (the clock stand-in stubs/RelogioRep by
// default on 127.0.0.1:51000) and prints each result code and what was read back:
//   mono ExemploSdkV5.exe [--host 127.0.0.1] [--porta 51000] [--cpf 10000000019]
//                         [--chave **AUTENTICACAO**] [--serie 00004003750012345] [--pasta .]
// Exits 0 when every job succeeded, 1 when one failed, 2 when the connection settings are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Sdk_Inner_Rep;

namespace ExemploSdkV5
{
    /// <summary>
    /// All steps in Main share one InnerRepPlus_V5 instance in a fixed order. Every later step
    /// relies on the connection settings from step 1, and only step 1 can end the run early.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Set by Passo or by the end-of-collection check and never reset; Main returns 1 when it
        /// is true.
        /// </summary>
        private static bool _falhou;

        /// <summary>
        /// Unlike the REP example there is no expected-code parameter, so any nonzero result counts
        /// as a failure.
        /// </summary>
        private static int Passo(string nome, int resultado)
        {
            Console.WriteLine(nome + ": " + resultado);
            _falhou |= resultado != 0;
            return resultado;
        }

        static int Main(string[] args)
        {
            Dictionary<string, string> opcoes = new Dictionary<string, string>
            {
                { "--host", "127.0.0.1" }, { "--porta", "51000" }, { "--cpf", "10000000019" },
                { "--chave", "**AUTENTICACAO**" }, { "--serie", "00004003750012345" }, { "--pasta", "." }
            };
            // Arguments are read strictly as name/value pairs with no job names. A final unpaired
            // argument is ignored. Example: "--porta 52000 --pasta out" sets both options.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                opcoes[args[i]] = args[i + 1];
            }
            InnerRepPlus_V5 rep = new InnerRepPlus_V5();

            // 1. Connection settings: 6 bad CPF, 1 bad IP, 2 bad key.
            rep.DefinirModeloRede(0);
            // A refused setting here ends the run with 2 before the port is set or any request is
            // made.
            if (Passo("DefinirParametrosComunicacao", rep.DefinirParametrosComunicacao(opcoes["--cpf"], opcoes["--host"], opcoes["--chave"], 0)) != 0)
            {
                return 2;
            }
            rep.DefinirPortaComunicacao(int.Parse(opcoes["--porta"]));

            // 2. Clock: set it one hour ahead, read it back.
            Passo("EnviarRelogioComIncremento", rep.EnviarRelogioComIncremento(1));
            Passo("SolicitarRelogio", rep.SolicitarRelogio());
            Console.WriteLine("Relogio: " + rep.LerRelogio());

            // 3. Employer: send, read back.
            rep.DefinirLocal("MATRIZ");
            Passo("DefinirEmpregador", rep.DefinirEmpregador("EMPRESA EXEMPLO", "72041049000101", "", 1));
            Passo("EnviarEmpregador", rep.EnviarEmpregador());
            Passo("SolicitarDadosEmpregador", rep.SolicitarDadosEmpregador());
            Console.WriteLine("Empregador: " + rep.LerRazaoSocial() + " " + rep.LerCNPJ() + " " + rep.LerLocal());

            // 4. Employees: include two, read the clock's list, delete one.
            IncluirFuncionarios(rep);
            Passo("EnviarListaIndividualFuncionarios", rep.EnviarListaIndividualFuncionarios());
            // LerQuantidade and LerResultado report the per-employee outcome of the last list
            // sent, so they are read right after it.
            for (int i = 0; i < rep.LerQuantidade(); i++)
            {
                rep.LerResultado(i);
                Console.WriteLine("Inclusao: " + rep.LerCPF() + " " + rep.LerStatus());
            }
            ListarFuncionarios(rep);
            // The exclusion list is separate from the inclusion list. Deleting ANA's CPF and
            // listing again shows the clock's list before and after.
            rep.InicializarListaCpfFuncionariosExclusao();
            rep.IncluirCpfFuncionarioListaExclusao("52998224725");
            Passo("EnviarListaExclusaoFuncionarios", rep.EnviarListaExclusaoFuncionarios());
            for (int i = 0; i < rep.LerQuantidade(); i++)
            {
                rep.LerResultado(i);
                Console.WriteLine("Exclusao: " + rep.LerCPF() + " " + rep.LerStatus());
            }
            ListarFuncionarios(rep);

            // 5. Collection by NSR, from 1 until the clock has no more records.
            for (int nsr = 1; Passo("SolicitarRegistroNsr", rep.SolicitarRegistroNsr(nsr)) == 0; nsr++)
            {
                // Statuses are handled as in the REP example, except that 3 also prints a record
                // and continues.
                int status = rep.LerStatusColeta();
                for (int espera = 0; status == 1 && espera < 600; espera++)
                {
                    Thread.Sleep(50);
                    status = rep.LerStatusColeta();
                }
                if (status != 2 && status != 3)
                {
                    Console.WriteLine("Fim da coleta: status " + status + ", resultado " + rep.LerResultadoColeta());
                    _falhou |= status != 4;
                    break;
                }
                Console.WriteLine("Registro: " + rep.LerRegistroLinha());
            }
            rep.FinalizarLeitura();
            Console.WriteLine("Serie: " + rep.LerNumSerieRep() + ", ultimo NSR " + rep.LerNumUltimoNsr());

            // 6. Paper status and device information.
            Passo("SolicitarStatusPapel", rep.SolicitarStatusPapel());
            Console.WriteLine("Papel: " + rep.LerStatusPapel());
            Passo("SolicitarInformacoesRep", rep.SolicitarInformacoesRep());
            Console.WriteLine("Informacoes: " + rep.LerVersaoFirmware() + " " + rep.LerModeloBiometrico() + " " + rep.LerStatusRep());

            // 7. Biometric templates: send, read back, delete.
            string template = string.Concat(Enumerable.Range(0, 404).Select(i => ((byte)(i * 3 + 1)).ToString("x2")));
            // The template is 404 bytes (808 hex characters), where byte i is (i * 3 + 1)
            // truncated to 8 bits.
            rep.InicializarListaBio();
            Passo("IncluirFuncionarioListaBio", rep.IncluirFuncionarioListaBio("11144477735", template));
            Passo("EnviarListaBioFuncionarios", rep.EnviarListaBioFuncionarios());
            // The list is reset to hold only the CPF, so the request asks for that employee's
            // templates; the same list is then used for the deletion request.
            rep.InicializarListaBio();
            rep.IncluirCpfFuncionarioListaBio("11144477735");
            Passo("SolicitarTemplatesListaBio", rep.SolicitarTemplatesListaBio());
            rep.LerPosicaoListaBio(0);
            Console.WriteLine("Template lido igual ao enviado: " + (rep.LerTemplate() == template));
            Passo("EnviarListaBioExclusao", rep.EnviarListaBioExclusao());

            // 8. RB2 files for this REP: generate the employer and employee files, import them back.
            string pasta = opcoes["--pasta"];
            string serie = opcoes["--serie"];
            // The employer staged in step 3 is still on rep and goes into this file.
            Passo("GerarArquivoRB2", rep.GerarArquivoRB2(serie, pasta, (int)InnerRepPlus_V5.TipoArquivoRB2.TIPO_EMPREGADOR_IMPORTACAO));
            // The employees are staged again before the employee file is generated.
            IncluirFuncionarios(rep);
            Passo("GerarArquivoRB2", rep.GerarArquivoRB2(serie, pasta, (int)InnerRepPlus_V5.TipoArquivoRB2.TIPO_FUNCIONARIO_IMPORTACAO));
            // A fresh instance with no connection settings only imports the files.
            InnerRepPlus_V5 arquivos = new InnerRepPlus_V5();
            Passo("ImportarArquivoRB2", arquivos.ImportarArquivoRB2(serie, Path.Combine(pasta, "BASE_IMPORTA_EMPREGADOR_REP_" + serie + ".RB2"),
                (int)InnerRepPlus_V5.TipoArquivoRB2.TIPO_EMPREGADOR_EXPORTACAO));
            Console.WriteLine("Empregador do arquivo: " + arquivos.LerRazaoSocial());
            Passo("ImportarArquivoRB2", arquivos.ImportarArquivoRB2(serie, Path.Combine(pasta, "BASE_IMPORTA_FUNCIONARIOS_REP_" + serie + ".RB2"),
                (int)InnerRepPlus_V5.TipoArquivoRB2.TIPO_FUNCIONARIO_EXPORTACAO));
            for (int i = 0; i < arquivos.LerQtdeFuncionariosRB2(); i++)
            {
                arquivos.DefinirPosicaoLeituraListaFuncionariosRB2(i);
                Console.WriteLine("Funcionario do arquivo: " + arquivos.LerNome() + " " + arquivos.LerCPF());
            }
            return _falhou ? 1 : 0;
        }

        /// <summary>
        /// Resetting the list first means each call stages exactly these two employees, even though
        /// it runs in both step 4 and step 8.
        /// </summary>
        private static void IncluirFuncionarios(InnerRepPlus_V5 rep)
        {
            rep.InicializarListaFuncionarios();
            Passo("IncluirFuncionariosLista", rep.IncluirFuncionariosLista("ANA SOUZA", "52998224725", "1001", "0", "0", "ANA", "1234", false));
            Passo("IncluirFuncionariosLista", rep.IncluirFuncionariosLista("BRUNO LIMA", "11144477735", "1002", "0", "0", "BRUNO", "", true));
        }

        /// <summary>
        /// This is called before and after the deletion in step 4, so the two listings show its
        /// effect.
        /// </summary>
        private static void ListarFuncionarios(InnerRepPlus_V5 rep)
        {
            Passo("SolicitarListaFuncionarios", rep.SolicitarListaFuncionarios());
            for (int i = 0; i < rep.LerQtdeFuncionarios(); i++)
            {
                rep.LerPosicaoFuncionario(i);
                Console.WriteLine("Funcionario: " + rep.LerNome() + " " + rep.LerCPF());
            }
        }
    }
}

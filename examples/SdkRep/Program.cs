// Example of the REP SDKs (Sdk_Inner_Rep InnerRepSdk and InnerRepPlusSDK) for the jobs that Brimeno.exe and
// lantavex do not reach: it does a caller's part for each job against a REP at --host/--porta (the
// clock stand-in stubs/RelogioRep, which speaks both protocols) and prints each result code and
// what was read back:
//   mono ExemploSdkRep.exe [--host 127.0.0.1] [--porta 51000] [--cpf 10000000019]
//                          [--chave **AUTENTICACAO**] [--pasta .] [--tlm exemplo.tlm]
//                          [--porta-servidor 51001] [job ...]
// (exemplo.tlm, beside the example, is a sample TLM file of the clock.)
// Jobs (all when none is given), InnerRepSdk: verao repclient bio tlm empregador coleta;
// InnerRepPlusSDK: plus-empregador plus-arquivos plus-config plus-lista plus-bio plus-chave.
// Exits 0 when every job succeeded, 1 when one failed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Sdk_Inner_Rep;

namespace ExemploSdkRep
{
    /// <summary>
    /// Each job is a static method that builds its own SDK instances. Jobs share only _opcoes and
    /// _falhou, and a nonzero result code does not stop the jobs that follow.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Set by Passo or by the end-of-collection check in Coleta and never reset, so one bad
        /// step anywhere makes Main return 1.
        /// </summary>
        private static bool _falhou;
        /// <summary>
        /// Filled by Main before any job runs. NovoRep, NovoRepPlus and the jobs read --host,
        /// --porta, --chave and the other options from it, so it must be set before they are
        /// called.
        /// </summary>
        private static Dictionary<string, string> _opcoes;

        /// <summary>
        /// Prints the step name and the SDK result code. It records a failure when the code differs
        /// from esperado, which is 0 unless the caller passes another code, as PlusChave does to
        /// expect a refusal. It returns the code unchanged so callers can branch on it, as the
        /// Coleta loop condition does.
        /// </summary>
        private static int Passo(string nome, int resultado, int esperado = 0)
        {
            Console.WriteLine(nome + ": " + resultado);
            // The |= keeps an earlier failure: once _falhou is true, a later successful step
            // cannot clear it.
            _falhou |= resultado != esperado;
            return resultado;
        }

        static int Main(string[] args)
        {
            // These are the defaults; any matching "--name value" pair on the command line
            // overwrites them. The --tlm default is resolved against the executable's directory,
            // not the working directory.
            _opcoes = new Dictionary<string, string>
            {
                { "--host", "127.0.0.1" }, { "--porta", "51000" }, { "--cpf", "10000000019" }, { "--chave", "**AUTENTICACAO**" },
                { "--pasta", "." }, { "--tlm", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exemplo.tlm") }, { "--porta-servidor", "51001" }
            };
            List<string> jobs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                // An argument starting with "--" takes the next argument as its value, and any key
                // is stored, even an unknown one. A final "--x" with nothing after it falls to the
                // else branch and becomes a job name. Example: "--porta 52000 bio" sets --porta to
                // "52000" and runs only bio.
                if (args[i].StartsWith("--") && i + 1 < args.Length)
                {
                    _opcoes[args[i]] = args[++i];
                }
                else
                {
                    jobs.Add(args[i]);
                }
            }
            // Job names map to the methods below. A given name not among these keys makes the
            // trabalhos[job] lookup throw KeyNotFoundException.
            Dictionary<string, Action> trabalhos = new Dictionary<string, Action>
            {
                { "verao", Verao }, { "repclient", RepClient }, { "bio", Bio }, { "tlm", Tlm }, { "empregador", Empregador },
                { "coleta", Coleta }, { "plus-empregador", PlusEmpregador }, { "plus-arquivos", PlusArquivos },
                { "plus-config", PlusConfig }, { "plus-lista", PlusLista }, { "plus-bio", PlusBio }, { "plus-chave", PlusChave }
            };
            // With no job names given, every key of trabalhos runs.
            foreach (string job in jobs.Count > 0 ? jobs : trabalhos.Keys.ToList())
            {
                Console.WriteLine("== " + job);
                trabalhos[job]();
            }
            return _falhou ? 1 : 0;
        }

        /// <summary>
        /// Returns a fresh InnerRepSdk aimed at --host and --porta with the --chave key. The result
        /// of DefineParametrosComunicacao goes through Passo, so a refused setting counts as a
        /// failure, but the instance is still returned and used by the caller.
        /// </summary>
        private static InnerRepSdk NovoRep()
        {
            InnerRepSdk rep = new InnerRepSdk();
            rep.DefineModeloRede(0);
            Passo("DefineParametrosComunicacao", rep.DefineParametrosComunicacao(_opcoes["--host"], _opcoes["--chave"], 0));
            rep.DefinePortaComunicacao(int.Parse(_opcoes["--porta"]));
            return rep;
        }

        /// <summary>
        /// This is the InnerRepPlusSDK counterpart of NovoRep; its communication parameters also
        /// take --cpf as their first argument.
        /// </summary>
        private static InnerRepPlusSDK NovoRepPlus()
        {
            InnerRepPlusSDK rep = new InnerRepPlusSDK();
            rep.DefinirModeloRede(0);
            Passo("DefinirParametrosComunicacao", rep.DefinirParametrosComunicacao(_opcoes["--cpf"], _opcoes["--host"], _opcoes["--chave"], 0));
            rep.DefinirPortaComunicacao(int.Parse(_opcoes["--porta"]));
            return rep;
        }

        /// <summary>
        /// Builds a hex string of `bytes` bytes where byte i is (i * semente + 1) truncated to 8
        /// bits, written as two lowercase hex digits, so the result has 2 * bytes characters.
        /// Example with semente 3: i=0 gives "01", i=1 gives "04", and i=85 gives 256, which
        /// truncates to "00". Different seeds give different templates, so two templates sent
        /// together can be told apart when read back.
        /// </summary>
        private static string Template(int semente, int bytes)
        {
            return string.Concat(Enumerable.Range(0, bytes).Select(i => ((byte)(i * semente + 1)).ToString("x2")));
        }

        // InnerRepSdk: daylight saving (with and without minutes) and the general settings.
        private static void Verao()
        {
            InnerRepSdk rep = NovoRep();
            // The same start and end dates are sent twice; the SemMinutos call takes them without
            // the two zero fields.
            Passo("ConfiguraHorarioVerao", rep.ConfiguraHorarioVerao(4, 11, 2029, 0, 0, 17, 2, 2030, 0, 0));
            Passo("ConfiguraHorarioVeraoSemMinutos", rep.ConfiguraHorarioVeraoSemMinutos(4, 11, 2029, 17, 2, 2030));
            Passo("EnviaConfiguracoesGerais", rep.EnviaConfiguracoesGerais());
        }

        // InnerRepSdk: the clock is told to open the connection itself to this PC (REP client);
        // then this PC waits for it at --porta-servidor and sets its clock over that connection.
        private static void RepClient()
        {
            // The same port is given to the clock as the one to connect to and to
            // DefineRepIniciaConexao as the one to wait on, so both sides agree.
            int portaServidor = int.Parse(_opcoes["--porta-servidor"]);
            InnerRepSdk rep = NovoRep();
            Passo("ConfiguraInnerRepClient", rep.ConfiguraInnerRepClient(true, false, _opcoes["--host"], portaServidor, "255.0.0.0", _opcoes["--host"], 1, 30));
            Passo("EnviaConfiguracoesRepClient", rep.EnviaConfiguracoesRepClient());
            // The client settings are sent first over the normal connection; only then does this
            // instance switch to waiting for the clock, and EnviaRelogio follows so that it goes
            // over the connection the clock opens.
            Passo("DefineRepIniciaConexao", rep.DefineRepIniciaConexao(portaServidor, 30));
            Passo("EnviaRelogio", rep.EnviaRelogio());
        }

        // InnerRepSdk: biometric users of the 4000-user reader: send one, read its templates back,
        // list the reader's users, delete it.
        private static void Bio()
        {
            InnerRepSdk rep = NovoRep();
            // There are two 404-byte templates (808 hex characters each) with different seeds, so
            // the round-trip check below also catches them being swapped.
            string template1 = Template(3, 404), template2 = Template(5, 404);
            // The reader model is chosen before any biometric list call.
            Passo("DefineModeloBio", rep.DefineModeloBio((int)InnerRepSdk.ModeloBio.MODELO_BIO_4000_USUARIOS));
            Passo("IncluiUsuarioListaBio", rep.IncluiUsuarioListaBio("1001", template1, template2));
            Passo("GerenciamentoBio envio", rep.GerenciamentoBio((int)InnerRepSdk.TipoProcessoBio.ENVIAR_USUARIO_BIO));
            // Results of each GerenciamentoBio call are read by selecting a list position first;
            // position 0 is the single user sent.
            rep.DefinePosicaoLeituraListaBio(0);
            Console.WriteLine("Envio: " + rep.LeIdBiometria() + " " + rep.LeResultadoId());
            // The list is cleared between steps so the next request carries only the ids meant for
            // it, not the previous step's entries.
            rep.LimpaListaBio();
            Passo("IncluiIdUsuarioNaListaBio", rep.IncluiIdUsuarioNaListaBio("1001"));
            Passo("GerenciamentoBio templates", rep.GerenciamentoBio((int)InnerRepSdk.TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO));
            rep.DefinePosicaoLeituraListaBio(0);
            // This prints True only if both templates come back as exactly the same strings that
            // were sent.
            Console.WriteLine("Templates lidos iguais aos enviados: " + (rep.LeTemplate1() == template1 && rep.LeTemplate2() == template2));
            rep.LimpaListaBio();
            Passo("GerenciamentoBio lista", rep.GerenciamentoBio((int)InnerRepSdk.TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO));
            // LeituraTamanhoListaBio is re-read on every pass; when the reader reports no users,
            // nothing is printed.
            for (int i = 0; i < rep.LeituraTamanhoListaBio(); i++)
            {
                rep.DefinePosicaoLeituraListaBio(i);
                Console.WriteLine("Usuario biometrico: " + rep.LeIdBiometria());
            }
            rep.LimpaListaBio();
            // The delete request reuses the cleared list with only id 1001; this inclusion is not
            // passed through Passo, so its result is not checked.
            rep.IncluiIdUsuarioNaListaBio("1001");
            Passo("GerenciamentoBio exclusao", rep.GerenciamentoBio((int)InnerRepSdk.TipoProcessoBio.EXCLUIR_USUARIO_BIO));
            rep.DefinePosicaoLeituraListaBio(0);
            Console.WriteLine("Exclusao: " + rep.LeIdBiometria() + " " + rep.LeResultadoId());
        }

        // InnerRepSdk: the clock's TLM file (--tlm) sent alone.
        private static void Tlm()
        {
            InnerRepSdk rep = NovoRep();
            // The file path is given first; EnviarArquivoTLM sends the file that was set here.
            Passo("DefinirArquivoTLM", rep.DefinirArquivoTLM(_opcoes["--tlm"]));
            Passo("EnviarArquivoTLM", rep.EnviarArquivoTLM());
        }

        // InnerRepSdk: the employer sent with the settings, then read back from the clock.
        private static void Empregador()
        {
            InnerRepSdk rep = NovoRep();
            // ConfiguraInnerRep and ConfiguraEmpregador only stage values; EnviaConfiguracoes
            // sends them together, so it must come after both.
            Passo("ConfiguraInnerRep", rep.ConfiguraInnerRep("MATRIZ", "123456", "123456", "123456", "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16"));
            Passo("ConfiguraEmpregador", rep.ConfiguraEmpregador("EMPRESA EXEMPLO", "72041049000101", "522068660101", InnerRepSdk.TipoEmpregados.EMPREGADOR_CNPJ));
            Passo("EnviaConfiguracoes", rep.EnviaConfiguracoes());
            // A second, fresh instance does the read, so the printed values come from the clock
            // rather than from what rep staged.
            InnerRepSdk leitura = NovoRep();
            Passo("SolicitarDadosEmpregador", leitura.SolicitarDadosEmpregador());
            Console.WriteLine("Empregador: " + leitura.LeRazaoSocial() + " | CNPJ " + leitura.LeCNPJ() + " | CPF " + leitura.LeCPF()
                + " | CEI " + leitura.LeCEI() + " | " + leitura.LeLocal());
        }

        // InnerRepSdk: collection from NSR 1 until the clock has no more records, then the AFD
        // file's header and trailer and the dates of the records read.
        private static void Coleta()
        {
            InnerRepSdk rep = NovoRep();
            // Each NSR request is printed through Passo. The loop stops when a request returns
            // nonzero, and that also marks a failure.
            for (int nsr = 1; Passo("SolicitaRegistroDoNsr", rep.SolicitaRegistroDoNsr(nsr)) == 0; nsr++)
            {
                // While the status is 1 the loop polls every 50 ms, up to 600 times (about 30
                // seconds). A status of 2 is the only one that prints a record and moves to the
                // next NSR. Any other status ends the collection, and only 4 ends it without
                // marking a failure.
                int status = rep.RecebeStatusLeitura();
                for (int espera = 0; status == 1 && espera < 600; espera++)
                {
                    Thread.Sleep(50);
                    status = rep.RecebeStatusLeitura();
                }
                if (status != 2)
                {
                    Console.WriteLine("Fim da coleta: status " + status + ", resultado " + rep.RecebeResultadoLeitura());
                    _falhou |= status != 4;
                    break;
                }
                Console.WriteLine("Registro: " + rep.LeLinhaDoRegistro());
            }
            // FinalizaLeitura runs whether the loop ended by break or by a refused request; the
            // summary getters after it report on the records read up to that point.
            rep.FinalizaLeitura();
            Console.WriteLine("Ultimo NSR: " + rep.LeNumeroDoUltimoNsrDoInnerRep());
            Console.WriteLine("Datas: " + rep.LeMenorDataEntreOsRegistroLidos() + " a " + rep.LeMaiorDataEntreOsRegistroLidos());
            Console.WriteLine("Cabecalho: " + rep.CabecalhoCorrespondenteAosRegistrosColetados());
            Console.WriteLine("Trailer: " + rep.TrailerCorrespondenteAosRegistrosColetados());
        }

        // InnerRepPlusSDK: the employer sent, then read back from the clock.
        private static void PlusEmpregador()
        {
            // Local and employer are staged first; EnviarEmpregador sends them in one request.
            InnerRepPlusSDK rep = NovoRepPlus();
            Passo("DefinirLocal", rep.DefinirLocal("MATRIZ"));
            Passo("DefinirEmpregador", rep.DefinirEmpregador("EMPRESA EXEMPLO", "72041049000101", "522068660101", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CNPJ));
            Passo("EnviarEmpregador", rep.EnviarEmpregador());
            // A fresh instance reads back, so the output reflects the clock, not the staged
            // values.
            InnerRepPlusSDK leitura = NovoRepPlus();
            Passo("SolicitarDadosEmpregador", leitura.SolicitarDadosEmpregador());
            Console.WriteLine("Empregador: " + leitura.LerRazaoSocial() + " | " + leitura.LerIdentificador() + " | CNPJ " + leitura.LerCNPJ()
                + " | CPF " + leitura.LerCPF() + " | CEI " + leitura.LerCEI() + " | " + leitura.LerLocal());
        }

        // InnerRepPlusSDK: RB1 and RB2 files of the employer, the employees and the settings,
        // written to --pasta, then imported back by another instance.
        private static void PlusArquivos()
        {
            // The serial number is fixed here and goes into every file name. rep is created
            // without NovoRepPlus, so no communication settings are defined: this job only writes
            // and reads files in pasta.
            string pasta = _opcoes["--pasta"], serie = "00004003750012345";
            InnerRepPlusSDK rep = new InnerRepPlusSDK();
            rep.DefinirLocal("MATRIZ");
            rep.DefinirEmpregador("EMPRESA EXEMPLO", "72041049000101", "522068660101", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CNPJ);
            // The employee and daylight-saving values are staged only so the employees and
            // settings files have content.
            rep.IncluirEmpregadosLista("ANA SOUZA", "12345678901", "1001", "0", "0", "ANA", "1234", false);
            rep.DefinirHorarioVerao(4, 11, 2029, 0, 0, 17, 2, 2030, 0, 0);
            Passo("GerarArquivoRB1 empregador", rep.GerarArquivoRB1(serie, pasta, (int)InnerRepPlusSDK.TipoArquivoRB1.TIPO_EMPREGADOR));
            Passo("GerarArquivoRB1 empregados", rep.GerarArquivoRB1(serie, pasta, (int)InnerRepPlusSDK.TipoArquivoRB1.TIPO_EMPREGADOS));
            Passo("GerarArquivoRB2 empregador", rep.GerarArquivoRB2(serie, pasta, (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_EMPREGADOR));
            Passo("GerarArquivoRB2 empregados", rep.GerarArquivoRB2(serie, pasta, (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_EMPREGADOS));
            Passo("GerarArquivoRB2 configuracoes", rep.GerarArquivoRB2(serie, pasta, (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_CONFIGURACOES));

            // A separate instance imports the files, so everything printed comes from the files,
            // not from rep's staged values.
            InnerRepPlusSDK leitor = new InnerRepPlusSDK();
            // Each import path is composed from pasta, a fixed prefix, serie and the .RB1 or .RB2
            // extension.
            Passo("ImportarArquivoRB1 empregador", leitor.ImportarArquivoRB1(serie, Path.Combine(pasta, "BASE_IMPORTA_EMPRESA_REP_" + serie + ".RB1"),
                (int)InnerRepPlusSDK.TipoArquivoRB1.TIPO_EMPREGADOR));
            Console.WriteLine("Empregador RB1: " + leitor.LerRazaoSocial() + " " + leitor.LerCNPJ() + " " + leitor.LerLocal());
            Passo("ImportarArquivoRB1 empregados", leitor.ImportarArquivoRB1(serie, Path.Combine(pasta, "BASE_IMPORTA_EMPREGADOS_REP_" + serie + ".RB1"),
                (int)InnerRepPlusSDK.TipoArquivoRB1.TIPO_EMPREGADOS));
            for (int i = 0; i < leitor.LerQtdeEmpregadosRB1(); i++)
            {
                leitor.DefinirPosicaoLeituraListaEmpregadosRB1(i);
                Console.WriteLine("Empregado RB1: " + leitor.LerNome() + " " + leitor.LerPis());
            }
            Passo("ImportarArquivoRB2 empregador", leitor.ImportarArquivoRB2(serie, Path.Combine(pasta, "EMPREGADOR_" + serie + ".RB2"),
                (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_EMPREGADOR));
            Console.WriteLine("Empregador RB2: " + leitor.LerRazaoSocial() + " " + leitor.LerCNPJ() + " " + leitor.LerCEI());
            Passo("ImportarArquivoRB2 empregados", leitor.ImportarArquivoRB2(serie, Path.Combine(pasta, "FUNCIONARIOS_" + serie + ".RB2"),
                (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_EMPREGADOS));
            // The RB2 employee list is walked with the same count and position calls used for RB1.
            for (int i = 0; i < leitor.LerQtdeEmpregadosRB1(); i++)
            {
                leitor.DefinirPosicaoLeituraListaEmpregadosRB1(i);
                Console.WriteLine("Empregado RB2: " + leitor.LerNome() + " " + leitor.LerPis());
            }
            Passo("ImportarArquivoRB2 configuracoes", leitor.ImportarArquivoRB2(serie, Path.Combine(pasta, "CONFIGURACOES_" + serie + ".RB2"),
                (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_CONFIGURACOES));
            Console.WriteLine("Configuracoes RB2: verao " + leitor.LerInicioHorarioVerao() + " a " + leitor.LerFimHorarioVerao());
        }

        // InnerRepPlusSDK: each setting sent (daylight saving, passwords, card formats, network,
        // reader adjustment), then all read back from the clock.
        private static void PlusConfig()
        {
            // The Definir calls only stage values. Each Enviar call below sends its group, and
            // Passo reports every step separately.
            InnerRepPlusSDK rep = NovoRepPlus();
            Passo("DefinirHorarioVerao", rep.DefinirHorarioVerao(4, 11, 2029, 0, 0, 17, 2, 2030, 0, 0));
            Passo("DefinirSenhas", rep.DefinirSenhas("111111", "222222", "333333"));
            Passo("DefinirFormatoCartao", rep.DefinirFormatoCartao("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 4,
                "00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16"));
            Passo("DefinirConfiguracoesAvancadas", rep.DefinirConfiguracoesAvancadas(false, false, "127.0.0.1", 3000, "255.0.0.0", "127.0.0.1", 1, 30));
            Passo("DefinirAjusteBiometricoNitgen", rep.DefinirAjusteBiometricoNitgen(1, 0, 7, 4, 10, 2));
            Passo("EnviarHorarioVerao", rep.EnviarHorarioVerao());
            Passo("EnviarSenhas", rep.EnviarSenhas());
            Passo("EnviarFormatoCartao", rep.EnviarFormatoCartao());
            Passo("EnviarConfiguracoesGerais", rep.EnviarConfiguracoesGerais());
            Passo("EnviarConfiguracoesAvancadas", rep.EnviarConfiguracoesAvancadas());
            Passo("EnviarAjusteBiometrico", rep.EnviarAjusteBiometrico());
            // A fresh instance requests all settings in one call, and the Ler getters then read
            // from that single answer.
            InnerRepPlusSDK leitura = NovoRepPlus();
            Passo("SolicitarConfiguracoesRep", leitura.SolicitarConfiguracoesRep());
            Console.WriteLine("Verao: " + leitura.LerInicioHorarioVerao() + " a " + leitura.LerFimHorarioVerao());
            Console.WriteLine("Senhas: " + leitura.LerSenhaComunicacao() + " " + leitura.LerSenhaPendrive() + " " + leitura.LerSenhaBiometria());
            Console.WriteLine("Cartoes: " + leitura.LerFormatoCartaoBarras() + " | " + leitura.LerNumDigitosFixos() + " | " + leitura.LerFormatoCartaoProx());
            Console.WriteLine("Rede: " + leitura.LerRepIniciaConexao() + " " + leitura.LerIpServidor() + ":" + leitura.LerPortaServidorRep() + " "
                + leitura.LerMascaraRede() + " " + leitura.LerGatewayRep() + " " + leitura.LerIntervaloConexao());
            Console.WriteLine("Biometria: " + leitura.LerCapturaAdaptativa() + " " + leitura.LerFiltroDigitalLatente() + " " + leitura.LerNivelSegIdentificacao()
                + " " + leitura.LerNivelSegVerificacao() + " " + leitura.LerTimeOutCaptura() + " " + leitura.LerNivelLFD());
        }

        // InnerRepPlusSDK: the clock's whole employee list replaced, then read back.
        private static void PlusLista()
        {
            InnerRepPlusSDK rep = NovoRepPlus();
            // Emptying the staged list first means only the two employees added here are sent as
            // the complete list.
            rep.InicializarListaEmpregados();
            Passo("IncluirEmpregadosLista", rep.IncluirEmpregadosLista("ANA SOUZA", "12345678901", "1001", "0", "0", "ANA", "1234", false));
            Passo("IncluirEmpregadosLista", rep.IncluirEmpregadosLista("BRUNO LIMA", "10987654321", "1002", "0", "0", "BRUNO", "", true));
            Passo("EnviarListaCompletaEmpregados", rep.EnviarListaCompletaEmpregados());
            Passo("SolicitarListaEmpregados", rep.SolicitarListaEmpregados());
            for (int i = 0; i < rep.LerQtdeEmpregados(); i++)
            {
                // Selecting a position comes before LerNome and LerPis, which read the selected
                // entry.
                rep.LerPosicaoEmpregado(i);
                Console.WriteLine("Empregado: " + rep.LerNome() + " " + rep.LerPis());
            }
        }

        // InnerRepPlusSDK: one biometric user sent, then the reader's user list.
        private static void PlusBio()
        {
            InnerRepPlusSDK rep = NovoRepPlus();
            // The list is emptied before the single inclusion so only this user is sent.
            rep.InicializarListaBio();
            Passo("IncluirEmpregadoListaBio", rep.IncluirEmpregadoListaBio("12345678901", Template(7, 404)));
            Passo("EnviarListaBioEmpregados", rep.EnviarListaBioEmpregados());
            // Emptying the list again keeps the received list from being mixed with the entry just
            // sent.
            rep.InicializarListaBio();
            Passo("SolicitarListaBioEmpregados", rep.SolicitarListaBioEmpregados());
            for (int i = 0; i < rep.LerQtdeListaBio(); i++)
            {
                rep.LerPosicaoListaBio(i);
                Console.WriteLine("Usuario biometrico: " + rep.LerPis());
            }
        }

        // InnerRepPlusSDK: the clock's public key; then the code a wrong communication key gets.
        private static void PlusChave()
        {
            InnerRepPlusSDK rep = NovoRepPlus();
            Passo("SolicitarChavePublica", rep.SolicitarChavePublica());
            Console.WriteLine("Chave publica: " + rep.LerChavePublica());
            // The same instance is redefined with a wrong key, while --cpf and --host stay the
            // same.
            Passo("DefinirParametrosComunicacao", rep.DefinirParametrosComunicacao(_opcoes["--cpf"], _opcoes["--host"], "CHAVE INCORRETA!", 0));
            // ERRO is passed as the expected code, so only a refusal counts as success and a 0
            // here marks a failure.
            Passo("SolicitarChavePublica com chave errada", rep.SolicitarChavePublica(), (int)InnerRepPlusSDK.ResultadoComunicacaoEnum.ERRO);
        }
    }
}

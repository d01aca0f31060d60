/*
 * Runs an endless cycle against a time-clock device through the InnerRep SDK. Each cycle pushes
 * the pending employee list to the device, then reads punch records starting from the stored NSR.
 * It forwards the parsed records, saves the next NSR, and records paper status in ctx before
 * saving it. The constructor must run first: it builds opts, ctx and the SDK connection that every
 * later call uses. run stops at once if the clock cannot be set. After that, a background thread
 * ends the process when ctx.unixtime has been set but lags the current UTC time by 120000 seconds
 * or more.
 */
using System;
using System.Threading;

using System.Collections.Generic;

using Newtonsoft.Json;

namespace acesso
{
    public class Brimeno : Acesso
    {

        /// <summary>
        /// SDK handle shared by every method here; it is configured in the constructor before run
        /// makes any call.
        /// </summary>
        private Sdk_Inner_Rep.InnerRepSdk innerRep;


        // Constructor
        public Brimeno(string[] args)
        {
            innerRep = new Sdk_Inner_Rep.InnerRepSdk();
            // opts must exist before ctx and the verbosity setting, since both read from it;
            // uint.Parse throws if VERBOSITY is not a non-negative integer.
            opts = new Getopts(makeParams(), args);
            innerRep.DefineModeloRede(1);
            ctx = AcessoContext.create(opts);
            setVerbosity(uint.Parse(opts.getValue("VERBOSITY")));
            innerRep.DefineParametrosComunicacao(ctx.host, "**AUTENTICACAO**");
            innerRep.DefinePortaComunicacao(ctx.port);

        }




        /**
        Indentifies and dispatches action asked for program by user
        */
        private void run()
        {

            // comunicacao
            if (!setTime()) return;

            // The monitor starts only after setTime succeeds, so a failed clock sync exits without
            // starting it.
            Thread Monitor = new Thread(new ThreadStart(monitor_thread));
            Monitor.Start();

            while (true)
            {

                Thread.Sleep(10000);
                sendList();
                int nsr = ctx.readNSR(this);
                // An NSR below 1, for example 0 from empty saved state, is reset to 1 and
                // persisted so that collection starts at the first record.
                if (nsr < 1)
                {
                    nsr = 1;
                    ctx.saveNSR(this, nsr);
                }
                Thread.Sleep(10000);
                int coletas;
                // A negative result means the device refused an NSR request; that ends the loop
                // and aborts the monitor. A read timeout still returns a non-negative count and
                // keeps the loop going.
                if ((coletas = execColeta(nsr)) < 0)
                {
                    break;
                }
                else
                {
                    verboseDEBUG("Registros coletados: " + coletas);
                    Thread.Sleep(30000);

                    // ctx.msg changes only when SolicitaStatusPapel returns 0; otherwise the
                    // previous message is saved again. Printer 1 is tested first, so when both
                    // printers report 0, only its message appears.
                    if (innerRep.SolicitaStatusPapel() == 0)
                    {
                        if (innerRep.LeStatusImpressora1() == 0)
                        {
                            ctx.msg = "Impressora 1 sem papel";
                        }
                        else if (innerRep.LeStatusImpressora2() == 0)
                        {
                            ctx.msg = "Impressora 2 sem papel";
                        }
                        else
                        {
                            ctx.msg = "ONLINE nsr: " + nsr;
                        }
                    }
                    ctx.save(this);
                }
            }
            Monitor.Abort();


        }


        private void monitor_thread()
        {
            while (true)
            {
                Thread.Sleep(30000);
                // Zero means the value has not been set yet, so staleness is not checked.
                if (ctx.unixtime == 0)
                {// ainda nao inicializado
                    continue;
                }
                // Seconds since the Unix epoch, truncated to uint.
                uint timeNow = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                // Both values are in seconds. For example, unixtime 1000 and a current time of
                // 121000 differ by 120000, so the message is sent and the process exits with code
                // 2.
                if ((timeNow - ctx.unixtime) < 120000)
                {
                    continue;
                }
                sendSingleMessage("SDK Brimeno nao responde... Reinicia processo.");
                Environment.Exit(2);
            }
        }




        public bool setTime()
        {
            int result = 1;
            result = innerRep.EnviaRelogio();
            if (result == 0)
            {
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Requests records one NSR at a time, polls the read status and parses each returned line
        /// with makeOff. It then passes the collected list to sendOff and saves nsr only if sendOff
        /// returns true. Returns the number of parsed records, or -1 when a request is refused.
        /// </summary>
        private int execColeta(int nsr)
        {
            int status;

            int maxsessions = 200;
            int bhstatus = 0;

            string strLinha;
            bool end = false;
            int coletas;
            int original_nsr;

            // Kept so that result code 4 can tell the end of the data, reached after nsr has
            // advanced, apart from an error on the very first request.
            original_nsr = nsr;

            List<Dictionary<string, string>> objlist = new List<Dictionary<string, string>>();

            verboseDEBUG("Inicia coleta NSR: " + nsr);
            coletas = 0;
            while (!end)
            {
                status = innerRep.SolicitaRegistroDoNsr(nsr);
                if (status != 0)
                {
                    verboseWARN(status + " Erro ao tentar recuperar nsr.");
                    return -1;
                }
                bhstatus = innerRep.RecebeStatusLeitura();

                int i;
                // Polls up to 200 times at 40 ms, about 8 seconds, until the status reaches 2 or
                // more.
                for (i = 0; (bhstatus < 2) && (i < maxsessions); ++i)
                {
                    Thread.Sleep(40);
                    bhstatus = innerRep.RecebeStatusLeitura();
                }
                // On timeout, end stays false, so the serial is not read, but records collected so
                // far are still sent.
                if (i >= maxsessions)
                {
                    verboseWARN("Coleta timeout.");
                    break;
                }
                // Status 4 always leaves the loop after the switch. Only code 4 with an advanced
                // nsr sets end, which makes the serial get read.
                if (bhstatus == 4)
                {
                    int r = innerRep.RecebeResultadoLeitura();
                    switch (r)
                    {
                        
                        case 3:
                            verboseWARN("REGISTRO_INEXISTENTE");
                            break;
                        case 4:
                            if(nsr != original_nsr)
                            {
                                end = true;
                            } else
                            {
                                verboseWARN("ERRO");
                            }
                            break;
                    }
                    break;
                }

                strLinha = innerRep.LeLinhaDoRegistro();
                
                if (strLinha != String.Empty && strLinha != null)
                {
                    
                    Dictionary<string, string> dic = makeOff(strLinha);
                    if (dic != null)
                    {
                        objlist.Add(dic);
                        coletas++;

                        // The first nine characters hold the record's NSR. nsr is synced to it so
                        // the following increment asks for the next record: a line starting
                        // "000000123" gives 123, then 124. int.Parse throws on non-digits.
                        nsr = int.Parse(strLinha.Substring(0, 9));
                
                    }
                }
                // Status 3 stops before the increment, so the saved NSR is the last record read,
                // and the next cycle requests that same NSR again.
                if (bhstatus == 3)
                {
                    end = true;
                    break;
                }
                nsr++;
            }
            if(end)
            {
                ctx.serial = innerRep.LeNumeroSerialDoInnerRep();
                verboseDEBUG("Serial: " + ctx.serial);
            }
            // Runs on every path out of the loop; only the early -1 return skips it.
            innerRep.FinalizaLeitura();
            if (sendOff(objlist))
            {
                ctx.saveNSR(this, nsr);
            }
            return coletas;
        }

        /// <summary>
        /// Requires the keys verifica_bio, nome, pis and cracha; a missing key throws
        /// KeyNotFoundException. Only "1" enables biometric checking, and a fixed default password
        /// applies when senha is absent. The display name keeps the first 15 characters, so a
        /// 20-character name becomes 15. Nonzero SDK codes 1 to 11 map to text, and any other code
        /// maps to a generic error.
        /// </summary>
        private bool enviaEmpregado(Dictionary<string, string> emp, out string errmsg)
        {
            bool verificaBio = false;
            if (emp["verifica_bio"] == "1")
            {
                verificaBio = true;
            }
            string senha = "1234";
            if (emp.ContainsKey("senha"))
            {
                senha = emp["senha"];
            }
            string exibicao = emp["nome"];
            if (emp["nome"].Length > 15)
            {
                exibicao = emp["nome"].Substring(0, 15);

            }
            int ret = innerRep.IncluiEmpregadoLista(emp["nome"], emp["pis"], emp["cracha"], exibicao, false, senha, verificaBio);
            if (ret == 0)
            {
                errmsg = "OK";
                return true;
            }
            else
            {
                switch (ret)
                {
                    case 1:
                        errmsg = "ERRO NOME";
                        break;
                    case 2:
                        errmsg = "ERRO PIS";
                        break;
                    case 3:
                        errmsg = "ERRO CARTAO";
                        break;
                    case 4:
                        errmsg = "ERRO NOME EXIBICAO";
                        break;
                    case 5:
                        errmsg = "ERRO TECLADO";
                        break;
                    case 6:
                        errmsg = "ERRO SENHA";
                        break;
                    case 7:
                        errmsg = "ERRO VERIFICA BIO";
                        break;
                    case 8:
                        errmsg = "ERRO PIS REPETIDO";
                        break;
                    case 9:
                        errmsg = "ERRO CARTAO REPETIDO";
                        break;
                    case 10:
                        errmsg = "ERRO LIMITE EMPREGADOS";
                        break;
                    case 11:
                        errmsg = "ERRO DE CONVERSAO";
                        break;
                    default:
                        errmsg = "ERRO_DESCONHECIDO";
                        break;
                }

            }
            return false;

        }

        private int insertEmpregados(List<Dictionary<string, string>> list)
        {
            // Loops over a copy because failed entries are removed from list, which would break a
            // foreach over list itself.
            List<Dictionary<string, string>> bakcopy = new List<Dictionary<string, string>>(list);
            string errmsg;
            int cont = 0;

            foreach (Dictionary<string, string> emp in bakcopy)
            {
                verboseINFO("Tenta incluir empregado: '" + emp["nome"] + "'");
                foreach (KeyValuePair<string, string> word in emp)
                {
                    // The password value is masked in debug output.
                    verboseDEBUG("\t'" + word.Key + "':'" + (word.Key == "senha" ? "****" : word.Value) + "'");
                }
                if (!enviaEmpregado(emp, out errmsg))
                {
                    // After the loop, the caller's list holds only accepted employees, which
                    // sendList then saves and announces.
                    list.Remove(emp);
                    string txt = "Falha ao tentar incluir empregado '" + emp["nome"] + "': " + errmsg;
                    verboseFATAL(txt);
                    sendSingleMessage(txt);
                }
                else
                {
                    verboseINFO("Empregado incluido: '" + emp["nome"] + "'");
                    cont++;
                }
            }
            return cont;

        }


        private bool sendMessageEmpregados(List<Dictionary<string, string>> list)
        {
            List<String> msgs = new List<String>();
            string txt;
            foreach (Dictionary<string, string> l in list)

            {

                txt = "Cartao cadastrado: " + l["cracha"] + " - (" + l["nome"] + ")";
                msgs.Add(txt);
                
            }
            return sendMessage(msgs);
            
            
            
        }


        /// <summary>
        /// Configures the device and the employer from options, clears the device's employee list,
        /// loads pending employees, inserts them, then sends the configuration. Returns the count
        /// sent, 0 when there is nothing to send, -1 or -2 for configuration errors, or the negated
        /// SDK error after three failed sends.
        /// </summary>
        private int sendList()
        {

            List<Dictionary<string, string>> emps;
            int n;
            int ret = innerRep.ConfiguraInnerRep("---", opts.getValue("SENHACOM"), opts.getValue("SENHAREL"), opts.getValue("SENHABIO"), opts.getValue("FORMATO_BARRAS"));

            if (ret != 0)
            {
                verboseFATAL("Erro em 'ConfiguraInnerRep': " + ret);
                return -1;
            }

            ret = innerRep.ConfiguraEmpregador(opts.getValue("RAZAO"), opts.getValue("CNPJ"), opts.getValue("CEI"), 1);
            if (ret != 0)
            {
                verboseFATAL("Erro em 'ConfiguraEmpregador': " + ret);
                return -2;

            }
            // The device list is cleared before processList; if the list is null or no employee is
            // accepted, the method returns 0 without calling EnviaConfiguracoes.
            innerRep.LimpaListaEmpregados();
            emps = processList();
            if (emps == null)
            {
                return 0;
            }


            n = insertEmpregados(emps);
            if (n < 1)
            {
                return 0;
            }
            // The list is saved before the send, so it stays saved even if all three attempts
            // fail.
            saveListEmpregados(emps);
            // Runs three attempts with a 20-second wait after each failure, including the last;
            // for example, error 5 on every attempt returns -5.
            for (int i = 1; i < 4; ++i)
            {
                ret = innerRep.EnviaConfiguracoes();
                if (ret == 0)
                {
                    verboseINFO(n + " empregados cadastrados no equipamento.");
                    sendMessageEmpregados(emps);
                    return n;
                }
                else
                {
                    sendSingleMessage("Falha ao tentar enviar empregados.");
                    verboseFATAL("Tentativa " + i + " -  Erro ao tentar enviar empregados: " + ret);
                    Thread.Sleep(20000);
                    verboseFATAL("Tenta novamente...");

                }
            }
            return ret * -1;
        }


        public static void Main(string[] args)
        {
            // With no arguments, the program prints help and exits with code 1.
            if (args.Length < 1)
            {
                MainHelp();
                Environment.Exit(1);
            }



            Brimeno topRep = new Brimeno(args) ;
            topRep.run();

        }

    }
}

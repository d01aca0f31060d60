/*
 * Connects two families of time-clock (REP) devices to JSON data through vendor SDKs, converting
 * between JObject/JArray payloads and SDK calls. BrimenoREP builds a fresh InnerRepPlusSDK session
 * in open() for each operation, and every operation that calls open() stops with its own failure
 * value when open() returns null. Employee sync is a two-pass batch over one sorted list:
 * InsertUsers and DeleteUsers each fill an SDK list, tag each queued user with an "index", send
 * the list, and then handleEnviarLista reads each user's outcome by that index into the shared
 * results array. Event collection asks for AFD records one NSR at a time, polls the collection
 * status, and turns each fixed-width line into a JSON event. BrimenoOld does the same jobs with
 * the older InnerRepSdk, and its biometric methods return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using WatchComm;
using Sdk_Inner_Rep;
using System.Globalization;

namespace lantavex
{
    /// <summary>
    /// Device adapter over InnerRepPlusSDK. The constructor sets the ip, port and cpf used by
    /// open(). Each public method is self-contained: it opens its own session and reports failure
    /// through its return value, not through exceptions.
    /// </summary>
    public class BrimenoREP : NativeDevice
    {
        private static int AGUARDANDO;
        private static int ERRO;
        /// <summary>
        /// Labels indexed by the code from LerStatusPapel. The order of entries must match the
        /// device's status numbering, because GetInfo looks them up by position.
        /// </summary>
        private string[] status_printer = {
            "sem papel",
            "impresssora inativa",
            "impressora aberta",
            "papel enroscado",
            "~250 marcacoes",
            "~750 marcacoes",
            "~1500 marcacoes",
            "~4000 marcacoes",
            "papel pela metade",
            "papel quase vazio",
            "papel quase cheio",
            "papel suficiente",
            "impressora ocupada",
            "indefinido"
        };
        /// <summary>
        /// Default CPF sent to DefinirParametrosComunicacao. A "cpf" key in the config replaces it,
        /// and open() fails if the SDK answers 6 for it.
        /// </summary>
        private string cpf = "10000000019";
        /// <summary>
        /// Key passed to DefinirParametrosComunicacao. An SDK answer of 2 makes open() fail.
        /// </summary>
        private string chave = "**AUTENTICACAO**";

        /// <summary>
        /// Expects "ip" and "porta" in the config. "cpf" is optional. The port is kept as a string
        /// and parsed only in open().
        /// </summary>
        public BrimenoREP(JObject c) : base (c)
        {
            // These statics are written on each construction, so every instance shares the same
            // codes.
            AGUARDANDO = 4;
            ERRO = 1;

            this.ip = c.GetValue("ip").ToString();
            this.port = c.GetValue("porta").ToString();
            if (c.ContainsKey("cpf"))
                this.cpf = c.GetValue("cpf").ToString();
            this.verboseDEBUG("init: " + this.ip + ":" + this.port + "  CPF: " + this.cpf);
        }

        /// <summary>
        /// Makes a new SDK object with network model 0, then CPF/IP/key, then port. It returns null
        /// when the parameter call answers 6, 1 or 2, and accepts any other code. int.Parse throws
        /// FormatException for a non-numeric "porta", and that exception reaches the caller.
        /// </summary>
        private InnerRepPlusSDK open()
        {
            InnerRepPlusSDK innerRep = new InnerRepPlusSDK();

            innerRep.DefinirModeloRede(0);
            // The return code is kept and checked only after the port is also set.
            int ret = innerRep.DefinirParametrosComunicacao(this.cpf, this.ip, this.chave, 0);
            innerRep.DefinirPortaComunicacao(int.Parse(this.port));
            if (ret == 6)
            {
                this.verboseERROR("CPF invalido: " + this.cpf);
                return null;
            }
            else if (ret == 1)
            {
                this.verboseERROR("IP invalido: " + this.ip);
                return null;
            }
            else if (ret == 2)
            {
                this.verboseERROR("Erro chave: " + this.chave);
                return null;
            }
            else
                this.verboseDEBUG("Definir parametros OK");

            return innerRep;
        }

        // IncluirBioResult
        public static int GetResIncluirBio(int ret)
        {
            switch (ret) {
            case 0:
                return 500;
            case 1:
                return 0;
            case 2:
                return 140;
            case 4:
                return 121;
            case 5:
                return 301;
            case 6:
                return 202;
            case 9:
                return 100;
            case 22:
                return 400;
            // Codes 3, 7 and 8 are listed with the default and also give 600.
            case 3:
            case 7:
            case 8:
            default:
                return 600;
            }
        }

        // IncluirEmpRepResult
        public static int GetResIncluirEmpregado(int ret)
        {
            switch (ret) {
            case 0:
                return 0;
            case 1:
                return 602;
            case 2:
                return 603;
            case 3:
                return 601;
            case 8:
                return 121;
            case 9:
                return 122;
            case 10:
                return 201;
            case 11:
                return 500;
            case 12:
                return 122;
            case 14:
                return 601;
            case 15:
                return 101;
            default:
                return 600;
            }
        }

        /// <summary>
        /// Reads the result of each sent employee by the "index" (its position in the list sent)
        /// that InsertUsers or DeleteUsers stored on it, and drops the index once read, so users
        /// without one are skipped and get no entry from here. Returns the count reported by
        /// LerQuantidade.
        /// </summary>
        private int handleEnviarLista(InnerRepPlusSDK innerRep, JArray users, string operacao, JArray results)
        {
            int ret = innerRep.LerQuantidade();
            string msg;
            string res_msg;
            string pis_empregado;
            int err;
            int err_status;

            // Fallback status for device answers not handled below: 600 when operacao is
            // "inclusao", 700 for any other operation such as "exclusao".
            if (operacao.Equals("inclusao"))
                err_status = 600;
            else
                err_status = 700;

            foreach (JObject juser in users)
            {
                // Users without an index were never queued in this pass, or were already read in
                // an earlier pass, so they are skipped.
                if (!juser.ContainsKey("pis") || !juser.ContainsKey("index"))
                    continue;
                string index = juser.GetValue("index").ToString();
                string pis_sent = juser.GetValue("pis").ToString();
                int status = err_status;
                // Selects the result entry for this position. LerPis and LerStatus then read from
                // that entry, so this call has to come first.
                innerRep.LerResultado(int.Parse(index));
                // Removing the index matters because DeleteUsers runs over the same objects after
                // InsertUsers, and JObject.Add throws if "index" already exists.
                juser.Remove("index");
                pis_empregado = innerRep.LerPis();
                err = innerRep.LerStatus();
                // err 0 counts as success only when a PIS came back. With an empty PIS it drops to
                // the final else and keeps the fallback, for example 600 on inclusion.
                if (err == 0 && !string.IsNullOrEmpty(pis_empregado))
                {
                    msg = "PIS: " + pis_empregado + " " + operacao + " OK.";
                    status = 0;
                }
                else if (err == 1)
                {
                    msg = "PIS: " + pis_empregado + " alteracao OK. ("+operacao+")";
                    status = 0;
                }
                else if (err == 2)
                {
                    msg = "PIS: " + pis_empregado + " base cheia.";
                    status = 200;
                }
                else if (err == 3)
                {
                    msg = "PIS: " + pis_empregado + " sem alteracoes.";
                    status = 0;
                }
                else if (err == 4)
                    msg = "PIS: " + pis_empregado + " "+operacao+" nao realizada.";
                else if (err == 5)
                {
                    msg = "REP sem empregador.";
                    status = 1900;
                }
                else if (err == 6)
                    msg = "PIS: " + pis_empregado + " Erro "+operacao;
                else if (err == 200)
                {
                    msg = "CPF nao cadastrado.";
                    status = 1901;
                }
                else
                    msg = "PIS: " + pis_empregado + " erro desconhecido.";
                // Each user that has an index gets exactly one result from here.
                res_msg = MakeResultMsg(juser, msg, status);
                AddResult(juser, results, res_msg, status);
                // Every message is logged through verboseERROR, including the success messages.
                this.verboseERROR(msg);
            }
            // This is the count LerQuantidade reported before the loop, not the number of users
            // read.
            return ret;
        }

        /// <summary>
        /// Parses one fixed-width AFD line. Characters 0-8 hold the NSR, for example "000000123"
        /// becomes 123, and character 9 holds the record type. Only type "3" lines also get pis and
        /// datahora. All events get cod_leitor from the config "codigo" key, or 0 when that key is
        /// missing.
        /// </summary>
        private void decodeAFD(JArray offs, string line)
        {
            JObject newoff = new JObject();
            string linha = line;
            string type;
            string ds;
            string pis;
            int pulso;
            int codrep = 0;

            if (this.config.ContainsKey("codigo"))
                codrep = int.Parse(this.config.GetValue("codigo").ToString());

            // Substring and int.Parse throw on a short or non-numeric line. When called from
            // BrimenoREP.GetEvents, that exception is caught and the returned NSR becomes 0.
            pulso = int.Parse(line.Substring(0, 9));
            type = line.Substring(9, 1);

            newoff.Add("cod_leitor", codrep);
            newoff.Add("afd", linha.Trim());
            newoff.Add("nsr", pulso);
            if (type == "3")
            {
                // Builds "yyyy-MM-dd HH:mm:00" from day (10-11), month (12-13), year (14-17), hour
                // (18-19) and minute (20-21). Seconds are always 00.
                ds = line.Substring(14, 4) + "-" + line.Substring(12, 2) + "-" + line.Substring(10, 2) + " " +
                    line.Substring(18, 2) + ":" + line.Substring(20, 2) + ":00";
                // The PIS is the 12 characters at 22-33 and is kept as text, leading zeros
                // included.
                pis = line.Substring(22, 12);
                newoff.Add("pis", pis);
                newoff.Add("datahora", ds);
            }

            this.verboseDEBUG(newoff.ToString());
            offs.Add(newoff);
        }

        /// <summary>
        /// Returns true only if every key is present. An empty key array gives true.
        /// </summary>
        private bool ContainsKeys(JObject obj, string[] keys)
        {
            foreach (string k in keys)
            {
                if (!obj.ContainsKey(k))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// First pass of SendUsers. It fills missing optional fields with defaults directly on each
        /// user object and queues every complete non-deletion user in the SDK employee list. It
        /// sends the list and returns how many users it tried to queue, including users the SDK
        /// rejected at queue time.
        /// </summary>
        private int InsertUsers(JArray users, JArray results)
        {
            InnerRepPlusSDK innerRep = this.open();
            int ret;
            int count = 0;
            int listed = 0;

            if (innerRep == null)
                return 0;

            // Clears the SDK employee list so only users from this call are sent.
            innerRep.InicializarListaEmpregados();

            string msg;
            // Pairs of field name and default value. A null default marks a required field, so a
            // user to include without nome, pis or cracha gets result 130 and is not sent.
            string[] fields = {
                "nome", null,
                "pis", null,
                "cracha", null,
                "verificar_biometria", "0",
                "tipo_operacao", "1",
                "senha", "1234"
            };
            bool fillecode = false;

            // preenche campos nao existentes com defaults
            foreach (JObject juser in users)
            {
                fillecode = false;
                // Walks the name/default pairs two at a time. A missing field with a default is
                // added to the user, so later GetValue calls find it.
                for (int i = 0; i + 1 < fields.Length; i += 2)
                {
                    if (!juser.ContainsKey(fields[i]))
                    {
                        // The first missing required field stops the check for this user, and
                        // fillecode makes the loop skip the user.
                        if (fields[i+1] == null)
                        {
                            // A user marked for deletion needs only its PIS; DeleteUsers gives its result.
                            if (!juser.ContainsKey("pis") || ((string)juser["tipo_operacao"] != "3" && (string)juser["tipo"] != "excluir"))
                            {
                                msg = MakeResultMsg(juser, "Falha ao incluir", 130);
                                AddResult(juser, results, msg, 130);
                            }
                            fillecode = true;
                            break;
                        }
                        juser.Add(fields[i], fields[i+1]);
                    }
                }
                if (fillecode)
                    continue;

                // preenche demais campos
                string tipo_operacao = "";
                string brimeno_tipo = "";
                string nome = juser.GetValue("nome").ToString();
                string senha = juser.GetValue("senha").ToString();
                string ds = nome;
                string pis = juser.GetValue("pis").ToString();
                string cracha = juser.GetValue("cracha").ToString();
                string biometria = juser.GetValue("verificar_biometria").ToString();
                if (juser.ContainsKey("tipo_operacao"))
                    tipo_operacao = juser.GetValue("tipo_operacao").ToString();
                if (juser.ContainsKey("tipo"))
                    brimeno_tipo = juser.GetValue("tipo").ToString();
                bool hasbio = true;
                // Normalizes the PIS to 11 digits. "12345" becomes "00000012345", and a 12-digit
                // "012345678901" keeps its last 11 characters, "12345678901".
                int sz = pis.Length;

                if (sz > 11)
                    pis = pis.Substring(sz - 11);
                else
                    pis = pis.PadLeft(11, '0');
                // Only the exact text "0" turns biometric checking off. Any other value, "false"
                // included, leaves it on.
                if (biometria == "0")
                    hasbio = false;
                // Deletions are not counted or queued here. DeleteUsers handles them in the second
                // pass.
                if (tipo_operacao.Equals("3") || brimeno_tipo.Equals("excluir"))
                {
                    // exclusao
                    continue;
                }
                // Only the display name is cut to 15 characters. The full name is still sent as
                // the first argument.
                if (nome.Length > 15) // somente nomes com 15 chars
                    ds = nome.Substring(0, 15);
                // The cracha value is passed in all three card positions.
                ret = innerRep.IncluirEmpregadosLista(
                    nome,
                    pis,
                    cracha,
                    cracha,
                    cracha,
                    ds,
                    senha, hasbio
                    );
                // listed grows only for accepted users, so the indexes are 0, 1, 2… and match the
                // positions handleEnviarLista reads back. A user rejected here gets its result now
                // and no index.
                if (ret == 0)
                    juser.Add("index", listed++);
                else
                {
                    int res = BrimenoREP.GetResIncluirEmpregado(ret);
                    msg = MakeResultMsg(juser, "Falha ao incluir", res);
                    AddResult(juser, results, msg, res);
                    msg = Result.GetMsg(res);
                    this.verboseDEBUG(msg);
                }

                // count includes users rejected at queue time, which is why it can exceed the
                // number reported after sending.
                count++;
            }

            // When there is nothing to send, for example every user is a deletion or is missing
            // required fields, the method returns 0 without contacting the device further.
            if (count <= 0)
                return 0;

            ret = innerRep.EnviarListaIndividualEmpregados();
            if (ret == 0)
            {
                // Logs "x/y", where x is the SDK's LerQuantidade and y is the local attempt count.
                msg = this.handleEnviarLista(innerRep, users, "inclusao", results).ToString() + "/" + count.ToString() + " empregados incluidos.";
                this.verboseINFO(msg);
            }
            else
            {
                // Results are read even when sending fails, so queued users still get an outcome
                // and lose their index before DeleteUsers runs.
                this.handleEnviarLista(innerRep, users, "inclusao", results);
                msg = "Erro ao tentar incluir empregados... (" + ret.ToString() + ")";
                this.verboseERROR(msg);
            }

            // Returns attempts, not confirmed inclusions.
            return count;
        }

        /// <summary>
        /// Second pass of SendUsers. It handles only users marked by tipo_operacao "3" or tipo
        /// "excluir". For each one it removes biometrics, then queues the PIS in the exclusion
        /// list, sends the list, and reads the per-user outcome.
        /// </summary>
        private int DeleteUsers(JArray users, JArray results)
        {
            InnerRepPlusSDK innerRep = this.open();
            int ret;
            int count = 0;
            int listed = 0;
            string msg = "";
            string tipo_operacao = "";
            string brimeno_tipo = "";

            if (innerRep == null)
                return 0;

            // Starts an empty exclusion list, separate from the employee list InsertUsers used.
            innerRep.InicializarListaPisEmpregadosExclusao();
            foreach (JObject juser in users)
            {
                if (!this.ContainsKeys(juser, new string[] {"pis"}))
                    continue;
                // Resets the type markers for each user, so one user's values do not carry over to
                // the next.
                tipo_operacao = "";
                brimeno_tipo = "";
                string pis = juser.GetValue("pis").ToString();
                if (juser.ContainsKey("tipo_operacao"))
                    tipo_operacao = juser.GetValue("tipo_operacao").ToString();
                if (juser.ContainsKey("tipo"))
                    brimeno_tipo = juser.GetValue("tipo").ToString();
                if (!tipo_operacao.Equals("3") && !brimeno_tipo.Equals("excluir") )
                    continue;
                // Deletes the user's biometrics through its own one-entry bio list before the PIS
                // is queued for exclusion. Unlike InsertUsers, the PIS is used exactly as given,
                // without padding.
                DeleteUserBio(innerRep, pis);
                count++;
                ret = innerRep.IncluirPisEmpregadoListaExclusao(pis);
                // An accepted user gets a result of 0 right away. After a successful send,
                // handleEnviarLista calls AddResult again for the same user with the device's
                // outcome.
                if (ret == 0)
                {
                    juser.Add("index", listed++);
                    msg = MakeResultMsg(juser, "Exclui", 0);
                    AddResult(juser, results, msg, 0);
                    msg = Result.GetMsg(0);
                    this.verboseDEBUG(msg);
                }
                else
                {
                    msg = MakeResultMsg(juser, "Falha ao excluir", 700);
                    AddResult(juser, results, msg, 700);
                    msg = Result.GetMsg(700);
                    this.verboseDEBUG(msg);
                }
            }

            // count includes rejected users, so the list is sent whenever at least one deletion
            // was attempted.
            if (count <= 0)
                return 0;

            ret = innerRep.EnviarListaExclusaoEmpregados();
            if (ret == 0)
            {
                ret = this.handleEnviarLista(innerRep, users, "exclusao", results);
                this.verboseINFO(ret.ToString() + "/" + count.ToString() + " empregados excluidos.");
            }
            else
            {
                this.verboseERROR("Erro ao tentar excluir empregados... (" + ret.ToString() + ")");
            }

            return count;
        }

        /// <summary>
        /// Collects AFD events starting at currentNSR. It returns -1 when offs is null, -2 when the
        /// session cannot open, -3 when a request fails, 0 after a connection loss, read error or
        /// exception, and otherwise the NSR to ask for next.
        /// </summary>
        public override int GetEvents(JArray offs)
        {
            int ret;
            int status2 = 0, i2 = 0;
            int count = 0;
            int nsr = currentNSR;
            string line;
            bool endrep = false;
            if (offs == null)
                return -1;

            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return -2;

            this.verboseINFO("Consulta NSR: " + nsr.ToString());
            // The size check runs before each request and still lets Count 10 pass, so an empty
            // offs can receive up to 11 events in one call.
            while (!endrep && offs.Count <= 10)
            {
                try
                {
                    ret = innerRep.SolicitarRegistroNsr(nsr);
                    if (ret != 0)
                    {
                        this.verboseERROR("Falha ao solicitar NSR: " + nsr.ToString());
                        return -3; // erro ao solicitar nsr
                    }
                    // Advanced right after the request, so a normal return points one past the
                    // last record asked for.
                    nsr++;
                    // esperar
                    status2 = innerRep.LerStatusColeta();
                    // Codes 0 and 1 mean the collection is still running. Polling waits up to 30
                    // one-second sleeps, about 30 s, for another code.
                    for (i2 = 0; status2 <= 1 && i2 < 30; i2++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        status2 = innerRep.LerStatusColeta();
                    }

                    // Status 5 is a connection failure. Returning 0 tells the caller there is no
                    // usable next NSR.
                    if (status2 == 5)
                    {
                        // sem conexao
                        this.verboseERROR("Falha coleta (conexao)");
                        nsr = 0;
                        break;
                    }
                    else if (status2 == 4)
                    {
                        // falha coleta
                        ret = innerRep.LerResultadoColeta();
                        // Result 3 means the record does not exist yet. Undoing the increment
                        // makes the next call ask again for the same NSR: for example, a request
                        // for 100 sets nsr to 101, and this brings it back to 100. Result 4 resets
                        // to 0, and any other result keeps the increment.
                        switch (ret)
                        {
                        case 3:
                            //nao existe
                            this.verboseWARN("Registro inexistente.");
                            nsr--;
                            break;
                        case 4:
                            //erro ler
                            this.verboseERROR("Erro ao ler registro.");
                            nsr = 0;
                            break;
                        }
                        // Any status-4 outcome ends this call's collection.
                        break;
                    }
                    line = innerRep.LerRegistroLinha();
                    if ( line == "" || line == null)
                    {
                        this.verboseERROR("Linha vazia");
                        break;
                    }
                    if (count < 1)
                        innerRep.LerNumSerieRep();
                    // decodeAFD appends one event to offs, which is also what the loop's size
                    // limit counts.
                    this.decodeAFD(offs, line);
                    count++;
                    // Status 2 lets the loop request the next NSR. Status 3 means the device has
                    // no more records, so the loop stops after this line.
                    if (status2 == 2)
                    {
                        // registro ok
                    }
                    else if (status2 == 3)
                    {
                        // fim registros
                        endrep = true;
                    }

                }
                catch (System.Exception)
                {
                    this.verboseERROR("Falha coleta... (thread)");
                    nsr = 0;
                    break;
                }
            }
            innerRep.FinalizarLeitura();

            if (count > 0)
                this.verboseDEBUG("offs: " + offs.ToString());

            return nsr;
        }

        /// <summary>
        /// Fills info with a printer-status label, then firmware, biometric model, REP status and
        /// serial. It stops after the printer entry if the information request answers ERRO or
        /// AGUARDANDO.
        /// </summary>
        public override void GetInfo(JObject info)
        {
            int ret;
            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return;

            ret = innerRep.SolicitarStatusPapel();
            // On ERRO, info is left without any keys added by this call.
            if (ret == BrimenoREP.ERRO)
                return;

            // The paper status must be requested before it is read. The read returns the device's
            // value from that request.
            ret = innerRep.LerStatusPapel();
            // The paper status (0-13) is used as an index into status_printer.
            info.Add("printer", this.status_printer[ret]);

            ret = innerRep.SolicitarInformacoesRep();
            if (ret == BrimenoREP.ERRO)
            {
                return;
            }
            else if (ret == BrimenoREP.AGUARDANDO)
            {
                this.verboseWARN("Aguarda Info...");
                return;
            }
            info.Add("firmware", innerRep.LerVersaoFirmware());
            info.Add("modelo_biometrico", innerRep.LerModeloBiometrico());
            info.Add("status", innerRep.LerStatusRep());
            info.Add("serial", innerRep.LerNumSerieRep());
        }

        /// <summary>
        /// Reads the device clock. DateTime.MinValue stands for any failure: no session, an ERRO
        /// answer, or an AGUARDANDO answer.
        /// </summary>
        public override DateTime GetTime()
        {
            int ret;

            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return DateTime.MinValue;

            ret = innerRep.SolicitarRelogio();
            if (ret == BrimenoREP.ERRO)
            {
                return DateTime.MinValue;
            }
            else if (ret == BrimenoREP.AGUARDANDO)
            {
                this.verboseWARN("Aguarda Time...");
                return DateTime.MinValue;
            }
            string time = innerRep.LerRelogio();

            // The device clock uses a two-digit year, "dd/MM/yy HH:mm:ss". ParseExact throws
            // FormatException for any other shape, and the exception is not caught here.
            DateTime dateValue = DateTime.ParseExact(time, "dd/MM/yy HH:mm:ss", new CultureInfo("pt-BR"));

            return dateValue;
        }

        /// <summary>
        /// Sends an increment to the device clock. It returns false only for no session, ERRO or
        /// AGUARDANDO, and true for any other SDK code.
        /// </summary>
        public override bool SetTime(int diff)
        {
            int ret;

            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return false;

            ret = innerRep.EnviarRelogioComIncremento(diff);
            if (ret == BrimenoREP.ERRO)
            {
                return false;
            }
            else if (ret == BrimenoREP.AGUARDANDO)
            {
                this.verboseWARN("Aguarda setTime...");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Entry point for employee sync. A null list returns 0 and adds no results.
        /// </summary>
        public override int SendUsers(JArray users, JArray results)
        {
            int user_count = 0;
            int del_count = 0;

            if (users == null)
                return 0;
            // Users are ordered by PIS padded to 12 digits, the order the SDK sends them in, and
            // this same list goes to both steps: inserts first, then deletions. The return value
            // is the number queued in both.
            var sorted = new JArray(users.OrderBy(obj => ((string)obj["pis"] ?? "").PadLeft(12, '0')));

            user_count = this.InsertUsers(sorted, results);
            del_count = this.DeleteUsers(sorted, results);

            return user_count + del_count;
        }

        /// <summary>
        /// Lists every employee stored on the device. A failed session gives an empty array and a
        /// failed request gives null. Each user's nro_cartao always holds three objects, in this
        /// order: barcode, proximity, keypad.
        /// </summary>
        public override JArray GetUsers()
        {
            JArray users = new JArray();
            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return users;

            // Clears the SDK's local employee list before asking the device for a fresh copy.
            innerRep.InicializarListaEmpregados();
            // A failed read is answered as a failure (null), not as an empty clock.
            if (innerRep.SolicitarListaEmpregados() != 0)
                return null;

            int count = innerRep.LerQtdeEmpregados();
            for (int i = 0; i < count; i++)
            {
                JObject user = new JObject();
                JArray cards = new JArray();
                JObject bar = new JObject();
                JObject prox = new JObject();
                JObject teclado = new JObject();

                user.Add("nro_cartao", cards);
                // Selects employee i. Every LerX call that follows reads from this position, so
                // this call must come first.
                innerRep.LerPosicaoEmpregado(i);
                user.Add("nome", innerRep.LerNome());
                user.Add("nome_exibicao", innerRep.LerNomeExibicao());
                user.Add("pis", innerRep.LerPis());
                user.Add("senha", innerRep.LerSenha());
                bar.Add("nro", innerRep.LerCartaoBarras());
                prox.Add("nro", innerRep.LerCartaoProx());
                teclado.Add("nro", innerRep.LerTeclado());

                cards.Add(bar);
                cards.Add(prox);
                cards.Add(teclado);

                users.Add(user);
            }

            return users;
        }


        /// <summary>
        /// Builds a one-PIS biometric list and sends it for deletion. The list is reinitialized
        /// first, so entries from an earlier bio call are not sent again.
        /// </summary>
        public void DeleteUserBio(InnerRepPlusSDK innerRep, string pis)
        {
            innerRep.InicializarListaBio();
            innerRep.IncluirPisEmpregadoListaBio(pis);
            innerRep.EnviarListaBioExclusao();
        }

        /// <summary>
        /// Uploads one or two templates for a PIS and reads back that PIS's biometric result, then
        /// converts it with GetResIncluirBio. The caller must pass the PIS without leading zeros,
        /// because each PIS returned by the device is compared after TrimStart('0').
        /// </summary>
        public int InsertUserBio(InnerRepPlusSDK innerRep, string pis, string template, string template2)
        {
            int ret = -1;

            innerRep.InicializarListaBio();
            // An empty second template means a single finger, so the one-template call is used.
            if (string.IsNullOrEmpty(template2))
                innerRep.IncluirEmpregadoListaBio(pis, template);
            else
                innerRep.IncluirEmpregadoListaBioDuasDigitais(pis, template, template2);

            innerRep.EnviarListaBioEmpregados();
            int cnt = innerRep.LerQtdeListaBio();
            // Scans the whole result list. If the PIS appears more than once, the last match wins.
            // With no match, ret stays -1 and the method returns 600.
            for (int i = 0; i < cnt; i++)
            {
                innerRep.LerPosicaoListaBio(i);
                string _pis = innerRep.LerPis().TrimStart('0');
                if (_pis != pis)
                    continue;
                ret = innerRep.LerResultadoBiometria();
            }

            return BrimenoREP.GetResIncluirBio(ret);
        }

        /// <summary>
        /// Replaces biometric templates for each user that is not marked "excluir". Only templates
        /// whose vendor equals the config "modelo_biometrico", or "Brimeno" by default, are used,
        /// at most two per user. It returns the result of the last user that was uploaded, 500 when
        /// the session fails, or 604 when no user was uploaded.
        /// </summary>
        public override int SendBio(JArray users, JArray results)
        {
            int ret = 604;
            string vendor = "Brimeno";
            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return 500;

            if (this.config.ContainsKey("modelo_biometrico"))
                vendor = this.config.GetValue("modelo_biometrico").ToString();

            foreach (JObject juser in users)
            {

                int count = 0;
                string template = "";
                string template2 = "";
                // Users marked for exclusion are skipped without any result entry.
                if (juser.ContainsKey("tipo") && juser.GetValue("tipo").ToString().Equals("excluir"))
                    continue;
                else if (!(juser.ContainsKey("pis") && juser.ContainsKey("templates")))
                {
                    // A user missing pis or templates gets result 130.
                    AddResult(juser, results, 130);
                    continue;
                }
                // Leading zeros are stripped so the PIS matches the form InsertUserBio compares
                // against.
                string pis = juser.GetValue("pis").ToString().TrimStart('0');
                var templates = (JArray)juser.GetValue("templates");
                foreach (JObject jtemplate in templates)
                {
                    if (!(jtemplate.ContainsKey("vendor") && jtemplate.ContainsKey("template")))
                        continue;
                    if (!jtemplate.GetValue("vendor").ToString().Equals(vendor))
                        continue;
                    // The first matching template goes to template and the second to template2. A
                    // third match stops the scan.
                    if (count == 0)
                        template = jtemplate.GetValue("template").ToString();
                    else if (count == 1)
                        template2 = jtemplate.GetValue("template").ToString();
                    else
                        break;
                    count++;
                }

                // A user with no template for this vendor gets 302 and is not sent.
                if (count < 1)
                {
                    AddResult(juser, results, 302);
                    continue;
                }

                // Old templates are deleted first, so the upload replaces them instead of adding
                // to them.
                this.DeleteUserBio(innerRep, pis);
                ret = InsertUserBio(innerRep, pis, template, template2);
                AddResult(juser, results, ret);
            }

            return ret;
        }

        /// <summary>
        /// Reads the device's templates for each user with a pis and stores them as that user's
        /// "templates" array, tagged with the configured vendor. It returns how many users got
        /// templates, or 0 when the session fails.
        /// </summary>
        public override int GetBio(JArray users)
        {
            InnerRepPlusSDK innerRep = this.open();
            if (innerRep == null)
                return 0;

            int count = 0;
            string vendor = "Brimeno";

            if (this.config.ContainsKey("modelo_biometrico"))
                vendor = this.config.GetValue("modelo_biometrico").ToString();
            foreach (JObject juser in users)
            {
                if (!juser.ContainsKey("pis"))
                    continue;
                // The PIS is sent without leading zeros, the same form SendBio uses.
                string pis = juser.GetValue("pis").ToString().TrimStart('0');

                innerRep.InicializarListaBio();
                innerRep.IncluirPisEmpregadoListaBio(pis);
                innerRep.SolicitarTemplatesListaBio();
                int cnt = innerRep.LerQtdeListaBio();
                // When the device has no templates for this user, any existing "templates" on the
                // user object stays as it was.
                if (cnt < 1)
                    continue;

                // The list holds this user only; template2 is empty for a single finger.
                innerRep.LerPosicaoListaBio(0);
                string template = innerRep.LerTemplate();
                string template2 = innerRep.LerTemplate2();

                var templates = new JArray();
                // The old array is removed first because JObject.Add throws when the key already
                // exists.
                if (juser.ContainsKey("templates"))
                    juser.Remove("templates");
                juser.Add("templates", templates);
                JObject jtemplate = new JObject();
                templates.Add(jtemplate);
                jtemplate.Add("template", template);
                jtemplate.Add("vendor", vendor);
                if (!string.IsNullOrEmpty(template2))
                {
                    jtemplate = new JObject();
                    templates.Add(jtemplate);
                    jtemplate.Add("template", template2);
                    jtemplate.Add("vendor", vendor);
                }

                count++;
            }

            return count;
        }
    }

    /// <summary>
    /// Adapter for the older InnerRepSdk. open() never returns null here, so none of these methods
    /// has a no-session failure path.
    /// </summary>
    public class BrimenoOld : NativeDevice
    {
        /// <summary>
        /// Authentication text passed to DefineParametrosComunicacao. A config "auth" key replaces
        /// it.
        /// </summary>
        private string auth = "**AUTENTICACAO**";
        public BrimenoOld(JObject c) : base (c)
        {
            this.ip = c.GetValue("ip").ToString();
            this.port = c.GetValue("porta").ToString();
            if (c.ContainsKey("auth"))
                this.auth = c.GetValue("auth").ToString();
            this.verboseDEBUG("init: " + this.ip + ":" + this.port);
        }

        /// <summary>
        /// Creates a new SDK object with network model 1, the ip and auth, and the port parsed from
        /// the config. No SDK return code is checked here.
        /// </summary>
        public InnerRepSdk open()
        {
            InnerRepSdk innerRep = new InnerRepSdk();
            int port = 54999;
            if (!int.TryParse(this.port, out port))
                this.verboseERROR("Falha ao tentar definir porta: " + this.port + " (default: " + port.ToString() + ")");

            innerRep.DefineModeloRede(1);
            innerRep.DefineParametrosComunicacao(this.ip, this.auth);
            innerRep.DefinePortaComunicacao(port);

            return innerRep;
        }

        /// <summary>
        /// Collects events from currentNSR, up to the same limit of about 11 new entries as
        /// BrimenoREP. It returns -1 when a request fails, and otherwise an NSR that depends on how
        /// the loop ended.
        /// </summary>
        public override int GetEvents(JArray offs)
        {
            InnerRepSdk innerRep = this.open();
            int ret;
            int delay = 200;
            int status = 0;
            string line;
            bool endrep = false;
            int nsr = currentNSR;
            int i = 0, i2 = 0;
            int nsr_old = nsr;

            // The for-increment runs only when an iteration completes. If the loop ends on the
            // offs limit, nsr is one past the last line read. Each break leaves nsr at the last
            // NSR requested or read.
            for (nsr = currentNSR; !endrep && offs.Count <= 10; nsr++)
            {
                ret = innerRep.SolicitaRegistroDoNsr(nsr);
                if (ret != 0)
                {
                    this.verboseWARN(ret.ToString() + " Erro ao tentar recuperar nsr.");
                    return -1;
                }
                status = innerRep.RecebeStatusLeitura();
                i2 = 0;
                // Codes below 2 mean the read is still running. Polling waits at most 200 × 40 ms,
                // about 8 s.
                while (status < 2 && i2 < delay)
                {
                    System.Threading.Thread.Sleep(40);
                    status = innerRep.RecebeStatusLeitura();
                    i2++;
                }
                // i2 reaching the delay count means the status never moved past "running".
                if (i2 == delay)
                {
                    this.verboseWARN("Coleta timeout.");
                    break;
                }
                // Result 4 on the first NSR of the call is logged as an error. On a later NSR it
                // is taken as the end of the records. Any status 4 stops collection.
                if (status == 4)
                {
                    int res = innerRep.RecebeResultadoLeitura();
                    switch (res)
                    {
                    case 4:
                        // ERRO
                        if (nsr == nsr_old)
                            this.verboseWARN("ERRO");
                        else
                            endrep = true;
                        break;
                    }
                    break;
                }
                line = innerRep.LeLinhaDoRegistro();
                if (line != "" && line != null)
                {
                    JObject newoff = new JObject();
                    newoff.Add("afd", line);
                    // The NSR is stored as a string here, while BrimenoREP stores it as a number.
                    newoff.Add("nsr", int.Parse(line.Substring(0, 9)).ToString());
                    // The loop continues from the NSR printed in the line, so a device that skips
                    // numbers does not make the next request repeat or lag.
                    nsr = int.Parse(line.Substring(0, 9));
                    // Type "3" lines give only the PIS (characters 22-33). No date field is built
                    // here, unlike decodeAFD.
                    if (line[9] == '3')
                    {
                        // REP afd anotation
                        newoff.Add("pis", line.Substring(22, 12));
                        i++;
                    }
                    offs.Add(newoff);
                }
                // Status 3 marks the last record. Breaking here skips the increment, so nsr stays
                // at this line's NSR.
                if (status == 3)
                {
                    endrep = true;
                    break;
                }
            }
            innerRep.FinalizaLeitura();

            return nsr;
        }

        /// <summary>
        /// Sets a single "status" text. A nonzero paper request leaves info with no key added by
        /// this call. Printer 1 is checked first, so when both printers are out of paper only
        /// printer 1 is reported. A read of 0 means no paper.
        /// </summary>
        public override void GetInfo(JObject info)
        {
            InnerRepSdk innerRep = this.open();

            if (innerRep.SolicitaStatusPapel() != 0)
                return;
            if (innerRep.LeStatusImpressora1() == 0)
                info.Add("status", "Impressora 1 sem papel");
            else if (innerRep.LeStatusImpressora2() == 0)
                info.Add("status", "Impressora 2 sem papel");
            else
                info.Add("status", "Impressora 1 e 2 Ok");
        }

        /// <summary>
        /// Uses the same two-digit-year format as BrimenoREP.GetTime. Any nonzero request code
        /// gives DateTime.MinValue.
        /// </summary>
        public override DateTime GetTime()
        {
            InnerRepSdk innerRep = this.open();
            int status;
            status = innerRep.SolicitaRelogio();
            if (status != 0)
                return DateTime.MinValue;

            string time = innerRep.LeRelogio();

            DateTime dateValue = DateTime.ParseExact(time, "dd/MM/yy HH:mm:ss", new CultureInfo("pt-BR"));

            return dateValue;
        }

        /// <summary>
        /// Unlike BrimenoREP.SetTime, only SDK code 0 counts as success.
        /// </summary>
        public override bool SetTime(int diff)
        {
            InnerRepSdk innerRep = this.open();
            int status;
            status = innerRep.EnviaRelogioComIncremento(diff);
            if (status == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Per-user callback for Utils.jsonIter. pars must hold this device, the results array and
        /// the SDK object, in that order, as SendUsers builds them. It returns 0 on every path and
        /// increments count only when the SDK accepts the user.
        /// </summary>
        public static int sendUsersIter(JObject juser, object[] pars, ref int count)
        {
            BrimenoOld td = (BrimenoOld)pars[0];
            JArray results = (JArray)pars[1];
            InnerRepSdk inner = (InnerRepSdk)pars[2];
            string senha = "1234";
            bool testebio = false;

            // Stops at the first missing required key, with result 130, so a user missing several
            // keys gets one result.
            foreach (string k in new string[] {"nome", "pis", "cracha"})
            {
                if (juser.ContainsKey(k))
                    continue;
                td.AddResult(juser, results, 130);
                return 0;
            }
            // Only the text "1" enables the biometric check, while BrimenoREP enables it for
            // anything except "0".
            if (juser.ContainsKey("verificar_biometria") && juser.GetValue("verificar_biometria").ToString() == "1")
                testebio = true;
            if (juser.ContainsKey("senha"))
                senha = juser.GetValue("senha").ToString();
            string nome_ = juser.GetValue("nome").ToString();
            string nome;

            if (nome_.Length > 15)
                nome = nome_.Substring(0, 15);
            else
                nome = nome_;
            string pis = juser.GetValue("pis").ToString();
            string cracha = juser.GetValue("cracha").ToString();
            // The full name and the 15-character display name are both sent. The PIS is used as
            // given, without the 11-digit normalization BrimenoREP applies.
            int ret = inner.IncluiEmpregadoLista(nome_, pis, cracha, nome, false, senha, testebio);

            if (ret == 0)
            {
                td.AddResult(juser, results, 0);
                count++;
                return 0;
            }

            int res = BrimenoREP.GetResIncluirEmpregado(ret);
            td.AddResult(juser, results, res);
            return 0;
        }

        /// <summary>
        /// Reads a config value as text, or returns def when the key is absent.
        /// </summary>
        private string cfgValue(string key, string def)
        {
            return config.ContainsKey(key) ? config.GetValue(key).ToString() : def;
        }

        /// <summary>
        /// As acesso.Brimeno.sendList: clock and employer settings from the config (the same
        /// defaults), the list filled by sendUsersIter, then everything sent at once. Returns the
        /// number of users accepted, or the negated SDK code when sending fails.
        /// </summary>
        public override int SendUsers(JArray users, JArray results)
        {
            InnerRepSdk innerRep = this.open();
            int count = 0;
            // Device settings come first. A failure returns -1 before any user is queued.
            int ret = innerRep.ConfiguraInnerRep("---", cfgValue("senhacom", "123456"), cfgValue("senharel", "123456"),
                cfgValue("senhabio", "123456"), cfgValue("formato_barras", "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16"));
            if (ret != 0)
            {
                this.verboseFATAL("Erro em 'ConfiguraInnerRep': " + ret);
                return -1;
            }
            // Employer data is set next. A failure returns -2.
            ret = innerRep.ConfiguraEmpregador(cfgValue("razao", ""), cfgValue("cnpj", "72041049000101"), cfgValue("cei", "522068660101"), 1);
            if (ret != 0)
            {
                this.verboseFATAL("Erro em 'ConfiguraEmpregador': " + ret);
                return -2;
            }
            // Clears the SDK's local list, so only the users queued in this call are sent.
            innerRep.LimpaListaEmpregados();
            Utils.jsonIter(users, sendUsersIter, new object[] { this, results, innerRep }, ref count);
            // With no accepted users, nothing is sent and 0 is returned. Users that failed
            // validation already have their results.
            if (count < 1)
                return 0;
            ret = innerRep.EnviaConfiguracoes();
            if (ret != 0)
            {
                this.verboseFATAL("Erro ao tentar enviar empregados: " + ret);
                // The SDK code is negated, so a send failure always gives a negative return when
                // the code is positive.
                return ret * -1;
            }
            this.verboseINFO(count + " empregados cadastrados no equipamento.");
            return count;
        }

        /// <summary>
        /// Lists employees from the device. Each user gets one card entry, the barcode, in
        /// nro_cartao and a "verifica biometria" field. BrimenoREP's version returns three card
        /// entries instead.
        /// </summary>
        public override JArray GetUsers()
        {
            JArray users = new JArray();
            InnerRepSdk innerRep = this.open();
            if (innerRep == null)
                return users;

            innerRep.LimpaListaEmpregados();
            int status = innerRep.SolicitarDadosEmpregados();
            int count = innerRep.QuantidadeEmpregadosNoRep();
            for (int i = 0; i < count; i++)
            {
                JObject user = new JObject();
                JArray cards = new JArray();
                JObject bar = new JObject();
                JObject prox = new JObject();
                JObject teclado = new JObject();

                user.Add("nro_cartao", cards);
                // Selects employee i before the LeX reads that follow.
                innerRep.LeDadosEmpregados(i);
                user.Add("nome", innerRep.LeNome());
                user.Add("nome_exibicao", innerRep.LeNomeExibicao());
                user.Add("pis", innerRep.LePis());
                user.Add("senha", innerRep.LeSenha());
                user.Add("verifica biometria", innerRep.LeVerificarBiometria());
                bar.Add("nro", innerRep.LeCartao());

                cards.Add(bar);
                users.Add(user);
            }

            return users;
        }

        /// <summary>
        /// Returns 1 without contacting the device or adding results.
        /// </summary>
        public override int SendBio(JArray users, JArray results)
        {
            return 1;
        }

        /// <summary>
        /// Returns 0 and leaves users unchanged.
        /// </summary>
        public override int GetBio(JArray users)
        {
            return 0;
        }
    }
}

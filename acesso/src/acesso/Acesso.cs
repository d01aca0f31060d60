/*
 * Provides the shared groundwork for clock drivers: a table of command-line options with defaults,
 * logging filtered by a verbosity level, posting of events to a web server through native
 * connection calls, and upkeep of an employee list kept as JSON. makeOff turns one raw record into
 * a punch dictionary and sendOff posts a batch of them, while sendMessage and sendSingleMessage
 * post free-text messages; both senders build the connection from the WEBHOST, WEBPORT and WEBPATH
 * options. processList reads pending list files from the log directory, merges them over the saved
 * list keyed by pis, and deletes them, and saveListEmpregados writes a list back. Most instance
 * methods read ctx and opts, which this class never assigns, so a subclass must set both first.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace acesso
{
    /// <summary>
    /// Shared base for clock drivers: options, saved status, native HTTP and logging calls, and
    /// employee list merging.
    /// </summary>
    public abstract class Acesso : IfaceVerbose
    {
        /// <summary>
        /// Supplies codigo and nro for event fields, file names and log prefixes; no code in this
        /// class assigns it.
        /// </summary>
        protected AcessoContext ctx;

        /// <summary>
        /// Source of the WEBHOST, WEBPORT, WEBPATH, ONLINE and OFFLINE values used to build each
        /// connection; like ctx, it is left for a subclass to assign.
        /// </summary>
        protected Getopts opts;

        /// <summary>
        /// Every message that passes the verbose_in filter goes out through this call, and
        /// setVerbosity calls it directly so the level change is logged whatever the current
        /// verbosity.
        /// </summary>
        [DllImport("siin.dll")]
        protected static extern int verbose_base(string msg);

        /// <summary>
        /// sendOff and sendMessage use the connection calls in a fixed order: conn_create,
        /// conn_addParam, conn_execute, conn_get_content_length, then conn_close, with the reply
        /// pointer read as an ANSI string.
        /// </summary>
        [DllImport("siin.dll")]
        protected static extern IntPtr conn_execute(IntPtr conn);

        [DllImport("siin.dll")]
        protected static extern int conn_get_content_length(IntPtr conn);

        [DllImport("siin.dll")]
        protected static extern void conn_addParam(IntPtr conn, string key, string val);

        [DllImport("siin.dll")]
        protected static extern IntPtr conn_getData(IntPtr conn);
        [DllImport("siin.dll")]
        protected static extern int result_count(IntPtr rs);
        [DllImport("siin.dll")]
        protected static extern void result_close(IntPtr rs);
        [DllImport("siin.dll")]
        protected static extern IntPtr result_getErrParam(IntPtr rs, string param_name);

        [DllImport("siin.dll")]
        protected static extern IntPtr conn_create(string host, string port, string path);

        [DllImport("siin.dll")]
        protected static extern void conn_close(IntPtr conn);

        /// <summary>
        /// Returns a pointer to an ANSI string that MainHelp prints as the version.
        /// </summary>
        [DllImport("siin.dll")]
        protected static extern IntPtr siin_version();

        /// <summary>
        /// Highest level that verbose_in writes, on a scale from 1 (FATAL) to 5 (DEBUG); the
        /// default 4 matches the VERBOSITY option default.
        /// </summary>
        private uint verbosity = 4;

        protected Acesso()
        {
        }

        /// <summary>
        /// Each row is {name, default, description}; Getopts writes command-line values into this
        /// array.
        /// </summary>
        public static string[,] makeParams()
        {
            // A fresh array is built on each call, so values Getopts writes into one copy never
            // reach another caller; there are 19 rows, and MainHelp indexes them, so each row must
            // keep exactly three cells.
            string[,] p = {
                {"VERBOSITY", "4", "Nivel do LOG de 1 a 5 (default 4)"},
                {"WEBHOST", "webhost.example", "IP do Sistema zaldeRa."},
                {"WEBPORT", "443", "PORT (WEB) do Sistema zaldeRa."},
                {"WEBPATH", String.Empty, "diretorio do cliente."},
                {"ONLINE", "online.php", "PATH para envio de eventos."},
                {"OFFLINE", "offline.php", "PATH para o envio de arquivos OFFBKP."},
                {"TIMEDIFF", "0", "Diferenca em horas em relacao ao servidor. Ex: 1:-2,3:1  (Leitor nro 1 : -2 horas, nro 3: +1 hora)"},
                {"host", "127.0.0.1", "IP do relogio."},
                {"port", "51000", "Porta do relogio."},
                {"nro", "1", "Numero do relogio."},
                {"codigo", "0", "Codigo do relogio no sistema."},
                {"display", "zaldeRa", "Mensagem do display."},
                {"RAZAO", string.Empty, "Razao Social do empregador."},
                {"CNPJ", "72041049000101", "CNPJ do empregador."},
                {"CEI", "522068660101", "CEI do empregador."},
                {"FORMATO_BARRAS", "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16", "Configuracao do codigo de barras."},
                {"SENHACOM", "123456", "Senha de comunicacao."},
                {"SENHAREL", "123456", "Senha do relogio."},
                {"SENHABIO", "123456", "Senha biometria."}
            };
            return p;

        }
        /// <summary>
        /// Simple help generator.
        /// </summary>
        public static void MainHelp()
        {
            string[,] p = makeParams();
            Console.WriteLine("\nModulo zaldeRa - Brimeno");
            Console.WriteLine("Versao: {0}\n\nOnde:", Marshal.PtrToStringAnsi(siin_version()));

            // Length counts every cell, so dividing by 3 gives the number of rows.
            for (int i = 0; i < (p.Length / 3); i++)
            {
                // Only the name and description columns are printed; the defaults in column 1 are
                // not shown.
                Console.WriteLine("\t --{0} - {1}", p[i, 0], p[i, 2]);
            }
            Console.WriteLine("\nUso:\n\tBrimeno.exe --host <IP> --port <PORT>\n");
            Console.WriteLine("Exemplo:\n\tBrimeno.exe --host 192.168.0.200 --port 51000\n\n");

        }


        // Main API
        public void setVerbosity(uint v)
        {
            // Takes effect on the next verbose_in call; any uint is accepted, and 0 silences every
            // level because no level is below 1.
            verbosity = v;

            verbose_base("|ACESSO.Net| VERBOSITY=" + v);

        }


        /// <summary>
        /// Only records with type '3' at position 9 are turned into punches; everything else
        /// returns null. The timestamp field at 10..21 is DDMMYYYYhhmm and becomes "YYYY-MM-DD
        /// hh:mm:00", so "250320241530" gives "2024-03-25 15:30:00".
        /// </summary>
        protected Dictionary<string, string> makeOff(string data)
        {
            // Index 9 needs at least 10 characters, and the pis field ends at index 33, so a
            // type-3 record shorter than 34 characters throws ArgumentOutOfRangeException instead
            // of returning null.
            if (data[9] != '3')
            {
                return null;
            }
            Dictionary<string, string> objl = new Dictionary<string, string>();
            objl.Add("cod_leitor", ctx.codigo.ToString());
            objl.Add("sentido", "I");
            // Parsing the nine-digit sequence number drops its leading zeros, so "000001234"
            // becomes "1234"; a non-digit in that range throws FormatException.
            objl.Add("nsr", int.Parse(data.Substring(0, 9)).ToString());
            objl.Add("pis", data.Substring(22, 12));
            string s = data.Substring(10, 12);

            string y = s.Substring(4, 4);
            y += "-" + s.Substring(2, 2);
            y += "-" + s.Substring(0, 2);
            y += " " + s.Substring(8, 2);
            y += ":" + s.Substring(10, 2) + ":00";
            objl.Add("datahora", y);
            // The offline counter rises only for records that become punches, not for the ones
            // skipped above.
            ctx.incrementQtyOffline();
            return objl;

        }

        /// <summary>
        /// Returns true only when the server reply begins with "OK"; an empty batch is never
        /// posted.
        /// </summary>
        protected bool sendOff(List<Dictionary<string, string>> events)
        {

            string path, strret;
            bool ret = false;

            if (events.Count < 1)
            {
                return false;
            }
            // With the default empty WEBPATH the path still begins with the separator, giving
            // "/offline.php".
            path = opts.getValue("WEBPATH") + "/" + opts.getValue("OFFLINE");
            IntPtr conn = conn_create(opts.getValue("WEBHOST"), opts.getValue("WEBPORT"), path);

            verboseDEBUG(JsonConvert.SerializeObject(events));
            verboseDEBUG(opts.getValue("WEBHOST") + ":" + opts.getValue("WEBPORT") + "/" + path);

            // The whole batch goes in one form parameter named events, as a JSON array of the
            // dictionaries.
            conn_addParam(conn, "events", JsonConvert.SerializeObject(events));
            strret = Marshal.PtrToStringAnsi(conn_execute(conn));
 

            // The length check comes before Substring(0, 2), so a reply of two or more characters
            // is required before the prefix is compared.
            if(conn_get_content_length(conn) > 1)
            {
                if (strret.Substring(0, 2) == "OK")
                {
                    verboseDEBUG("'" + strret + "'");
                    ret = true;
                }
            }

            // The handle is closed whether or not the reply was accepted.
            conn_close(conn);
            return ret;
        }

        /// <summary>
        /// Turns each text into an event carrying the reader's codigo and nro, direction "I" and
        /// the text as descricao, keeping the input order.
        /// </summary>
        private List<Dictionary<string, string>> makeMessagePack(List<string> msgs)
        {
            List<Dictionary<string, string>> ret = new List<Dictionary<string, string>>();
            Dictionary<string, string> e;
            foreach (string ch in msgs)
            {
                e = new Dictionary<string, string>();
                e.Add("cod_leitor", ctx.codigo.ToString());
                e.Add("nro_leitor", ctx.nro.ToString());
                e.Add("sentido", "I");
                e.Add("descricao", ch);
                ret.Add(e);
            }
            return ret;
        }
        protected bool sendMessage(List<string> msgs)
        {
            // The pack is built before the null check, so a null list throws in makeMessagePack.
            List<Dictionary<string, string>> events = makeMessagePack(msgs);
            string path, strret, payload;
            bool ret = false;

            if (msgs == null || msgs.Count < 1)
            {
                return false;
            }
            // Uses the ONLINE path and the parameter name eventos, unlike sendOff's OFFLINE path
            // and events.
            path = opts.getValue("WEBPATH") + "/" + opts.getValue("ONLINE");
            IntPtr conn = conn_create(opts.getValue("WEBHOST"), opts.getValue("WEBPORT"), path);
            verboseDEBUG(opts.getValue("WEBHOST") + ":" + opts.getValue("WEBPORT") + "/" + path);
            payload = JsonConvert.SerializeObject(events);
            verboseDEBUG(payload);
            conn_addParam(conn, "eventos", payload);
            strret = Marshal.PtrToStringAnsi(conn_execute(conn));
            // Any reply longer than one character counts as delivered, unlike sendOff, which
            // requires "OK".
            if (conn_get_content_length(conn) > 1)
            {
                verboseDEBUG("'" + strret + "'");
                ret = true;
            }
            else
            {
                verboseWARN("Falha ao tentar enviar mensagem para o sistema: -->" + payload + "<--");
            }
            conn_close(conn);
            return ret;

        }
        /// <summary>
        /// A null msg still becomes one entry, whose descricao serializes as null.
        /// </summary>
        protected bool sendSingleMessage(string msg)
        {
            List<string> l = new List<string>();
            l.Add(msg);
            return sendMessage(l);
        }

        private string getListEmpregadosFilename()
        {
            char sep = Path.DirectorySeparatorChar;
            return "conf" + sep + "empregados_" + ctx.nro + ".json";

            
        }

        /// <summary>
        /// Any read or parse failure gives an empty list, so a bad file resets the saved employees.
        /// </summary>
        protected List<Dictionary<string, string>> loadListEmpregados()
        {

            string fullname = getListEmpregadosFilename();
            List<Dictionary<string, string>> ret;
            try
            {
                // The file must hold one JSON array of flat string maps, the shape that
                // saveListEmpregados writes.
                StreamReader sr = new StreamReader(fullname);
                string json = sr.ReadToEnd();
                sr.Close();
                ret = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json);
            }
            catch (Exception)
            {
                ret = new List<Dictionary<string, string>>();
            }
            return ret;

        }
        protected bool saveListEmpregados(List<Dictionary<string, string>> list)
        {
            string fullname = getListEmpregadosFilename();
            StreamWriter sw;
            bool ret = false;
            try
            {
                // Overwrites any existing file; only IOException is caught, so an
                // UnauthorizedAccessException, which does not derive from it, propagates to the
                // caller.
                sw = new StreamWriter(fullname);
                sw.WriteLine(JsonConvert.SerializeObject(list));
                sw.Close();
                ret = true;
                verboseINFO("Salva: '" + fullname + "'");

            }
            catch (IOException e)
            {
                verboseFATAL(e.Message);
            }
            return ret;
        }

        private  Dictionary<string, string> getEmpregadoPis(List<Dictionary<string, string>> list, string pis)
        {
            // A linear scan returns the first entry whose pis is equal by ordinal comparison; an
            // entry without a pis key throws KeyNotFoundException.
            foreach (Dictionary<string, string> emp in list)
            {
                if (emp["pis"] == pis)
                {
                    return emp;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the entry with the same pis; tipo_operacao "2" deletes without adding, and a
        /// missing key throws.
        /// </summary>
        protected void updateEmpregado(List<Dictionary<string, string>> list, Dictionary<string, string> emp_new)
        {

            Dictionary<string, string> emp_old = getEmpregadoPis(list, emp_new["pis"]);
            if (emp_old != null)
            {
                // Only the first match is removed, so any other entries already sharing that pis
                // stay.
                list.Remove(emp_old);
            }

            // For pis X with tipo_operacao "1", an old X entry is dropped and the new one is
            // appended at the end; with "2", X is only dropped.
            if (emp_new["tipo_operacao"] != "2")
            {
                list.Add(emp_new);
            }
        }
        /// <summary>
        /// Reads one object's flat string and integer fields; nested values are skipped, and a
        /// repeated key throws.
        /// </summary>
        private Dictionary<string, string> processListEmpregado(JsonTextReader reader)
        {
            // The reader must be on the object's StartObject token; the loop stops at this
            // object's own EndObject because nested objects and arrays are consumed whole by Skip,
            // and key keeps the last property name so the following value is stored under it.
            Dictionary<string, string> emp = new Dictionary<string, string>();

            string key = string.Empty;

            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndObject)
                {
                    break;
                }

                if (reader.TokenType == JsonToken.PropertyName)
                {
                    key = reader.Value.ToString();
                   
                }

                else if (reader.TokenType == JsonToken.String)
                {
                    emp.Add(key, reader.Value.ToString());
                  
                }
                else if (reader.TokenType == JsonToken.Integer)
                {
                    emp.Add(key, reader.Value.ToString());
             
                }
                else
                {
                    // Booleans, nulls and floats also land here; Skip leaves a scalar where it is,
                    // so such a property is simply dropped.
                    reader.Skip();
                }

              
            }
            return emp;
        }

        /// <summary>
        /// Returns null when the file is unreadable or is not a JSON array; otherwise the file
        /// merged into listEmps (the saved list when listEmps is null).
        /// </summary>
        private List<Dictionary<string, string>> processListFile(string fullname, List<Dictionary<string, string>> listEmps)
        {
            Dictionary<string, string> emp;
            JsonTextReader reader;
            string json;

            try
            {
                StreamReader sr = new StreamReader(fullname);
                json = sr.ReadToEnd();
                sr.Close();
            }
            catch (IOException)
            {
                return null;
            }
            StringReader str = new StringReader(json);

            reader = new JsonTextReader(str);
            if (reader == null) return null;
            // The first token must open an array; an object or an empty file returns null before
            // the saved list is loaded.
            reader.Read();

            if(reader.TokenType != JsonToken.StartArray)
            {
                return null;
            }
            if (listEmps == null)
            {
                // The saved list is loaded only when no earlier file has been merged, because
                // processList passes each result into the next call.
                listEmps = loadListEmpregados();
            }
            while (reader.Read())
            {
                // Top-level elements that are not objects are skipped whole; the closing EndArray
                // also arrives here, and the next Read then returns false.
                if(reader.TokenType != JsonToken.StartObject)
                {
                    reader.Skip();
                    continue;
                }

                emp = processListEmpregado(reader);
                // Entries merge in file order, so a later entry for the same pis replaces an
                // earlier one.
                updateEmpregado(listEmps, emp);
                
            }

            
            return listEmps;
        }

        /// <summary>
        /// Merges every log/list_&lt;nro&gt;_*.json file, each into the list merged so far
        /// (starting from the saved list), and deletes each one after it is processed.
        /// </summary>
        protected  List<Dictionary<string, string>> processList()
        {
            // Stays null until a file is merged, so the method returns null both when no matching
            // file exists and when the directory cannot be read.
            List<Dictionary<string, string>> listEmps = null;
            // For nro 2, a matching name is list_2_ followed by anything and ending in .json.
            string fname = "list_" + ctx.nro + "_" ,
                fext = ".json";

            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo("log");
                foreach(FileInfo fi in dirInfo.GetFiles())
                {
                    string fn = fi.Name;
                    if (!fn.StartsWith(fname) || !fn.EndsWith(fext))
                    {
                        continue;
                    }
                    verboseINFO("Processa '" + fn + "'.");
                    // A file that processListFile rejects leaves the merge so far unchanged, and
                    // it is still deleted on the next step.
                    listEmps = processListFile(fi.FullName, listEmps) ?? listEmps;
                    verboseINFO("Deleta '" + fn + "'.");
                    File.Delete(fi.FullName);

                  
                }
            }
            catch (DirectoryNotFoundException ex1)
            {
                verboseFATAL(ex1.Message);
                return null;
            }
            catch (IOException ex2)
            {
                verboseFATAL(ex2.Message);
                return null;
            }
            return listEmps;
        }



        // verbose api
        private int verbose_in(string msg, int level)
        {
            int ret = 0;
            // For a subclass this is the subclass name, for example "Brimeno".
            string name = base.GetType().Name;
            // Lower levels are more severe; a message is written when its level is at most the
            // verbosity, so 4 drops only DEBUG.
            if (verbosity >= level)
            {
                // The line reads |Type| (nro) msg; ctx must be set, or a message that passes the
                // filter throws NullReferenceException.
                ret = verbose_base("|" + name + "| (" + ctx.nro + ") " + msg);
            }
            return ret;
        }
        /// <summary>
        /// Each level wrapper returns the native call's result, or 0 when verbose_in filters the
        /// message out.
        /// </summary>
        public int verboseFATAL(string msg)
        {
            return (verbose_in(msg, 1));
        }

        public int verboseERROR(string msg)
        {
            return (verbose_in(msg, 2));
        }
        public int verboseWARN(string msg)
        {
            return (verbose_in(msg, 3));
        }
        public int verboseINFO(string msg)
        {
            return (verbose_in(msg, 4));
        }
        public int verboseDEBUG(string msg)
        {
            return (verbose_in(msg, 5));
        }
    }
}

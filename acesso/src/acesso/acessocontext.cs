/*
 * Holds one clock's runtime status and keeps it as JSON in log/status_<nro>.json, and keeps its
 * last sequence number as plain text in conf/<nro>.nsr. create rebuilds the status from disk and
 * overlays the connection options, and save writes every public field back with a fresh timestamp.
 * Each method that touches a file takes an Acesso only to log warnings through it, and reports an
 * IOException through its return value instead of throwing.
 */
using System;
using System.IO;

using System.Text;

using Newtonsoft.Json;

namespace acesso {
    public class AcessoContext
    {
        public int codigo;
        public int nro;
        public string host;
        public int port;
        public string display;
        /// <summary>
        /// Unix seconds, set on each save.
        /// </summary>
        public uint unixtime;
        public int qty_online;
        public int qty_offline;

        public int position;
        public string msg = "ONLINE";
        public string serial = String.Empty;

        public AcessoContext()
        {
        }

        /// <summary>
        /// Loads the saved status for clock nro, or starts empty if the file can't be read; the
        /// command-line connection values then always override the loaded ones.
        /// </summary>
        public static AcessoContext create(Getopts opts)
        {
            AcessoContext ret;


            // A non-numeric nro option throws FormatException before any file is read.
            int nro = int.Parse(opts.getValue("nro"));
            string fullname = getContextFilename(nro)
            ;
            StringBuilder sb = new StringBuilder();
            try
            {
                // Only IOException is caught; malformed JSON throws.
                StreamReader sr = new StreamReader(fullname);
                sb.Append(sr.ReadToEnd());
                sr.Close();
                ret = JsonConvert.DeserializeObject<AcessoContext>(sb.ToString());

            }
            catch (IOException)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a first run with no status file lands here and counters start at zero.
                ret = new AcessoContext();
                ret.nro = nro;
            }
            // Only these four fields are replaced; counters, position, msg, serial and nro keep
            // their saved values.
            ret.host = opts.getValue("host");
            ret.display = opts.getValue("display");
            ret.port = (int.Parse(opts.getValue("port")));
            ret.codigo = (int.Parse(opts.getValue("codigo")));
            return ret;
        }

        public static string getContextFilename(int nro)
        {

            char sep = Path.DirectorySeparatorChar;
            return "log" + sep + "status_" + nro + ".json";

        }



        public bool save(Acesso acesso)
        {
            StreamWriter sw;
            bool ret = false;
            // Every save stamps the current Unix time, which the watchdog reads.
            unixtime = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            try
            {
                // The file name comes from the current nro, so a context loaded from status_3.json
                // is saved back to it, replacing its contents.
                sw = new StreamWriter(getContextFilename(nro));
                sw.WriteLine(JsonConvert.SerializeObject(this));
                sw.Close();
                ret = true;

            }
            catch (IOException e)
            {
                acesso.verboseWARN(e.Message);
            }
            return ret;
        }

        private string getNSRFilename()
        {
            char sep = Path.DirectorySeparatorChar;
            return "conf" + sep + nro + ".nsr";
        }
        /// <summary>
        /// Returns -1 when the file can't be opened; unparsable text throws.
        /// </summary>
        public int readNSR(Acesso acesso)
        {
            string fullname = getNSRFilename();
            StreamReader sr;
            int ret = -1;

            try
            {


                sr = new StreamReader(fullname);
                string txt = sr.ReadLine();
                // A first line of "1234" gives 1234; an empty file makes ReadLine return null and
                // int.Parse throw, since that is not an IOException.
                ret = int.Parse(txt);
                sr.Close();

            }
            catch (IOException ex)
            {
                acesso.verboseWARN(ex.Message);
            }
            return ret;
        }

        public bool saveNSR(Acesso acesso, int nsr)
        {
            string fullname = getNSRFilename();
            StreamWriter sw;
            bool ret = false;

            try
            {
                sw = new StreamWriter(fullname);
                // Writes the number as one decimal line, the format readNSR parses back.
                sw.WriteLine("" + nsr);

                ret = true;
                sw.Close();

            }
            catch (IOException e)
            {
                acesso.verboseWARN(e.Message);
            }
            return ret;

        }

        public int incrementQtyOffline()
        {
            // Returns the count before the increment.
            return this.qty_offline++;
        }
    }
}

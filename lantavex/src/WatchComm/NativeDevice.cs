/*
 * Provides the shared pieces of the clock drivers: a helper that walks the objects of a JSON array
 * with a callback that can stop early, a table from result codes to messages, and the abstract
 * NativeDevice base. The base reads nsr, verbosity and codigo from the configuration when it is
 * built. It offers leveled logging that tags each line with the concrete class name and codigo. It
 * builds per-user result objects from a user's pis, codigo and cracha. Service.Dispatch creates a
 * subclass per message and calls one of its abstract operations.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace WatchComm
{
    /// <summary>
    /// Callback of Utils.jsonIter, called once per item of the array.
    /// </summary>
    public delegate int JsonIterFunc(JObject item, object[] context, ref int count);

    public static class Utils
    {
        /// <summary>
        /// Calls fn for each object of arr, passing context and count along; stops at the first
        /// non-zero return and gives it back.
        /// </summary>
        public static int jsonIter(JArray arr, JsonIterFunc fn, object[] context, ref int count)
        {
            // ret starts at 0, so an empty array, or one with no objects, returns 0 without
            // calling fn. Items that are not objects are skipped. count is passed by reference so
            // fn can add to it across items. Example: fn returns 0, 0, 5 for the first three
            // objects, so 5 comes back and the fourth object is never visited.
            int ret = 0;
            foreach (JToken item in arr)
            {
                if (!(item is JObject))
                    continue;
                ret = fn((JObject)item, context, ref count);
                if (ret != 0)
                    break;
            }
            return ret;
        }
    }

    /// <summary>
    /// Result codes given back for each user of a send.
    /// </summary>
    public static class Result
    {
        /// <summary>
        /// Codes missing from the table give "Erro desconhecido". The same codes are what AddResult
        /// stores as status.
        /// </summary>
        public static string GetMsg(int code)
        {
            switch (code)
            {
                case 0: return "OK";
                case 100: return "Parametro invalido";
                case 101: return "Caractere invalido no nome";
                case 121: return "Ja cadastrado";
                case 122: return "Cartao repetido";
                case 130: return "Campo obrigatorio ausente";
                case 140: return "Falha no comando de biometria";
                case 200: return "Base cheia";
                case 201: return "Limite de empregados";
                case 202: return "Base de biometria cheia";
                case 301: return "Usuario nao esta na base de biometria";
                case 302: return "Sem template para o modelo configurado";
                case 400: return "Template invalido";
                case 500: return "Erro de comunicacao";
                case 600: return "Falha ao incluir";
                case 601: return "Cartao invalido";
                case 602: return "Nome invalido";
                case 603: return "PIS invalido";
                case 604: return "Nada enviado";
                case 700: return "Falha ao excluir";
                case 1900: return "REP sem empregador";
                case 1901: return "CPF nao cadastrado";
                default: return "Erro desconhecido";
            }
        }
    }

    /// <summary>
    /// Base of the clock drivers, built from the device's JSON configuration.
    /// </summary>
    public abstract class NativeDevice
    {
        /// <summary>
        /// The constructor sets config only; ip and port are left for subclasses to fill.
        /// </summary>
        protected JObject config;
        protected string ip;
        protected string port;
        /// <summary>
        /// First NSR asked for by GetEvents: "nsr" of the configuration, 1 when absent.
        /// </summary>
        public int currentNSR = 1;
        /// <summary>
        /// With the default 4, FATAL through INFO are logged and DEBUG (level 5) is dropped.
        /// </summary>
        private int verbosity = 4;
        /// <summary>
        /// Appears in parentheses in every log line of this device.
        /// </summary>
        private string codigo = "0";

        protected NativeDevice(JObject c)
        {
            config = c;
            // Values go through ToString and int.Parse, so a non-numeric nsr or verbosity throws.
            // Built through Activator in Service, that exception arrives wrapped in
            // TargetInvocationException, which Dispatch unwraps.
            if (c.ContainsKey("nsr"))
                currentNSR = int.Parse(c.GetValue("nsr").ToString());
            if (c.ContainsKey("verbosity"))
                verbosity = int.Parse(c.GetValue("verbosity").ToString());
            if (c.ContainsKey("codigo"))
                codigo = c.GetValue("codigo").ToString();
        }

        // verbose api
        private int verbose_in(string msg, int level)
        {
            int ret = 0;
            // A message is logged when the configured verbosity is at least its level. Example:
            // verbosity 3 logs FATAL (1), ERROR (2) and WARN (3), while INFO and DEBUG return 0
            // without a native call.
            if (verbosity >= level)
            {
                // GetType gives the concrete driver class, so a line reads "|ClassName| (codigo)
                // msg". The unmanaged copy is freed right after the native call.
                IntPtr p = Marshal.StringToHGlobalAnsi("|" + GetType().Name + "| (" + codigo + ") " + msg);
                ret = lantavex.NativeLibrary.verbose_base(p);
                Marshal.FreeHGlobal(p);
            }
            return ret;
        }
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

        /// <summary>
        /// "msg (pis or codigo): text of status".
        /// </summary>
        protected string MakeResultMsg(JObject user, string msg, int status)
        {
            // pis wins over codigo. With neither, the null token concatenates as empty, giving
            // "msg (): OK". With pis 123 and status 122 the result is "msg (123): Cartao
            // repetido".
            JToken id = user.GetValue("pis") ?? user.GetValue("codigo");
            return msg + " (" + id + "): " + Result.GetMsg(status);
        }

        /// <summary>
        /// Appends {pis, codigo, cracha (those the user has), status, msg} to results.
        /// </summary>
        protected void AddResult(JObject user, JArray results, string msg, int status)
        {
            JObject res = new JObject();
            // Only the identifying keys the user has are copied, in the order pis, codigo, cracha,
            // followed by status and msg.
            foreach (string k in new string[] { "pis", "codigo", "cracha" })
                if (user.ContainsKey(k))
                    res.Add(k, user.GetValue(k));
            res.Add("status", status);
            res.Add("msg", msg);
            results.Add(res);
        }

        protected void AddResult(JObject user, JArray results, int status)
        {
            // Uses the table text of the code as msg.
            AddResult(user, results, Result.GetMsg(status), status);
        }

        /// <summary>
        /// Dispatch relies on these results: GetEvents fills offs and returns the code sent back,
        /// GetTime signals failure with DateTime.MinValue, and GetUsers with null. GetBio fills the
        /// array it is given, which Dispatch returns as the result.
        /// </summary>
        public abstract int GetEvents(JArray offs);
        public abstract void GetInfo(JObject info);
        public abstract DateTime GetTime();
        public abstract bool SetTime(int diff);
        public abstract int SendUsers(JArray users, JArray results);
        public abstract JArray GetUsers();
        public abstract int SendBio(JArray users, JArray results);
        public abstract int GetBio(JArray users);

        /// <summary>
        /// Drivers that do not override this answer setIP with -1.
        /// </summary>
        public virtual int SetIP(string newip)
        {
            return -1;
        }
    }
}

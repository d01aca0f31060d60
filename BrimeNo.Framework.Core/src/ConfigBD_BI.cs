/*
 * Builds the database connection settings from an INI-style file in the program's folder. Ler
 * first sets the Access defaults and then overwrites them with each key the file holds.
 * getInstance runs Ler once and keeps the result in a static field for every later call.
 * LerArquivoIni runs Ler again on each call and returns a plain ConfigBD_Entidade.
 */
using System;
using System.IO;

namespace BrimeNo.Framework.Core
{
    /// <summary>
    /// Reads the connection settings from ConfigBD.ini, beside the program (section [BD], lines
    /// "name=value" named as the properties of ConfigBD_Entidade). With no file, or for a name it
    /// does not hold: Access on DB\Rep.mdb under the working folder.
    /// </summary>
    public class ConfigBD_BI : ConfigBD_Entidade
    {
        private const string ARQUIVO_INI = "ConfigBD.ini";

        /// <summary>
        /// Filled on the first getInstance call and returned as is afterwards, so edits made to the
        /// file later are not seen through getInstance.
        /// </summary>
        private static ConfigBD_BI instancia;

        public static ConfigBD_BI getInstance()
        {
            if (instancia == null)
            {
                var config = new ConfigBD_BI();
                Ler(config);
                instancia = config;
            }
            return instancia;
        }

        public static ConfigBD_Entidade LerArquivoIni()
        {
            var config = new ConfigBD_Entidade();
            Ler(config);
            return config;
        }

        private static void Ler(ConfigBD_Entidade config)
        {
            // The defaults are set before the file check, so a missing file, or a file without
            // these keys, still gives Access on DB\Rep.mdb.
            config.tipoConexao = (int)TipoConexao.Access;
            config.caminhoDB = Path.Combine("DB", "Rep.mdb");

            // The file is looked up under the program's base directory, not the current working
            // directory.
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ARQUIVO_INI);
            if (!File.Exists(arquivo))
                return;

            foreach (string linha in File.ReadAllLines(arquivo))
            {
                int i = linha.IndexOf('=');
                // Skips lines with no '=' or a leading '=', and ';' comments. A section line such
                // as "[BD]" has no '=' and is skipped, so the section name is never checked.
                if (i <= 0 || linha.TrimStart().StartsWith(";"))
                    continue;

                string valor = linha.Substring(i + 1).Trim();
                // Keys are trimmed and matched without regard to case, and unknown keys are
                // ignored. The value is everything after the first '=', so "stringConexao=a=b"
                // keeps "a=b". A key that appears twice keeps its last value.
                switch (linha.Substring(0, i).Trim().ToLowerInvariant())
                {
                    // int.Parse throws on text that is not a number; the exception leaves Ler, and
                    // getInstance then leaves instancia null.
                    case "tipoconexao": config.tipoConexao = int.Parse(valor); break;
                    case "serverdb": config.serverDB = valor; break;
                    case "nomebd": config.NomeBD = valor; break;
                    case "userdb": config.userDB = valor; break;
                    case "passworddb": config.passwordDB = valor; break;
                    // An empty value gives port 0 rather than a parse error.
                    case "porta": config.Porta = valor.Length == 0 ? 0 : int.Parse(valor); break;
                    case "caminhodb": config.caminhoDB = valor; break;
                    case "stringconexao": config.StringConexao = valor; break;
                    // Only "1" or "true" in any case gives true; any other text gives false.
                    case "loadbalance": config.LoadBalance = valor == "1" || valor.ToLowerInvariant() == "true"; break;
                    case "utilizastringconexao": config.UtilizaStringConexao = valor == "1" || valor.ToLowerInvariant() == "true"; break;
                }
            }
        }
    }
}

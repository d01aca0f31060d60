using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace Brimeno.Tests.Da
{
    /// <summary>
    /// The data-layer tests change the settings file beside the program, so they run alone.
    /// </summary>
    [CollectionDefinition("Da", DisableParallelization = true)]
    public class ColecaoDa
    {
    }

    /// <summary>
    /// Points the settings (ConfigBD.ini) at a new database file in a fresh temp folder; the data
    /// layer creates it from its schema on first use. Dispose puts the shipped settings back.
    /// </summary>
    [Collection("Da")]
    public abstract class BancoTeste : IDisposable
    {
        private static readonly string Ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigBD.ini");
        private readonly string iniOriginal;
        protected readonly string Pasta = Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"));

        protected string Banco => Path.Combine(Pasta, "DB", "Rep.mdb");

        protected BancoTeste()
        {
            iniOriginal = File.Exists(Ini) ? File.ReadAllText(Ini) : null;
            Directory.CreateDirectory(Pasta);
            File.WriteAllText(Ini, "[BD]\ntipoConexao=0\ncaminhoDB=" + Banco + "\n");
        }

        /// <summary>
        /// Runs SQL straight on a SQLite file, for data no data-layer method writes.
        /// </summary>
        protected static void Executar(string arquivo, string sql)
        {
            using (var conexao = new SqliteConnection("Data Source=" + arquivo))
            {
                conexao.Open();
                using (var comando = new SqliteCommand(sql, conexao))
                    comando.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            if (iniOriginal != null)
                File.WriteAllText(Ini, iniOriginal);
            else
                File.Delete(Ini);
            Directory.Delete(Pasta, true);
        }
    }
}

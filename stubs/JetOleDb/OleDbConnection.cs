// Stand-in for System.Data.OleDb with the Jet (Access) provider, which Mono does not implement:
// the OleDb classes the data layer uses, handing the work on to a SQLite file through
// Mono.Data.Sqlite. Compiled into BrimeNo.GerenciadorRep.Da, where these types take the place of
// System.Data's (warning CS0436).
using System.Data;
using System.Data.Common;
using System.IO;
using BrimeNo.Framework.Core;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Connection to the file named by the connection string's Data Source. The database the
    /// settings name (ConfigBD_BI caminhoDB) is created from the schema script Rep.sql when
    /// missing; any other missing file fails to open, as with Jet.
    /// </summary>
    public class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        internal readonly SqliteConnection Sqlite = new SqliteConnection();

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The file the Data Source of an OLE DB connection string names, as a path of this system.
        /// </summary>
        internal static string ArquivoDe(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object fonte;
            return builder.TryGetValue("Data Source", out fonte) ? Caminho((string)fonte) : "";
        }

        private static string Caminho(string arquivo)
        {
            return arquivo.Replace('\\', Path.DirectorySeparatorChar);
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                Sqlite.ConnectionString = "Data Source=" + ArquivoDe(connectionString) + ";Version=3;FailIfMissing=True";
            }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return ArquivoDe(connectionString); } }
        public override string ServerVersion { get { return Sqlite.ServerVersion; } }
        public override ConnectionState State { get { return Sqlite.State; } }

        public override void Open()
        {
            string arquivo = DataSource;
            try
            {
                if (!File.Exists(arquivo) && Path.GetFullPath(arquivo) == Path.GetFullPath(Caminho(ConfigBD_BI.LerArquivoIni().caminhoDB)))
                    CriarBase(arquivo);
                Sqlite.Open();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }

        /// <summary>
        /// Creates the database file and runs the schema script (tables and seed rows) in it.
        /// </summary>
        private static void CriarBase(string arquivo)
        {
            string pasta = Path.GetDirectoryName(Path.GetFullPath(arquivo));
            Directory.CreateDirectory(pasta);
            string script;
            using (var leitor = new StreamReader(typeof(OleDbConnection).Assembly.GetManifestResourceStream("Rep.sql")))
                script = leitor.ReadToEnd();

            using (var conexao = new SqliteConnection("Data Source=" + arquivo + ";Version=3"))
            {
                conexao.Open();
                using (var comando = new SqliteCommand(script, conexao))
                    comando.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            Sqlite.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Sqlite.BeginTransaction();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Sqlite.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Error of the database, with the OLE DB HRESULT that Jet gives: DB_E_NOTABLE for an unknown
    /// table, DB_E_PARAMNOTOPTIONAL for an unknown column (Jet takes it for a parameter),
    /// DB_E_ERRORSINCOMMAND for other errors in the SQL text, E_FAIL for the rest.
    /// </summary>
    public class OleDbException : DbException
    {
        internal OleDbException(SqliteException ex) : base(ex.Message, Codigo(ex))
        {
        }

        private static int Codigo(SqliteException ex)
        {
            if (ex.ErrorCode != SQLiteErrorCode.Error)
                return unchecked((int)0x80004005);
            if (ex.Message.Contains("no such table"))
                return unchecked((int)0x80040E37);
            if (ex.Message.Contains("no such column"))
                return unchecked((int)0x80040E10);
            return unchecked((int)0x80040E14);
        }

        internal OleDbException(string message, int errorCode) : base(message, errorCode)
        {
        }
    }
}

// Stand-in for System.Data.OleDb (Jet provider) over SQLite: the command. See OleDbConnection.cs.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Command on an OleDbConnection. Parameters bind as with Jet: by position, one value per
    /// distinct @name in the order the names first appear in the text. The Jet/T-SQL forms that
    /// SQLite rejects are rewritten before the text runs (see Traduzir).
    /// </summary>
    public class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parametros = new OleDbParameterCollection();
        private OleDbConnection conexao;

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            conexao = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return conexao; } set { conexao = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parametros; } }
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Executar(c => new OleDbDataReader(c.ExecuteReader(behavior)));
        }

        public override int ExecuteNonQuery()
        {
            return Executar(c => c.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            return Executar(c => c.ExecuteScalar());
        }

        private T Executar<T>(Func<SqliteCommand, T> executar)
        {
            if (conexao == null || conexao.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized or is not open.");

            var nomes = new List<string>();
            string sql = Traduzir(CommandText ?? "", nomes);
            if (nomes.Count > parametros.Count)
                throw new OleDbException("No value given for one or more required parameters.", unchecked((int)0x80040E10));

            using (var comando = new SqliteCommand(sql, conexao.Sqlite, (SqliteTransaction)DbTransaction))
            {
                comando.CommandTimeout = CommandTimeout;
                for (int i = 0; i < nomes.Count; i++)
                    comando.Parameters.Add(new SqliteParameter("@p" + i, Valor(parametros[i].Value)));
                try
                {
                    return executar(comando);
                }
                catch (SqliteException ex)
                {
                    throw new OleDbException(ex);
                }
            }
        }

        /// <summary>
        /// Whole numbers (cards are decimals) are stored exactly as integers; the rest as given.
        /// </summary>
        private static object Valor(object valor)
        {
            if (valor is decimal && decimal.Truncate((decimal)valor) == (decimal)valor && Math.Abs((decimal)valor) <= long.MaxValue)
                return (long)(decimal)valor;
            if (valor is ulong && (ulong)valor <= long.MaxValue)
                return (long)(ulong)valor;
            return valor ?? DBNull.Value;
        }

        private static readonly Regex Literal = new Regex(@"('[^']*')+", RegexOptions.Compiled);
        private static readonly Regex Parametro = new Regex(@"@\w+", RegexOptions.Compiled);
        private static readonly Regex Top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Rewrites, outside quoted literals: @names into @p0, @p1... (one per distinct name, case
        /// ignored, listed in nomes); SELECT TOP n into LIMIT n at the end of that SELECT (a SELECT
        /// inside a UNION is wrapped as a subquery); ISNULL( into IFNULL(; dbo. prefixes away;
        /// DELETE * FROM / DELETE t FROM into DELETE FROM; Now() and GetDate() into the local time;
        /// SET IDENTITY_INSERT statements away.
        /// </summary>
        internal static string Traduzir(string sql, List<string> nomes)
        {
            var literais = new List<string>();
            string texto = Literal.Replace(sql, m => { literais.Add(m.Value); return "'" + (literais.Count - 1) + "'"; });

            texto = Parametro.Replace(texto, m =>
            {
                int i = nomes.FindIndex(n => string.Equals(n, m.Value, StringComparison.OrdinalIgnoreCase));
                if (i < 0)
                {
                    nomes.Add(m.Value);
                    i = nomes.Count - 1;
                }
                return "@p" + i;
            });
            texto = Regex.Replace(texto, @"\bSET\s+IDENTITY_INSERT\b[^;]*;?", "", RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, @"\bDELETE\s+(\*|\w+)\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
            texto = Regex.Replace(texto, @"\b(Now|GetDate)\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);

            Match top;
            while ((top = Top.Match(texto)).Success)
                texto = TrocarTop(texto, top);

            return Regex.Replace(texto, @"'(\d+)'", m => literais[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// Drops "TOP n" and puts "LIMIT n" where the SELECT ends: at the closing parenthesis of
        /// its level, a ';', a UNION or the end of the text.
        /// </summary>
        private static string TrocarTop(string texto, Match top)
        {
            int inicio = top.Index;
            int fim = top.Index + top.Length;
            int nivel = 0;
            int i = fim;
            for (; i < texto.Length; i++)
            {
                char c = texto[i];
                if (c == '(') nivel++;
                else if (c == ')' && nivel-- == 0) break;
                else if (c == ';' && nivel == 0) break;
                else if (nivel == 0 && string.Compare(texto, i, "UNION", 0, 5, StringComparison.OrdinalIgnoreCase) == 0
                         && (i == 0 || !char.IsLetterOrDigit(texto[i - 1]))) break;
            }

            bool emUniao = Regex.IsMatch(texto.Substring(i), @"^UNION\b", RegexOptions.IgnoreCase)
                           || Regex.IsMatch(texto.Substring(0, inicio), @"\bUNION(\s+ALL)?\s*$", RegexOptions.IgnoreCase);
            var sb = new StringBuilder(texto.Substring(0, inicio));
            if (emUniao) sb.Append("SELECT * FROM (");
            sb.Append("SELECT").Append(top.Groups[1].Value).Append(' ').Append(texto, fim, i - fim);
            sb.Append(" LIMIT ").Append(top.Groups[2].Value);
            if (emUniao) sb.Append(") ");
            else sb.Append(' ');
            sb.Append(texto.Substring(i));
            return sb.ToString();
        }
    }
}

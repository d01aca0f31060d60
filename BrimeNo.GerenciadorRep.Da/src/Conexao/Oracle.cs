/*
 * Provides the Oracle version of the database provider. It builds OracleConnection objects from a
 * ConfigBD_Entidade and rewrites query text before wrapping it in commands or data adapters.
 * Comando and DataAdapter both pass the query through PrepararParaOracle. That method uppercases
 * the text, swaps '@' parameter markers for ':', drops square brackets and turns TOP n into a
 * ROWNUM filter through VerificaTop and BuscarWhere. The Parametro methods make the same '@' to
 * ':' swap on parameter names. The remaining members return fixed Oracle SQL fragments or table
 * DDL, or pass schema updates to AtualizaBaseOracle.
 */
using System;
using BrimeNo.Framework.Core;
using System.Data.OracleClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    public class Oracle : AbstractProvedor
    {

        /// <summary>
        /// Copies the settings into the inherited properties and returns an OracleConnection that
        /// has only its connection string set; this method makes no Open call. A port of 0 is
        /// replaced by 1521 before the string is built.
        /// </summary>
        public override DbConnection Conexao(ConfigBD_Entidade configBD)
        {
            Servidor = configBD.serverDB;
            NomeBanco = configBD.NomeBD;
            Usuario = configBD.userDB;
            Porta = configBD.Porta;
            Senha = configBD.passwordDB;
            LoadBalance = configBD.LoadBalance;

            DbConnection conn = new OracleConnection();
            var stringConn = "";
            if (Porta == 0)
            {
                Porta = 1521;
            }
            // With UtilizaStringConexao, the stored string is used as given and the credentials
            // are appended. For example, "Data Source=X" becomes "Data Source=X;User
            // Id=u;Password=p;".
            if (configBD.UtilizaStringConexao)
            {
                stringConn = configBD.StringConexao + String.Format(";User Id={0};Password={1};", Usuario, Senha);
            }
            else
            {
                // Otherwise a full descriptor is built from host, port and service name, and
                // LoadBalance adds (LOAD_BALANCE=on) inside the address part.
                stringConn =
               string.Format(
                   "Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})" + ((LoadBalance) ? "(LOAD_BALANCE=on)" : "") + ")(CONNECT_DATA=(SERVICE_NAME={2}))); User Id={3};Password={4};", Servidor, Porta,
                   NomeBanco, Usuario, Senha);
            }

            
            conn.ConnectionString = stringConn;

            var connx = (OracleConnection)conn;
            return conn;
        }

        /// <summary>
        /// Applies the full rewrite, then turns "ADD COLUMN" into "ADD", because Oracle's ALTER
        /// TABLE ... ADD takes no COLUMN keyword.
        /// </summary>
        public override DbCommand Comando(string query)
        {
            query = PrepararParaOracle(query);            
            return new OracleCommand(query.Replace("ADD COLUMN","ADD"));
        }
        /// <summary>
        /// Skips PrepararParaOracle, so case, '@' markers, brackets and TOP are left as given. Only
        /// the case-sensitive "ADD COLUMN" replacement is applied.
        /// </summary>
        public override DbCommand ComandoSemUpper(string query)
        {
            return new OracleCommand(query.Replace("ADD COLUMN", "ADD"));
        }

        /// <summary>
        /// Turns "TOP n" into a ROWNUM filter. For example, "SELECT TOP 5 A FROM T ORDER BY A"
        /// becomes "SELECT * FROM (SELECT A FROM T ORDER BY A) WHERE ROWNUM &lt;= 5". Without ORDER BY
        /// the ROWNUM filter is placed before GROUP; with ORDER BY the sorted query is wrapped, so
        /// rows are limited after sorting. The whole query is matched as text, so a "TOP n " inside
        /// a literal also triggers this rewrite.
        /// </summary>
        private string VerificaTop(string query)
        {

            // Because the text is uppercased here, the result comes back uppercase even when no
            // TOP is found. The regex needs a space after the number, so a "TOP 5" at the very end
            // of the text does not match.
            var query2 = query.ToUpper();
            var topMatch = Regex.Match(query2, @"\bTOP \d+ ");
            if (topMatch.Success)
            {
                var indicetop = topMatch.Index;
                // indspace1 is the space after TOP and indspace2 the space after the number, so
                // substring holds the row count. For "SELECT TOP 5 A FROM T" these are 10 and 12,
                // and the count is "5".
                var indspace1 = query2.IndexOf(' ', indicetop + 1);
                var indspace2 = query2.IndexOf(' ', indspace1 + 1);
                var substring = query2.Substring(indspace1, indspace2 - indspace1);
                substring = substring.Trim();
                // Removes the "TOP n" text wherever it occurs, so the example becomes "SELECT  A
                // FROM T".
                query2 = query2.Replace(query2.Substring(indicetop, indspace2 - indicetop), "");
                var txtwhere = "";
                // Uses AND when the outer query already has a WHERE, and WHERE otherwise.
                if (BuscarWhere(query2))
                {
                   txtwhere = " And ROWNUM <= " + substring;
                }
                else
                {
                    txtwhere = " Where ROWNUM <= " + substring;
                }

                var group = "";

                // Everything from the first GROUP onward is cut off. A "GROUP BY ... ORDER BY"
                // tail therefore lands wholly in group, and the ORDER search below only sees the
                // text before GROUP.
                if (query2.Contains("GROUP"))
                {
                    indicetop = query2.IndexOf("GROUP");
                    group = query2.Substring(indicetop, query2.Length - indicetop);
                    query2 = query2.Substring(0, indicetop);
                }

                var order = "";
                if (query2.Contains("ORDER"))
                {
                    indicetop = query2.IndexOf("ORDER");
                    order = query2.Substring(indicetop, query2.Length - indicetop);
                    query2 = query2.Substring(0, indicetop);
                }

                // Testing group + order finds an ORDER BY in either piece. The sorted query is
                // then wrapped so ROWNUM limits rows after sorting, and txtwhere is not used.
                query2 = (group + order).Contains("ORDER BY")
                    ? "SELECT * FROM (" + query2 + " " + group + " " + order + ") WHERE ROWNUM <= " + substring
                    : query2 + " " + txtwhere + " " + group + " " + order;

            }
            return query2;
        }

        /// <summary>
        /// Reports whether a WHERE applies to the outer query. For a UNION only the text after the
        /// last ')' is searched, so "SELECT A FROM (... WHERE X=1 UNION ...) T" gives false;
        /// without UNION the whole text is searched. Both branches test textoFinal for WHERE.
        /// </summary>
        private static bool BuscarWhere(string retorno)
        {
            var retorno2 = false;
            string textoFinal;
            var posicaoUnion = 0;
            if (retorno.Contains("UNION"))
            {
                // LastIndexOf gives -1 when there is no ')', and clamping that to 0 makes the
                // whole text the searched tail.
                posicaoUnion = retorno.LastIndexOf(")");
                posicaoUnion = posicaoUnion <= 0 ? 0 : posicaoUnion;

                textoFinal = retorno.Substring(posicaoUnion);
            }
            else
            {
                textoFinal = retorno;
            }
            if (retorno.Substring(posicaoUnion, 1) == ")")
            {

                if (textoFinal.Contains("WHERE"))
                {
                    retorno2 = true;
                }
            }
            else if (textoFinal.Contains("WHERE"))
            {
                retorno2 = true;
            }
            return retorno2;
        }

        public override DbParameter Parametro()
        {
            return new OracleParameter();
        }

        /// <summary>
        /// Only '@' is swapped for ':'; the name keeps its case.
        /// </summary>
        public override DbParameter Parametro(string parameterName, object value)
        {
            parameterName = parameterName.Replace('@', ':');
            return new OracleParameter(parameterName, value);
        }

        public override DbParameter ParametroString(string parameterName, string value, int tamanho)
        {
            // The name is uppercased so it matches the markers PrepararParaOracle produces when it
            // uppercases the whole query.
            parameterName = parameterName.ToUpper();
            parameterName = parameterName.Replace('@', ':');
            return new OracleParameter(parameterName, OracleType.NVarChar
                , tamanho) { Value = value };
        }

        public override DbDataAdapter DataAdapter(string query, DbConnection conexao)
        {
            // This replacement runs before uppercasing, while the literal still has its original
            // case, and drops the accent from this one literal.
            query = query.Replace("'Nome não cadastrado.'", "'Nome nao cadastrado.'");
            query = PrepararParaOracle(query);
            // conexao must be an OracleConnection, or the cast throws InvalidCastException.
            return new OracleDataAdapter(query, (OracleConnection)conexao);
        }

        private string PrepararParaOracle(string query)
        {
            query =
                query.ToUpper();
            query = query.Replace('@', ':');
            query = query.Replace("[", "");
            query = query.Replace("]", "");
            query = VerificaTop(query);

            // After the uppercasing above, this puts the one pattern "%BIO%" back into the mixed
            // case "%Bio%".
            query = query.Replace("%BIO%", "%Bio%");
            return query;
        }

        /// <summary>
        /// The trigger name is the trimmed table name plus "_seq_tr". For example, " Rep " gives
        /// "ALTER TRIGGER Rep_seq_tr ENABLE".
        /// </summary>
        public override string HabilitarAutonumeracao(string tabela)
        {
            return "ALTER TRIGGER " + tabela.Trim() + "_seq_tr ENABLE";
        }

        public override string DesabilitarAutonumeracao(string tabela)
        {
            return "ALTER TRIGGER " + tabela.Trim() + "_seq_tr DISABLE";
        }


        /// <summary>
        /// Builds the DDL for ColetaAFD: the same columns as CriarTabelaRepAfd plus RepID, and no
        /// primary key.
        /// </summary>
        public override string CriarTabelaColetaAFD()
        {
            StringBuilder
                WQuery = new StringBuilder();
            WQuery.Append("        CREATE TABLE ColetaAFD ");
            WQuery.Append("                (NSR NUMBER(10) NOT NULL, ");
            WQuery.Append("                           dataRegistro VARCHAR2(10) NOT NULL, ");
            WQuery.Append("                tipoRegistro NUMBER(10) NOT NULL, ");
            WQuery.Append("                dadosRegistro VARCHAR2(350 BYTE), ");
            WQuery.Append("                processado NUMBER(1) NULL, ");
            WQuery.Append("                RepID NUMBER(10) NOT NULL, ");
            WQuery.Append("                CPFResponsavel VARCHAR2(20) NULL ");
            WQuery.Append("                ) ");
            return WQuery.ToString();
        }

        /// <summary>
        /// The primary key on NSR is named by appending "NSR_pk" to nome, so "Rep1" gives
        /// Rep1NSR_pk.
        /// </summary>
        public override string CriarTabelaRepAfd(string nome)
        {
            StringBuilder
                 WQuery = new StringBuilder();
            WQuery.Append("        CREATE TABLE " + nome + " ");
            WQuery.Append("        (NSR NUMBER(10) NOT NULL, ");
            WQuery.Append("        dataRegistro VARCHAR2(10) NOT NULL, ");
            WQuery.Append("        tipoRegistro NUMBER(10) NOT NULL, ");
            WQuery.Append("        dadosRegistro VARCHAR2(350) NULL, ");
            WQuery.Append("        processado NUMBER(1), ");
            WQuery.Append("        CPFResponsavel VARCHAR2(20) NULL, ");
            WQuery.Append("        CONSTRAINT " + nome + "NSR_pk PRIMARY KEY (NSR )) ");
            return WQuery.ToString();
        }

        public override DbParameter ParametroDecimal(string parameterName, object value)
        {
            parameterName = parameterName.Replace('@', ':');
            return new OracleParameter(parameterName, OracleType.Number, 18)
                {Value = value};
        }

        public override string DataBancoDedados()
        {
            return "SELECT SYSDATE FROM dual";
        }

        /// <summary>
        /// Returns campo unchanged; tabela is not used.
        /// </summary>
        public override string OrderByInUnion(string tabela, string campo)
        {
            return campo;
        }

        public override DbParameter ParametroData(string parameterName, DateTime value)
        {
            return new OracleParameter(parameterName.Replace('@', ':'), OracleType.DateTime) {Value = value};
        }

        public override DbParameter ParametroInteiro(string parameterName, int value)
        {
            return new OracleParameter(parameterName.Replace('@', ':'), OracleType.Number) { Value = value };
        }

        public override DbParameter ParametroString(string parameterName, string value)
        {
            parameterName = parameterName.ToUpper();
            parameterName = parameterName.Replace('@', ':');
            return new OracleParameter(parameterName, OracleType.NVarChar) {Value = value};
        }

        /// <summary>
        /// Subtracting one Oracle date from another yields days, so multiplying by 24 * 60 gives
        /// minutes. A field half a day old yields 720.
        /// </summary>
        public override string DiferencaEntreDatas(string campoData)
        {
            return " (((SELECT SYSDATE FROM dual) - " + campoData + " ) * 24 * 60) ";
        }

        /// <summary>
        /// Calls Atualiza and then AtualizaVersao on one AtualizaBaseOracle instance, passing the
        /// same version to both.
        /// </summary>
        public override void AtualizarBanco(string versao)
        {
            var base1 = new AtualizarBase.AtualizaBaseOracle();
            base1.Atualiza(versao);
            base1.AtualizaVersao(versao);
        }

        public override void AtualizarBancoDriver(string versao)
        {
            var base1 = new AtualizarBase.AtualizaBaseOracle();
            base1.AtualizaDriver(versao);
            base1.AtualizaVersaoDriver(versao);
        }
    }
}

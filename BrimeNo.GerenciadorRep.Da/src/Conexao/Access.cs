/*
 * Implements the provider contract for a Jet OLE DB database file, turning the shared
 * configuration into an OleDb connection and producing commands, parameters, adapters and
 * Jet-specific SQL fragments. Conexao copies the configuration into the inherited fields, but only
 * the file path goes into the connection string. Commands keep the query text as written, while
 * data adapters upper-case it first. Schema and driver upgrades are passed to AtualizaBaseAccess,
 * which applies the update before recording the version.
 */
using System;
using System.Data;
using System.Data.OleDb;
using BrimeNo.Framework.Core;
using System.Text;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    /// <summary>
    /// Access (Jet OLE DB) provider. SQL is passed through mostly as written, and parameters bind
    /// by position.
    /// </summary>
    class Access : AbstractProvedor
    {


        public Access()
	    {

        }

        /// <summary>
        /// The returned connection is not opened here, so callers must open it. Server, port, user
        /// and password are stored on the base class but do not reach this connection string.
        /// </summary>
        public override DbConnection Conexao(ConfigBD_Entidade configBD)
        {
            Servidor = configBD.serverDB;
            NomeBanco = configBD.NomeBD;
            // The user is taken from NomeBD, not userDB. The Jet connection string below uses no
            // user name.
            Usuario = configBD.NomeBD;
            Porta = configBD.Porta;
            Senha = configBD.passwordDB;
            CaminhoDB = configBD.caminhoDB;

            var conexaoAccess = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                        "Persist Security Info=True;" +
                        "Jet OLEDB:Database " +
                        "Password=<ACCESS_DB_PASSWORD>;" +
                        "Data Source=" + CaminhoDB; 
            return new OleDbConnection {ConnectionString = conexaoAccess};
        }

        public override DbCommand Comando(string query)
        {
            // The timeout is 500 seconds for every Access command.
            return new OleDbCommand(query) {CommandType = CommandType.Text, CommandTimeout = 500 };
        }

        public override DbParameter Parametro()
        {
            return new OleDbParameter();
        }

        public override DbParameter Parametro(string parameterName, object value)
        {
            // The name is kept as given, '@' included, unlike the Oracle provider, which rewrites
            // it to ':'.
            return new OleDbParameter(parameterName, value);
        }

        public override DbParameter ParametroString(string parameterName, string value, int tamanho)
        {
            // A size of 1 maps to fixed-length Char, and any other size maps to VarChar.
            return new OleDbParameter(parameterName, (tamanho == 1 ? OleDbType.Char : OleDbType.VarChar)
                , tamanho) { Value = value };
        }

        public override DbDataAdapter DataAdapter(string query, DbConnection conexao)
        {
            // The whole text is upper-cased here, string literals included, whereas Comando passes
            // the query through unchanged.
            return new OleDbDataAdapter(query.ToUpper(), (OleDbConnection)conexao);
        }

        /// <summary>
        /// Jet needs no trigger toggling, so an empty statement is returned. Callers should skip
        /// running it.
        /// </summary>
        public override string HabilitarAutonumeracao(string tabela)
        {
            return "";
        }
        public override string DesabilitarAutonumeracao(string tabela)
        {
            return "";
        }

        public override string CriarTabelaColetaAFD()
        {
            var WQuery = new StringBuilder();

            // The collection table has no primary key, and rows are told apart by RepID together
            // with NSR. In Jet DDL, LONGTEXT is a Memo column and YESNO is a boolean.
            WQuery.Append("CREATE TABLE ColetaAFD ");
            WQuery.Append(" (  NSR INT NOT NULL, ");
            WQuery.Append("    dataRegistro VARCHAR(10) NOT NULL, ");
            WQuery.Append("    tipoRegistro INT NOT NULL, ");
            WQuery.Append("    dadosRegistro LONGTEXT NULL, ");
            WQuery.Append("    processado YESNO NULL, ");
            WQuery.Append("    RepID INT NOT NULL, ");
            WQuery.Append("    CPFResponsavel VARCHAR(20)NULL ");
            WQuery.Append(" )");
            return WQuery.ToString();
        }


        public override string CriarTabelaRepAfd(string nome)
        {
            var query = new StringBuilder();

            // The name is concatenated unquoted, so it must already be a valid Jet table name.
            // Unlike ColetaAFD, this table has no RepID column, and NSR is its primary key, so
            // inserting an NSR twice fails.
            query.Append("CREATE TABLE " + nome);
            query.Append(" (NSR INT PRIMARY KEY NOT NULL,");
            query.Append(" dataRegistro VARCHAR(10) NOT NULL,");
            query.Append(" tipoRegistro INT NOT NULL,");
            query.Append(" dadosRegistro LONGTEXT NULL,");
            query.Append(" processado YESNO NULL,");
            query.Append(" CPFResponsavel VARCHAR(20)NULL)");

            return query.ToString();
        }

        public override DbParameter ParametroDecimal(string parameterName, object value)
        {
            // The constructor infers a type from value, and setting DbType afterwards forces it to
            // Decimal.
            return new OleDbParameter(parameterName, value)
            {DbType = DbType.Decimal};
        }

        public override string DataBancoDedados()
        {
            return "Select now() ";
        }

        public override string OrderByInUnion(string tabela, string campo)
        {
            // Access needs ORDER BY in a UNION qualified with the table name, while Oracle takes
            // the bare column.
            return tabela + "." + campo;
        }

        public override DbParameter ParametroData(string parameterName, DateTime value)
        {
           return new OleDbParameter(parameterName, OleDbType.Date) { Value = value };
        }

        public override DbParameter ParametroInteiro(string parameterName, int value)
        {
            // The int is bound as OleDbType.Numeric rather than an integer type.
            return new OleDbParameter(parameterName, OleDbType.Numeric) { Value = value };
        }

        public override DbParameter ParametroString(string parameterName, string value)
        {
            return new OleDbParameter(parameterName, OleDbType.VarChar) { Value = value};
        }

        public override string DiferencaEntreDatas(string campoData)
        {
            // The 'n' interval counts minutes, and the result is positive when campoData lies in
            // the past. For example, a field holding 10:00 read at 10:30 gives 30. campoData is
            // inserted as raw SQL, so it may be a column or an expression.
            return " DateDiff('n', " + campoData + " , Now()) ";
        }

        public override void AtualizarBanco(string versao)
        {
            // AtualizaVersao runs only after Atualiza returns. If the update throws, the stored
            // version stays unchanged.
            var base1 = new AtualizarBase.AtualizaBaseAccess();
            base1.Atualiza(versao);
            base1.AtualizaVersao(versao);
        }

        public override void AtualizarBancoDriver(string versao)
        {
            // The driver version is recorded only after AtualizaDriver completes, matching the
            // order used in AtualizarBanco.
            var base1 = new AtualizarBase.AtualizaBaseAccess();
            base1.AtualizaDriver(versao);
            base1.AtualizaVersaoDriver(versao);
        }

        /// <summary>
        /// Comando never changes case, so the two methods behave the same here.
        /// </summary>
        public override DbCommand ComandoSemUpper(string query)
        {
           return Comando(query);
        }
    }
}

/*
 * Implements AbstractProvedor for SQL Server. Callers get a closed SqlConnection, SqlCommand and
 * SqlDataAdapter objects, SqlParameter instances with a fixed SQL type, and ready-made T-SQL text
 * for identity inserts, table creation, server time and minute differences. Conexao stores the
 * connection settings in inherited members that later calls such as the IDENTITY_INSERT builders
 * depend on, so it has to be called first. Version upgrades delegate to AtualizaBaseSQL, which
 * applies the changes before recording the version.
 */
namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    using BrimeNo.Framework.Core;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Text;

    public class SqlServer : AbstractProvedor
    {
        public override DbConnection Conexao(ConfigBD_Entidade configBD)
        {
            DbConnection conexao = new SqlConnection();
            Servidor = configBD.serverDB;
            NomeBanco = configBD.NomeBD;
            Usuario = configBD.userDB;
            Porta = configBD.Porta;
            Senha = configBD.passwordDB;

            // Cria a string de conexão
            String strConexao = "";
            // Windows authentication is used when the user name is the empty string. Otherwise the
            // user id and password go into the string as given.
            if (!Usuario.Equals(""))
            {
                strConexao = string.Format(
                "Data Source={0}; Initial Catalog={1};User id={2};Password={3};",
                Servidor, NomeBanco, Usuario, Senha);
            }
            else
            {
                strConexao = string.Format(
                "Data Source={0}; Initial Catalog={1};Integrated Security=SSPI;",
                Servidor, NomeBanco);
            }
            // Atribui a string a conexão
            conexao.ConnectionString = strConexao;
            return conexao;
        }

        public override DbCommand Comando(string query)
        {
            // Rewrites ADD COLUMN to ADD, the form that T-SQL ALTER TABLE accepts. A lowercase
            // "add column" is left untouched because Replace is case-sensitive.
            return new SqlCommand(query.Replace("ADD COLUMN", "ADD"));
        }

        public override DbParameter Parametro()
        {
            return new SqlParameter();
        }

        public override DbParameter Parametro(string parameterName, object value)
        {
            return new SqlParameter(parameterName, value);
        }

        public override DbParameter ParametroString(string parameterName, string value, int tamanho)
        {
            // VarChar sends non-Unicode text, and the declared size is fixed by tamanho instead of
            // being taken from the value.
            var _parametro = new SqlParameter(parameterName, SqlDbType.VarChar, tamanho)
                                 {
                                     Value = value
                                 };
            return _parametro;          
        }

        public override DbDataAdapter DataAdapter(string query, DbConnection conexao)
        {
            return new SqlDataAdapter(query, (SqlConnection)conexao);
        }

        public override string HabilitarAutonumeracao(string tabela)
        {
            // Turning IDENTITY_INSERT OFF returns the table to server-generated identity values.
            // The database name comes from the NomeBanco set in Conexao.
            return "SET IDENTITY_INSERT [" + NomeBanco + "].[dbo].[" + tabela + "] OFF";
        }

        public override string DesabilitarAutonumeracao(string tabela)
        {
            // SET options are session-scoped, so this must run on the same connection as the
            // inserts that supply explicit identity values.
            return "SET IDENTITY_INSERT [" + NomeBanco + "].[dbo].[" + tabela + "] ON";
        }

        public override string CriarTabelaColetaAFD()
        {
            StringBuilder query = new StringBuilder();
            // In the ColetaAFD schema, dataRegistro is a 10-character VARCHAR, dadosRegistro uses
            // the TEXT type, and no primary key is declared.
            query.Append("CREATE TABLE dbo.ColetaAFD ");
            query.Append(" (  NSR INT NOT NULL, ");
            query.Append("    dataRegistro VARCHAR(10) NOT NULL, ");	
            query.Append("    tipoRegistro INT NOT NULL, ");
            query.Append("    dadosRegistro Text NULL, ");
            query.Append("    processado BIT NULL, ");
            query.Append("    RepID INT NOT NULL, ");
            query.Append("    CPFResponsavel NVARCHAR(20) NULL");
            query.Append(" )");

            return query.ToString();            
        }

        public override string CriarTabelaRepAfd(string nome)
        {
            StringBuilder query = new StringBuilder();
            // The table has the same columns as ColetaAFD except RepID, with NSR as primary key,
            // so duplicate NSR values are rejected.
            query.Append("CREATE TABLE dbo." + nome);
            query.Append(" (NSR INT PRIMARY KEY NOT NULL,");
            query.Append(" dataRegistro VARCHAR(10) NOT NULL,");
            query.Append(" tipoRegistro INT NOT NULL,");
            query.Append(" dadosRegistro TEXT NULL,");
            query.Append(" processado bit NULL,");
            query.Append(" CPFResponsavel NVARCHAR(20) NULL)");

            return query.ToString();
        }

        public override DbParameter ParametroDecimal(string parameterName, object value)
        {
            // The value is passed as object, and the type is forced to Decimal afterwards.
            return new SqlParameter(parameterName, value)
                       {
                           DbType = DbType.Decimal
                       };
        }

        public override string DataBancoDedados()
        {
            // Returns query text, not a value. Running it yields the server's clock rather than
            // the client's.
            return "SELECT GETDATE() ";
        }

        public override string OrderByInUnion(string tabela, string campo)
        {
            // Qualifies the column with its table. For example, ("REP", "NSR") gives REP.NSR.
            return tabela + "." + campo;
        }

        public override DbParameter ParametroData(string parameterName, DateTime value)
        {
            var parData = new SqlParameter(parameterName, SqlDbType.DateTime);
            // DateTime.MinValue (year 1) is outside the range of SQL Server datetime, which starts
            // in 1753, so it is replaced with 1900-01-01.
            if (value == DateTime.MinValue)
            {
                parData.Value = new DateTime(1900, 1, 1);                
            }
            else
            {
                parData.Value = value;
            }

            return parData;
        }

        public override DbParameter ParametroInteiro(string parameterName, int value)
        {
          return  new SqlParameter(parameterName, SqlDbType.Int)
                       {
                           Value = value
                       };
        }

        public override DbParameter ParametroString(string parameterName, string value)
        {
            // No size is given, so SqlClient infers it from the length of the value.
            return new SqlParameter(parameterName, SqlDbType.VarChar)
            {
                Value = value
            };
        }

        public override string DiferencaEntreDatas(string campoData)
        {
            // Returns an expression to embed in SQL. For example, campoData "X" gives "
            // DateDiff(minute, X , getDate()) ".
            return " DateDiff(minute, " + campoData + " , getDate()) ";
        }

        public override void AtualizarBanco(string versao)
        {
            var _atualizarBaseSQL = new AtualizarBase.AtualizaBaseSQL();
            _atualizarBaseSQL.Atualiza(versao);
            _atualizarBaseSQL.AtualizaVersao(versao);
        }

        public override void AtualizarBancoDriver(string versao)
        {
            var _atualizarBaseSQL = new AtualizarBase.AtualizaBaseSQL();
            // Driver updates run before the driver version is stored, so a failed update leaves
            // the stored version unchanged.
            _atualizarBaseSQL.AtualizaDriver(versao);
            _atualizarBaseSQL.AtualizaVersaoDriver(versao);
        }

        public override DbCommand ComandoSemUpper(string query)
        {
            // Comando does no upper-casing either, so this returns the same command, including the
            // ADD COLUMN rewrite.
            return this.Comando(query);
        }
    }
}

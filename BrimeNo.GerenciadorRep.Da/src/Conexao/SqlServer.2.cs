/*
 * Supplies the SQL Server flavour of the AbstractProvedor operations. It builds an unopened
 * SqlConnection from a ConfigBD_Entidade, wraps SQL text in SqlCommand and SqlDataAdapter objects,
 * creates typed SqlParameter values, and returns T-SQL fragments and CREATE TABLE scripts as plain
 * strings. Conexao copies the configuration into the inherited Servidor, NomeBanco, Usuario, Porta
 * and Senha members, and the identity-insert statements read NomeBanco back, so Conexao must run
 * before those are built. Schema upgrades are handed to AtualizaBaseSQL.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BrimeNo.Framework.Core;
using System.Data.Common;
using BrimeNo.Framework.Core.DAL;
using BrimeNo.GerenciadorRep.Da.AtualizarBase;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    public class SqlServer : AbstractProvedor
    {
         public override System.Data.Common.DbConnection Conexao(BrimeNo.Framework.Core.ConfigBD_Entidade configBD)
        {
            DbConnection result = new SqlConnection();

            Servidor = configBD.serverDB;
            NomeBanco = configBD.NomeBD;
            Usuario = configBD.userDB;
            Porta = configBD.Porta;
            Senha = configBD.passwordDB;

            String strConexao = "";

            // An empty user name selects Windows authentication (Integrated Security=SSPI), and
            // any other value logs in with the SQL user and password. Usuario must not be null,
            // since Equals is called on it.
            if (!Usuario.Equals(""))
            {
                strConexao = string.Format("Data Source={0}; Initial Catalog={1};User id={2};Password={3};", Servidor, NomeBanco, Usuario, Senha);
            }
            else
            {
                strConexao = string.Format("Data Source={0}; Initial Catalog={1};Integrated Security=SSPI;", Servidor, NomeBanco);

            }
            // Only the connection string is set, so the connection is returned closed and the
            // caller opens it.
            result.ConnectionString = strConexao;

            return result;
        }

        public override DbCommand Comando(string query)
        {
            // T-SQL ALTER TABLE takes ADD without the COLUMN keyword, so scripts written with ADD
            // COLUMN are rewritten: "ALTER TABLE REP ADD COLUMN X INT" becomes "ALTER TABLE REP
            // ADD X INT". The match is case-sensitive, and the command is created with no
            // connection attached.
            DbCommand result = new SqlCommand(query.Replace("ADD COLUMN", "ADD"));
            return result;
        }

        public override DbParameter Parametro()
        {
            SqlParameter result = new SqlParameter();
            return result;
        }

        public override DbParameter Parametro(string parameterName, object value)
        {
            SqlParameter result = new SqlParameter(parameterName, value);
            return result;
        }

        public override DbParameter ParametroString(string parameterName, string value , int tamanho)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, tamanho) { Value = value }; 
        }

        public override DbDataAdapter DataAdapter(string query, DbConnection conexao)
        {
            query.ToUpper();
            // Because of the cast, any connection that is not a SqlConnection throws
            // InvalidCastException here.
            DbDataAdapter result = new SqlDataAdapter(query, (System.Data.SqlClient.SqlConnection)conexao);
            return result;
        }

        public override string HabilitarAutonumeracao(string tabela)
        {
            // With IDENTITY_INSERT OFF the server generates identity values itself again. For
            // NomeBanco "Rep" and tabela "Empregado" the text is SET IDENTITY_INSERT
            // [Rep].[dbo].[Empregado] OFF.
            string result = "SET IDENTITY_INSERT [" + NomeBanco + "].[dbo].[" + tabela + "] OFF";
            return result;
        }

        public override string DesabilitarAutonumeracao(string tabela)
        {
            // ON lets explicit values be inserted into the table's identity column, and SQL Server
            // allows this for only one table per session at a time.
            string result = "SET IDENTITY_INSERT [" + NomeBanco + "].[dbo].[" + tabela + "] ON";
            return result;
        }

        public override string CriarTabelaColetaAFD()
        {
            StringBuilder result = new StringBuilder();

            result.Append("CREATE TABLE dbo.ColetaAFD ");
            // NSR is not a key here and RepID is added, so the same NSR can be stored more than
            // once.
            result.Append(" (  NSR INT NOT NULL, ");
            result.Append("    dataRegistro VARCHAR(10) NOT NULL, ");
            result.Append("    tipoRegistro INT NOT NULL, ");
            result.Append("    dadosRegistro Text NULL, ");
            result.Append("    processado BIT NULL, ");
            result.Append("    RepID INT NOT NULL, ");
            result.Append("    CPFResponsavel NVARCHAR(20) NULL");
            result.Append(" )");
            return result.ToString();
        }

        public override string CriarTabelaRepAfd(string nome)
        {
            StringBuilder result = new StringBuilder();

            // The table name is appended as given. For example, nome "Rep5" yields CREATE TABLE
            // dbo.Rep5 (NSR INT PRIMARY KEY NOT NULL, ...
            result.Append("CREATE TABLE dbo." + nome);
            result.Append(" (NSR INT PRIMARY KEY NOT NULL,");
            result.Append(" dataRegistro VARCHAR(10) NOT NULL,");
            result.Append(" tipoRegistro INT NOT NULL,");
            result.Append(" dadosRegistro TEXT NULL,");
            result.Append(" processado bit NULL,");
            result.Append(" CPFResponsavel NVARCHAR(20) NULL)");
            return result.ToString();
        }

        public override DbParameter ParametroDecimal(string parameterName, object value)
        {
            return new SqlParameter(parameterName, value) { DbType = DbType.Decimal };
        }

        public override string DataBancoDedados()
        {
            return "SELECT GETDATE() ";            
        }

        public override string OrderByInUnion(string tabela, string campo)
        {
            return tabela + "." + campo;
        }

        public override DbParameter ParametroData(string parameterName, DateTime value)
        {
            SqlParameter sqlpar = new SqlParameter(parameterName, SqlDbType.DateTime);
            // SQL Server datetime cannot hold years before 1753, so DateTime.MinValue is sent as
            // 1900-01-01 instead.
            if (value == DateTime.MinValue)
                sqlpar.Value = new DateTime(1900, 1, 1);
            else sqlpar.Value = value;
            return sqlpar;
        }

        public override DbParameter ParametroInteiro(string parameterName, int value)
        {
            return new SqlParameter(parameterName, SqlDbType.Int) { Value = value };
        }

        public override DbParameter ParametroString(string parameterName, string value)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar) { Value = value };
        }

        public override string DiferencaEntreDatas(string campoData)
        {
            // DATEDIFF counts minute boundaries from the column value to the server clock, so a
            // value in the past gives a positive number.
            return " DateDiff(minute, " + campoData + " , getDate()) ";
        }

        public override void AtualizarBanco(string versao)
        {
            AtualizaBaseSQL atuDBSql = new AtualizaBaseSQL();
            // Atualiza runs before AtualizaVersao, so if it throws, the new version is not
            // recorded.
            atuDBSql.Atualiza(versao);
            atuDBSql.AtualizaVersao(versao); 
        }

        public override void AtualizarBancoDriver(string versao)
        {
            AtualizaBaseSQL atuDBSql = new AtualizaBaseSQL();
            atuDBSql.AtualizaDriver(versao);
            atuDBSql.AtualizaVersaoDriver(versao);
        }

        public override DbCommand ComandoSemUpper(string query)
        {
            return Comando(query);
        }
    }
}

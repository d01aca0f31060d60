/*
 * Builds provider-specific parameters, runs SQL and manages transactions on top of the ConexaoDao
 * singleton and its Provedor. Each instance holds its own connection and optional transaction. A
 * thread-static pair, the list transaction, lets every instance on one thread share a single
 * connection and transaction. ObterConexaoEmUso picks the list pair when one is open and the
 * instance pair otherwise; ExecuteDataReader, ExecuteNonQuery and RetornaDataTable all go through
 * it and close the connection afterwards only when no transaction is in use. The list transaction
 * must be started with IniciarTransacaoDaLista and ended with ComitarTransacaoDaLista or
 * CancelarTransacaoDaLista on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.Framework.Core;
using System.Data.SqlClient;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    public class AcessoBanco
    {
        /// <summary>
        /// Instance connection taken from ConexaoDao in the constructor; it is used whenever the
        /// thread has no list transaction open.
        /// </summary>
        private DbConnection conexao;
        /// <summary>
        /// Set by IniciarTransacao and cleared by ComitarTransacao or CancelarTransacao; while
        /// null, statements run without a transaction and the connection is closed after each call.
        /// </summary>
        private DbTransaction transacao;
        /// <summary>
        /// ThreadStatic gives each thread its own copy, so the list connection and transaction are
        /// shared by all instances on one thread but are never seen by another thread.
        /// </summary>
        [ThreadStatic]
        private static DbConnection conexaoLista;
        [ThreadStatic]
        private static DbTransaction transacaoLista;

        public ConfigBD_Entidade configBD { get; set; }

        /// <summary>
        /// The constructor does not open the connection itself; the execution methods open it
        /// whenever its state is not Open.
        /// </summary>
        public AcessoBanco()
        {
            configBD = new ConfigBD_Entidade();
            configBD = ConfigBD_BI.getInstance();
            conexao = ConexaoDao.getInstance().Conexao();
        }

        protected void TratarOleExcepTion(OleDbException ex)
        {
            // The two listed codes are neither tagged nor passed to the policy, so the method
            // returns without throwing. Any other code gets the database error message and goes to
            // the "Politica Da" policy, whose return value decides whether the exception is
            // rethrown.
            if (ex.ErrorCode != -2147217887 && ex.ErrorCode != -2147217900)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                // Data.Add throws on a duplicate key, so an exception that already carries
                // "mensagem" cannot pass through this or TratarExceptionBase again.
                ex.Data.Add("mensagem", mensagem);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same flow as TratarOleExcepTion for any exception, with the unexpected-error message and
        /// no exempted codes.
        /// </summary>
        protected void TratarExceptionBase(Exception ex)
        {

            var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
            ex.Data.Add("mensagem", mensagem);

            if (ExceptionPolicy.HandleException(ex, "Politica Da"))
            {
                throw ex;
            }
        }

        /// <summary>
        /// Names are uppercased before the provider builds the parameter, so "nome" and "NOME" give
        /// the same name. A null conteudo becomes DBNull.Value so the column receives SQL NULL.
        /// </summary>
        protected DbParameter ValidaString(string campo, string conteudo, int tamanho)
        {
            campo = campo.ToUpper();
            var p = ConexaoDao.getInstance().Provedor.ParametroString(campo, conteudo, tamanho);

            if (conteudo == null)
            {
                p.Value = DBNull.Value;
                return p;
            }

            p.Value = conteudo;

            return p;
        }

        protected DbParameter ValidaString(string campo, string conteudo)
        {
            campo = campo.ToUpper();
            var p = ConexaoDao.getInstance().Provedor.ParametroString(campo, conteudo);

            if (conteudo == null)
            {
                p.Value = DBNull.Value;
                return p;
            }

            p.Value = conteudo;

            return p;
        }

        protected DbParameter ValidaDecimal(string campo, object conteudo)
        {
            campo = campo.ToUpper();
            var p = ConexaoDao.getInstance().Provedor.ParametroDecimal(campo, conteudo);

            // Unlike the string helpers, a null decimal is sent as 0, not as NULL.
            if (conteudo == null)
            {
                p.Value = 0;
                return p;
            }

            p.Value = conteudo;
            return p;
        }

        protected DbParameter ValidaInteiro(string campo, int conteudo)
        {
            campo = campo.ToUpper();
            return ConexaoDao.getInstance().Provedor.ParametroInteiro(campo, conteudo);
        }

        /// <summary>
        /// The value is assigned as given, with no DBNull mapping; the overload below also sets
        /// Size to limite.
        /// </summary>
        protected DbParameter ValidaObjeto(string campo, object conteudo)
        {
            campo = campo.ToUpper();
            var p = ConexaoDao.getInstance().Provedor.Parametro(campo, conteudo);
            p.Value = conteudo;
            return p;
        }

        protected DbParameter ValidaObjeto(string campo, object conteudo, int limite)
        {
            campo = campo. ToUpper();
            var p = ConexaoDao.getInstance().Provedor.Parametro(campo, conteudo);
            p.Value = conteudo;
            p.Size = limite;
            return p;
        }

        protected DbParameter ValidaBIT(string campo, bool conteudo)
        {
            campo = campo.ToUpper();
            DbParameter p = ConexaoDao.getInstance().Provedor.Parametro(campo, conteudo);

            // DbType is forced to Boolean, whatever the provider inferred from conteudo.
            p.DbType = DbType.Boolean;
            p.Value = (bool?)conteudo;
            return p;
        }

        protected DbParameter ValidaSmallInt(string campo, int conteudo)
        {
            // Unlike the other helpers, this one does not uppercase the name. short.MinValue
            // (-32768) marks a missing value and becomes DBNull; any other int is sent with DbType
            // Int16.
            DbParameter p = ConexaoDao.getInstance().Provedor.Parametro(campo, conteudo);

            p.DbType = DbType.Int16;

            if (conteudo == short.MinValue)
            {
                p.Value = DBNull.Value;
            }
            else
            {

                p.Value = conteudo;
            }

            return p;
        }

        protected DbParameter ValidaData(string campo, DateTime conteudo)
        {
            campo = campo.ToUpper();
            return ConexaoDao.getInstance().Provedor.ParametroData(campo, conteudo);
        }

        protected DbParameter ValidaTime(string campo ,TimeSpan conteudo)
        {
            campo = campo.ToUpper();
            var p = ConexaoDao.getInstance().Provedor.Parametro(campo, conteudo);
            // TimeSpan.MinValue marks a missing time and becomes DBNull.
            p.DbType = DbType.Time;
            if (conteudo == TimeSpan.MinValue)
            {
                p.Value = DBNull.Value;
            }
            else
            {
                p.Value = conteudo;
            }
            return p;
        }

        protected Boolean VeriricaExistencia(string sql)
        {
            // True when the query returns at least one row. It uses the provider's command
            // directly rather than ObterConexaoEmUso. Any exception, including one from a
            // malformed query, gives false, the same result as no rows.
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                using (DbDataReader dr = comando.ExecuteReader())
                {
                    return dr.Read();
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        protected string Sonumeros(string texto)
        {
            // Keeps only the characters 0 to 9, in order, by comparing each one-character
            // substring with the ten digit strings. "12.345-6" gives "123456"; null or a string
            // with no digits gives "".
            string soNumeros = "";

            if (texto == null)
            {
                return "";
            }

            for (int y = 0; y < texto.Length; y++)
            {
                string letra = texto.Substring(y, 1);
                for (int x = 0; x <= 9; x++)
                {
                    if (letra.Equals(x.ToString()))
                    {
                        soNumeros += letra;
                    }
                }
            }

            return soNumeros;
        }

        protected int RetornaNumero(string valor)
        {
            try
            {
                // A leading '-' is kept as the sign before non-digits are stripped, so "-12a3"
                // gives -123, while a '-' further in is dropped ("1-2" gives 12). Empty, null or
                // digit-free input gives 0, and a value too large for Int32 makes Convert throw,
                // which the catch turns into 0.
                if (valor != null && valor.Length > 0)
                {
                    string sinal = "";
                    if (valor.Substring(0, 1).Equals("-"))
                    {
                        sinal = "-";
                    }

                    valor = Sonumeros(valor);
                    if (valor.Equals(""))
                    {
                        return 0;
                    }

                    return Convert.ToInt32(sinal + valor);
                }

                return 0;
            }
            catch
            {
                return 0;
            }
        }

        protected long RetornaNumeroLong(string valor)
        {
            try
            {
                // Same parsing as RetornaNumero, but into Int64. A null valor throws on Length,
                // and the catch returns 0.
                if (valor.Length > 0)
                {
                    string sinal = "";
                    if (valor.Substring(0, 1).Equals("-"))
                    {
                        sinal = "-";
                    }

                    valor = Sonumeros(valor);
                    if (valor.Equals(""))
                    {
                        return 0;
                    }

                    return Convert.ToInt64(sinal + valor);
                }

                return 0;
            }
            catch
            {
                return 0;
            }

        }

        protected TimeSpan ConverterStringHorario(string txt)
        {
            // txt must contain a ':', or sValores[1] throws. In each part, spaces become zeros and
            // a part shorter than two characters gets zeros appended on the right before
            // RetornaNumero parses it. "08:30" gives 8 hours 30 minutes. Seconds are always 0, and
            // any third part is ignored.
            string[] sValores = txt.Split(':');
            return new TimeSpan(RetornaNumero(sValores[0].Replace(' ','0').PadRight(2,'0')),
                                RetornaNumero(sValores[1].Replace(' ', '0').PadRight(2, '0')),
                                0);
        }


        public static bool EmTransacaoDaLista
        {
            get { return transacaoLista != null; }
        }

        public static bool IniciarTransacaoDaLista()
        {

            // A second call while a list transaction is open returns true and reuses it without
            // nesting, so a single Comitar or Cancelar ends it for every caller on the thread.
            if (transacaoLista != null)
                return true;

            DbConnection conexao = null;
            try
            {
                // The list uses its own connection from ConexaoDao, separate from each instance's
                // conexao; a null connection means nothing is started.
                conexao = ConexaoDao.getInstance().ConexaoTransacaoLista();
                if (conexao == null)
                    return false;

                conexao.Open();
                transacaoLista = conexao.BeginTransaction();
                conexaoLista = conexao;
                return true;
            }
            catch (Exception)
            {
                // On failure both fields are reset and the connection is closed, so
                // EmTransacaoDaLista stays false.
                transacaoLista = null;
                conexaoLista = null;
                FecharConexaoLista(conexao);
                return false;
            }
        }

        public static bool ComitarTransacaoDaLista()
        {

            // The fields are copied and cleared before the commit. Even when the commit fails, the
            // thread goes back to instance connections, and a repeated call returns false.
            DbTransaction transacao = transacaoLista;
            DbConnection conexao = conexaoLista;
            transacaoLista = null;
            conexaoLista = null;

            if (transacao == null)
                return false;

            try
            {
                // A transaction with no Connection has already ended, for example after a
                // rollback, so false is returned without a commit; the finally still closes the
                // connection.
                if (transacao.Connection == null)
                    return false;

                transacao.Commit();
                return true;
            }
            catch (Exception)
            {
                // A failed commit is followed by a best-effort rollback whose own errors are
                // ignored; the caller sees only false.
                try
                {
                    transacao.Rollback();
                }
                catch
                {
                }

                return false;
            }
            finally
            {
                FecharConexaoLista(conexao);
            }
        }

        public static void CancelarTransacaoDaLista()
        {

            // Same clear-first order as ComitarTransacaoDaLista. Called with no list transaction
            // open, it only clears the already-null fields.
            DbTransaction transacao = transacaoLista;
            DbConnection conexao = conexaoLista;
            transacaoLista = null;
            conexaoLista = null;

            try
            {
                try
                {
                    if (transacao != null && transacao.Connection != null)
                        transacao.Rollback();
                }
                catch
                {
                }
            }
            finally
            {
                FecharConexaoLista(conexao);
            }
        }

        private static void FecharConexaoLista(DbConnection conexao)
        {
            try
            {
                // Accepts null or already-closed connections and ignores errors from Close, so the
                // finally blocks that call it do not replace the transaction methods' results.
                if (conexao != null && conexao.State != ConnectionState.Closed)
                    conexao.Close();
            }
            catch
            {
            }
        }

        private void ObterConexaoEmUso(out DbConnection conexaoUso, out DbTransaction transacaoUso)
        {
            // The thread's list transaction takes priority, so while one is open every instance on
            // the thread runs its statements on the list connection and ignores its own transacao.
            if (transacaoLista != null)
            {
                conexaoUso = conexaoLista;
                transacaoUso = transacaoLista;
            }
            else
            {
                conexaoUso = conexao;
                transacaoUso = transacao;
            }
        }

        public DbTransaction IniciarTransacao()
        {
            try
            {
                // Any failure, whether opening the connection or beginning the transaction,
                // returns null instead of throwing, so callers must check for null.
                if (conexao.State != ConnectionState.Open)
                {
                    conexao.Open();
                }

                transacao = conexao.BeginTransaction();

                return transacao;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Stores trans as given without beginning a transaction; a later ComitarTransacao or
        /// CancelarTransacao on this instance commits or rolls it back and closes this instance's
        /// connection.
        /// </summary>
        public DbTransaction IniciarTransacao(DbTransaction trans)
        {
            try
            {
                if (conexao.State != ConnectionState.Open)
                {
                    conexao.Open();
                }

                transacao = trans;

                return transacao;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public void ComitarTransacao()
        {
            try
            {
                // With no transaction this does nothing and leaves the connection as it is. After
                // a commit the field is cleared before Close, so an error from Close is rethrown
                // without a rollback attempt.
                if (transacao != null)
                {
                    if (transacao.Connection != null)
                        transacao.Commit();

                    transacao = null;

                    if (conexao.State == ConnectionState.Open)
                    {
                        conexao.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // transacao is still set only if Commit itself threw; the transaction is then
                // rolled back and the connection closed before the rethrow.
                if (transacao != null)
                {
                    CancelarTransacao();
                }

                throw;
            }
        }

        /// <summary>
        /// All exceptions are swallowed, so callers get no sign that a rollback failed.
        /// </summary>
        public void CancelarTransacao()
        {
            try
            {
                if (transacao != null)
                {
                    if (transacao.Connection != null)
                        transacao.Rollback();

                    transacao = null;

                    if (conexao.State == ConnectionState.Open)
                    {
                        conexao.Close();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        protected Int32 RetornarPrimeiroCampo(DbCommand comando)
        {
            Int32 retorno = 0;

            // Outside a transaction, closing this reader also closes the connection. Only column 0
            // of the first row is read: no rows or a NULL gives 0, and a COUNT(*) of 5 gives 5.
            DbDataReader dr = ExecuteDataReader(comando);

            if (dr.Read())
            {
                if (dr.GetValue(0) != DBNull.Value)
                    retorno = Convert.ToInt32(dr.GetValue(0));

                
            }

            dr.Close();
            dr.Dispose();
            dr = null;

            return retorno;
        }

        protected DataTable RetornaDataTable(string query,
                                             List<DbParameter> parametros)
        {

            DbConnection conexaoUso;
            DbTransaction transacaoUso;
            ObterConexaoEmUso(out conexaoUso, out transacaoUso);

            if (conexaoUso.State != ConnectionState.Open)
                conexaoUso.Open();

            var table = new DataTable();
            // parametros must not be null, because ToArray would throw; pass an empty list when
            // there are no parameters.
            using (DbDataAdapter dataadapter = ConexaoDao.getInstance().Provedor.DataAdapter(query, conexaoUso))
            {
                dataadapter.SelectCommand.Parameters.AddRange(parametros.ToArray());
                dataadapter.SelectCommand.Transaction = transacaoUso;

                try
                {
                    // Fill errors are ignored, so a failing query returns an empty or partly
                    // filled table that looks like a valid result.
                    dataadapter.Fill(table);
                }
                catch
                {
                }

            }

            // The connection stays open while a transaction uses it, because closing it would end
            // that transaction before its commit.
            if (transacaoUso == null)
                conexaoUso.Close();

            return table;
        }

        protected int DesabilitarAutonumeracao(string tabela)
        {
            return ExecutarQuery(ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao(tabela));
        }

        private int ExecutarQuery(string autonumeracao)
        {
            int retorno;

            // An empty string from the provider means there is nothing to toggle and gives 0
            // without touching the database. Otherwise the statement runs through ExecuteNonQuery
            // and joins any transaction in use.
            if (!autonumeracao.Equals(""))
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(autonumeracao))
                {
                    retorno = ExecuteNonQuery(comando);
                }
            }
            else
            {
                return 0;
            }

            return retorno;
        }

        protected int HabilitarAutonumeracao(string tabela)
        {
            return ExecutarQuery(ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao(tabela));
        }

        protected string ConectionString()
        {
            // Reads the string from a connection obtained again from ConexaoDao, not from the
            // conexao field.
            return ConexaoDao.getInstance().Conexao().ConnectionString;
        }

        public DbDataReader ExecuteDataReader(DbCommand comando)
        {
            DbDataReader dr = null;

            DbConnection conexaoUso;
            DbTransaction transacaoUso;
            ObterConexaoEmUso(out conexaoUso, out transacaoUso);

            if (conexaoUso.State != ConnectionState.Open)
                conexaoUso.Open();

            // Every command is forced to text, a 500-second timeout and the connection and
            // transaction in use, overwriting what the caller set.
            comando.CommandType = CommandType.Text;
            comando.CommandTimeout = 500;
            comando.Connection = conexaoUso;
            comando.Transaction = transacaoUso;

            // Inside a transaction the reader must leave the connection open for later statements
            // and the commit. Outside one, CloseConnection ties the connection to the reader, so
            // the caller must close the returned reader. Exceptions here are not caught.
            if (transacaoUso != null)
            {
                dr = comando.ExecuteReader();
            }
            else
            {
                dr = comando.ExecuteReader(CommandBehavior.CloseConnection);
            }

            return dr;
            
        }

        /// <summary>
        /// Returns the affected row count, or 0 when the command fails outside an open transaction.
        /// Such a failure therefore looks the same as a statement that touched no rows.
        /// </summary>
        public Int32 ExecuteNonQuery(DbCommand comando)
        {
            int retorno = 0;
            
            DbConnection conexaoUso;
            DbTransaction transacaoUso;
            ObterConexaoEmUso(out conexaoUso, out transacaoUso);

            try
            {
                if (conexaoUso.State != ConnectionState.Open)
                    conexaoUso.Open();

                comando.CommandType = CommandType.Text;
                comando.CommandTimeout = 500;
                comando.Connection = conexaoUso;
                comando.Transaction = transacaoUso;
                retorno = comando.ExecuteNonQuery();
            }
            catch (Exception) when (transacaoUso != null && transacaoUso.Connection != null && comando.CommandText != "")
            {
                // Inside an open transaction the caller's handler must see the failure, to cancel
                // the transaction or skip the item, instead of committing what ran before it. The
                // provider's empty statement (nothing to toggle) and a statement on a transaction
                // already rolled back still give 0.
                throw;
            }
            catch (SqlException ex)
            {
                // Outside the filtered case the error is only written to the console, and 0 is
                // returned.
                Console.WriteLine("sql " + ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Retorno Do banco:  " + ex.Message);
            }
            finally
            {
                // Outside a transaction the connection is closed after every statement, even on
                // failure.
                if (transacaoUso == null)
                    conexaoUso.Close();
            }
            return retorno;
        }

    }
}

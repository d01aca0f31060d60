/*
 * Provides the shared base for database upgrades: version-key constants, two script dictionaries,
 * a command runner and a method that stamps the version table. Each concrete database class must
 * implement every abstract CarregarVersao hook and may override the empty driver hooks at the end.
 * ExecuteNonQuery borrows the singleton connection from ConexaoDao, opening it if needed and
 * closing it after every command. AtualizaVersaoBD_EXE goes through that same runner, so it shares
 * its error behaviour.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    /// <summary>
    /// classe com metodos pertinente ao processo de atualização de base
    /// </summary>
    public abstract class AbstractAtualizarBase
    {
        /// <summary>
        /// Version keys of Scripts: the program version (or the driver version) the script brings the
        /// database to.
        /// </summary>
        public const string MUDANCA_VERSAO_4_0_0_8 = "4.0.0.8";
        public const string MUDANCA_VERSAO_4_0_0_10 = "4.0.0.10";
        public const string MUDANCA_VERSAO_4_1_0_0 = "4.1.0.0";
        public const string MUDANCA_VERSAO_4_1_0_4 = "4.1.0.4";
        public const string MUDANCA_VERSAO_4_2_0_4 = "4.2.0.4";
        public const string MUDANCA_VERSAO_4_2_0_9 = "4.2.0.9";
        public const string MUDANCA_VERSAO_4_2_0_10 = "4.2.0.10";
        public const string MUDANCA_VERSAO_4_2_0_21 = "4.2.0.21";
        public const string MUDANCA_VERSAO_4_2_0_25 = "4.2.0.25";
        public const string MUDANCA_VERSAO_4_4_0_0 = "4.4.0.0";
        public const string MUDANCA_VERSAO_4_4_0_10 = "4.4.0.10";
        public const string MUDANCA_VERSAO_4_4_0_15 = "4.4.0.15";
        public const string MUDANCA_VERSAO_4_4_0_17 = "4.4.0.17";
        public const string MUDANCA_VERSAO_4_4_0_25 = "4.4.0.25";
        public const string MUDANCA_VERSAO_4_4_0_26 = "4.4.0.26";
        public const string MUDANCA_VERSAO_4_4_0_33 = "4.4.0.33";
        public const string MUDANCA_VERSAO_4_4_0_43 = "4.4.0.43";
        public const string MUDANCA_VERSAO_4_4_1_0 = "4.4.1.0";
        public const string MUDANCA_VERSAO_4_4_1_16 = "4.4.1.16";
        public const string MUDANCA_VERSAO_4_4_1_23 = "4.4.1.23";
        public const string MUDANCA_VERSAO_4_4_2_0 = "4.4.2.0";
        public const string MUDANCA_VERSAO_4_4_2_2 = "4.4.2.2";
        public const string MUDANCA_VERSAO_4_4_3_0 = "4.4.3.0";
        public const string MUDANCA_VERSAO_4_5_0_0 = "4.5.0.0";
        public const string MUDANCA_VERSAO_5_0_0_13 = "5.0.0.13";
        public const string MUDANCA_VERSAO_5_0_0_21 = "5.0.0.21";
        public const string MUDANCA_VERSAO_5_0_1_0 = "5.0.1.0";
        public const string MUDANCA_VERSAO_DRIVER_1_0_2_00 = "1.0.2.00";
        public const string MUDANCA_VERSAO_DRIVER_2_0_3_12 = "2.0.3.12";
        public const string MUDANCA_VERSAO_DRIVER_2_0_4_00 = "2.0.4.00";

        /// <summary>
        /// Dicionario contendo os comandos e parametros a serem executados para
        /// atualizar o banco
        /// </summary>
        private IDictionary<string, string> scripts;

        /// <summary>
        /// Returns and replaces the backing dictionary itself rather than a copy, and it is null
        /// until something assigns it.
        /// </summary>
        public IDictionary<string, string> Scripts
        {
            get { return scripts; }
            set { scripts = value; }
        }

        /// <summary>
        /// Kept apart from Scripts so driver steps and program steps can be held and run
        /// separately; it is also null until assigned.
        /// </summary>
        public IDictionary<string, string> ScriptDriver { get; set; }
        /// <summary>
        /// Execuatar scripts sql no Banco de dados
        /// </summary>
        /// <param name="comando">Comando contendo o sql</param>
        public int ExecuteNonQuery(DbCommand comando)
        {
            // Stays 0 when the command throws, so a return of 0 can mean either a failure or no
            // affected rows.
            int resultado = 0;
            // The connection comes from the ConexaoDao singleton and is opened only when it is not
            // already open.
            DbConnection conexao = ConexaoDao.getInstance().Conexao();
            try
            {
                if (conexao.State != ConnectionState.Open)
                {
                    conexao.Open();
                }
                comando.CommandType = CommandType.Text;
                // CommandTimeout is in seconds, so each statement may run for up to 500 seconds
                // before the provider aborts it.
                comando.CommandTimeout = 500;                
                // Setting the connection here overrides whatever connection the command carried
                // when it was built by the provider.
                comando.Connection = conexao;
                resultado = comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The exception is written to the console together with the SQL text and then
                // swallowed; it never reaches the caller.
                Console.WriteLine(comando.CommandText);
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                // Runs in every case, including when the connection was already open on entry, so
                // the next call has to reopen it.
                conexao.Close();
            }
            return resultado;
        }

        /// <summary>
        /// Atualiza a versão do BD e do Exe
        /// </summary>
        public void AtualizaVersaoBD_EXE(string versao)
        {
            // The UPDATE has no WHERE clause, so every row of Versao receives the new value.
            string query = "UPDATE Versao";
            query += " SET versaoDB = @versaoDB, versaoExe = @versaoExe ";
            using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(query))
            {
                DbParameter parametroVersaoDB = comando.CreateParameter();
                parametroVersaoDB.ParameterName = "@versaoDB";
                // A null version is stored as an empty string. Both parameters take the same
                // value, so the database and exe versions always end up equal.
                parametroVersaoDB.Value = versao ?? "";
                comando.Parameters.Add(parametroVersaoDB);

                DbParameter parametroVersaoExe = comando.CreateParameter();
                parametroVersaoExe.ParameterName = "@versaoExe";
                parametroVersaoExe.Value = versao ?? "";
                comando.Parameters.Add(parametroVersaoExe);

                // The row count is discarded, and any error has already been swallowed inside
                // ExecuteNonQuery, so this method gives no sign of success or failure.
                this.ExecuteNonQuery(comando);

            }
        }

        /// <summary>
        /// Each subclass must implement every abstract hook below, one for each program or driver
        /// step, even when that step does nothing for its database.
        /// </summary>
        protected abstract void CarregarVersao4_0_0_8();

        protected abstract void CarregarVersaoDriver1_0_1_7();

        protected abstract void CarregarVersaoDriver1_0_1_9();

        protected abstract void CarregarVersaoDriver1_0_1_13();

        protected abstract void CarregarVersaoDriver1_0_1_18();

        protected abstract void CarregarVersaoDriver1_0_1_25();

        protected abstract void CarregarVersaoDriver1_0_1_26();

        protected abstract void CarregarVersaoDriver1_0_1_29();

        protected abstract void CarregarVersaoDriver1_0_1_34();

        protected abstract void CarregarVersaoDriver1_0_1_37();

        protected abstract void CarregarVersaoDriver1_0_1_42();

        protected abstract void CarregarVersaoDriver1_0_1_45();

        protected abstract void CarregarVersaoDriver1_0_2_00();

        protected abstract void CarregarVersaoDriver2_0_0_00();

        protected abstract void CarregarVersaoDriver2_0_1_00();

        protected abstract void CarregarVersaoDriver2_0_3_12();

        protected abstract void CarregarVersaoDriver2_0_4_00();

        protected abstract void CarregarVersaoDriver2_0_4_02();

        protected abstract void CarregarVersao4_0_0_10();

        protected abstract void CarregarVersao4_1_0_0();

        protected abstract void CarregarVersao4_1_0_4();

        protected abstract void CarregarVersao4_2_0_4();

        protected abstract void CarregarVersao4_2_0_9();

        protected abstract void CarregarVersao4_2_0_10();

        protected abstract void CarregarVersao4_2_0_21();

        protected abstract void CarregarVersao4_2_0_25();

        protected abstract void CarregarVersao4_4_0_0();

        protected abstract void CarregarVersao4_4_0_10();

        protected abstract void CarregarVersao4_4_0_15();

        protected abstract void CarregarVersao4_4_0_17();

        protected abstract void CarregarVersao4_4_0_25();

        protected abstract void CarregarVersao4_4_0_26();

        protected abstract void CarregarVersao4_4_0_33();

        protected abstract void CarregarVersao4_4_0_34();

        protected abstract void CarregarVersao4_4_0_43();

        protected abstract void CarregarVersao4_4_1_0();

        protected abstract void CarregarVersao4_4_1_16();

        protected abstract void CarregarVersao4_4_1_23();

        protected abstract void CarregarVersao4_4_2_0();

        protected abstract void CarregarVersao4_4_2_2();

        protected abstract void CarregarVersao4_4_3_0();

        protected abstract void CarregarVersao4_4_3_3();

        protected abstract void CarregarVersao4_5_0_0();

        protected abstract void CarregarVersao5_0_0_1();

        protected abstract void CarregarVersao5_0_0_13();

        protected abstract void CarregarVersao5_0_0_21();

        protected abstract void CarregarVersao5_0_1_0();

        /// <summary>
        /// Driver steps that only the Oracle scripts hold; the other databases have nothing to load.
        /// </summary>
        protected virtual void CarregarVersaoDriver2_0_4_03() { }

        /// <summary>
        /// Like the one above, these default to doing nothing; a subclass overrides only the steps
        /// it needs.
        /// </summary>
        protected virtual void CarregarVersaoDriver2_0_4_05() { }

        protected virtual void CarregarVersaoDriver2_0_4_06() { }

        protected virtual void CarregarVersaoDriver2_0_4_08() { }

        protected virtual void CarregarVersaoDriver2_0_4_09() { }

        protected virtual void CarregarVersaoDriver2_0_6_00() { }

        /// <summary>
        /// Callers can invoke this on any subclass; where it is not overridden, the call has no
        /// effect.
        /// </summary>
        protected virtual void CarregarVersaoDriver2_0_6_02() { }
    }
}

/*
 * Fills the shared RegistrySingleton settings from two sources: the current user's registry key
 * and the configuracoes table. The static VerificaRegistros opens or creates the key, snapshots
 * its value names into Valores and makes TIMEOUT_BASE at least 5000 through
 * VerificaChaveTimeoutBase. The static CarregarRegistrySingleton then reopens the key and copies
 * TIMEOUT_BASE and UTILIZA_GRUPOS into the singleton. The two instance methods read configuracoes
 * through the ConexaoDao provider and overwrite singleton fields, so whichever source is loaded
 * last decides the values. Registros and Valores are static and replaced on every call, so all
 * callers share the same handle and snapshot.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Security.AccessControl; 
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Loads settings into RegistrySingleton from the current user's key
    /// SOFTWARE\Brimeno\Gerenciador Inner Rep and from the configuracoes table. The key and its
    /// value names live in static fields shared by all instances.
    /// </summary>
    public class AtualizadorRegistroDAO : AcessoBanco
    {
        public AtualizadorRegistroDAO() : base() { }

        /// <summary>
        /// Snapshot of the key's value names, taken when the key is opened.
        /// VerificaChaveTimeoutBase walks this array, so a value written after the snapshot is not
        /// seen until the next GetValueNames call.
        /// </summary>
        private static String[] _valores;

        public static String[] Valores
        {
            get { return _valores; }
            set { _valores = value; }
        }

        private static RegistryKey _registros;

        public static RegistryKey Registros
        {
            get { return _registros; }
            set { _registros = value; }
        }

        /// <summary>
        /// Opens the key with write access, creating it when missing. It then ensures TIMEOUT_BASE is
        /// at least 5000. Run it before CarregarRegistrySingleton, which assumes the key exists.
        /// </summary>
        public static void VerificaRegistros()
        {
            string domainUser = "";
            domainUser = Environment.UserDomainName + "\\" + Environment.UserName;
            RegistrySecurity rs = new RegistrySecurity();

            Registros = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", true);
            if (Registros == null)
            {
                // Reached only when OpenSubKey returned null because the key is absent. The new
                // key starts with no values, so Valores below is empty and
                // VerificaChaveTimeoutBase goes straight to writing TIMEOUT_BASE as 5000.
                Registros = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", RegistryKeyPermissionCheck.Default, rs);
            }

            Valores = Registros.GetValueNames();

            VerificaChaveTimeoutBase();
        }

        /// <summary>
        /// Here OpenSubKey returns null for a missing key, and the GetValueNames call on the next
        /// line then throws NullReferenceException.
        /// </summary>
        public static void CarregarRegistrySingleton()
        {
            Registros = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", true);
            Valores = Registros.GetValueNames();

            // Value names other than TIMEOUT_BASE and UTILIZA_GRUPOS are ignored, and a missing
            // one leaves its singleton field unchanged. TIMEOUT_BASE is stored as a string such as
            // "5000", which Convert.ToInt32 parses to 5000.
            foreach (string valor in Valores)
            {
                switch (valor)
                {
                    case "TIMEOUT_BASE":
                        RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(Registros.GetValue(valor));
                        break;
                    case "UTILIZA_GRUPOS":
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = Convert.ToBoolean(Registros.GetValue(valor));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Relies on Valores already holding the key's names. With "8000" it returns at once and
        /// the key is untouched. With "3000", or with non-numeric text such as "abc", the value is
        /// rewritten to "5000"; the loop then ends and the tail below writes "5000" again. When
        /// there is no TIMEOUT_BASE name at all, only the tail runs.
        /// </summary>
        private static void VerificaChaveTimeoutBase()
        {
            int tempo;
            foreach (string valor in Valores)
            {
                if (valor == "TIMEOUT_BASE")
                {
                    tempo = 0;
                    if (int.TryParse(Registros.GetValue(valor).ToString(), out tempo))
                    {
                        if (Convert.ToInt32(Registros.GetValue(valor)) < 5000)
                        {
                            Registros.SetValue(valor, (5000).ToString());
                            continue;
                        }
                        // Only a numeric value of 5000 or more reaches this return, which skips
                        // the tail.
                        return;
                    }
                    else
                    {
                        Registros.SetValue(valor, (5000).ToString());
                    }
                }
            }

            string usuario = Environment.UserDomainName + "\\" + Environment.UserName;
            RegistrySecurity rs = new RegistrySecurity();

            // CreateSubKey makes a child key named TIMEOUT_BASE, which is separate from the value
            // of the same name set on the next line. The value is stored as the string "5000", not
            // as a number.
            Registros.CreateSubKey("TIMEOUT_BASE", RegistryKeyPermissionCheck.Default, rs);
            Registros.SetValue("TIMEOUT_BASE", (5000).ToString());
        }

        /// <summary>
        /// Loads four settings from configuracoes into RegistrySingleton;
        /// CarregarRegistrySingletonDaBase reads the same four plus four more.
        /// </summary>
        public void CarregarRegistrySingletonDaBaseSenior()
        {
            DbDataReader SqlDataReader = null;

            string query = "SELECT TIMEOUT_BASE,REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD From configuracoes";
            try
            {
                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(query))
                {                    
                    SqlDataReader = this.ExecuteDataReader(com);

                    // Each row overwrites the same singleton fields, so with several rows the last
                    // one read wins. With no rows, the singleton keeps its current values.
                    while (SqlDataReader.Read())
                    {
                        // TIMEOUT_BASE and REDE_REMOTA have no DBNull check, so a NULL in either
                        // makes the read throw, and the general catch below handles it.
                        RegistrySingleton.GetInstance().TIMEOUT_BASE = SqlDataReader.GetInt32(SqlDataReader.GetOrdinal("TIMEOUT_BASE"));
                        RegistrySingleton.GetInstance().REDE_REMOTA = Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("REDE_REMOTA")));
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = SqlDataReader[SqlDataReader.GetOrdinal("UTILIZA_GRUPOS")] is DBNull ? false : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("UTILIZA_GRUPOS")));
                        RegistrySingleton.GetInstance().UNIFICARCOLETAAFD = SqlDataReader[SqlDataReader.GetOrdinal("UNIFICARCOLETAAFD")] is DBNull ? false : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("UNIFICARCOLETAAFD")));                        
                    }
                }
            }
            catch (OleDbException ole)
            {
                // The message is attached under the key "mensagem" for the "Politica Da" handlers.
                // When the policy does not ask for a rethrow, the method returns normally, keeping
                // whatever fields were already set.
                String msg = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // The using block disposes only the command, so the reader is closed here. It is
                // still null when ExecuteDataReader threw.
                if (SqlDataReader != null)
                {
                    SqlDataReader.Close();
                }
            }
        }

        /// <summary>
        /// Reads four more columns than CarregarRegistrySingletonDaBaseSenior, so a configuracoes
        /// table lacking any of them makes the query fail, and the error goes through the same
        /// policy.
        /// </summary>
        public void CarregarRegistrySingletonDaBase()
        {
            DbDataReader SqlDataReader = null;

            string query = "SELECT TIMEOUT_BASE,REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD,TempoStatusPapel, ValidaPis, ImportarFormatoWiegandDec, DuasDigitais From configuracoes";
            try
            {
                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(query))
                {                    
                    SqlDataReader = this.ExecuteDataReader(com);

                    while (SqlDataReader.Read())
                    {
                        RegistrySingleton.GetInstance().TIMEOUT_BASE = SqlDataReader.GetInt32(SqlDataReader.GetOrdinal("TIMEOUT_BASE"));
                        RegistrySingleton.GetInstance().REDE_REMOTA = Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("REDE_REMOTA")));
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = SqlDataReader[SqlDataReader.GetOrdinal("UTILIZA_GRUPOS")] is DBNull ? false : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("UTILIZA_GRUPOS")));
                        RegistrySingleton.GetInstance().UNIFICARCOLETAAFD = SqlDataReader[SqlDataReader.GetOrdinal("UNIFICARCOLETAAFD")] is DBNull ? false : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("UNIFICARCOLETAAFD")));
                        // TEMPOSTATUSPAPEL has no DBNull check and is read with GetInt32, so the
                        // column must be an int.
                        RegistrySingleton.GetInstance().TEMPOSTATUSPAPEL = SqlDataReader.GetInt32(SqlDataReader.GetOrdinal("TEMPOSTATUSPAPEL"));
                        // ValidaPis and DuasDigitais default to true on NULL, while the other
                        // nullable flags default to false.
                        RegistrySingleton.GetInstance().VALIDA_PIS = SqlDataReader[SqlDataReader.GetOrdinal("ValidaPis")] is DBNull ? true : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("ValidaPis")));
                        RegistrySingleton.GetInstance().FORMATO_WIEGAND_DEC = SqlDataReader[SqlDataReader.GetOrdinal("ImportarFormatoWiegandDec")] is DBNull ? false : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("ImportarFormatoWiegandDec")));
                        RegistrySingleton.GetInstance().DuasDigitais = SqlDataReader[SqlDataReader.GetOrdinal("DuasDigitais")] is DBNull ? true : Convert.ToBoolean(SqlDataReader.GetValue(SqlDataReader.GetOrdinal("DuasDigitais")));
                    }
                }
            }
            catch (OleDbException ole)
            {
                String msg = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                if (SqlDataReader != null)
                {
                    SqlDataReader.Close();
                }
            }
        }

    }
}

/*
 * Keeps the application's settings in one shared RegistrySingleton, filling it either from a
 * per-user registry key or from the configuracoes table. VerificaRegistros opens or creates the
 * key under HKEY_CURRENT_USER, caches its value names in the static fields, and then enforces a
 * minimum TIMEOUT_BASE of 5000. CarregarRegistrySingleton relies on that key existing and copies
 * the recognised values into the singleton. The two instance methods run a query through the
 * inherited ExecuteDataReader, copy each row into the singleton and pass failures to the exception
 * policy "Politica Da". The static fields are shared by every caller, so whichever method ran last
 * decides what Valores and Registros hold.
 */
using System;
using Microsoft.Win32;
using System.Data.Common;
using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BrimeNo.GerenciadorRep.Da
{
    public class AtualizadorRegistroDAO : AcessoBanco
    {
        /// <summary>
        /// Value names of the settings key as read by the last VerificaRegistros or
        /// CarregarRegistrySingleton call; VerificaChaveTimeoutBase loops over this array, so it
        /// must be filled before that method runs.
        /// </summary>
        static string[] _valores;
        /// <summary>
        /// Writable handle to the settings key, replaced each time one of the static loaders
        /// reopens it.
        /// </summary>
        static RegistryKey _registros;

        /// <summary>
        /// Instances are only needed for the two database loaders, which use ExecuteDataReader
        /// inherited from AcessoBanco; the registry methods are static.
        /// </summary>
        public AtualizadorRegistroDAO()
        {

        }
        /// <summary>
        /// Returns the cached array as is, which stays null until a load or a caller sets it.
        /// </summary>
        public static string[] Valores
        {
            get { return _valores; }
            set { _valores = value; }
        }

        /// <summary>
        /// Setting this from outside changes the key that the static methods read and write.
        /// </summary>
        public static RegistryKey Registros
        {
            get { return _registros; }
            set { _registros = value; }
        }
        
        /// <summary>
        /// Verifica os registros existentes
        /// </summary>
        public static void VerificaRegistros()
        {
            string userDomainName = Environment.UserDomainName;
            string userName = Environment.UserName;
            string usuario = userDomainName + @"\" + userName;

            RegistrySecurity rs = new RegistrySecurity();
            // The rule granting this account WriteKey rights only takes effect when the key has to
            // be created below; an existing key keeps its own security.
            rs.AddAccessRule(new RegistryAccessRule(usuario, RegistryRights.WriteKey, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            
            // Opened with write access because VerificaChaveTimeoutBase may rewrite TIMEOUT_BASE;
            // OpenSubKey returns null when the key is missing, which leads to creation.
            _registros = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", true);

            if (_registros == null)
                _registros = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", RegistryKeyPermissionCheck.Default, rs);
            
            // Names are captured before the timeout check, so a TIMEOUT_BASE written there is not
            // in this array; on a freshly created key the array is empty.
            _valores = _registros.GetValueNames();
            VerificaChaveTimeoutBase();
        }

        /// <summary>
        /// Carrega as propriedades da Classe singleton RegistrySingleton
        /// </summary>
        public static void CarregarRegistrySingleton()
        {
            // There is no null check here, so the key must already exist, which is why
            // VerificaRegistros is expected to run first.
            _registros = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Brimeno\Gerenciador Inner Rep", true);
            _valores = _registros.GetValueNames();

            // Only TIMEOUT_BASE and UTILIZA_GRUPOS are copied; any other value name is ignored,
            // and a setting not present leaves the singleton's current value in place.
            foreach (string registro in _valores)
            {
                switch (registro)
                {
                    case "TIMEOUT_BASE":
                        // The value is stored as text such as "5000", which Convert.ToInt32 turns
                        // into 5000; non-numeric text throws FormatException.
                        RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(_registros.GetValue(registro));
                        break;
                    case "UTILIZA_GRUPOS":
                        // Convert.ToBoolean on a string accepts only "True" or "False", in any
                        // letter case.
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = Convert.ToBoolean(_registros.GetValue(registro));
                        break;
                }
            }
        }
     
        /// <summary>
        /// Verifica se a chave timeout_base é menor que 5000 e altera, cria também caso não exista e seta para 5000.
        /// </summary>
        private static void VerificaChaveTimeoutBase()
        {
            int test;

            // Three outcomes: a value of 8000 parses and is at least 5000, so the method returns
            // with the key untouched; a value of 3000 or text like "abc" is rewritten as "5000"
            // and the loop goes on; if no TIMEOUT_BASE name exists the loop does nothing. In the
            // last two cases execution reaches the code after the loop.
            foreach (string registro in _valores)
            {
                if (registro == "TIMEOUT_BASE")
                {
                    test = 00;
                    // The value goes through ToString first, so both a string and a numeric
                    // registry value can parse.
                    if (int.TryParse(_registros.GetValue(registro).ToString(), out test))
                    {
                        //se for um numero inteiro, vai testar se é menor que 5000
                        if (Convert.ToInt32(_registros.GetValue(registro)) < 5000)
                        {
                            _registros.SetValue(registro, 5000.ToString());
                        }
                        else
                        {
                            // Returning here is the only path that skips the default write after
                            // the loop.
                            return;
                        }
                    }
                    else
                    {
                        //caso não seja um número inteiro alterar no registro
                        _registros.SetValue(registro, 5000.ToString());
                    }
                }
            }
            string userDomainName = Environment.UserDomainName;
            string userName = Environment.UserName;
            string usuario = userDomainName + @"\" + userName;
            RegistrySecurity rs = new RegistrySecurity();
            rs.AddAccessRule(new RegistryAccessRule(usuario, RegistryRights.WriteKey, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            
            // Reached whenever the value was missing or had to be corrected; besides setting the
            // value, a subkey named TIMEOUT_BASE is created with the same WriteKey rule used for
            // the main key.
            _registros.CreateSubKey("TIMEOUT_BASE", RegistryKeyPermissionCheck.Default, rs);
            // Written as text, matching how CarregarRegistrySingleton reads it back with
            // Convert.ToInt32.
            _registros.SetValue("TIMEOUT_BASE", 5000.ToString());
        }

        /// <summary>
        /// Carrega as propriedades da Classe singleton RegistrySingleton com 
        /// base na Tabela de Configurações da Senior
        /// </summary>
        public void CarregarRegistrySingletonDaBaseSenior()
        {
            // Declared outside the try so the finally block can close the reader even when Read or
            // a conversion throws.
            DbDataReader dbDataReaderTabConfiguracoes = null;

            string sql =
                "SELECT TIMEOUT_BASE,REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD From configuracoes";
            try
            {

                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbDataReaderTabConfiguracoes = this.ExecuteDataReader(dbCommand);

                    // Each row overwrites the singleton, so with several rows in configuracoes the
                    // last one wins; with no rows nothing changes.
                    while (dbDataReaderTabConfiguracoes.Read())
                    {
                        // GetInt32 has no DBNull guard, so TIMEOUT_BASE must be a non-null integer
                        // column.
                        RegistrySingleton.GetInstance().TIMEOUT_BASE =
                            dbDataReaderTabConfiguracoes.GetInt32(dbDataReaderTabConfiguracoes.GetOrdinal("TIMEOUT_BASE"));
                        RegistrySingleton.GetInstance().REDE_REMOTA =
                            Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("REDE_REMOTA")));
                        // UTILIZA_GRUPOS and UNIFICARCOLETAAFD fall back to false when the column
                        // is NULL.
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("UTILIZA_GRUPOS")] is DBNull ? false : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("UTILIZA_GRUPOS")));
                        RegistrySingleton.GetInstance().UNIFICARCOLETAAFD = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("UNIFICARCOLETAAFD")] is DBNull ? false : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("UNIFICARCOLETAAFD")));
                    }
                }
            }
            catch (OleDbException oleDbException)
            {
                // The message is attached under the key "mensagem" for the policy to use; Data.Add
                // throws if that key is already present.
                string msg = Resources.errACONTECEU_ERRO_DB;
                oleDbException.Data.Add("mensagem", msg);
                // HandleException returns true when the configured policy wants the exception
                // propagated; otherwise it is absorbed and the singleton keeps whatever values
                // were set before the failure.
                bool rethrow = ExceptionPolicy.HandleException(oleDbException, "Politica Da");
                if (rethrow)
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
            catch (Exception exception)
            {
                //instruções para o tratamento da exceção
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exception.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(exception, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // The reader is still null when building or executing the command failed, so there
                // is nothing to close.
                if (dbDataReaderTabConfiguracoes != null)
                {
                    dbDataReaderTabConfiguracoes.Close();
                }
            }
        }

        /// <summary>
        /// Carrega as propriedades da Classe singleton RegistrySingleton com 
        /// base na Tabela de Configurações 
        /// </summary>
        public void CarregarRegistrySingletonDaBase()
        {
            DbDataReader dbDataReaderTabConfiguracoes = null;

            // Same flow as CarregarRegistrySingletonDaBaseSenior with four more columns; a table
            // lacking any of them makes the query fail and the error goes through the catch blocks
            // below.
            string sql =
                "SELECT TIMEOUT_BASE,REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD,TempoStatusPapel, ValidaPis, ImportarFormatoWiegandDec, DuasDigitais From configuracoes";
            try
            {

                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    dbDataReaderTabConfiguracoes = this.ExecuteDataReader(dbCommand);

                    while (dbDataReaderTabConfiguracoes.Read())
                    {
                        RegistrySingleton.GetInstance().TIMEOUT_BASE =
                            dbDataReaderTabConfiguracoes.GetInt32(dbDataReaderTabConfiguracoes.GetOrdinal("TIMEOUT_BASE"));
                        RegistrySingleton.GetInstance().REDE_REMOTA =
                            Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("REDE_REMOTA")));
                        RegistrySingleton.GetInstance().UTILIZA_GRUPOS = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("UTILIZA_GRUPOS")] is DBNull ? false : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("UTILIZA_GRUPOS")));
                        RegistrySingleton.GetInstance().UNIFICARCOLETAAFD = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("UNIFICARCOLETAAFD")] is DBNull ? false : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("UNIFICARCOLETAAFD")));
                        // TEMPOSTATUSPAPEL, like TIMEOUT_BASE, is read with GetInt32 and has no
                        // NULL fallback.
                        RegistrySingleton.GetInstance().TEMPOSTATUSPAPEL = dbDataReaderTabConfiguracoes.GetInt32(dbDataReaderTabConfiguracoes.GetOrdinal("TEMPOSTATUSPAPEL"));
                        // ValidaPis and DuasDigitais default to true on NULL, while the other
                        // flags in this loop default to false.
                        RegistrySingleton.GetInstance().VALIDA_PIS = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("ValidaPis")] is DBNull ? true : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("ValidaPis")));
                        RegistrySingleton.GetInstance().FORMATO_WIEGAND_DEC = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("ImportarFormatoWiegandDec")] is DBNull ? false : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("ImportarFormatoWiegandDec")));
                        RegistrySingleton.GetInstance().DuasDigitais = dbDataReaderTabConfiguracoes[dbDataReaderTabConfiguracoes.GetOrdinal("DuasDigitais")] is DBNull ? true : Convert.ToBoolean(dbDataReaderTabConfiguracoes.GetValue(dbDataReaderTabConfiguracoes.GetOrdinal("DuasDigitais")));
                    }
                }
            }
            catch (OleDbException oleDbException)
            {
                string msg = Resources.errACONTECEU_ERRO_DB;
                oleDbException.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(oleDbException, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception exception)
            {
                //instruções para o tratamento da exceção
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                exception.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(exception, "Politica Da");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                if (dbDataReaderTabConfiguracoes != null)
                {
                    dbDataReaderTabConfiguracoes.Close();
                }
            }
        }
    }
}

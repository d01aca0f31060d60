/*
 * Keeps one process-wide ConexaoDao that maps each connection type code to a provider object and
 * holds the active provider. getInstance builds it lazily from ConfigBD_BI, and Iniciar replaces
 * it. Conexao rereads the ini settings on every call, switches the singleton's provider when the
 * configured type has changed, and asks the provider for a connection. ConexaoTransacaoLista wraps
 * that connection for multi-reader use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Common;
using System;

using BrimeNo.Framework.Core;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    #region Conexao
    /// <summary>
    /// Classe que gerencia as conexoes de banco
    /// </summary>
    public class ConexaoDao : IDisposable
    {
        private AbstractProvedor provedor;
        public AbstractProvedor Provedor
        {
            get
            {
                return provedor;
            }
            set
            {
                provedor = value;
            }
        }

        /// <summary>
        /// Corresponder uma instancia global
        /// </summary>
        private static ConexaoDao conexoes;

        /// <summary>
        /// Devolve a instancia da classe.
        /// </summary>
        /// <returns></returns>
        public static ConexaoDao getInstance()
        {
            // The first call builds the instance from ConfigBD_BI.getInstance(), and later calls
            // return that same object until Iniciar replaces it.
            if (conexoes == null)
            {
                ConfigBD_Entidade arquivoINE = new ConfigBD_Entidade();
                arquivoINE = ConfigBD_BI.getInstance();
				conexoes = new ConexaoDao(arquivoINE);
            }
            return conexoes;
        }

        /// <summary>
        /// Esse metodo será chamado assim que a aplicação iniciar!
        /// Ela determina a configuração de conexão a ser utilizada!
        /// </summary>
        /// <param name="configDB"></param>
        public void Iniciar(ConfigBD_Entidade configDB)
        {
            // This replaces the static singleton no matter which instance it is called on.
            conexoes = new ConexaoDao(configDB);
        }

        /// <summary>
        /// Atributo da classe
        /// </summary>
        private IDictionary<int, AbstractProvedor> provedores = new Dictionary<int, AbstractProvedor>();

        public ConexaoDao(ConfigBD_Entidade configDB)
        {
            CarregarProvedores();
            IniciarProcedor(configDB);
        }

        /// <summary>
        /// Determina a instanciação do provedor!
        /// </summary>
        private void IniciarProcedor(ConfigBD_Entidade configDB)
        {
            // The dictionary indexer throws KeyNotFoundException when tipoConexao is not one of
            // the three keys loaded by CarregarProvedores.
            provedor = provedores[configDB.tipoConexao];
        }

        /// <summary>
        /// Método utilizado para povoar o mapeameto de provedores!
        /// </summary>
        private void CarregarProvedores()
        {
            // Clearing first means a repeated load does not fail with a duplicate-key
            // ArgumentException.
            provedores.Clear();
            provedores.Add((int)ConfigBD_Entidade.TipoConexao.Sql, new SqlServer());
            provedores.Add((int)ConfigBD_Entidade.TipoConexao.Access, new Access());
            provedores.Add((int)ConfigBD_Entidade.TipoConexao.Oracle, new Oracle());
        }

        public DbConnection Conexao()
        {
            ConfigBD_Entidade _objArquivoINI = new ConfigBD_Entidade();
            // Because the ini file is reread on every call, a changed tipoConexao takes effect on
            // the next connection.
            _objArquivoINI = ConfigBD_BI.LerArquivoIni();

            DbConnection _objconexao = null;

            if (getInstance().provedor != getInstance().provedores[_objArquivoINI.tipoConexao])
                getInstance().provedor = getInstance().provedores[_objArquivoINI.tipoConexao];

            // _objconexao is still null at this point, so the short-circuit OR enters this branch
            // on every call without evaluating ValidarConfiguracaoBanco.
            if (_objconexao == null || (!provedor.ValidarConfiguracaoBanco(_objArquivoINI.serverDB,
                _objArquivoINI.NomeBD, _objArquivoINI.userDB, _objArquivoINI.passwordDB,_objArquivoINI.Porta)))
            {
                VerificaProvedor(_objArquivoINI);
                provedor.SomenteLeitura = false;
                _objconexao = provedor.Conexao(_objArquivoINI);
            }
            return _objconexao;
        }

        public DbConnection ConexaoTransacaoLista()
        {
            DbConnection cn = this.Conexao();

            // An Access (OleDb) connection gives null, so callers must handle a missing
            // connection.
            if (cn == null || cn is OleDbConnection)
                return null;

            if (cn is SqlConnection && cn.ConnectionString.IndexOf("MultipleActiveResultSets", StringComparison.OrdinalIgnoreCase) < 0)
            {
                string cs = cn.ConnectionString.Trim();

                if (!cs.EndsWith(";"))
                    cs += ";";

                // For example, "Server=a;Database=b" becomes
                // "Server=a;Database=b;MultipleActiveResultSets=True;". Oracle connections are
                // returned unchanged.
                cn.ConnectionString = cs + "MultipleActiveResultSets=True;";
            }

            return cn;
        }

        private void VerificaProvedor(ConfigBD_Entidade configBD)
        {
            if (provedor == null)
                IniciarProcedor(configBD);
        }

        public void Dispose()
        {
        }
    }

    #endregion
}

using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.OleDb;
using BrimeNo.Framework.Core;

namespace BrimeNo.GerenciadorRep.Da.Conexao
{
    /// <summary>
    /// Base class for database providers. Each subclass supplies the connection, the commands and
    /// parameters, and the SQL text that varies between databases, so callers can write queries
    /// that do not depend on a specific database.
    /// </summary>
    public abstract class AbstractProvedor
    {
        #region Variaveis
        /// <summary>
        /// Host of the database server, compared in ValidarConfiguracaoBanco.
        /// </summary>
        public string Servidor { get; set; }

        /// <summary>
        /// Nome da base de dados
        /// </summary>
        public string NomeBanco { get; set; }

        /// <summary>
        /// Usuário da base de dados
        /// </summary>
        public string Usuario { get; set; }

        /// <summary>
        /// Senha de acesso a base de dados
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Porta de acesso a base de dados
        /// </summary>
        public int Porta { get; set; }

        /// <summary>
        /// Caminho da base de dados
        /// </summary>
        public string CaminhoDB { get; set; }

        /// <summary>
        /// Indica que o provedor terá acesso apenas de leitura
        /// </summary>
        public bool SomenteLeitura { get; set; }

        /// <summary>
        /// Indica se haverá realizade de balança de carga
        /// </summary>
        public bool LoadBalance { get; set; }
        #endregion
        #region Métodos
        /// <summary>
        /// Método para estabelecer conexão abstrata com qualquer fonte
        /// </summary>
        public abstract DbConnection Conexao(ConfigBD_Entidade configBD);

        /// <summary>
        /// Retorna um objeto DbCommand de acordo com a fonte de dados
        /// </summary>
        public abstract DbCommand Comando(string query);

        /// <summary>
        /// Like Comando, but the name indicates the query text is passed through without being
        /// converted to upper case.
        /// </summary>
        public abstract DbCommand ComandoSemUpper(string query);

        /// <summary>
        /// Retorna um dataadapter generico
        /// </summary>
        public abstract DbDataAdapter DataAdapter(string query, DbConnection conexao);

        /// <summary>
        /// Retorna um Abstract Parâmetro de acordo com o Abstract Provedor que instanciou
        /// </summary>
        public abstract DbParameter Parametro();

        /// <summary>
        /// Retorna um Parâmetro referente ao tipo do objeto
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Objeto.</param>
        /// <returns>Objeto referente ao tipo do objeto.</returns>
        public abstract DbParameter Parametro(string parameterName, object value);

        /// <summary>
        /// Retorna um Parâmetro do tipo Inteiro.
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Valor do Parâmetro.</param>
        /// <returns>Parâmetro Tipo Inteiro.</returns>
        public abstract DbParameter ParametroInteiro(string parameterName, int value);

        /// <summary>
        /// Retorna um Parâmetro do tipo String.
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Valor do Parâmetro.</param>
        /// <param name="tamanho">Tamanho do campo.</param>
        /// <returns>Parâmetro Tipo String.</returns>
        public abstract DbParameter ParametroString(string parameterName, string value, int tamanho);

        /// <summary>
        /// Retorna um Parâmetro do tipo String.
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Valor do Parâmetro.</param>
        /// <returns>Parâmetro Tipo String</returns>
        public abstract DbParameter ParametroString(string parameterName, string value);

        /// <summary>
        /// Retorna um Parâmetro do tipo Decimal.
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Valor do Parâmetro.</param>
        /// <returns>Parâmetro Tipo Decimal.</returns>
        public abstract DbParameter ParametroDecimal(string parameterName, object value);

        /// <summary>
        /// Retorna um Parâmetro do tipo DateTime.
        /// </summary>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <param name="value">Valor do Parâmetro.</param>
        /// <returns>Parâmetro Tipo DateTime.</returns>
        public abstract DbParameter ParametroData(string parameterName, DateTime value);

        /// <summary>
        /// Retorna o sql de criação da tabela AFD de acordo com a fonte de dados
        /// </summary>
        public abstract string CriarTabelaColetaAFD();

        /// <summary>
        /// Retorna o sql de criação da tabela de acordo com a fonte de dados
        /// </summary>
        public abstract string CriarTabelaRepAfd(string nome);

      
        /// <summary>
        /// retorna o sql para habilitar autonumeração nas tabelas de acordo com a fonte de dados
        /// </summary>
        public abstract string HabilitarAutonumeracao(string tabela);

        /// <summary>
        /// retorna o sql para desabilitar autonumeração nas tabelas de acordo com a fonte de dados
        /// </summary>
        public abstract string DesabilitarAutonumeracao(string tabela);

        /// <summary>
        /// Retorna a data do banco de dados
        /// </summary>
        public abstract string DataBancoDedados();

        /// <summary>
        /// Ordernar resultado da consulta de uma union em outra union ex SELECT tabela1.id FROM tabela1 UNION SELECT tabela2.id FROM tabela2 ORDER BY (integro campo da tabela 1 e 2) tabela1.id
        /// </summary>
        public abstract string OrderByInUnion(string tabela, string campo);

        /// <summary>
        /// Returna a diferenca entre datas no banco de dados
        /// </summary>
        public abstract string DiferencaEntreDatas(string campoData);

        /// <summary>
        /// Atualiza o banco de dados para a versão específica
        /// </summary>
        /// <param name="versao">Número da Versão a ser atualizada</param>
        public abstract void AtualizarBanco(string versao);

        /// <summary>
        /// Atualiza as tabelas do banco de dados do driver para a versão específica
        /// </summary>
        /// <param name="versao">Número da Versão a ser atualizada</param>
        public abstract void AtualizarBancoDriver(string versao);

        /// <summary>
        /// Validar se configurações que acabaram de ser definidas são as mesmas que as atuais
        /// </summary>
        public bool ValidarConfiguracaoBanco(string local, string nomeBanco, string usuario, string senha, int porta)
        {
            // Compares by exact, case-sensitive string equality. If any property is null this
            // throws NullReferenceException. CaminhoDB, SomenteLeitura and LoadBalance are not
            // compared.
            if (Servidor.Equals(local) && NomeBanco.Equals(nomeBanco) && Usuario.Equals(usuario) && Senha.Equals(senha))
            {
                // The port is compared only after all the text fields match; a different port also
                // counts as a changed configuration.
                if (Porta.Equals(porta))
                {
                    return true;
                }

                return false;
            }

            return false;
        }
        #endregion
    }
}

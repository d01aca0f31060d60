using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Struct base de dados
    /// </summary>
    public struct Data
    {
        /// <summary>
        /// Data padrão
        /// </summary>
        public const string DEFAULT = "01/01/1900 01:01:01";
    }

    /// <summary>
    /// Define as bases de dados suportadas
    /// </summary>
    public enum TipoConexao
    {
        /// <summary>
        /// Tipo Access
        /// </summary>
        Access = 0,
        /// <summary>
        /// Tipo SqlServer
        /// </summary>
        SqlServer = 1,
        /// <summary>
        /// Tipo Oracle
        /// </summary>
        Oracle = 2
    }

    /// <summary>
    /// Struct Rep
    /// </summary>
    public struct Rep
    {
        /// <summary>
        /// ID padrão de Rep
        /// </summary>
        public const int ID_DEFAULT = 1;
    }

    /// <summary>
    /// Struct Grupo
    /// </summary>
    public struct Grupo
    {
        /// <summary>
        /// Grupo de administradores
        /// </summary>
        public const byte ADMINISTRADORES = 1;
    }

    /// <summary>
    /// Struct Password
    /// </summary>
    public struct Password
    {
        /// <summary>
        /// A password padrão
        /// </summary>
        public const string PWD = "<DEFAULT_PASSWORD>";
    }

    /// <summary>
    /// Definição dos tipos de Terminais possíveis do Gerenciador do Rep
    /// </summary>
    public struct TipoTerminalGerenciadorRep
    {
        /// <summary>
        /// Número para identificação do terminal do tipo Biometrico
        /// </summary>
        public const int REP_BIO = 1;

        /// <summary>
        /// Número para identificação do terminal do tipo Barras
        /// </summary>
        public const int REP_BARRAS = 2;

        /// <summary>
        /// Número para identificação do terminal do tipo Proximidade
        /// </summary>
        public const int REP_PROX = 3;

        /// <summary>
        /// Número para identificação do terminal do tipo Magnetico
        /// </summary>
        public const int REP_MAGNETICO = 4;

        /// <summary>
        /// Número para identificação do terminal do tipo não selecionado
        /// </summary>
        public const int REP_NAO_SELECIONADO = 5;
    }
}

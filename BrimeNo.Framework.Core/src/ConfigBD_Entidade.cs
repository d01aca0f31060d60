namespace BrimeNo.Framework.Core
{
    /// <summary>
    /// Database connection settings: which provider (tipoConexao) and where the database is.
    /// </summary>
    public class ConfigBD_Entidade
    {
        /// <summary>
        /// Provider keys; the same values as BrimeNo.GerenciadorRep.Da.TipoConexao.
        /// </summary>
        public enum TipoConexao
        {
            Access = 0,
            Sql = 1,
            Oracle = 2
        }

        public int tipoConexao { get; set; }
        public string serverDB { get; set; } = "";
        public string NomeBD { get; set; } = "";
        public string userDB { get; set; } = "";
        public string passwordDB { get; set; } = "";
        public int Porta { get; set; }
        public string caminhoDB { get; set; } = "";
        public string StringConexao { get; set; } = "";
        public bool LoadBalance { get; set; }
        public bool UtilizaStringConexao { get; set; }
    }
}

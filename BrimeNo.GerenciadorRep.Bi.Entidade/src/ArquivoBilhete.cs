/*
 * Plain data holder for one employer's punch-file export settings, with no logic of its own;
 * Empregador groups these in ListaArquivo, which its constructors leave null until a caller
 * assigns it.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Export definition of punch files of one employer: folders, format and the server they are
    /// sent to.
    /// </summary>
    public class ArquivoBilhete
    {
        public int ArquivoBilheteId { get; set; }
        public int Arquivo2BilheteId { get; set; }
        public int Arquivo3BilheteId { get; set; }
        public int repID { get; set; }
        public int EmpregadorId { get; set; }
        public int TipoArquivo { get; set; }
        public int diasPeriodo { get; set; }
        /// <summary>
        /// None of the string properties has an initialiser, so each starts as null, unlike
        /// Empregador's fields, which start as "".
        /// </summary>
        public string DescricaoTipo { get; set; }
        public string LocalBilhete { get; set; }
        public string LocalBilhete2 { get; set; }
        public string LocalBilhete3 { get; set; }
        public string Formato { get; set; }
        public string descricaoREP { get; set; }
        public string UrlServidor { get; set; }
        public string UsuarioServidor { get; set; }
        public string SenhaServidor { get; set; }
        public string TokenAtual { get; set; }
        public string UrlColeta { get; set; }
        public bool adicionarData { get; set; }
        /// <summary>
        /// A new instance starts at ARQUIVO, the enum's zero value, until it is set to SERVIDOR.
        /// </summary>
        public Constantes.TIPO_ARQUIVO tipoExportacao { get; set; }
    }
}

/*
 * Plain data holder with settable properties only and no logic of its own.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// One queued biometric template send (TemplatesEnvioREP) to a REP.
    /// </summary>
    public class EnvioTemplatesRep
    {
        public int empregadoID { get; set; }
        public int empregadorID { get; set; }
        public int Rep { get; set; }
        public int TipoTemplate { get; set; }
        public int TemplatesId { get; set; }
        public int Status { get; set; }
        public string Acao { get; set; }
        public string Senha { get; set; }
        public string Template1 { get; set; }
        public string Template2 { get; set; }
        /// <summary>
        /// Card number as ulong: it cannot be negative and can go beyond long's largest value.
        /// </summary>
        public ulong Cartao { get; set; }
        public bool Enviado { get; set; }
    }
}

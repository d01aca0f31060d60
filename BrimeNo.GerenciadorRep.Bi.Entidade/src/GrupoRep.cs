namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Group of REPs of one employer.
    /// </summary>
    public class GrupoRep
    {
        public int grupoID { get; set; }
        public int empregadorId { get; set; }
        public string nomeGrupo { get; set; }
        public string descGrupo { get; set; }
    }
}

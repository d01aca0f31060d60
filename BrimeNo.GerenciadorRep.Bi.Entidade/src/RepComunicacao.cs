using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Which machine is using a REP, and since when.
    /// </summary>
    public class RepComunicacao
    {
        public int RepID { get; set; }
        public string NomeMaquina { get; set; }
        public DateTime DtHrUtilizacao { get; set; }
    }
}

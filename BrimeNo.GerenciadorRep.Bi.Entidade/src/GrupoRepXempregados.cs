/*
 * Pairs grupoID with empregadoId and carries Numero, NumeroBarras, NumeroProx and Senha as plain
 * settable values. Nothing here validates or computes any of them.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class GrupoRepXempregados
    {

        private int _grupoId;
        private int _empregadoId;

        public int grupoID
        {
            get { return _grupoId; }
            set { _grupoId = value; }
        }

        public int empregadoId
        {
            get {return _empregadoId;}
            set { _empregadoId = value; }
        }

        public ulong Numero { get; set; }

        public ulong NumeroBarras { get; set; }

        public ulong NumeroProx { get; set; }

        public string Senha { get; set; }
    }
}

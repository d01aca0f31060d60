/*
 * Holds a stored configuration text, keyed by ID and RepId, with a company name and a flag named
 * for 10-digit telephone numbers.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ArquivoCFGEntity
    {
        /// <summary>
        /// These start as empty strings, so CFG and NomeEmpresa read "" rather than null before
        /// they are assigned.
        /// </summary>
        private string _cfg = string.Empty;
        private string _nomeEmpresa = string.Empty;
        private int _id;
        private int _repId;
        private bool _tlm10Digitos;

        public int ID { get => _id; set => _id = value; }
        public int RepId { get => _repId; set => _repId = value; }
        public string CFG { get => _cfg; set => _cfg = value; }
        public string NomeEmpresa { get => _nomeEmpresa; set => _nomeEmpresa = value; }
        public bool Tlm10Digitos { get => _tlm10Digitos; set => _tlm10Digitos = value; }
    }
}

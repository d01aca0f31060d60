/*
 * Plain data holder that keeps a configuration text with its ID, its RepId, a company name and a
 * flag.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ArquivoCFGEntity
    {
        /// <summary>
        /// CFG and NomeEmpresa start as empty strings, so reading them before they are assigned
        /// gives "" rather than null.
        /// </summary>
        private string _cfg = string.Empty;
        private int _id;
        private string _nomeEmpresa = string.Empty;
        private int _repId;
        private bool _tlm10Digitos = false;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public int RepId
        {
            get { return _repId; }
            set { _repId = value; }
        }

        public string CFG
        {
            get { return _cfg; }
            set { _cfg = value; }
        }

        public string NomeEmpresa
        {
            get { return _nomeEmpresa; }
            set { _nomeEmpresa = value; }
        }

        public bool Tlm10Digitos
        {
            get { return _tlm10Digitos; }
            set { _tlm10Digitos = value; }
        }

    }
}

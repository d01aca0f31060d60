/*
 * Pairs an integer file-type id with a description. The id defaults to 0 and the description to
 * null, and neither is checked.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class TipoArquivoMetaDado
    {
        private int _tipoArquivoId;

        public int tipoArquivoId
        {
            get { return _tipoArquivoId; }
            set { _tipoArquivoId = value; }
        }

        private string _descricao;

        public string descricao
        {
            get
            {
                return _descricao;
            }
            set
            {
                _descricao = value;
            }
        }

    }
}

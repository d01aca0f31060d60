namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Pairs a file type id with its description. The properties are lowercase, unlike the rest of
    /// these entities, so code that binds by name must use these names.
    /// </summary>
    public class TipoArquivoMetaDado
    {
        #region Variaveis
        private int _tipoArquivoId;
        private string _descricao;
        #endregion

        /// <summary>
        /// Obtém ou define o ID do arquivo associado aos dados
        /// </summary>
        public int tipoArquivoId
        {
            get
            {
                return _tipoArquivoId;
            }
            set { _tipoArquivoId = value; }
        }

        /// <summary>
        /// Obtém ou define a descrição do arquivo
        /// </summary>
        public string descricao
        {
            get
            {
                return _descricao;
            }
            set { _descricao = value; }
        }
    }
}

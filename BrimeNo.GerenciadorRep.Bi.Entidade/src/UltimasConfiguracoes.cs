/*
 * Holds six int settings and two string settings. Each property simply stores and returns its
 * field, so the ints start at zero and the strings at null.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class UltimasConfiguracoes
    {
        #region Membros
        /// <summary>
        /// The index values are plain ints with no bounds check, so a negative or out-of-range
        /// number is kept as given.
        /// </summary>
        private int _indexCelula;
        private int _indexModelo;
        private int _indexTipoRep;
        private int _tipoPrinter1;
        private int _tipoPrinter2;
        private int _tipoTeste;
        /// <summary>
        /// MacAddressLibera1 and SerialLibera1 are plain strings with no format or length enforced
        /// here, so any text, including null, is accepted.
        /// </summary>
        private string _macAddressLibera1;
        private string _serialLibera1;
        #endregion

        #region Propriedades
        public int IndexCelula
        {
            get { return _indexCelula; }
            set { _indexCelula = value; }
        }
        public int IndexModelo
        {
             get { return _indexModelo; }
            set { _indexModelo = value; }
        }
        public int IndexTipoRep
        {
            get { return _indexTipoRep; }
            set { _indexTipoRep = value; }
        }
        public int TipoPrinter1
        {
            get { return _tipoPrinter1; }
            set { _tipoPrinter1 = value; }
        }
        public int TipoPrinter2
        {
            get { return _tipoPrinter2; }
            set { _tipoPrinter2 = value; }
        }
        public int TipoTeste
        {
            get { return _tipoTeste; }
            set { _tipoTeste = value; }
        }
        public string MacAddressLibera1
        {
            get { return _macAddressLibera1; }
            set { _macAddressLibera1 = value; }
        }
        public string SerialLibera1
        {
            get { return _serialLibera1; }
            set { _serialLibera1 = value; }
        }
        #endregion


    }
}

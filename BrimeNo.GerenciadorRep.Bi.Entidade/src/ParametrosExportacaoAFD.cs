/*
 * Carries the settings for one export: a date range kept as unparsed strings, the TipoArquivo and
 * TipoExportacao enums from Constantes, and two NSR integers. Every property is a plain get/set
 * with no validation. DataDe and DataAte may be any text and need not be in order. The integers
 * start at 0, and the enums start at their zero value.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ParametrosExportacaoAFD
    {

        #region Variáveis, Propriedades e Construtores

        private string _dataDe;
        private string _dataAte;
        private Constantes.ARQUIVO_AFD _tipoArquivo;
        private int _ultNsrPesquisado;
        private int _NsrInicio;
        private Constantes.TIPO_ARQUIVO _tipoExportacao;

        public string DataDe
        {
            get { return _dataDe; }
            set { _dataDe = value; }
        }
        
        public string DataAte
        {
            get { return _dataAte; }
            set { _dataAte = value; }
        }

        public Constantes.ARQUIVO_AFD TipoArquivo
        {
            get { return _tipoArquivo; }
            set { _tipoArquivo = value; }
        }

        public int ultNsrPesquisado
        {
            get { return _ultNsrPesquisado; }
            set { _ultNsrPesquisado = value; }
        }

        public int NsrInicio
        {
            get { return _NsrInicio; }
            set { _NsrInicio = value; }
        }

        public Constantes.TIPO_ARQUIVO TipoExportacao
        {
            get { return _tipoExportacao; }
            set { _tipoExportacao = value; }
        }

        #endregion
    }
}

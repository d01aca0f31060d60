/*
 * Groups export settings as plain fields behind lowercase get/set properties that store and return
 * values unchanged. Nothing here relates one field to another or validates any of them.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ExportacaoArquivos
    {
        private int _exportacaoId;
        private int _empregadorId;
        private int _repId;
        private string _localArquivo;
        private bool _periodo;
        private string _dataDe;
        private string _dataAte;
        private int _tipoExportacao;
        private string _formato;


        public int exportacaoId
        {
            get { return _exportacaoId; }
            set { _exportacaoId = value; }
        }

        public int empregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }

        public int repId
        {
            get { return _repId; }
            set { _repId = value; }
        }

        public string localArquivo
        {
            get { return _localArquivo; }
            set { _localArquivo = value; }
        }


        /// <summary>
        /// The periodo flag stands apart from dataDe and dataAte. No code here ties them together,
        /// so the two strings keep whatever text is set even when periodo is false, and they are
        /// never parsed as dates.
        /// </summary>
        public bool periodo
        {
            get { return _periodo; }
            set { _periodo = value; }
        }

        public string dataDe
        {
            get { return _dataDe; }
            set { _dataDe = value; }
        }

        public string dataAte
        {
            get { return _dataAte; }
            set { _dataAte = value; }
        }


        /// <summary>
        /// tipoExportacao is a bare int and formato a free string. Any value is accepted, with no
        /// list of allowed codes.
        /// </summary>
        public int tipoExportacao
        {
            get { return _tipoExportacao; }
            set { _tipoExportacao = value; }
        }

        public string formato
        {
            get { return _formato; }
            set { _formato = value; }
        }
        

    }
}

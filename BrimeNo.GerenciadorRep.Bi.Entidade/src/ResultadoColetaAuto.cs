/*
 * Records the result of one collection for a REP: its id and description, a record count, start
 * and end times, a Constantes.RESULTADO_COLETA status and a ComArquivo flag, all as plain get/set
 * members.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ResultadoColetaAuto
    {
        private int _repID;
        private string _rep_desc;
        private int _totRegistrosColetados;
        /// <summary>
        /// Times are strings with no enforced format, so parsing or ordering them is left to
        /// callers.
        /// </summary>
        private string _horaInicio;
        private string _horaFim;
        private Constantes.RESULTADO_COLETA _status;
        private bool _comArquivo;

        public ResultadoColetaAuto() { }

        /// <summary>
        /// Sets every member except ComArquivo; values are stored as given, with no check that
        /// horaFim follows horaInicio or that the count is non-negative.
        /// </summary>
        public ResultadoColetaAuto(int repID, string repDesc, int totRegistrosColetados,
                            string horaInicio, string horaFim, Constantes.RESULTADO_COLETA status)
        {
            RepID = repID;
            Rep_desc = repDesc;
            TotRegistrosColetados = totRegistrosColetados;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
            Status = status;
        }

        public int RepID
        {
            get { return _repID; }
            set { _repID = value; }
        }

        public string Rep_desc
        {
            get { return _rep_desc; }
            set { _rep_desc = value; }
        }

        public int TotRegistrosColetados
        {
            get { return _totRegistrosColetados; }
            set { _totRegistrosColetados = value; }
        }

        public string HoraInicio
        {
            get { return _horaInicio; }
            set { _horaInicio = value; }
        }

        public string HoraFim
        {
            get { return _horaFim; }
            set { _horaFim = value; }
        }

        public Constantes.RESULTADO_COLETA Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Left false by both constructors, so it must be set separately when true.
        /// </summary>
        public bool ComArquivo
        {
            get { return _comArquivo; }
            set { _comArquivo = value; }
        }
    }
}

/*
 * Holds four time values as unparsed strings, each property reading and writing its own field with
 * no checks.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class HorarioGerarArquivoAFD
    {
        /// <summary>
        /// These fields have no initializer, so each time value is null until it is set.
        /// </summary>
        private string _Horario1;
        private string _Horario2;
        private string _Horario3;
        private string _Horario4;

        public string Horario1
        {
            get { return _Horario1; }
            set { _Horario1 = value; }
        }

        public string Horario2
        {
            get { return _Horario2; }
            set { _Horario2 = value; }
        }

        public string Horario3
        {
            get { return _Horario3; }
            set { _Horario3 = value; }
        }

        public string Horario4
        {
            get { return _Horario4; }
            set { _Horario4 = value; }
        }

    }
}

/*
 * Plain settings holder for two kinds of collection. The automatic kind has an enabled flag, an
 * interval index, an interval held as a long and the last collection time. The programmed kind has
 * an enabled flag and four time strings. Machine name, server, paper-status, AFD-file and log
 * options sit beside them. No property validates input or links one value to another, so keeping
 * the interval index and ColetaAutoIntervaloS consistent is left to callers.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ColetaAutomatica
    {
        private bool _coletaAutoHabilitada;
        private int _coletaAutoIntervaloIndex;
        private long _coletaAutoIntervaloS;
        /// <summary>
        /// Stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _coletaAutoUltimaColeta;
        private bool _coletaProgHabilitada;
        /// <summary>
        /// The four programmed times are plain strings with no parsing or format check here, and
        /// they stay null until set.
        /// </summary>
        private string _coletaProgHorario1;
        private string _coletaProgHorario2;
        private string _coletaProgHorario3;
        private string _coletaProgHorario4;
        private string _nomeMaquina;
        private bool _servidor;
        private bool _verificarStatusPapel;
        private bool _gerarArquivoAFD;


        public bool ColetaAutoHabilitada
        {
            get { return _coletaAutoHabilitada; }
            set { _coletaAutoHabilitada = value; }
        }

        public int ColetaAutoIntervaloIndex
        {
            get { return _coletaAutoIntervaloIndex; }
            set { _coletaAutoIntervaloIndex = value; }
        }

        public long ColetaAutoIntervaloS
        {
            get { return _coletaAutoIntervaloS; }
            set { _coletaAutoIntervaloS = value; }
        }

        public DateTime ColetaAutoUltimaColeta
        {
            get { return _coletaAutoUltimaColeta; }
            set { _coletaAutoUltimaColeta = value; }
        }

        public bool ColetaProgHabilitada
        {
            get { return _coletaProgHabilitada; }
            set { _coletaProgHabilitada = value; }
        }

        public string ColetaProgHorario1
        {
            get { return _coletaProgHorario1; }
            set { _coletaProgHorario1 = value; }
        }

        public string ColetaProgHorario2
        {
            get { return _coletaProgHorario2; }
            set { _coletaProgHorario2 = value; }
        }

        public string ColetaProgHorario3
        {
            get { return _coletaProgHorario3; }
            set { _coletaProgHorario3 = value; }
        }

        public string ColetaProgHorario4
        {
            get { return _coletaProgHorario4; }
            set { _coletaProgHorario4 = value; }
        }

        public string NomeMaquina
        {
            get { return _nomeMaquina; }
            set { _nomeMaquina = value; }
        }

        public bool Servidor
        {
            get { return _servidor; }
            set { _servidor = value; }
        }

        public bool VerificarStatusPapel
        {
            get { return _verificarStatusPapel; }
            set { _verificarStatusPapel = value; }
        }

        public bool GerarArquivoAFD
        {
            get { return _gerarArquivoAFD; }
            set { _gerarArquivoAFD = value; }
        }

        /// <summary>
        /// These two are auto-properties with the same plain get and set behaviour as the fields
        /// above, defaulting to 0 and false.
        /// </summary>
        public int TempoEnvioStatusPapel { get; set; }

        public bool GerarLog { get; set; }
    }

    
}

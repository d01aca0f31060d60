/*
 * Holds the settings for automatic collection. These are an interval mode, which stores an
 * interval index, its length in seconds and the last collection time, and a scheduled mode with
 * four time strings. Beside them sit the machine name, a server flag, paper-status checking and
 * its send interval, AFD file generation and logging. Every member is a plain get/set with no
 * validation.
 */
using System;


namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ColetaAutomatica
    {
        private bool _coletaAutoHabilitada;
        /// <summary>
        /// The interval index and its length in seconds are stored independently, so changing one
        /// does not update the other.
        /// </summary>
        private int _coletaAutoIntervaloIndex;
        private long _coletaAutoIntervaloS;
        /// <summary>
        /// Unset, this is DateTime.MinValue, the default for a DateTime field.
        /// </summary>
        private DateTime _coletaAutoUltimaColeta;

        private bool _coletaProgHabilitada;
        /// <summary>
        /// The schedule times are free strings, and nothing here checks their format or whether
        /// they are empty.
        /// </summary>
        private string _coletaProgHorario1;
        private string _coletaProgHorario2;
        private string _coletaProgHorario3;
        private string _coletaProgHorario4;

        private string _nomeMaquina;

        private bool _servidor;

        private bool _verificarStatusPapel;

        private bool _gerarArquivoAFD;

        public bool ColetaAutoHabilitada { get => _coletaAutoHabilitada; set => _coletaAutoHabilitada = value; }
        public int ColetaAutoIntervaloIndex { get => _coletaAutoIntervaloIndex; set => _coletaAutoIntervaloIndex = value; }
        public long ColetaAutoIntervaloS { get => _coletaAutoIntervaloS; set => _coletaAutoIntervaloS = value; }
        public DateTime ColetaAutoUltimaColeta { get => _coletaAutoUltimaColeta; set => _coletaAutoUltimaColeta = value; }
        public bool ColetaProgHabilitada { get => _coletaProgHabilitada; set => _coletaProgHabilitada = value; }
        public string ColetaProgHorario1 { get => _coletaProgHorario1; set => _coletaProgHorario1 = value; }
        public string ColetaProgHorario2 { get => _coletaProgHorario2; set => _coletaProgHorario2 = value; }
        public string ColetaProgHorario3 { get => _coletaProgHorario3; set => _coletaProgHorario3 = value; }
        public string ColetaProgHorario4 { get => _coletaProgHorario4; set => _coletaProgHorario4 = value; }
        public string NomeMaquina { get => _nomeMaquina; set => _nomeMaquina = value; }
        public bool Servidor { get => _servidor; set => _servidor = value; }
        public bool VerificarStatusPapel { get => _verificarStatusPapel; set => _verificarStatusPapel = value; }
        public bool GerarArquivoAFD { get => _gerarArquivoAFD; set => _gerarArquivoAFD = value; }
        /// <summary>
        /// TempoEnvioStatusPapel and GerarLog are auto-properties without the explicit backing
        /// fields used above, and they default to 0 and false.
        /// </summary>
        public int TempoEnvioStatusPapel { get; set; }

        public bool GerarLog { get; set; }
    }
}

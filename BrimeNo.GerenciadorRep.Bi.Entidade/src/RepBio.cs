/*
 * Holds a REP's biometric settings as plain auto-properties added to those of RepBase, with no
 * logic, defaults or checks of its own.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Biometric REP with its biometric adjustment (AjusteBiometrico) and settings (ConfiguracaoBio).
    /// </summary>
    public class RepBio : RepBase
    {
        public int AjusteBiometricoId { get; set; }
        public int BioCaptura { get; set; }
        public int BioFiltro { get; set; }
        public int BioIdent { get; set; }
        public int BioVerif { get; set; }
        public int BioTimeOut { get; set; }
        public int BioLFD { get; set; }
        public int BioIdentCama { get; set; }
        public int BioTimeOutCama { get; set; }
        public int DedoDuplicadoSagem { get; set; }
        public int FFD { get; set; }
        public int IdentSagem { get; set; }
        public int TimeoutSagem { get; set; }
        public int VerifSagem { get; set; }
        /// <summary>
        /// String properties start null, not "", since no initialiser sets them.
        /// </summary>
        public string BioDescricao { get; set; }
        public string CpfResponsavel { get; set; }
        public bool BioDedoDuplicado { get; set; }
        public byte AdvancedMadchine { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue until a value is assigned.
        /// </summary>
        public DateTime DataHoraEnvio { get; set; }
    }
}

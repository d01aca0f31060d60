/*
 * Holds one biometric-adjustment configuration: its ids, the responsible CPF, a send timestamp and
 * two integer values, LFD and FFD, with no checks.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ConfiguracoesBio
    {
        private int _ajusteBiometricoId;
        private int _configuracaoBioId;
        private string _cpfResponsavel;
        private DateTime _dataHoraEnvio;
        /// <summary>
        /// LFD and FFD are not validated or range-limited here.
        /// </summary>
        private int _LFD;
        private int _FFD;

        public int AjusteBiometricoId { get => _ajusteBiometricoId; set => _ajusteBiometricoId = value; }
        public int ConfiguracaoBioId { get => _configuracaoBioId; set => _configuracaoBioId = value; }
        public string CpfResponsavel { get => _cpfResponsavel; set => _cpfResponsavel = value; }
        public DateTime DataHoraEnvio { get => _dataHoraEnvio; set => _dataHoraEnvio = value; }
        public int LFD { get => _LFD; set => _LFD = value; }
        public int FFD { get => _FFD; set => _FFD = value; }
    }
}

/*
 * Holds whether database maintenance is enabled and the path used for backups.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ManutencaoDB
    {
        private bool _manutencaoHabilitada;

        private string _caminhoParaBkp;

        public bool ManutencaoHabilitada { get => _manutencaoHabilitada; set => _manutencaoHabilitada = value; }

        public string CaminhoParaBkp { get => _caminhoParaBkp; set => _caminhoParaBkp = value; }
    }
}

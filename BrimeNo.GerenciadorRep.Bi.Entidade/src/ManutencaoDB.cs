/*
 * Holds a flag for whether maintenance is enabled and a backup path string. They start as false
 * and null, and the setters store values without checking them.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ManutencaoDB
    {
        #region Membros
        private bool _manutencaoHabilitada;
        private string _caminhoParaBkp;
        #endregion

        #region Propriedades
        public bool ManutencaoHabilitada
        {
            get { return _manutencaoHabilitada; }
            set { _manutencaoHabilitada = value; }
        }
        public string CaminhoParaBkp
        {
            get { return _caminhoParaBkp; }
            set { _caminhoParaBkp = value; }
        }
        #endregion
    }
}

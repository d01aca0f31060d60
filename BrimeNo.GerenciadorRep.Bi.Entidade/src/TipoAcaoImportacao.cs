namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Representa a ação que deverá ser realizada durante a importação
    /// </summary>
    public enum TipoAcaoImportacao
    {
        /// <summary>
        /// Members have implicit values 0 to 3, so INCLUSAO is the default.
        /// </summary>
        INCLUSAO, ALTERACAO, EXCLUSAO, NENHUM
    }
}

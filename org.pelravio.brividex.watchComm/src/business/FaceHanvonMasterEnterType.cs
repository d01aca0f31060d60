namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Enumeração utilizada para preenchimento da
    /// propriedade EnterType do tipo FaceHanvonMaster
    /// </summary>
    public enum FaceHanvonMasterEnterType
    {
        /// <summary>
        /// E entrada
        /// </summary>
        Entry,
        /// <summary>
        /// S saida
        /// </summary>
        Exit
    }
}

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica o tipo de corte mecânico que o sistema faz no ticket
    /// </summary>
    public enum EPrintPointCutType
    {
        /// <summary>
        /// Caso o sistema faça o corte parcial do ticket
        /// </summary>
        Partial = 0,
    
        /// <summary>
        /// Caso o sistema faça o corte total do ticket
        /// </summary>
        Total = 1,
    }
}

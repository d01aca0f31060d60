namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica o tipo de forma de alimentação do sistema
    /// </summary>
    public enum EPowerSupplyType
    {
        /// <summary>
        /// Caso o sistema utiliza a rede elétrica
        /// </summary>
        PowerGrid = 0,
    
        /// <summary>
        /// Caso o sistema esteja utilizando o No-Break
        /// </summary>
        NoBreak = 1,
    }
}

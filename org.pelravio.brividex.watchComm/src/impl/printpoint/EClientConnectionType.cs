namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica qual o tipo dos clientes conectados no servidor (IP)
    /// </summary>
    public enum EClientConnectionType
    {
        /// <summary>
        /// Caso o cliente seja do tipo usuário
        /// </summary>
        User = 1,
        /// <summary>
        /// Caso o cliente seja do tipo monitor
        /// </summary>
        Monitor = 2,
    }
}

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica qual o tipo de autenticação biométrica que está sendo utilizado na autenticação dos usuários
    /// </summary>
    public enum EPrintPointBiometricAuthenticationType
    {
        /// <summary>
        /// Caso a verificação biométrica seja sempre com todas as digitais
        /// </summary>
        Always = 0,

        /// <summary>
        /// Caso a verificação biométrica seja parcial, considerando somente as configurações dos parâmetros de qualidade
        /// </summary>
        Partial = 1,
    }
}

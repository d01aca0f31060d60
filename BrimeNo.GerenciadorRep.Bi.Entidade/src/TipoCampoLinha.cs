namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Representa a numeração da ordem de cada campo.
    /// </summary>
    public enum TipoCampoLinha
    {
        NOME = 0,
        NOME_EXIBICAO = 1,
        PIS = 2,
        CARTAO = 3,
        CARTAOPROX = 4,
        TECLADO = 5,
        /// <summary>
        /// Shares values 4 and 5 with CARTAOPROX and TECLADO, so a field index cannot tell these
        /// apart.
        /// </summary>
        VERIFICA_BIOMETRIA = 4,
        SENHA = 5,
        ACAO_IMPORTACAO = 6,
        CPF = 7
    }
}

/*
 * Members take implicit values starting at 0, so reordering them changes their numbers.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public enum TipoResposta
    {
        SUCESSO, ARQUIVO_NAO_ENCONTRADO, ERRO_EM_UM_CAMPO, VALOR_REPETIDO_NO_ARQUIVO, VALOR_REPETIDO_NA_BASE, LIMITE_EMPREGADOS_ULTRAPASSADO, ERRO_DE_EXCECAO
    }
}

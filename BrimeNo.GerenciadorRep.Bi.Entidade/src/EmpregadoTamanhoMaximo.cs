/*
 * Holds per-field maximum sizes for an employee record as compile-time constants, which are copied
 * into each place that uses them.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public struct EmpregadoTamanhoMaximo
    {
        public const int NOME = 52;
        public const int PIS = 11;
        public const int CARTAO = 16;
        public const int SENHA = 4;
        public const int NOME_EXIBICAO = 16;
        public const int TECLADO = 16;
        public const int CARTAO_PROX = 16;
        public const int CARTAO_BARRAS = 16;
    }
}

/*
 * Holds employee-count caps: 5000 in general, 10000 for REP_PLUS.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public struct Limites
    {
        public const int NUMERO_DE_EMPREGADOS = 5000;
        public const int NUMERO_DE_EMPREGADOS_REP_PLUS = 10000;
    }
}

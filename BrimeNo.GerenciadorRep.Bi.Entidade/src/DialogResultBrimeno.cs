/*
 * Result codes with explicit integer values, so casts to or from int stay stable.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public enum DialogResultBrimeno
    {
        None = 0,
        OK = 1,
        Cancelou = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7,
        Gravou = 8,
        Erro_ao_Gravar = 9
    }
}

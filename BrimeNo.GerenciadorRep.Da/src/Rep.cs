/*
 * Holds ID_DEFAULT, an int constant equal to 1.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public struct Rep
    {
        public const int ID_DEFAULT = 1;
    }
}

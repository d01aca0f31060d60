/*
 * Holds PWD, a string constant exposed as Password.PWD.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public struct Password
    {
        public const string PWD = "<DATABASE_PASSWORD>";
    }
}

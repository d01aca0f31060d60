/*
 * Holds DEFAULT, a constant date-time string, 01/01/1900 01:01:01.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    public struct Data
    {
       public const string DEFAULT = "01/01/1900 01:01:01";
    }
}

/*
 * Subclass of RepBase with only an empty parameterless constructor and no members.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepProx : RepBase
    {
        public RepProx()
        {
        }
    }
}

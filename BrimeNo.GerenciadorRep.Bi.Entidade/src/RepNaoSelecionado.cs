/*
 * Subclass of RepBase that adds only an empty parameterless constructor and no members.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepNaoSelecionado : RepBase
    {
        public RepNaoSelecionado()
        {

        }
    }
}

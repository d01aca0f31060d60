/*
 * Subclass of RepBase that adds only an empty public parameterless constructor.
 */
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepMagnetico : RepBase
    {

        #region Construtor
        public RepMagnetico()
        {
        }

        #endregion
    }
}

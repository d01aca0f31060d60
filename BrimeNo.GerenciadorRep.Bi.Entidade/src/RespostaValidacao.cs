using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Result of validating one field. Validado starts false, and CampoComErro reads the
    /// TipoCampoLinha member with value 0 until assigned.
    /// </summary>
    public class RespostaValidacao
    {
        #region ATRIBUTOS

        Boolean _validado;
        TipoCampoLinha _campoComErro;

        /// <summary>
        /// A propriedade armazena se o campo foi validado
        /// </summary>
        public Boolean Validado
        {
            get { return _validado; }
            set { _validado = value; }
        }
        /// <summary>
        /// A propriedade armazena o campo onde encontrou-se o erro caso ele exista
        /// </summary>
        public TipoCampoLinha CampoComErro
        {
            get { return _campoComErro; }
            set { _campoComErro = value; }
        }

        #endregion
    }
}

using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// One card linked to an employee through EmpregadoId.
    /// </summary>
    public class CartaoEmpregado
    {
        #region ATRIBUTOS

        Int32 _cartaoId;
        Int32 _empregadoId;
        /// <summary>
        /// Range is 0 to 18446744073709551615 and never negative. Leading zeros of a printed code
        /// are not kept, so 000123 is stored as 123.
        /// </summary>
        UInt64 _cartao;
        String _senha;
        String _nomeExibicao;


        /// <summary>
        /// Propriedade armazena o numero do Cartão
        /// </summary>
        public UInt64 CartaoNum
        {
            get { return _cartao; }
            set { _cartao = value; }
        }
        /// <summary>
        /// Propriedade armazena o Id do empregado
        /// </summary>
        public Int32 EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
        }
        /// <summary>
        /// Propriedade armazena o id do Cartão
        /// </summary>
        public Int32 CartaoId
        {
            get { return _cartaoId; }
            set { _cartaoId = value; }
        }
        /// <summary>
        /// Propriedade armazena a senha
        /// </summary>
        public String Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }
        /// <summary>
        /// propriedade que armazena o nome apresentado
        /// </summary>
        public String NomeExibicao
        {
            get { return _nomeExibicao; }
            set { _nomeExibicao = value; }
        }


        #endregion

        #region CONSTUTORES

        public CartaoEmpregado()
        {

        }
      


        #endregion


    }

}

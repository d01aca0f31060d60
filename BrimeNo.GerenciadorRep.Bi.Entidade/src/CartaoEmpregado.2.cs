/*
 * Holds one record's values in private fields. Each field is exposed through a get/set property
 * with no check, conversion or side effect, so any value its type allows is stored as given. The
 * string fields stay null until they are set.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class CartaoEmpregado
    {
        #region Propriedades
        private int _cartaoId;
        private int _empregadoId;
        private UInt64 _cartao;
        private string _senha;
        private string _nomeExibicao;

        /// <summary>
        /// CartaoNum reads and writes _cartao. Because its type is UInt64, the value is never
        /// negative and can go beyond the range of Int64.
        /// </summary>
        public UInt64 CartaoNum
        {
            get { return _cartao; }
            set { _cartao = value; }
        }

        public int EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
        }
        
        public int CartaoId
        {
            get { return _cartaoId; }
            set { _cartaoId = value; }
        }

        public string Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        public string NomeExibicao
        {
            get { return _nomeExibicao; }
            set { _nomeExibicao = value; }
        }

        #endregion

    }
}

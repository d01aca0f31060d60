/*
 * Holds a single DateTime, DtHrUtilizacao, which stays DateTime.MinValue until its setter assigns
 * a value.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Servico
    {
        #region Variáveis, Propriedades e Construtores

        private DateTime _dtHrUtilizacao;
        public DateTime DtHrUtilizacao
        {
            get { return _dtHrUtilizacao; }
            set { _dtHrUtilizacao = value; }
        }


        #endregion
    }
}

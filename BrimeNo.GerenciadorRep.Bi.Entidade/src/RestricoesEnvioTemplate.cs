/*
 * Holds a Codigo with an Inicio and Final TimeSpan pair as plain settable values. Both times are
 * TimeSpan.Zero until set, and nothing here checks that Inicio precedes Final or keeps either
 * within a range.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RestricoesEnvioTemplate
    {
        #region -> Atributos

        private int     codigo;
        private TimeSpan inicio;
        private TimeSpan final;

        #endregion

        #region -> Propriedades

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public TimeSpan Inicio
        {
            get { return inicio; }
            set { inicio = value; }
        }

        public TimeSpan Final
        {
            get { return final; }
            set { final = value; }
        }
        #endregion
    }
}

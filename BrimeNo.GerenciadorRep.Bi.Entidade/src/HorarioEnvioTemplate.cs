/*
 * Holds a Codigo and a TimeSpan Horario as a plain settable record. Horario is TimeSpan.Zero until
 * set, and nothing here checks its range.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class HorarioEnvioTemplate
    {
        #region -> Atributos

        private int    codigo;
        private TimeSpan horario;

        #endregion

        #region -> Propriedades

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public TimeSpan Horario
        {
            get { return horario; }
            set { horario = value; }
        }
        #endregion
    }
}

using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepBarras : RepBase
    {
        /// <summary>
        /// Codigo da empresa a qual esse rep pertence
        /// </summary>
        private Int32 _codEmpresa;
        /// <summary>
        /// Company code the device belongs to; it stays 0 until set, and the setter accepts any
        /// value without checking.
        /// </summary>
        public int CodEmpresa
        {
            get { return _codEmpresa; }
            set { _codEmpresa = value; }
        }

        public RepBarras()
        {

        }
    }
}

/*
 * Holds an id pair and four Int64 values as plain fields, each declared just before the get/set
 * property that copies it in and out unchanged.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class GrupoOperadorPrivilegio
    {
        #region propriedades
        private int _privilegioId;

        public int PrivilegioId
        {
            get { return _privilegioId; }
            set { _privilegioId = value; }
        }
        private int _grupoOperadorId;

        public int GrupoOperadorId
        {
            get { return _grupoOperadorId; }
            set { _grupoOperadorId = value; }
        }

        /// <summary>
        /// The four Int64 values are independent of one another. Nothing here combines, masks or
        /// checks them, so any 64-bit value, negative ones included, is stored exactly as set.
        /// </summary>
        private Int64 _privilegioCadastro;

        public Int64 PrivilegioCadastro
        {
            get { return _privilegioCadastro; }
            set { _privilegioCadastro = value; }
        }
        private Int64 _privilegioConfiguracao;

        public Int64 PrivilegioConfiguracao
        {
            get { return _privilegioConfiguracao; }
            set { _privilegioConfiguracao = value; }
        }
        private Int64 _privilegioComunicacao;

        public Int64 PrivilegioComunicacao
        {
            get { return _privilegioComunicacao; }
            set { _privilegioComunicacao = value; }
        }
        private Int64 _privilegioRelatorio;

        public Int64 PrivilegioRelatorio
        {
            get { return _privilegioRelatorio; }
            set { _privilegioRelatorio = value; }
        }

        #endregion

    }
}

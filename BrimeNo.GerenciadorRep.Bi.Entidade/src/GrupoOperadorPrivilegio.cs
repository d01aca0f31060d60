/*
 * Plain data holder that links a privilege record id to an operator group id. It carries four long
 * values: PrivilegioCadastro, PrivilegioConfiguracao, PrivilegioComunicacao and
 * PrivilegioRelatorio.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class GrupoOperadorPrivilegio
    {
        #region Membros
        private int _privilegioId;
        private int _grupoOperadorId;
        /// <summary>
        /// All four longs start at zero and are stored and returned exactly as given, with no range
        /// check.
        /// </summary>
        private long _privilegioCadastro;
        private long _privilegioConfiguracao;
        private long _privilegioComunicacao;
        private long _privilegioRelatorio;
        #endregion

        #region Propriedades
        public int PrivilegioId
        {
            get { return _privilegioId; }
            set { _privilegioId = value; }
        }
        public int GrupoOperadorId
        {
            get { return _grupoOperadorId; }
            set { _grupoOperadorId = value; }
        }
        public long PrivilegioCadastro
        {
            get { return _privilegioCadastro; }
            set { _privilegioCadastro = value; }
        }
        public long PrivilegioConfiguracao
        {
            get { return _privilegioConfiguracao; }
            set { _privilegioConfiguracao = value; }
        }
        public long PrivilegioComunicacao
        {
            get { return _privilegioComunicacao; }
            set { _privilegioComunicacao = value; }
        }
        public long PrivilegioRelatorio
        {
            get { return _privilegioRelatorio; }
            set { _privilegioRelatorio = value; }
        }
        #endregion
    }
}

using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Operator account. It holds login data, group data and four privilege values, one each for
    /// register, configuration, communication and report.
    /// </summary>
    public class Operador
    {
        private String _usuario;
        /// <summary>
        /// Holds whatever string is assigned. This class neither transforms nor checks it.
        /// </summary>
        private String _senha;
        private String _nome;
        private Int32 _idGrupo;
        private Int32 _operadorId;
        /// <summary>
        /// NomeGrupo and IdGrupo are separate from the GrupoOperador object. Nothing here keeps
        /// them in step, so changing one leaves the others as they were.
        /// </summary>
        private String _nomeGrupo;
        private GrupoOperador _grupoOperador;
        /// <summary>
        /// Stored as Int64 and passed through as given. No meaning is attached to these values in
        /// this class.
        /// </summary>
        private Int64 _privilegioCadastro;
        private Int64 _privilegioConfiguracao;
        private Int64 _privilegioComunicacao;
        private Int64 _privilegioRelatorio;
        private int _privilegioId;
        private String _Cpf;

        public String Cpf
        {
            get { return _Cpf; }
            set { _Cpf = value; }
        }

        public Operador()
        {
            // Creates an empty GrupoOperador so GrupoOperador is never null on a new object. It
            // becomes null only if null is assigned later.
            _grupoOperador = new GrupoOperador();
        }

        /// <summary>
        /// A propriedade armazena o usuário do operador
        /// </summary>
        public String Usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }
        /// <summary>
        /// A propriedade armazena a senha do operador
        /// </summary>
        public String Senha
        {
            get { return _senha; }
            set { _senha = value; }
        }
        /// <summary>
        /// A propriedade armazena o nome do operador
        /// </summary>
        public String Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        /// <summary>
        /// A propriedade armazena o id do grupo do operador
        /// </summary>
        public Int32 IdGrupo
        {
            get { return _idGrupo; }
            set { _idGrupo = value; }
        }
        /// <summary>
        /// A propriedade armazena o id do operador
        /// </summary>
        public Int32 OperadorId
        {
            get { return _operadorId; }
            set { _operadorId = value; }
        }
        /// <summary>
        /// A propriedade armazena o privilegio de cadastro do operador
        /// </summary>
        public Int64 PrivilegioCadastro
        {
            get { return _privilegioCadastro; }
            set { _privilegioCadastro = value; }
        }
        /// <summary>
        /// A propriedade armazena o privilegio de configuração do operador
        /// </summary>
        public Int64 PrivilegioConfiguracao
        {
            get { return _privilegioConfiguracao; }
            set { _privilegioConfiguracao = value; }
        }
        /// <summary>
        /// A propriedade armazena o privilegio de comunicação do operador
        /// </summary>
        public Int64 PrivilegioComunicacao
        {
            get { return _privilegioComunicacao; }
            set { _privilegioComunicacao = value; }
        }
        /// <summary>
        /// A propriedade armazena o privilegio de RELATORIO do operador
        /// </summary>
        public Int64 PrivilegiosRelatorio
        {
            get { return _privilegioRelatorio; }
            set { _privilegioRelatorio = value; }
        }
        /// <summary>
        /// Propriedade que armazena o nome do grupo do operador
        /// </summary>
        public String NomeGrupo
        {
            get { return _nomeGrupo; }
            set { _nomeGrupo = value; }
        }
        /// <summary>
        /// Propriedade que armazena o grupo do operador
        /// </summary>
        public GrupoOperador GrupoOperador
        {
            get { return _grupoOperador; }
            set { _grupoOperador = value; }
        }
        /// <summary>
        /// Propriedade que armazena o id do privilegio do operador
        /// </summary>
        public int PrivilegioId
        {
            get { return _privilegioId; }
            set { _privilegioId = value; }
        }
    }
}

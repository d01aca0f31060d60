namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    ///Ctratamento da resposta do pacote.
    /// </summary>
    public class MsgTcpAplicacaoRespostaUsuarioBio1_4K
    {
        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;
        private byte _tipoUsuario;
        /// <summary>
        /// NumUsuario starts null, unlike the byte fields that default to zero, so read it only
        /// after it has been assigned.
        /// </summary>
        private string _numUsuario;
        /// <summary>
        /// The password and both templates start as zeroed arrays of 16, 404 and 404 bytes; these
        /// sizes hold only until a setter below assigns another array.
        /// </summary>
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[404];
        private byte[] _template2 = new byte[404];

        #region Propriedades

        /// <summary>
        /// Propriedade que forma o grupo em bytes
        /// </summary>
        public byte Grp
        {
            get
            {
                return _grp;
            }
            set
            {
                _grp = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o comando em bytes.
        /// </summary>
        public byte Cmd
        {
            get
            {
                return _cmd;
            }
            set
            {
                _cmd = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o resultado recebido via protocolo.
        /// </summary>
        public byte Resultado
        {
            get
            {
                return _resultado;
            }
            set
            {
                _resultado = value;
            }
        }

        /// <summary>
        /// Propriedade que forma a leitura do leitor.
        /// </summary>
        public byte Leitor
        {
            get
            {
                return _leitor;
            }
            set
            {
                _leitor = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o tipo de Usuario.
        /// </summary>
        public byte TipoUsuario
        {
            get
            {
                return _tipoUsuario;
            }
            set
            {
                _tipoUsuario = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o numero do Usuario.
        /// </summary>
        public string NumUsuario
        {
            get
            {
                return _numUsuario;
            }
            set
            {
                _numUsuario = value;
            }
        }

        /// <summary>
        /// Propriedade que forma a senha do Usuario.
        /// </summary>
        public byte[] SenhaUsuario
        {
            get
            {
                // The stored array itself is returned, so a caller writing into it changes this
                // response too.
                return _senhaUsuario;
            }
            set
            {
                // Any array is accepted, including null or one of a different length, so readers
                // cannot rely on 16 bytes after this.
                _senhaUsuario = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o template do BIO 1.
        /// </summary>
        public byte[] Template1
        {
            get
            {
                return _template1;
            }
            set
            {
                // As with the password, there is no length check; the 404-byte array is simply
                // replaced.
                _template1 = value;
            }
        }

        /// <summary>
        /// Propriedade que forma o template 2 do Bio.
        /// </summary>
        public byte[] Template2
        {
            get
            {
                return _template2;
            }
            set
            {
                _template2 = value;
            }
        }
        #endregion
    }
}

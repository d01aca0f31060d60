/*
 * Plain holder for a biometric user reply, with no parsing or serialization of its own. Its values
 * are set and read only through the properties, and the password and template arrays start
 * preallocated and zero-filled.
 */
namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaUsuarioBio
    {
        //GRUPO
        private byte _grp;

        //COMANDO
        private byte _cmd;

        //RESULTADO
        private byte _resultado;

        //LEITOR
        private byte _leitor;

        //TIPO USUARIO
        private byte _tipoUsuario;

        //NUM_USUARIO
        private string _numUsuario;

        //SENHA_USUARIO
        private byte[] _senhaUsuario = new byte[16];

        //TEMPLATE1
        private byte[] _template1 = new byte[400];

        //TEMPLATE2
        private byte[] _template2 = new byte[400];


        public byte Grp
        {
            get { return _grp; }
            set { _grp = value; }
        }


        public byte Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public byte Resultado
        {
            get { return _resultado; }
            set { _resultado = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte TipoUsuario
        {
            get { return _tipoUsuario; }
            set { _tipoUsuario = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        /// <summary>
        /// Starts as 16 zero bytes. The setter swaps in the given array without copying it, so the
        /// length is whatever the caller assigns.
        /// </summary>
        public byte[] SenhaUsuario
        {
            get { return _senhaUsuario; }
            set { _senhaUsuario = value; }
        }

        /// <summary>
        /// Starts as 400 zero bytes, as Template2 does; assigning a new array replaces it, so its
        /// length is not enforced.
        /// </summary>
        public byte[] Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }

        public byte[] Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }
    }
}

/*
 * Holds the values of a user response: result code, reader, user type, user number, a 16-byte
 * password buffer and two template buffers. It does no parsing or encoding itself. Callers fill
 * and read it through its properties, and the constructor argument only decides the starting size
 * of the two template buffers.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaUsuarioBio1_4KRepPlus
    {
        #region Atributos Privados
        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;
        private byte _tipoUsuario;
        private String _numUsuario;
        private Byte[] _senhaUsuario = new byte[16];

        /// <summary>
        /// These 404-byte initial arrays are always replaced in the constructor, which picks the
        /// size.
        /// </summary>
        private Byte[] _template1 = new byte[404];
        private Byte[] _template2 = new byte[404];
        #endregion

        /// <summary>
        /// A tipoPlacaFim of 0 gives 404-byte templates; any other value, such as 1 or -1, gives
        /// 498-byte ones.
        /// </summary>
        public MsgTcpAplicacaoRespostaUsuarioBio1_4KRepPlus(int tipoPlacaFim)
        {
            if (tipoPlacaFim == 0)
            {
                _template1 = new byte[404];
                _template2 = new byte[404];
            }
            else
            {
                _template1 = new byte[498];
                _template2 = new byte[498];
            }
        }

        #region Propriedades Publicas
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

        public String NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        /// <summary>
        /// The array properties hand out and accept the array reference itself, so writing into a
        /// returned array changes this object, and a setter can install an array of any length.
        /// </summary>
        public Byte[] SenhaUsuario
        {
            get { return _senhaUsuario; }
            set { _senhaUsuario = value; }
        }

        public Byte[] Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }

        public Byte[] Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }
        #endregion

    }
}

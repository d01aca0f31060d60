/*
 * Holds the fields of a biometric information reply as plain get/set properties. It derives from
 * nothing and has no enumerator, so the code that reads the reply must fill each property itself.
 * The group, command, result, reader and model are single bytes, while the firmware version and
 * user count are 16-bit values.
 */
namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaInformacaoBio
    {
        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;
        private byte _modelo;
        private ushort _versaoFw;
        private ushort _qtdUsuario;

        /// <summary>
        /// Every field stays zero until its setter is called.
        /// </summary>
        public MsgTcpAplicacaoRespostaInformacaoBio()
        {

        }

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
        public byte Modelo
        {
            get { return _modelo; }
            set { _modelo = value; }
        }
        public ushort VersaoFw
        {
            get { return _versaoFw; }
            set { _versaoFw = value; }
        }
        public ushort QtdUsuario
        {
            get { return _qtdUsuario; }
            set { _qtdUsuario = value; }
        }
    }
}

/*
 * Plain data holder for a response: five byte fields and two ushort fields, each exposed by a
 * get/set property with no checks or conversion. Nothing here reads or writes bytes, so filling it
 * from a received frame is left to whatever code sets the properties. Every field is zero until it
 * is set.
 */
namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaInformacaoBioRepPlus
    {
        byte _grp;
        byte _cmd;
        byte _resultado;
        byte _leitor;
        byte _modelo;
        ushort _versaoFw;
        ushort _qtdUsuario;

        public MsgTcpAplicacaoRespostaInformacaoBioRepPlus()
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

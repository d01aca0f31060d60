/*
 * Parses a device information reply from a raw byte array. Byte 2 is the result, and only when it
 * equals 1 are the product name, firmware version, user count and capacity read from fixed offsets
 * using the helpers of AbstractMsgTcpResposta.
 */
using System;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTcpAplicacaoRespostaInformacaoBioRepPlusSagem : AbstractMsgTcpResposta
    {
       

        private Byte grp;
        private Byte cmd;
        private Byte resultado;
        private Byte leitor;
        private String nomeProduto;
        private String versaoFw;
        private ushort qtdUsuario;
        private ushort capacidade;
        
        
        public MsgTcpAplicacaoRespostaInformacaoBioRepPlusSagem(Byte[] array)
        {
            // The byte is turned into hex text and that text is parsed as decimal, so 0x01 gives 1
            // and 0x10 gives 10, while a byte like 0x0A gives "A" and throws FormatException.
            Resultado  = Convert.ToByte (array[2].ToString("X"));
            if (Resultado == 1)
            {
                NomeProduto  = RetornarString(array, 3, 14);
                VersaoFw = RetornarString (array, 18, 7);
                // Offsets 25 to 28 hold two 16-bit counts with the high byte first, so 0x01 0x2C
                // gives 300. The array must be at least 29 bytes long.
                QtdUsuario  = retornaUShort (array,25);
                Capacidade  = retornaUShort (array,27);
                                
                
            }
        }


     

        public Byte Grp
        {
            get { return grp; }
            set { grp = value; }
        }
       

        public Byte Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }
        

        public Byte Resultado
        {
            get { return resultado; }
            set { resultado = value; }
        }
       

        public Byte Leitor
        {
            get { return leitor; }
            set { leitor = value; }
        }
      

        public String  NomeProduto
        {
            get { return nomeProduto; }
            set { nomeProduto = value; }
        }
        

        public String  VersaoFw
        {
            get { return versaoFw; }
            set { versaoFw = value; }
        }

        public ushort QtdUsuario
        {
            get { return qtdUsuario; }
            set { qtdUsuario = value; }
        }
        
        public ushort Capacidade
        {
            get { return capacidade; }
            set { capacidade = value; }
        }

       

    }
}

/*
 * Parses a biometric user reply from a byte buffer into properties, reading fixed-width fields in
 * order through DeslocaArrayBytes, which is handed the buffer by ref with a byte count each time.
 * The parameterless constructor leaves every field at its default, and the parsing constructor
 * never assigns Grp or Cmd. Templates start as 256 zero bytes and are replaced only when the reply
 * reports success.
 */
namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus : AbstractMsgTcpResposta
    {
        //GRUPO
        private byte grupo;

        //COMANDO
        private byte comando;

        //RESULTADO
        private byte resultado;

        //LEITOR
        private byte leitor;

        //NUM_USUARIO
        private string numUsuario;

        //QUANTIDADE TEMPLATES BIOMETRICO
        private byte quantidade;

        //RESERVADO IDEM
        private byte[] reservado = new byte[4];

        //TEMPLATE BIO 1 - 256 
        private byte[] template1 = new byte[256];

        //TEMPLATE BIO 2 - 256 
        private byte[] template2 = new byte[256];


        public MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus()
        {

        }

        /// <summary>
        /// Layout consumed: 2 skipped bytes, result, reader, 11 bytes turned into NumUsuario by
        /// ConverterHexaNumeroCartao, template count, then 4 skipped bytes, which is 20 bytes
        /// before the first template; the call order fixes these offsets.
        /// </summary>
        public MsgTcpAplicacaoRespostaUsuarioBioSagemRepPlus(byte[] array)
        {
            DeslocaArrayBytes(ref array, 2);
            Resultado = DeslocaArrayBytes(ref array, 1)[0];
            leitor = DeslocaArrayBytes(ref array, 1)[0];
            numUsuario = ConverterHexaNumeroCartao(DeslocaArrayBytes(ref array, 11)).ToString();
            Quantidade = DeslocaArrayBytes(ref array, 1)[0];
            DeslocaArrayBytes(ref array, 4);

            // With Resultado 0x01, a count of 1 reads one 256-byte template (276 bytes in all) and
            // a count of 2 reads two (532 bytes); any other count leaves both templates zeroed.
            if (Resultado == 0x01)
            {
                if (Quantidade == 0x01)
                {
                    template1 = DeslocaArrayBytes(ref array, 256);
                }
                else if (Quantidade == 0x02)
                {
                    template1 = DeslocaArrayBytes(ref array, 256);
                    template2 = DeslocaArrayBytes(ref array, 256);
                }
            }
        }

        public byte Grp
        {
            get { return grupo; }
            set { grupo = value; }
        }


        public byte Cmd
        {
            get { return comando; }
            set { comando = value; }
        }

        public byte Resultado
        {
            get { return resultado; }
            set { resultado = value; }
        }

        public byte Leitor
        {
            get { return leitor; }
            set { leitor = value; }
        }

        public string NumUsuario
        {
            get { return numUsuario; }
            set { numUsuario = value; }
        }

        public byte[] Template1
        {
            get { return template1; }
            set { template1 = value; }
        }

        public byte[] Template2
        {
            get { return template2; }
            set { template2 = value; }
        }

        public byte Quantidade
        {
            get { return quantidade; }
            set { quantidade = value; }
        }
    }
}

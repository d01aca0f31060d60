using System;
using System.Text;

namespace BrimeNo.Framework.Comunicacao
{

    /// <summary>
    /// Helpers that read fields out of a received reply buffer.
    /// </summary>
    public class AbstractMsgTcpResposta
    {


        /// <summary>
        /// Reads two bytes as a big-endian value; bytes 0x01 0x2C at posicaoInicial give 300.
        /// </summary>
        public ushort retornaUShort(byte[] array, int posicaoInicial)
        {

            byte[] ushortIP = new byte[2];
            Array.Copy(array, posicaoInicial, ushortIP, 0, 2);
            Array.Reverse(ushortIP);

            return BitConverter.ToUInt16(ushortIP, 0);


        }

        /// <summary>
        /// Decodes qtdBytes bytes as ASCII with no trimming, so padding bytes stay in the string.
        /// </summary>
        public String RetornarString(byte[] array, int posicaoInicial, int qtdBytes) {

            byte[] nomeProdutoBytes = new byte[qtdBytes];
            Array.Copy(array, posicaoInicial, nomeProdutoBytes, 0, qtdBytes);

            return Encoding.ASCII.GetString(nomeProdutoBytes);
        }

        /// <summary>
        /// Desloca um array de bytes e retorna o valor do deslocamento em um UShort, ou seja, 2 bytes
        /// </summary>
        /// <param name="array">Array de bytes a ser deslocado</param>
        /// <param name="deslocamento">Quantidade de bytes a ser deslocado</param>
        /// <returns></returns>
        public ushort DeslocarUShort(ref byte[] array, int deslocamento)
        {
            // The first deslocamento bytes are removed from the array and read big-endian;
            // deslocamento must be 2 for the value to hold exactly those two bytes.
            byte[] retorno = new byte[deslocamento];
            System.Buffer.BlockCopy(array, 0, retorno, 0, retorno.Length);
            byte[] retorno2 = new byte[array.Length - deslocamento];
            System.Buffer.BlockCopy(array, deslocamento, retorno2, 0, array.Length - deslocamento);
            array = retorno2;
            System.Array.Reverse(retorno);
            return BitConverter.ToUInt16(retorno, 0);
        }

        /// <summary>
        /// Desloca um array de bytes
        /// </summary>
        /// <param name="array">Array de bytes a ser deslocado</param>
        /// <param name="deslocamento">Quantidade de bytes a ser deslocado</param>
        /// <returns></returns>
        public byte[] DeslocaArrayBytes(ref byte[] array, int deslocamento)
        {
            // Takes the first deslocamento bytes off the front of the array and returns them; on
            // any failure it returns an empty array and leaves the array as it was.
            try
            {
                byte[] retorno = new byte[deslocamento];
                System.Buffer.BlockCopy(array, 0, retorno, 0, retorno.Length);
                byte[] retorno2 = new byte[array.Length - deslocamento];
                System.Buffer.BlockCopy(array, deslocamento, retorno2, 0, array.Length - deslocamento);
                array = retorno2;
                return retorno;
            }
            catch (Exception e) {
                return new byte[0];
            }
        }

        public System.Text.StringBuilder ConverterHexaNumeroCartao(byte[] idUsuarioEmBytes) {
            int index = 0;
            var str = new System.Text.StringBuilder();
            foreach (byte val in idUsuarioEmBytes)
            {
                // Only the first 8 bytes are converted; each is reduced by one and written as two
                // lowercase hex digits, so 0x13 gives "12".
                if (index == 8)
                    break;
                int valor = val;
                valor--;
                str.Append(valor.ToString("x").PadLeft(2, '0'));
                index += 1;
            }
            return str;
        }
    }
}

using System;
using System.Text;
using System.Security.Cryptography;

namespace CyneNia
{
    public class EncodeString
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que converte uma string em um hash
        /// </summary>
        /// <param name="str">String a ser codificada</param>
        /// <returns></returns>
        public static string Encode(string str)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] encode;
            byte[] block;

            // Encoding.Default follows the machine's code page, so the same text can hash
            // differently on another machine.
            block = Encoding.Default.GetBytes(str);
            encode = md5.ComputeHash(block);
            // This gives uppercase hex pairs joined by hyphens, so 16 bytes become 47 characters.
            return BitConverter.ToString(encode);
        }
        #endregion
    }
}

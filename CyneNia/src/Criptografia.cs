using System;
using System.Text;
using System.Security.Cryptography;

namespace CyneNia
{
    /// <summary>
    /// Classe que disponibiliza métodos de criptografia e descriptografia
    /// </summary>
    public class Criptografia
    {
        #region Métodos Estáticos
        /// <summary>
        /// Metodo que criptografa uma string
        /// </summary>
        /// <param name="cripto">String a ser criptografada</param>
        /// <param name="chave">Chave de criptografia</param>
        /// <returns></returns>
        public static string Criptografar(string cripto, string chave)
        {
            try
            {
                TripleDESCryptoServiceProvider _cripto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider _md5 = new MD5CryptoServiceProvider();

                //Com a chave digitada antes, converta e hashagem em MD5 em um array de bytes
                byte[] _chaveMd5Hash = _md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(chave));
                _md5 = null;

                //seta a chave de criptografia
                _cripto.Key = _chaveMd5Hash;
                _cripto.Mode = CipherMode.ECB; //Modo ECB - Codigo Livro Eletrônico

                //converte a string a ser criptografada em um array de bytes
                byte[] _criptografar = System.Text.Encoding.UTF8.GetBytes(cripto);

                //retorna a string criptografada
                return Convert.ToBase64String(_cripto.CreateEncryptor().TransformFinalBlock(_criptografar, 0, _criptografar.Length));
            }
            catch (Exception e)
            {
                return "Dados Incorretos " + e.Message;
            }
        }

        /// <summary>
        /// Método que descriptografa uma string
        /// </summary>
        /// <param name="criptografada">String criptografada</param>
        /// <param name="chave">Chave de criptografia</param>
        /// <returns></returns>
        public static string Descriptografar(string criptografada, string chave)
        {
            try
            {
                TripleDESCryptoServiceProvider _cripto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider _md5 = new MD5CryptoServiceProvider();

                //Com a chave digitada antes, converta e hashagem em MD5 em um array de bytes
                byte[] _chaveMd5Hash = _md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(chave));
                _md5 = null;

                //seta a chave de criptografia
                _cripto.Key = _chaveMd5Hash;
                _cripto.Mode = CipherMode.ECB; //Modo ECB - Codigo Livro Eletrônico

                //converte a string a ser descriptografada em um array de bytes
                byte[] _descriptografar = Convert.FromBase64String(criptografada);

                //retorna a string descriptografada
                string Retorno = System.Text.Encoding.UTF8.GetString(_cripto.CreateDecryptor().TransformFinalBlock(_descriptografar, 0, _descriptografar.Length));
                _cripto = null;

                return Retorno;
            }
            catch (Exception e)
            {
                return "Dados Incorretos" + e.Message;
            }
        }
        #endregion
    }
}

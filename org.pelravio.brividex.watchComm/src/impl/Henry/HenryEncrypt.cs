/*
 * Static crypto helpers: RSA encrypt and decrypt with caller-supplied key parameters, creation of
 * an RSA key pair in a named CSP container, and AES-CBC without padding for strings and bytes. The
 * AES encrypt pads its input with zero bytes to a 16-byte boundary. The bytes decrypt cuts its
 * result at the first zero byte, so a round trip through the two returns the original bytes when
 * they contain no zero. The string decrypt keeps those zeros as '\0' characters. Each method
 * builds its own provider per call, and no state is shared.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryEncrypt
    {
        /// <summary>
        /// Função que encapsula o método de criptografia RSA.
        /// </summary>
        static public byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {

                // A fresh provider is loaded with RSAKeyInfo on every call, and encryption needs
                // at least the public modulus and exponent in those parameters.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSA.ImportParameters(RSAKeyInfo);

                // DoOAEPPadding true selects OAEP and false selects PKCS#1 v1.5; data too long for
                // one RSA block at this key size makes Encrypt throw a CryptographicException.
                return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
            }
            catch (CryptographicException e)
            {
                // Only CryptographicException is caught: its message goes to the console and null
                // is returned, so callers must check for null; other exception types propagate.
                Console.WriteLine(e.Message);
                return null;
            }
        }


        /// <summary>
        /// Função que encapsula o método de descriptografia RSA.
        /// </summary>
        static public byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                // Decryption needs the private parameters in RSAKeyInfo; with only the public
                // part, Decrypt fails and control reaches the catch below.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSA.ImportParameters(RSAKeyInfo);

                return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
            }
            catch (CryptographicException e)
            {
                // Keeps the same null-on-failure contract as RSAEncrypt, but writes the full
                // exception text instead of only the message.
                Console.WriteLine(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Irá criar um par de chaves RSA que serão armazenadas no container CSP.
        /// </summary>
        static public void RSAPersistKeyInCSP(string ContainerName)
        {
            try
            {
                // Naming the container makes the provider load the key pair stored under that
                // name, or generate and store a new one if none exists. Nothing is returned, so a
                // later provider built with the same container name reads the same keys.
                CspParameters cp = new CspParameters();
                cp.KeyContainerName = ContainerName;

                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cp);
            }
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Encripta com AES CBC NoPading.
        /// </summary>
        static public byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV, byte[] plainBytes = null)
        {
            // Null and empty inputs are rejected, and an empty plainText is refused even when
            // plainBytes carries data.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");

            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");

            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            byte[] encrypted;

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                // With PaddingMode.None the cipher adds nothing, so the method itself must bring
                // the written length to a multiple of 16; the zero fill below does this.
                aesAlg.Padding = PaddingMode.None;
                aesAlg.Mode = CipherMode.CBC;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Encoding.Default decides how many bytes the text becomes, so the count
                        // can differ from plainText.Length for characters outside single-byte
                        // ranges.
                        byte[] full256Byte = Encoding.Default.GetBytes(plainText);

                        csEncrypt.Write(full256Byte, 0, full256Byte.Length);
                        // When given, plainBytes go right after the text bytes in the same stream,
                        // so both are encrypted as one CBC chain.
                        if (plainBytes != null)
                            csEncrypt.Write(plainBytes, 0, plainBytes.Length);

                        int arrayLenght = 0;
                        if (plainBytes != null)
                            arrayLenght = full256Byte.Length + plainBytes.Length;
                        else
                            arrayLenght = full256Byte.Length;

                        // Worked numbers: 20 bytes gives 20 % 16 = 4, a fill of 12 and 32 bytes
                        // out; 32 bytes gives 0 and a fill of 16, which the check below skips,
                        // leaving 32; exactly 16 is not above 16, so the fill is 0 and nothing is
                        // added; 5 bytes gives a fill of 11 and 16 bytes out.
                        if (arrayLenght > 16)
                            arrayLenght = arrayLenght % 16;

                        // required to complete the 16 bytes of the buffer with empty bytes
                        arrayLenght = 16 - arrayLenght;

                        byte[] fakeBytes;
                        fakeBytes = new byte[16];
                        // A fill of 16 or 0 means the length is already on a block boundary, so
                        // both skip the write; fakeBytes is all zeros, which is the value the
                        // bytes decrypt trims at.
                        if (arrayLenght < 16 && arrayLenght != 0)
                            csEncrypt.Write(fakeBytes, 0, arrayLenght);

                        encrypted = msEncrypt.ToArray();


                    }
                }
            }

            return encrypted;
        }


        /// <summary>
        /// Decripta com AES CBC NoPading.
        /// </summary>
        static public string DecryptStringFromBytesAesToString(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");

            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");

            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            string plaintext = null;

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                aesAlg.Padding = PaddingMode.None;
                aesAlg.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // No padding is removed on decryption, so the decoded text holds exactly as many
                // bytes as cipherText, fill included.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding.Default))
                        {
                            // Trailing zero bytes used as fill remain in the text as '\0'
                            // characters. StreamReader decodes the bytes with Encoding.Default
                            // unless a byte-order mark says otherwise.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }


            return plaintext;
        }


        static public byte[] DecryptStringFromBytesAesToBytes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Without padding the plaintext is exactly as long as the ciphertext, so this buffer
            // holds the whole decrypted result.
            byte[] plaintext = new byte[cipherText.Length];

            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");

            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");

            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                aesAlg.Padding = PaddingMode.None;
                aesAlg.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // Reads repeat until the whole length is filled or the stream ends.
                        int offset = 0;
                        int read;
                        while (offset < plaintext.Length && (read = csDecrypt.Read(plaintext, offset, plaintext.Length - offset)) > 0)
                            offset += read;
                    }
                }
            }

            // Counts the bytes before the first zero byte to drop the zero fill added by
            // EncryptStringToBytes_Aes; a zero inside the real data cuts the result there too.
            // Example: decrypted bytes 'A','B',0,0,… give noData 2 and a 2-byte result.
            int noData = 0;

            for (int i = 0; i < plaintext.Length; i++)
            {
                if (plaintext[i] == 0)
                    break;

                noData++;
            }

            // If the first decrypted byte is zero, noData stays 0 and an empty array is returned,
            // not null.
            byte[] myReturnArray = new byte[noData];

            for (int i = 0; i < noData;i++ )
            {
                myReturnArray[i] = plaintext[i];
            }

            return myReturnArray;
        }
    }
}

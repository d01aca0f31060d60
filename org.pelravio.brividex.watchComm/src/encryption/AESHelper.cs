using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace org.pelravio.brividex.watchComm.encryption {
    internal static class AESHelper {
        internal static byte[] Encrypt(byte[] plainText, string Key, string IV) {
            byte[] encrypted;
            using (Aes aesAlg = Aes.Create()) {
                aesAlg.Mode = CipherMode.ECB;
                aesAlg.KeySize = 256;
                aesAlg.Key = Encoding.GetEncoding(1252).GetBytes(Key);
                aesAlg.IV = Encoding.GetEncoding(1252).GetBytes(IV);

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream()) {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt, Encoding.GetEncoding(1252))) {
                            //Write all data to the stream.
                            csEncrypt.Write(plainText, 0, plainText.Length);
                        }
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;
        }

        internal static byte[] Decrypt(byte[] cipherText, string Key, string IV) {
            string plaintext = null;

            // Create an Aes object
            // with the specified key and IV.
            using (Aes aesAlg = Aes.Create()) {
                aesAlg.Mode = CipherMode.ECB;
                aesAlg.KeySize = 256;
                aesAlg.Key = Encoding.GetEncoding(1252).GetBytes(Key);
                aesAlg.IV = Encoding.GetEncoding(1252).GetBytes(IV);
                aesAlg.Padding = PaddingMode.Zeros;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText)) {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding.GetEncoding(1252))) {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return Encoding.GetEncoding(1252).GetBytes(plaintext);
        }

        internal static void GeneratePublicKey(ref string publicKey, ref string vectorIV) {
            Aes aesAlg = Aes.Create();
            aesAlg.Mode = CipherMode.ECB;
            aesAlg.KeySize = 256;
            
            publicKey = Encoding.GetEncoding(1252).GetString(aesAlg.Key);
            vectorIV = Encoding.GetEncoding(1252).GetString(aesAlg.IV);
        }
    }
}

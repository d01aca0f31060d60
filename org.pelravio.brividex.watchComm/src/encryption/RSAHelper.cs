/*
 * Encrypts bytes with an RSA public key supplied as hexadecimal strings. ConstructRSAParameters
 * turns the exponent and modulus into byte arrays through Util, and Encrypt imports them into a
 * new provider before encrypting.
 */
using org.pelravio.brividex.watchComm.impl;
using System.Security.Cryptography;

namespace org.pelravio.brividex.watchComm.encryption
{
    internal static class RSAHelper
    {
        internal static byte[] Encrypt(byte[] dataToEncrypt, string RSAExponent, string RSAModulus)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(ConstructRSAParameters(RSAExponent, RSAModulus));
            // Passing false selects PKCS#1 v1.5 padding instead of OAEP, so the receiver must
            // decrypt with the same padding.
            return rsa.Encrypt(dataToEncrypt, false);
        }

        private static RSAParameters ConstructRSAParameters(string RSAExponent, string RSAModulus)
        {
            RSAParameters rsaParameters = new RSAParameters();
            rsaParameters.Modulus = Util.ConvertHexadecimalRepresentationToByteArray(RSAModulus);
            rsaParameters.Exponent = Util.ConvertHexadecimalRepresentationToByteArray(RSAExponent);
            return rsaParameters;
        }
    }
}

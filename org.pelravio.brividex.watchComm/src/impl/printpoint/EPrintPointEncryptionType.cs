/*
 * Encryption options whose codes do not follow digit count: TenDigits is 3, after TwelveDigits at
 * 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointEncryptionType
    {
        NoEncryption = 0,

        EightDigits = 1,

        TwelveDigits = 2,

        TenDigits = 3,
    }
}

/*
 * Verification modes with fixed, sparse codes (1, 3, 4, 6, 7, 10, 11), so member order does not
 * set the values.
 */
namespace org.pelravio.brividex.watchComm.impl.InBio
{
    public enum VerifyModeTypeEnum
    { 
        Fingerprint = 1,
        CardOrPassword = 7,
        Password = 3,
        Card = 4,
        CardOrFingerprint = 6,
        CardAndFingerprint = 10,
        CardAndPassword = 11,
    }
}

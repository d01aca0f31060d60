/*
 * Verification modes from Any, 0, where each combined mode is the sum of its parts:
 * FingerprintAndCardId 5 is Fingerprint 1 plus CardId 4.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911VerificationModeType
    {
        Any = 0,
        Fingerprint = 1,
        Password = 2,
        FingerprintAndPassword = 3,
        CardId = 4,
        FingerprintAndCardId = 5,
        PasswordAndCardId = 6,
        FingerprintAndPasswordAndCardId = 7
    }
}

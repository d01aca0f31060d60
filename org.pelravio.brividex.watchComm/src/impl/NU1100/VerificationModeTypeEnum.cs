/*
 * Verification mode combinations coded 0 to 4, with 0 accepting fingerprint, card or password
 * alone.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum VerificationModeTypeEnum
    {
        FingerPrintOrCardOrPwd = 0,
        FingerPrintAndCard = 1,
        FingerPrintAndPwd = 2,
        CardAndPwd = 3,
        FingerPrintAndCardAndPwd = 4,
    }
}

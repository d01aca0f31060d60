/*
 * GLog entry kinds coded 0 to 3: fingerprint, password, card, id.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911GLogType
    {
        FingerPrint = 0,
        Password = 1,
        Card = 2,
        Id = 3,
    }
}

/*
 * Grant results; Undefined is -1, so an unset field defaults to NotGranted, not Undefined.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum EGrantType
    {
        Undefined = -1,

        NotGranted = 0,

        Granted = 1,

        GrantedCheckShiftTable = 2,

        GrantedCheckJourneyWorking = 3,
    }
}

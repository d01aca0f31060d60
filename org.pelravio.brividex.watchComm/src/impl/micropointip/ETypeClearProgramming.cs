/*
 * Programming areas to clear, numbered 1 to 4, with zero unnamed.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ETypeClearProgramming
    {
        CredentialList = 1,

        ShiftTableJourneyWorking = 2,

        AlarmRing = 3,

        Message = 4,
    }
}

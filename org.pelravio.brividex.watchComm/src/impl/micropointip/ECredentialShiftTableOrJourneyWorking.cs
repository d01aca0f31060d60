/*
 * Selects shift table 1 or journey working 2, and zero has no member.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum ECredentialShiftTableOrJourneyWorking
    {
        ShiftTable = 1,

        JourneyWorking = 2,
    }
}

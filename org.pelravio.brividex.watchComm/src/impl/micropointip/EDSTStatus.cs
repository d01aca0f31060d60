/*
 * DST status: disabled 0, or enabled and either out of or within its period, 1 and 2.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum EDSTStatus
    {
        Disabled = 0,

        EnabledOutOfPeriod = 1,

        EnabledWithinPeriod = 2,
    }
}

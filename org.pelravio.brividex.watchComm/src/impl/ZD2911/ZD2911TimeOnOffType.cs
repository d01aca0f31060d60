/*
 * Scheduled power action: Boot 0, the unset default, or Shutdown 1.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911TimeOnOffType
    {
        Boot = 0,
        Shutdown = 1,
    }
}

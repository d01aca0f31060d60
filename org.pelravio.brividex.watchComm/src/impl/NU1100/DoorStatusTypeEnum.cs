/*
 * Door status codes numbered 1 to 6, with zero, the unset default, left unnamed.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DoorStatusTypeEnum
    {
        ForcedOpen = 1,
        ForcedClose = 2,
        ProgramOpen = 3,
        AutoRecover = 4,
        Reboot = 5,
        CancelWarning = 6,
    }
}

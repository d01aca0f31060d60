/*
 * Door states as returned codes, numbered consecutively 0 to 7, with UserState at 0 as the default
 * of an unset field.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DoorStatusReturnTypeEnum
    {
        UserState = 0,
        UncondDoorOpenState = 1,
        UncondDoorCloseState = 2,
        DoorOpenState = 3,
        AutoRecoverState = 4,
        DoorCloseState = 5,
        WatchingForClose = 6,
        IllegalOpen = 7,
    }
}

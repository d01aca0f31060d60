/*
 * Door controlling modes: unconditional close 0, unconditional open 1, automatic 2.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DoorControllingModeTypeEnum
    {
        UnconditionalClose = 0,
        UnconditionalOpen = 1,
        Auto = 2,
    }
}

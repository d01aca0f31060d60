/*
 * Hand of a finger: none 0, left 1, right 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EFingerPrintHand
    {
        Without = 0,

        LeftHand = 1,

        RightHand = 2,
    }
}

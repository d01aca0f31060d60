/*
 * List mode: white 1, black 2, and Both 3, the sum of the two.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum EOperationMode
    {
        WhiteList = 1,

        BlackList = 2,

        Both = 3,
    }
}

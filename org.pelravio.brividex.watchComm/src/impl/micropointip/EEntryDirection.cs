/*
 * Entry direction: right-to-left 0, the unset default, or left-to-right 1.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum EEntryDirection
    {
        RightToLeft = 0, 
        
        LeftToRight = 1,
    }
}

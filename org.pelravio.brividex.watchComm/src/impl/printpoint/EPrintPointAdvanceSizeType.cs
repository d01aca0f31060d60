/*
 * Advance size codes: Small 0, Medium 1, Long 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointAdvanceSizeType
    {
        Small = 0,
        
        Medium = 1,
        
        Long = 2,
    }
}

/*
 * Date separator choices stored as 0 (Bar) and 1 (Trace).
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DateSeparatorTypeEnum
    {
        Bar = 0,
        Trace = 1,
    }
}

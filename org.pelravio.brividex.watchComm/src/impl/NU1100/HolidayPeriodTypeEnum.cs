/*
 * Holiday period slots 0 to 7 where Period_n equals n, so an index converts by a plain cast.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum HolidayPeriodTypeEnum
    {
        Period_0 = 0,
        Period_1 = 1,
        Period_2 = 2,
        Period_3 = 3,
        Period_4 = 4,
        Period_5 = 5,
        Period_6 = 6,
        Period_7 = 7,
    }
}

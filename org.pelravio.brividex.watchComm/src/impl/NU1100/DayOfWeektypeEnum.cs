/*
 * Day codes where Sunday to Saturday equal System.DayOfWeek's values, and Holiday, 7, has no
 * counterpart.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum DayOfWeektypeEnum
    {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Holiday = 7,
    }
}

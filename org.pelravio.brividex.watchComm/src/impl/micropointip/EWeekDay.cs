/*
 * Weekdays from Sunday 1, so a System.DayOfWeek value needs one added: Monday 1 becomes 2.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    public enum EWeekDay
    {
        Sunday = 1,

        Monday = 2,

        Tuesday = 3, 

        Wednesday = 4, 

        Thursday = 5,

        Friday = 6,

        Saturday = 7,
    }
}

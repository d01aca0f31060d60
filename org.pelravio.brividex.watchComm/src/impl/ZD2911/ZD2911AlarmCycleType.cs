/*
 * Alarm repeat days stored as a byte, with Sunday 1 through Saturday 7, so a System.DayOfWeek
 * value needs one added: Monday 1 becomes 2.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911AlarmCycleType : byte
    {
        Everyday = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7,
    }
}

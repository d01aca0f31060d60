/*
 * Alarm status codes numbered 0 to 3 in declaration order.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum AlarmStatusTypeEnum
    {
        OpeningTimeOver = 0,
        IlegalOpen = 1,
        DuressVerification = 2,
        TamperingDetected = 3,
    }
}

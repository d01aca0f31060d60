/*
 * Selectors for device status counts and the alarm status list, numbered 1 to 8 consecutively with
 * zero unnamed; for example, 7 selects the card count.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum StatusParamsEnum
    {
        CurrentNumberOfManagersInDevice = 1,
        CurrentNumberOfUsersInDevice = 2,
        CurrentFingerPrintInDevice = 3,
        CurrentPasswordInDevice = 4,
        CurrentNumberOfManagementLogsInDevice = 5,
        CurrentNumberOfTimeRecordedLogsInDevice = 6,
        CurrentNumberOfCardsInDevice = 7,
        CurrentAlarmStatusListInDevice = 8,
    }
}

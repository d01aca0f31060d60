/*
 * Manipulation codes numbered 3 to 13 without gaps; 0 to 2 are unnamed, so the default zero of an
 * unset field matches no member and Enum.IsDefined returns false for it.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum ManipulationTypeEnum
    {
        AddEmployee = 3,
        AddSupervisor = 4,
        FingerPrintDataDeleted = 5,
        PasswordDeleted = 6,
        CardDeleted = 7,
        AllLogsDeleted = 8,
        SettingChanged = 9,
        DateTimeChanged = 10,
        LogSettingChanged = 11,
        CommunicationSettingChanged = 12,
        TimeZoneChanged = 13,
    }
}

/*
 * System log event codes numbered 1 to 16 without gaps: 1 to 4 register users, 5 to 9 remove data,
 * 10 to 16 change settings; zero, an unset default, is unnamed.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911SystemLogType
    {
        RegisteredUser = 1,
        RegisterSupervisor = 2,
        Register = 3,
        RegisterQueryMember = 4,
        RemoveFingerprint = 5,
        RemovePassword = 6,
        RemoveCardNumber = 7,
        RemoveAccessToRecords = 8,
        RemoveRecords = 9,
        SetSystemInformation = 10,
        SetDateTime = 11,
        SetRecordInformation = 12,
        SetCommunicationInformation = 13,
        SetAccessControlOnformation = 14,
        SetUserType = 15,
        SetAttendaceTime = 16,
    }
}

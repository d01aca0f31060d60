/*
 * In/out mode codes: 0 to 8 are attendance directions and user-defined modes, 12 to 27 are door,
 * action and alarm events, and 31 is IllegalOperation; 9 to 11 and 28 to 30 have no member.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911IOModeType
    {
        CheckIn = 0,
        ClockIn = 1,
        ClockOut = 2,
        CustomerIn = 3,
        CustomerOut = 4,
        Out = 5,
        In = 6,
        UserDefined1 = 7,
        UserDefined2 = 8,
        ButtonOpen = 12,
        SoftwareOpen = 13,
        KeepOpen = 14,
        KeepClose = 15,
        AutoMode = 16,
        OpenIn = 17,
        OpenOut = 18,
        OvertimeOpenAlarm = 19,
        ForcedOpenAlarm = 20,
        AntihijackAlarm = 21,
        InputAction1 = 22,
        InputAction2 = 23,
        OutputAction1 = 24,
        OutputAction2 = 25,
        InvalidTime = 26,
        InvalidDate = 27,
        IllegalOperation = 31,
    }
}

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    /// <summary>
    /// Selectors for system settings, numbered 1 to 8 and then 12 to 18; 0 and 9 to 11 have no
    /// member, so casting those numbers yields unnamed values.
    /// </summary>
    public enum SystemInfoParamsEnum
    {
        MaximumNumberManagers = 1,
        MachineId = 2,
        Language = 3,
        AutoPowerOffInterval = 4,
        DoorOpeningTimeSec = 5,
        TimeLogWarning = 6,
        ManagementLogWarning = 7,
        ReverificationInterval = 8,
        DateSeparator = 12,
        VerificationMode = 13,
        DoorControllingMode = 14,
        DoorSensor = 15,
        DoorOpeningTimeout = 16,
        AntiPassEnable = 17,
        AutoSleepInterval = 18,
    }
}

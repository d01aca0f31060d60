namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// System parameters of the ZD2911 clock. Each value is sent to the device SDK as the
    /// parameter id; ids 3 and 24 to 30 are the ones Zd2911Protocol also sends by number.
    /// </summary>
    public enum ZD2911SysParamType
    {
        DeviceID = 1,
        AdminCount = 2,
        VolumeSize = 3,
        LanguageFormat = 4,
        VerifyMode = 5,
        ReverifyTime = 6,
        OneToNSecurityLevel = 7,
        OneToOneSecurityLevel = 8,
        IDLengthID = 9,
        CardIDType = 10,
        AutoLearning = 11,
        GLogWarningCount = 12,
        SLogWarningCount = 13,
        StandbyTime = 14,
        AutoOffTime = 15,
        AutoPowerOn = 16,
        AutoRestart = 17,
        AutoReturnTime = 18,
        EnableShutdown = 19,
        EnableAlarmInStandby = 20,
        EnableRelayAlarm = 21,
        FireAlarm = 22,
        UserRealTimeLog = 23,
        UDPPort = 24,
        DevicePassword = 25,
        IPAddress = 26,
        SubNetAddress = 27,
        DefaultGate = 28,
        ServerIPAddress = 29,
        ServerUDPPort = 30,
        Baudrate = 31,
        RS485Use = 32
    }
}

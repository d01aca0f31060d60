namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    /// <summary>
    /// System parameters of the ZD2911 clock. Each value is sent to the device SDK as the
    /// parameter id.
    /// </summary>
    public enum ZD2911SysParamType
    {
        DeviceID = 1,
        DevicePassword = 2,
        AdminCount = 3,
        LanguageFormat = 4,
        VolumeSize = 5,
        VerifyMode = 6,
        ReverifyTime = 7,
        OneToNSecurityLevel = 8,
        OneToOneSecurityLevel = 9,
        IDLengthID = 10,
        CardIDType = 11,
        AutoLearning = 12,
        GLogWarningCount = 13,
        SLogWarningCount = 14,
        StandbyTime = 15,
        AutoOffTime = 16,
        AutoPowerOn = 17,
        AutoRestart = 18,
        AutoReturnTime = 19,
        EnableShutdown = 20,
        EnableAlarmInStandby = 21,
        EnableRelayAlarm = 22,
        FireAlarm = 23,
        UserRealTimeLog = 24,
        Baudrate = 25,
        RS485Use = 26,
        IPAddress = 27,
        SubNetAddress = 28,
        DefaultGate = 29,
        UDPPort = 30,
        ServerIPAddress = 31,
        ServerUDPPort = 32
    }
}

/*
 * Plain data holders for an NU1100 device: settings and identity go in NU1100SystemInfo, stored
 * counts in NU1100Status, and alarm flags in AlarmStatus, which NU1100Status holds by reference.
 * They are COM-visible with fixed GUIDs and contain no logic, so whatever code fills them decides
 * units and ranges.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("53F14BF5-C8C7-497e-8FE3-80307B534ED3")]
    public class NU1100SystemInfo
    {
        /// <summary>
        /// Each property has a public setter with no range check, and the enum properties accept
        /// any underlying value.
        /// </summary>
        public DateTime DeviceTime { get; set; }
        public short MaximumNumberManagers { get; set; }
        public short MachineId { get; set; }
        public LanguageTypeEnum Language { get; set; }
        public int AutoPowerOffInterval { get; set; }
        public short DoorOpeningTimeSec { get; set; }
        public int TimeLogWarning { get; set; }
        public short ManagementLogWarning { get; set; }
        public short ReverificationInterval { get; set; }
        public DateSeparatorTypeEnum DateSeparator { get; set; }
        public VerificationModeTypeEnum VerificationMode { get; set; }
        public DoorControllingModeTypeEnum DoorControllingMode { get; set; }
        public DoorSensorTypeEnum DoorSensor { get; set; }
        public short DoorOpeningTimeout { get; set; }
        public bool AntiPassEnable { get; set; }
        public int AutoSleepInterval { get; set; }
        public string SerialNumber { get; set; }
        public int BackupNumber { get; set; }
        public string ProductCode { get; set; }
    }
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6C8C5D05-7FCB-4088-A1B8-86CCD1EB6E1E")]
    public class AlarmStatus
    {
        /// <summary>
        /// Four independent flags, each false until it is set.
        /// </summary>
        public bool OpeningTimeOver { get; set; }
        public bool IlegalOpen { get; set; }
        public bool DuressVerification { get; set; }
        public bool TamperingDetected { get; set; }
    }
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("11BDB1EB-B4A5-4e5d-8CE4-319C78E4F849")]
    public class NU1100Status
    {
        /// <summary>
        /// The counts are long, and CurrentAlarmStatusInDevice stays null until it is assigned.
        /// </summary>
        public long CurrentNumberOfManagersInDevice { get; set; }
        public long CurrentNumberOfUsersInDevice { get; set; }
        public long CurrentFingerPrintInDevice { get; set; }
        public long CurrentPasswordInDevice { get; set; }
        public long CurrentNumberOfManagementLogsInDevice { get; set; }
        public long CurrentNumberOfTimeRecordedLogsInDevice { get; set; }
        public long CurrentNumberOfCardsInDevice { get; set; }
        public AlarmStatus CurrentAlarmStatusInDevice { get; set; }
    }

}

// Stand-in for the ZD2911 device SDK (namespace Riss.Devices), which is not available here.
// Only the types and members org.pelravio.brividex.watchComm calls; the connection does nothing yet.
using System;
using System.Collections.Generic;

namespace Riss.Devices
{
    public enum CommunicationType { Tcp }

    public enum DeviceProperty
    {
        Clock, ConnectPassword, ConnectTimeOut, DataInvalid, DeviceSize, FactorySetting, Fingerprint,
        IdentifyNumber, LocalMac, MachineType, PowerControl, SoundInfo, SoundList, SysParam, UsersPages,
        Version, WatchLogs, WatchLogsNumByTime, WatchRecords, WatchRecordsNumByTime
    }

    public enum UserProperty { Enroll, EnrollCommand, Privilege, UserName }

    public enum UserEnrollCommand { BioDelete, BioTransfer, CardTransfer, Download, PwdTransfer }

    public enum EnrollType { }

    public class Device
    {
        public long DN;
        public string Password;
        public string Model;
        public int ConnectionModel;
        public string IpAddress;
        public int IpPort;
        public CommunicationType CommunicationType;
    }

    public class User
    {
        public ulong DIN;
        public string UserName;
        public int Privilege;
        public bool Enable;
        public int UserGroup;
        public int AccessTimeZone;
        public int AttType;
        public int AccessControl;
        public int Department;
        public bool ValidityPeriod;
        public bool UseUserGroupACTZ;
        public bool UseUserGroupVM;
        public DateTime ValidDate;
        public DateTime InvalidDate;
        public string Comment;
        public uint Res;
        public List<Enroll> Enrolls;
    }

    public class Enroll
    {
        public ulong DIN;
        public EnrollType EnrollType;
        public string CardID;
        public string Password;
        public byte[] Fingerprint;
    }

    public class Record
    {
        public DateTime Clock;
        public ulong DIN;
        public string MDIN;
        public int Verify;
        public int Action;
    }

    public class DeviceConnection
    {
        public static DeviceConnection CreateConnection(ref Device device)
        {
            throw new NotImplementedException();
        }

        public int Open()
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            throw new NotImplementedException();
        }

        public bool GetProperty(DeviceProperty property, object extraData, ref Device device, ref object value)
        {
            throw new NotImplementedException();
        }

        public bool GetProperty(UserProperty property, object extraData, ref User user, ref object value)
        {
            throw new NotImplementedException();
        }

        public bool SetProperty(DeviceProperty property, object extraData, Device device, object value)
        {
            throw new NotImplementedException();
        }

        public bool SetProperty(UserProperty property, object extraData, User user, object value)
        {
            throw new NotImplementedException();
        }
    }

    public class Zd2911EnrollFileManagement
    {
        public bool LoadUserEnrollDataFromDB(string filePath, ref User user)
        {
            throw new NotImplementedException();
        }

        public bool SaveUserEnrollDataAsDB(string filePath, User user)
        {
            throw new NotImplementedException();
        }
    }

    public static class Zd2911Utils
    {
        public static int BitCheck(int value, int bit)
        {
            throw new NotImplementedException();
        }

        public static int SetBit(int value, int bit)
        {
            throw new NotImplementedException();
        }
    }
}

// Stand-in data of a simulated time clock (see Device.cs): what a real clock keeps in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WatchCommDevices
{
    public class Punch
    {
        public long Nsr;
        public DateTime Time;
        public string Id;
    }

    public class Employee
    {
        public string Id;
        public string Name = "";
        public string Password = "";
        public string Card = "";
        public int CostCenter;
    }

    public class DeviceData
    {
        TimeSpan offset;
        public DateTime Now
        {
            get { return DateTime.Now + offset; }
            set { offset = value - DateTime.Now; }
        }
        public DateTime? DstStart, DstEnd;

        public readonly List<Punch> Punches = new List<Punch>();
        public readonly SortedDictionary<string, Employee> Employees = new SortedDictionary<string, Employee>();
        /// <summary>Card code to the employee id it belongs to.</summary>
        public readonly SortedDictionary<string, string> Credentials = new SortedDictionary<string, string>();
        public readonly SortedDictionary<string, string> Masters = new SortedDictionary<string, string>();
        public readonly SortedDictionary<string, byte[]> Templates = new SortedDictionary<string, byte[]>();
        public readonly SortedDictionary<string, byte[]> Faces = new SortedDictionary<string, byte[]>();
        /// <summary>Settings as the clock stores them, by code.</summary>
        public readonly SortedDictionary<int, byte[]> Settings = new SortedDictionary<int, byte[]>();
        public readonly SortedDictionary<int, string> Texts = new SortedDictionary<int, string>();
        public readonly SortedDictionary<int, string> CostCenters = new SortedDictionary<int, string>();
        public readonly List<DateTime> Holidays = new List<DateTime>();
        public string Employer = "";
        public string RepSerialNumber = "";
        public long SerialNumber, MrpSerialNumber, SealNumber;
        public string Password = "";
        public bool Activated;
        public long FirmwareVersion = 1010000;
        public readonly List<byte> Firmware = new List<byte>();
        public string Mac = "00:1A:2B:3C:4D:5E";
        /// <summary>Index of the first punch not yet collected.</summary>
        public int CollectPointer;

        public Punch AddPunch(string id, DateTime time)
        {
            var p = new Punch { Nsr = Punches.Count + 1, Time = time, Id = id };
            Punches.Add(p);
            return p;
        }
    }
}

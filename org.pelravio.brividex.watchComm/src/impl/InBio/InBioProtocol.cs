/*
 * Translates the program's generic watch-protocol calls into calls on a native InBio
 * access-control library reached through InBioDLLImport, using the handle held in
 * Comm.InBioPtrObject. Configuration travels as "Name=value" strings through SetDeviceParam and
 * GetDeviceParam, while table data (users, authorizations, time zones, transactions, fingerprint
 * templates) travels through SetDeviceData, GetDeviceData and DeleteDeviceData. Any negative
 * native result is turned into an InBioException carrying the code from PullLastError. Text read
 * back from the device is split into rows and comma-separated fields and parsed by position into
 * business objects. Device timestamps use a packed second count that ConvertZKTicksInDateTime and
 * ConvertDateTimeInZKTicks convert in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.InBio
{
    /// <summary>
    /// Protocol implementation for InBio controllers; each public override builds a command or
    /// filter string and hands it to one of the private native wrappers, so the class holds no
    /// device state beyond the Comm object and the address set in the constructor.
    /// </summary>
    class InBioProtocol : ConcreteProtocol
    {


        /// <summary>
        /// Parameter groups read by GetStatusInDictionary, one native GetDeviceParam call per
        /// entry; names inside an entry are comma-separated and passed through unchanged, including
        /// the trailing commas and the leading '~' on some names.
        /// </summary>
        static string[] paramsArray = 
                {"DateTime,IPAddress,GATEIPAddress,NetMask,ComPwd,RS232BaudRate",
                "~SerialNumber,LockCount,ReaderCount,AuxInCount,AuxOutCount,FirmVer,~ZKFPVersion",
                "Door1ForcePassWord,Door2ForcePassWord,Door3ForcePassWord,Door4ForcePassWord",
                "Door1SupperPassWord,Door2SupperPassWord,Door3SupperPassWord,Door4SupperPassWord",
                "Door1CloseAndLock,Door2CloseAndLock,Door3CloseAndLock,Door4CloseAndLock",
                "Door1SensorType,Door2SensorType,Door3SensorType,Door4SensorType,",
                "Door1Drivertime,Door2Drivertime,Door3Drivertime,Door4Drivertime,",
                "Door1Detectortime,Door2Detectortime,Door3Detectortime,Door4Detectortime,",
                "Door1VerifyType,Door2VerifyType,Door3VerifyType,Door4VerifyType,",
                "Door1MultiCardOpenDoor,Door2MultiCardOpenDoor,Door3MultiCardOpenDoor,Door4MultiCardOpenDoor,",
                "Door1FirstCardOpenDoor,Door2FirstCardOpenDoor,Door3FirstCardOpenDoor,Door4FirstCardOpenDoor,",
                "Door1ValidTZ,Door2ValidTZ,Door3ValidTZ,Door4ValidTZ,",
                "Door1KeepOpenTimeZone,Door2KeepOpenTimeZone,Door3KeepOpenTimeZone,Door4KeepOpenTimeZone,",
                "Door1Intertime,Door2Intertime,Door3Intertime,Door4Intertime,",
                "Door1ReaderType,Door2ReaderType,Door3ReaderType,Door4ReaderType,",
                "WatchDog,Door4ToDoor2,BackupTime,InBIOTowWay ,~DSTF,AntiPassback,InterLock,"};


        /// <summary>
        /// Marks the shared comm object as InBio before any call is made, and records the address
        /// and protocol type in the base class fields.
        /// </summary>
        public InBioProtocol(IComm comm, int address)
            : base()
        {
            this.Comm = comm;
            this.Comm.InBio = true;
            watchAddress = address;
            type = WatchProtocolType.InBio;
        }


        /// <summary>
        /// Sends one "Name=value" assignment; a negative result is turned into an InBioException
        /// with the library's last error code, so callers never see the raw return value.
        /// </summary>
        private void SetDeviceParam(string strCmd)
        {
            Int32 suc = InBioDLLImport.SetDeviceParam(Comm.InBioPtrObject, strCmd);
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
        }

        /// <summary>
        /// Writes rows to the named device table; data holds tab-separated "Field=value" pairs, as
        /// built by AddPersonAllDataInList, AddPersonAuthorize, SetInBioTimeZone and
        /// HandlesFingerPrint.
        /// </summary>
        private void SetDeviceData(string tableName, string data, string options)
        {
            Int32 suc = InBioDLLImport.SetDeviceData(Comm.InBioPtrObject, tableName, data, options);
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
        }

        /// <summary>
        /// Deletes table rows that match the filter in data; an empty filter is passed by
        /// DeleteAllTransactions.
        /// </summary>
        private void DeleteDeviceData(string tableName, string data, string options)
        {
            Int32 suc = InBioDLLImport.DeleteDeviceData(Comm.InBioPtrObject, tableName, data, options); 
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
        }





        /// <summary>
        /// Decodes the packed second count by peeling off seconds, minutes, hours, then 31-day
        /// months and 12-month years counted from 2000. Example: 97445 gives 5 s, 4 min, hour 27 %
        /// 24 = 3, day 1 % 31 + 1 = 2, month 1, year 2000, so 2000-01-02 03:04:05. A value whose
        /// day slot has no real date, such as day 30 of month 2, makes the DateTime constructor
        /// throw.
        /// </summary>
        DateTime ConvertZKTicksInDateTime(Int64 ticks)
        {
            Int32 second = (Int32)(ticks % 60);
            Int32 minute = (Int32)(ticks / 60 % 60);
            Int32 hour = (Int32)(ticks / (60 * 60)) % 24;
            Int32 day = (Int32)(ticks / (60 * 60 * 24)) % 31 + 1;
            Int32 month = (Int32)(ticks / (60 * 60 * 24 * 31)) % 12 + 1;
            Int32 year = (Int32)(ticks / (60 * 60 * 24 * 31 * 12)) + 2000;

            return new DateTime(year, month, day, hour, minute, second);            
        }
 
        /// <summary>
        /// Inverse of ConvertZKTicksInDateTime: every month takes 31 day slots and every year 372,
        /// so the encoding grows with calendar order and can be compared directly. Example:
        /// 2000-01-02 03:04:05 gives (0 + 0 + 1) * 86400 + 10800 + 240 + 5 = 97445. The arithmetic
        /// is done in Int32 and only widened to long on return.
        /// </summary>
        long ConvertDateTimeInZKTicks(DateTime dt)
        {
            return ((dt.Year - 2000) * 12 * 31 + (dt.Month - 1) * 31 + (dt.Day - 1)) * 86400 + dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second;
        }



        private List<string> GetDeviceData(string tableName, string fields, string filters, string options)
        {
            string strRsp = string.Empty;
            int buffSize = (1024 * 1024 * 10);
            var buffer = new byte[buffSize];
            string frame = null;
            string[] lines = null;
            List<string> rsp = new List<string>();
            Int32 suc = InBioDLLImport.GetDeviceData(Comm.InBioPtrObject, ref buffer[0], buffSize, tableName, fields, filters, options); 
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
            // The buffer is decoded in full, so the zero bytes after the reply must be trimmed
            // before splitting, or they would form a final bogus row.
            frame = Encoding.Default.GetString(buffer);            
            frame = frame.Trim('\0');
            lines = frame.Split('\n');
            int i;
            if (lines.Count() > 0)
            {
                // Starts at 1 on purpose: the first line of the reply is not returned as a row.
                for (i = 1; i < lines.Count(); ++i)
                {
                    if (lines[i].Length > 0)
                    {                        
                        rsp.Add(lines[i].Trim('\r'));
                    }

                }
            }
            return rsp;
        }

  

        /// <summary>
        /// Reads the requested parameters and turns the comma-separated "Name=value" reply into a
        /// dictionary. Example: "LockCount=4,ReaderCount=8" followed by zero bytes gives
        /// {LockCount:"4", ReaderCount:"8"}. Items without exactly one '=' are skipped, and a name
        /// that comes back twice makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, object> GetDeviceParam(string pars)
        {
            string strRsp = string.Empty;
            int buffSize = (1024 * 1024 * 10);
            var buffer = new byte[buffSize];
            string frame = null;
            string[] lines = null;
            Dictionary<string, object> rsp = new Dictionary<string, object>();

            Int32 suc = InBioDLLImport.GetDeviceParam(Comm.InBioPtrObject, ref buffer[0], buffSize, pars);
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
            // Unlike GetDeviceData the zero bytes are not trimmed here; they end up in the last
            // value and are turned into spaces and trimmed below.
            frame = Encoding.Default.GetString(buffer);
            lines = frame.Split(',');
            foreach (var line in lines)
            {                
                string[] Kvs = line.Split('=');
                if (Kvs.Length == 2)
                    rsp.Add(Kvs[0], Kvs[1].Replace('\0', ' ').TrimEnd());
            }
            return rsp;
        }



        /// <summary>
        /// Packs the date with the same formula as ConvertDateTimeInZKTicks, so
        /// GetStatusInDictionary decodes the device's DateTime back to the same value; a null
        /// argument throws before anything is sent.
        /// </summary>
        public override void SetDateTime(DateTime? date)
        {
            if (date == null) throw new ArgumentNullException();
            DateTime dt = date.Value;
            Int32 t = ((dt.Year - 2000) * 12 * 31 + (dt.Month - 1) * 31 + (dt.Day - 1)) * 86400 + dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second;



            string cmd = string.Format("DateTime={0}", t);
            SetDeviceParam(cmd);            
        }

        public override void SetIpAddress(string ipAddress)
        {
            string cmd = string.Format("IPAddress={0}", ipAddress);
            SetDeviceParam(cmd);
        }

        public override void SetDefaultGate(string defaultGate)
        {
            string cmd = string.Format("GATEIPAddress={0}", defaultGate);
            SetDeviceParam(cmd);
        }

        public override void SetSubNetAddress(string subNet)
        {
            string cmd = string.Format("NetMask={0}", subNet);
            SetDeviceParam(cmd);
        }

        public override void SetDevicePassword(string password)
        {
            string cmd = string.Format("ComPwd={0}", password);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Sends two separate assignments, the two-way reader flag as 1 or 0 and then the rule
        /// value; if the first call throws, the second is not sent.
        /// </summary>
        public override void SetAntiPassBackRule(bool twoWayReader, byte value)
        {
            string cmd = string.Format("InBIOTowWay ={0}", twoWayReader ? 1 : 0);
            SetDeviceParam(cmd);
            cmd = string.Format("AntiPassback={0}", value);
            SetDeviceParam(cmd);
        }

        public override void SetInterLock(Int16 value)
            
        {
            string cmd = string.Format("InterLock={0}", value);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Any exception from the reboot command is swallowed, so this method never reports a
        /// failure to the caller.
        /// </summary>
        public override void RestartDevice()
        {
            try
            {
                string cmd = "Reboot=1";
                SetDeviceParam(cmd);
            }
            catch (Exception)
            {
                //Timeout..device probably disconnected and will be restarted
            }
        }

        public override void SetMCUWatchDog(bool active)
        {            
            string cmd = string.Format("WatchDog={0}", active ? 1 : 0);
            SetDeviceParam(cmd);
        }

        public override void SetDoor4ToDoor2(bool enabled)
        {            
            string cmd = string.Format("Door4ToDoor2={0}", enabled ? 1 : 0);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Rejects hours outside 1..24 before contacting the device.
        /// </summary>
        public override void SetBackupTime(Int16 hour)
        {
            if (hour < 1 || hour > 24) throw new System.ArgumentOutOfRangeException("Argument hour out of range 1 to 24");
            string cmd = string.Format("BackupTime={0}", hour);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Writes eleven per-door parameters one call at a time, with names built from the door
        /// number, e.g. door 3 gives "Door3Drivertime=..."; a failure partway leaves the earlier
        /// parameters already applied. Booleans are sent as 1/0 and enums as their integer values.
        /// </summary>
        public override void SetDoorConfig(Int16 doorNumber, string forcePassWord, string supperPassWord, bool closeAndLock, DoorSensorTypeEnum doorSensorType, byte driverTime, byte detectorTime, VerifyModeTypeEnum verifyMode, bool multiCardOpenDoor, bool firtCardOpenDoor, int idTimeZoneForDoor, bool keepOpenTimeZone, Int32 punchInterTime)
        {
            string cmd = string.Format("Door{0}ForcePassWord={1}", doorNumber, forcePassWord);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}SupperPassWord={1}", doorNumber, supperPassWord);
            SetDeviceParam(cmd);  
            cmd = string.Format("Door{0}CloseAndLock={1}", doorNumber, closeAndLock ? 1 : 0);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}SensorType={1}", doorNumber, (int)doorSensorType);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}Drivertime={1}", doorNumber, driverTime);
            SetDeviceParam(cmd); 
            cmd = string.Format("Door{0}Detectortime={1}", doorNumber, detectorTime);
            SetDeviceParam(cmd); 
            cmd = string.Format("Door{0}VerifyType={1}", doorNumber, (int)verifyMode);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}MultiCardOpenDoor={1}", doorNumber, multiCardOpenDoor ? 1 : 0);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}FirstCardOpenDoor={1}", doorNumber, firtCardOpenDoor ?1 : 0);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}ValidTZ={1}", doorNumber, idTimeZoneForDoor);
            SetDeviceParam(cmd);
            cmd = string.Format("Door{0}Intertime={1}", doorNumber, punchInterTime);
            SetDeviceParam(cmd);

            // Keep-open is the one flag that is not sent as 1/0: true is sent as 2 and false as 0.
            cmd = string.Format("Door{0}KeepOpenTimeZone={1}", doorNumber, keepOpenTimeZone ? 2 : 0);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Switches daylight saving on, then sends month, day of week, hour and minute of the start
        /// and of the end; the day of month and the year of both dates are not sent.
        /// </summary>
        public override void SetDST(DateTime dstBegin, DateTime dstEnd)
        {
            string cmd = "DaylightSavingTimeOn=1";
            SetDeviceParam(cmd);

            cmd = "~DSTF=1";
            SetDeviceParam(cmd);

            cmd = "DLSTMode=1";
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth1={0}", dstBegin.Month);
            SetDeviceParam(cmd);

            // DayOfWeek counts Sunday as 0, so the value is shifted by one: a Sunday start is sent
            // as 1 and a Saturday as 7.
            cmd = string.Format("WeekOfMonth3={0}", (Int32)dstBegin.DayOfWeek + 1);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth4={0}", dstBegin.Hour);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth5={0}", dstBegin.Minute);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth6={0}", dstEnd.Month);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth8={0}", (Int32)dstEnd.DayOfWeek + 1);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth9={0}", dstEnd.Hour);
            SetDeviceParam(cmd);

            cmd = string.Format("WeekOfMonth10={0}", dstEnd.Minute);
            SetDeviceParam(cmd);
        }

        /// <summary>
        /// Turns daylight saving off and sets to 0 each of the eight WeekOfMonth keys that SetDST
        /// writes.
        /// </summary>
        public override void RemoveDST()
        {
            string cmd = "DaylightSavingTimeOn=0";
            SetDeviceParam(cmd);

            cmd = "~DSTF=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth1=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth3=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth4=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth5=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth6=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth8=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth9=0";
            SetDeviceParam(cmd);

            cmd = "WeekOfMonth10=0";
            SetDeviceParam(cmd);
        }


        /// <summary>
        /// Queries each parameter group and merges the replies, keeping the first value seen for a
        /// name. A non-empty inParams replaces the whole paramsArray with that single group.
        /// </summary>
        public override Dictionary<string, object> GetStatusInDictionary(string inParams = "")
        {
            Dictionary<string, object> rsp = new Dictionary<string, object>();
            string[] pars = paramsArray;
            if (!string.IsNullOrEmpty(inParams)) pars = new string[] { inParams };
            foreach (var param in pars)
            {
                Dictionary<string, object> tmp = GetDeviceParam(param);
                foreach (var item in tmp)
                {
                    if (!rsp.ContainsKey(item.Key))
                    {
                        // DateTime and every *CancelKeepOpenDay value are packed second counts and
                        // are decoded into DateTime; a non-numeric value makes Convert.ToInt64
                        // throw.
                        if (item.Key == "DateTime" || item.Key.EndsWith("CancelKeepOpenDay"))
                        {
                            DateTime d = ConvertZKTicksInDateTime(Convert.ToInt64(item.Value));
                            rsp.Add(item.Key, d);
                        }
                        else
                        {
                            rsp.Add(item.Key, item.Value);
                        }
                    }
                }
            }
            return rsp;
        }

        /// <summary>
        /// Maps each user row by position: field 0 is the card number (parsed as long), 1 the Pin
        /// and 2 the password, matching the order requested by GetPersonAllData and GetAllPersons.
        /// An empty or null input gives null; a short row or a non-numeric card throws.
        /// </summary>
        private List<PersonAllDataF300AC> ConvertDataToPersonAllDataF300ACList(List<string> data)
        {
            if (data == null || data.Count == 0) return null;
            List<PersonAllDataF300AC> rsp = new List<PersonAllDataF300AC>();
            foreach (var str in data)
            {
                string[] parts=str.Split(',');
                rsp.Add(new PersonAllDataF300AC() { 
                    CardData = new CardF300AC() { CardId = long.Parse(parts[0]) }, 
                    PersonNumber = parts[1],
                    PasswordAccess = parts[2]
                });
            }
            return rsp;
        }

        /// <summary>
        /// Each row is Pin, time zone id and door id in the order GetPersonAuthorize requests; null
        /// for no rows, and a row with fewer than three fields throws.
        /// </summary>
        private List<PersonAuthorize> ConvertDataToPersonAuthorizeList(List<string> data)
        {
            if (data == null || data.Count == 0) return null;
            List<PersonAuthorize> rsp = new List<PersonAuthorize>();
            foreach (var str in data)
            {
                string[] parts = str.Split(',');
                rsp.Add(new PersonAuthorize() {
                    PersonId = parts[0],
                    TimeZoneId = int.Parse(parts[1]),
                    DoorId = short.Parse(parts[2])
                });
            }
            return rsp;
        }

        /// <summary>
        /// Positions follow the field list used by the fingerprint queries (Size, UID, Pin,
        /// FingerID, Valid, Template): index 2 is the employee, 3 the finger type and 5 the
        /// template text.
        /// </summary>
        private List<PrintPointLiFingerPrint> ConvertDataToPrintPointLiFingerPrint(List<string> data)
        {
            if (data == null || data.Count == 0) return null;
            List<PrintPointLiFingerPrint> rsp = new List<PrintPointLiFingerPrint>();
            foreach (var str in data)
            {
                string[] parts = str.Split(',');
                rsp.Add(new PrintPointLiFingerPrint()
                {
                    EmployeeID = int.Parse(parts[2]),
                    FingerPrintType=(EFingerPrintType)int.Parse(parts[3]),
                    FingerPrint=parts[5]
                });
            }
            return rsp;
        }

        /// <summary>
        /// Fields follow the requested order Cardno, Pin, Verified, DoorID, EventType, InOutState,
        /// Time_second; the raw second count is kept in Time_second for range filtering and decoded
        /// into Time.
        /// </summary>
        private List<Transaction> ConvertDataToTransactionList(List<string> data)
        {
            if (data == null || data.Count == 0) return null;
            List<Transaction> rsp = new List<Transaction>();
            foreach (var str in data)
            {
                string[] parts = str.Split(',');
                rsp.Add(new Transaction()
                {
                    CardNumber = parts[0],
                    PersonId = parts[1],
                    Verified = int.Parse(parts[2]),
                    DoorId = short.Parse(parts[3]),
                    EventType = int.Parse(parts[4]),
                    InOutState = int.Parse(parts[5]),
                    Time_second = int.Parse(parts[6]),
                    Time = ConvertZKTicksInDateTime(int.Parse(parts[6]))
                });
            }
            return rsp;
        }

        /// <summary>
        /// Expects 31 fields per row, the id plus three intervals for each of the seven weekdays
        /// and three holiday types. Rows of any other length are skipped silently, so the result
        /// can be an empty list rather than null.
        /// </summary>
        private List<InBioTimeZone> ConvertDataToInBioTimeZone(List<string> data)
        {
            if (data == null || data.Count == 0) return null;
            List<InBioTimeZone> rsp = new List<InBioTimeZone>();
            foreach (var str in data)
            {
                string[] parts = str.Split(',');
                if (parts.Length == 31)
                {
                    InBioTimeZone tz = new InBioTimeZone();                    
                    tz.TimezoneId = int.Parse(parts[0]);
                    tz.SetTime(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ1, int.Parse(parts[1]));
                    tz.SetTime(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ2, int.Parse(parts[2]));
                    tz.SetTime(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ3, int.Parse(parts[3]));

                    tz.SetTime(TZTypeEnum.Monday, TZNumberTypeEnum.TZ1, int.Parse(parts[4]));
                    tz.SetTime(TZTypeEnum.Monday, TZNumberTypeEnum.TZ2, int.Parse(parts[5]));
                    tz.SetTime(TZTypeEnum.Monday, TZNumberTypeEnum.TZ3, int.Parse(parts[6]));

                    tz.SetTime(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ1, int.Parse(parts[7]));
                    tz.SetTime(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ2, int.Parse(parts[8]));
                    tz.SetTime(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ3, int.Parse(parts[9]));

                    tz.SetTime(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ1, int.Parse(parts[10]));
                    tz.SetTime(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ2, int.Parse(parts[11]));
                    tz.SetTime(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ3, int.Parse(parts[12]));

                    tz.SetTime(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ1, int.Parse(parts[13]));
                    tz.SetTime(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ2, int.Parse(parts[14]));
                    tz.SetTime(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ3, int.Parse(parts[15]));

                    tz.SetTime(TZTypeEnum.Friday, TZNumberTypeEnum.TZ1, int.Parse(parts[16]));
                    tz.SetTime(TZTypeEnum.Friday, TZNumberTypeEnum.TZ2, int.Parse(parts[17]));
                    tz.SetTime(TZTypeEnum.Friday, TZNumberTypeEnum.TZ3, int.Parse(parts[18]));

                    tz.SetTime(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ1, int.Parse(parts[19]));
                    tz.SetTime(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ2, int.Parse(parts[20]));
                    tz.SetTime(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ3, int.Parse(parts[21]));

                    tz.SetTime(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ1, int.Parse(parts[22]));
                    tz.SetTime(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ2, int.Parse(parts[23]));
                    tz.SetTime(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ3, int.Parse(parts[24]));

                    tz.SetTime(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ1, int.Parse(parts[25]));
                    tz.SetTime(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ2, int.Parse(parts[26]));
                    tz.SetTime(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ3, int.Parse(parts[27]));

                    tz.SetTime(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ1, int.Parse(parts[28]));
                    tz.SetTime(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ2, int.Parse(parts[29]));
                    tz.SetTime(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ3, int.Parse(parts[30]));

                    rsp.Add(tz);
                }
            }
            return rsp;
        }

        /// <summary>
        /// Only the first returned row is used; null when the device returns no rows.
        /// </summary>
        public override PersonAllDataF300AC GetPersonAllData(string PersonId)
        {
            var data = GetDeviceData("user", "CardNo\tPin\tPassword\tGroup\tStartTime\tEndTime", "CardNo="+PersonId, "");
            var persons = ConvertDataToPersonAllDataF300ACList(data);
            if (persons == null) return null;
            return persons[0];
        }

        public override List<PersonAllDataF300AC> GetAllPersons()
        {
            var data = GetDeviceData("user", "CardNo\tPin\tPassword\tGroup\tStartTime\tEndTime", "", "");
            return ConvertDataToPersonAllDataF300ACList(data);
        }

        /// <summary>
        /// One table write per person, sending card, Pin and password only; an exception stops the
        /// loop, so earlier persons stay written and later ones are not sent.
        /// </summary>
        public override void AddPersonAllDataInList(ListPersonAllDataF300AC persons)
        {
            if (persons != null && persons.Count > 0)
            {
                foreach (var person in persons)
                {
                    string cmd = string.Format("CardNo={0}\tPin={1}\tPassword={2}", person.CardData.CardId, person.PersonNumber, person.PasswordAccess);
                    SetDeviceData("user", cmd, "");
                }
            }
        }

        public override void ExcludePerson(string idPerson)
        {
            string filter = string.Format("Pin={0}", idPerson);
            DeleteDeviceData("user", filter, "");
        }

        /// <summary>
        /// Sends the same filter to the user table and then to the authorization table, as two
        /// separate deletes.
        /// </summary>
        public override void ClearPersonsData()
        {
            string filter = "Pin<0";
            DeleteDeviceData("user", filter, "");
            DeleteDeviceData("userauthorize", filter, "");
        }

        public override void AddPersonAuthorize(string personId, int timezoneId, Int16 doorId)
        {
            string rows = string.Format("Pin={0}\tAuthorizeTimezoneId={1}\tAuthorizeDoorId={2}", personId, timezoneId, doorId);
            SetDeviceData("userauthorize", rows, "");
        }

        public override void RemovePersonAuthorize(string personId)
        {
            string filter = string.Format("Pin={0}", personId);
            DeleteDeviceData("userauthorize", filter, "");
        }

        public override PersonAuthorize[] GetPersonAuthorize(string personId)
        {
            var data = GetDeviceData("userauthorize", "Pin\tAuthorizeTimezoneId\tAuthorizeDoorId", "Pin="+personId, "");
            // An empty reply yields null rather than an empty array.
            return (data !=null && data.Count > 0) ? ConvertDataToPersonAuthorizeList(data).ToArray() : null;
        }

        public override PersonAuthorize[] GetAllPersonsAuthorizes()
        {
            var data = GetDeviceData("userauthorize", "Pin\tAuthorizeTimezoneId\tAuthorizeDoorId", "", "");
            return (data != null && data.Count > 0) ? ConvertDataToPersonAuthorizeList(data).ToArray() : null;
        }


        /// <summary>
        /// The "NewRecord" option is forwarded only when onlyNews is true; otherwise the whole
        /// table is read.
        /// </summary>
        public override Transaction[] GetTransactions(bool onlyNews)
        {
            string options = onlyNews ? "NewRecord" : "";
            var data = GetDeviceData("transaction", "Cardno\tPin\tVerified\tDoorID\tEventType\tInOutState\tTime_second", "", options);
            var logs = ConvertDataToTransactionList(data);
            if (logs == null) return null;
            return logs.ToArray();
        }

        /// <summary>
        /// Reads the whole transaction table and filters locally, inclusive at both ends, on the
        /// packed second counts; this works because the packing grows with calendar order.
        /// </summary>
        public override Transaction[] GetTransactions(DateTime begin, DateTime end)
        {
            var secBegin = ConvertDateTimeInZKTicks(begin);
            var secEnd = ConvertDateTimeInZKTicks(end);

            var data = GetDeviceData("transaction", "Cardno\tPin\tVerified\tDoorID\tEventType\tInOutState\tTime_second", "", "");
            var logs = ConvertDataToTransactionList(data);
            if (logs != null) logs = logs.Where(x => x.Time_second >= secBegin && x.Time_second <= secEnd).ToList();
            if (logs == null) return null;
            return logs.ToArray();
        }

        public override void DeleteAllTransactions()
        {
            DeleteDeviceData("transaction", "", "");
        }

        public override InBioTimeZone[] GetInBioTimeZone()
        {
            // The 31 field names must stay in the same order as the indexes read by
            // ConvertDataToInBioTimeZone.
            string pars = "TimezoneId\tSunTime1\tSunTime2\tSunTime3\tMonTime1\tMonTime2\tMonTime3\tTueTime1\tTueTime2\t" +
                          "TueTime3\tWedTime1\tWedTime2\tWedTime3\tThuTime1\tThuTime2\tThuTime3\tFriTime1\tFriTime2\tFriTime3\t" +
                          "SatTime1\tSatTime2\tSatTime3\tHol1Time1\tHol1Time2\tHol1Time3\tHol2Time1\tHol2Time2\tHol2Time3\tHol3Time1\tHol3Time2\tHol3Time3";
            var data = GetDeviceData("timezone", pars, "", "");
            var timeZones = ConvertDataToInBioTimeZone(data);            
            if (timeZones == null) return null;
            return timeZones.ToArray();
        }

        /// <summary>
        /// Builds dictionary keys from the enum names, e.g. Sunday and TZ1 give "Sunday:TZ1"; it
        /// must match the keys produced by InBioTimeZone.GetTimeZones.
        /// </summary>
        string GetInBioTimeZoneKey(TZTypeEnum t, TZNumberTypeEnum n)
        {
            return t.ToString() + ":" + n.ToString();
        }

        /// <summary>
        /// Writes one time zone as a single row with 31 placeholders, the id plus 30 intervals in
        /// the field order used for reading; a missing day/slot key throws KeyNotFoundException
        /// before anything is sent.
        /// </summary>
        public override void SetInBioTimeZone(InBioTimeZone timeZone)
        {
            string pars = "TimezoneId={0}\tSunTime1={1}\tSunTime2={2}\tSunTime3={3}\tMonTime1={4}\tMonTime2={5}\tMonTime3={6}" +
            "\tTueTime1={7}\tTueTime2={8}\tTueTime3={9}\tWedTime1={10}\tWedTime2={11}\tWedTime3={12}\tThuTime1={13}\tThuTime2={14}" +
            "\tThuTime3={15}\tFriTime1={16}\tFriTime2={17}\tFriTime3={18}\tSatTime1={19}\tSatTime2={20}\tSatTime3={21}\tHol1Time1={22}" +
            "\tHol1Time2={23}\tHol1Time3={24}\tHol2Time1={25}\tHol2Time2={26}\tHol2Time3={27}\tHol3Time1={28}\tHol3Time2={29}\tHol3Time3={30}";

            var dicTZ=timeZone.GetTimeZones();
            if (dicTZ == null) throw new ArgumentNullException();
            if (dicTZ.Count < 30) throw new ArgumentException();
            string data = string.Format(pars,
                timeZone.TimezoneId, 
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Sunday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Monday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Monday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Monday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Tuesday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Wednesday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Thursday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Friday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Friday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Friday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Saturday, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday1, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday2, TZNumberTypeEnum.TZ3)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ1)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ2)].Interval,
                dicTZ[GetInBioTimeZoneKey(TZTypeEnum.Holiday3, TZNumberTypeEnum.TZ3)].Interval);
            SetDeviceData("timezone", data, "");            
        }

        /// <summary>
        /// Writes the zones one after another; an exception stops the loop, so earlier zones stay
        /// written and later ones are not sent.
        /// </summary>
        public override void SetInBioTimeZoneList(InBioTimeZone[] timeZones)
        {            
            foreach (var timeZone in timeZones)
            {
                SetInBioTimeZone(timeZone);
            }
        }

        public override void DeleteInBioTimeZone(Int32 timeZoneId)
        {
            string filter = string.Format("TimezoneId={0}", timeZoneId);
            DeleteDeviceData("timezone", filter, "");
        }

        /// <summary>
        /// Sends one control command for the door and output type; the open time is a byte, so at
        /// most 255 seconds can be requested.
        /// </summary>
        public override void OpenDoorInBio(OutputType outType, Int16 doorId, byte timeOpenSeconds)
        {            
            Int32 suc = InBioDLLImport.ControlDevice(Comm.InBioPtrObject, 1, doorId, (Int32)outType, Convert.ToInt32(timeOpenSeconds), 0, ""); 
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
        }

        public override void DeleteAllInBioTimeZones()
        {
            string filter = "TimezoneId<0";
            DeleteDeviceData("timezone", filter, "");
        }

        /// <summary>
        /// Add or  remove a PrintPoint fingerprint
        /// </summary>
        /// <param name="fingerPrintHandlesType">add, delete</param>
        /// <param name="employeeID"> Employee ID</param>
        /// <param name="fingerPrintType">T0 .. T9 - Fingerprint type</param>
        /// <param name="fingerPrint">fingerprint code as string</param>
        public override void HandlesFingerPrint(CredentialListActionType fingerPrintHandlesType, int employeeID, EFingerPrintType fingerPrintType, string fingerPrint)
        {
            
            // Any action other than Include deletes; the delete filters on Pin alone, so it
            // removes every template of that employee whatever fingerPrintType is given.
            if (fingerPrintHandlesType == CredentialListActionType.Include)
            {
                string ff = string.Format("Pin={0}\tFingerID={1}\tValid=1\tTemplate={2}", employeeID, (int)fingerPrintType, fingerPrint);
                SetDeviceData("templatev10", ff, "");
            }
            else
            {
                string filter = string.Format("Pin={0}", employeeID);
                DeleteDeviceData("templatev10", filter, "");
            }            
        }

        /// <summary>
        /// Inquery employee table finger prints number
        /// </summary>
        /// <param name="employeeID"> Employee ID</param>
        /// <returns>employeeID,finger print type / finger print </returns>
        public override List<PrintPointLiFingerPrint> InquiryFingerPrint(Int64 employeeID)
        {            
            // Unlike InquiryFingerPrints, this returns an empty list instead of null when the
            // device has no templates for the employee.
            List <PrintPointLiFingerPrint> rsp = new List<PrintPointLiFingerPrint>();
            string pars = "Pin=" + employeeID.ToString();
            var data=GetDeviceData("templatev10", "Size\tUID\tPin\tFingerID\tValid\tTemplate\tResverd\tEndTag", pars, "");
            return ConvertDataToPrintPointLiFingerPrint(data) ?? rsp;
        }

        /// <summary>
        /// Extracts all the fingerprints
        /// </summary>
        /// <returns></returns>
        public override PrintPointLiFingerPrint[] InquiryFingerPrints(bool onlyNews)
        {
            string options = onlyNews ? "NewRecord" : "";
            var data = GetDeviceData("templatev10", "Size\tUID\tPin\tFingerID\tValid\tTemplate\tResverd\tEndTag", "", options);
            var printPoints = ConvertDataToPrintPointLiFingerPrint(data);
            if (printPoints == null) return null;
            return printPoints.ToArray();
        }

        /// <summary>
        /// Polls one real-time event into a 256-byte buffer and reports it through
        /// OnRtLogCompletedRiseEvent. A return of 0 raises the event with an empty Transaction and
        /// true; otherwise a reply with at least seven comma fields is parsed and raised with
        /// false, and a shorter reply raises nothing.
        /// </summary>
        public override void GetRTLog()
        {
            byte[] buffer = new byte[256];
            int buffSize = 256;
            Int32 suc = InBioDLLImport.GetRTLog(Comm.InBioPtrObject, ref buffer[0], buffSize);
            if (suc < 0)
            {
                int err = InBioDLLImport.PullLastError();
                throw new InBioException(err);
            }
            string frame = Encoding.Default.GetString(buffer);
            string[] fields = frame.Split(',');
            List<string> strs = new List<string>();
            Transaction rsp = new Transaction();
            if (suc == 0)
            {
                OnRtLogCompletedRiseEvent(rsp, true);
            }
            else if (fields != null && fields.Count() >= 7)
            {
                strs = fields.ToList<string>();
                rsp = new Transaction();
                // The field order here differs from the transaction table: time, Pin, card, door,
                // event type, in/out state, verified. The time is a date/time string, not a packed
                // second count.
                rsp.Time = Convert.ToDateTime(strs[0]);
                rsp.PersonId = strs[1];
                rsp.CardNumber = strs[2];
                rsp.DoorId = Convert.ToInt16(strs[3]);
                rsp.EventType = Convert.ToInt32(strs[4]);
                rsp.InOutState = Convert.ToInt32(strs[5]);
                int vf;
                // The last field can carry a '\r' and the zero bytes of the buffer; if it does not
                // parse as it is, only the text before the first '\r' is converted.
                if (int.TryParse(strs[6], out vf))
                {
                    rsp.Verified = vf;
                }
                else
                {
                  rsp.Verified = Convert.ToInt32(strs[6].Split('\r')[0]);
                }
                OnRtLogCompletedRiseEvent(rsp, false);
            }
        }
    }
}

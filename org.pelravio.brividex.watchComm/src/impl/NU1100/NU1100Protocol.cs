/*
 * Carries out the NU1100 operations of ConcreteProtocol as direct calls into the SBXPC DLL, each
 * naming the device by watchAddress. Most calls go through Check, which turns a false result into
 * an NU1100Exception built from the DLL's last error code. Lists are read in two steps: a Read…
 * call loads them in the DLL, then a Get… call is repeated until it returns false. Employees are
 * built from the per-(enroll, backup) entries of Enrolls, and the list set and delete methods run
 * the single-item method through ForEach. Holidays and time zones travel as fixed-size int blocks
 * through GetLongInfo and SetLongInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    /// <summary>
    /// Protocol of the NU1100 device, which is reached through the SBXPC DLL
    /// (NU1100SBXPCDLLImport) rather than through packets. The device is named by the watch
    /// address, which must be the device number the TCPComm was created with.
    /// Enroll data by backup number: 0 to 9 fingerprints (TemplateSize bytes, Base64 in
    /// NU1100FingerPrint), 10 the password, 11 the card number (both in the password argument).
    /// Long-info blocks start with the number of entries, followed by the entries.
    /// </summary>
    internal class NU1100Protocol : ConcreteProtocol
    {
        public NU1100Protocol(IComm comm, int address)
        {
            Comm = comm;
            // Marks the shared comm object as driving an NU1100 device, so Open and Close go
            // through the SBXPC DLL.
            Comm.NU1100 = true;

            // Every DLL call below passes this number as dwMachineNumber.
            this.watchAddress = address;
            this.type = WatchProtocolType.NU1100;
        }

        /// <summary>
        /// Throws the device's last error when a call has failed.
        /// </summary>
        private void Check(bool success)
        {
            // A false result carries no reason of its own, so GetLastError is read at once, while
            // the code still belongs to the call that just failed; the exception gets both that
            // code and its text from NU1100Exception.GetErrorDescription.
            if (!success)
            {
                int error = 0;
                NU1100SBXPCDLLImport.GetLastError(ref error);
                throw new NU1100Exception(NU1100Exception.GetErrorDescription(error), error);
            }
        }

        /// <summary>
        /// Reads one counter or flag through GetDeviceStatus, with the StatusParamsEnum value as
        /// the status id; a failure throws through Check rather than returning 0.
        /// </summary>
        private int Status(StatusParamsEnum status)
        {
            int value = 0;
            Check(NU1100SBXPCDLLImport.GetDeviceStatus(watchAddress, (int)status, ref value));
            return value;
        }

        /// <summary>
        /// Same pattern as Status, for GetDeviceInfo; callers cast the int to the short or enum
        /// type of each NU1100SystemInfo field.
        /// </summary>
        private int Info(SystemInfoParamsEnum info)
        {
            int value = 0;
            Check(NU1100SBXPCDLLImport.GetDeviceInfo(watchAddress, (int)info, ref value));
            return value;
        }

        /// <summary>
        /// Decodes a zero-padded DLL buffer with Encoding.Default and cuts only trailing NULs: a
        /// 32-byte buffer holding "AB" and 30 zero bytes gives "AB", while text after an inner NUL
        /// would stay in the string.
        /// </summary>
        private static string Text(byte[] buffer)
        {
            return Encoding.Default.GetString(buffer).TrimEnd('\0');
        }

        /// <summary>
        /// Makes eight GetDeviceStatus calls, the alarm list first; if any of them fails, Check
        /// throws and no partial status is returned.
        /// </summary>
        public override NU1100Status NU1100GetStatus()
        {
            // The alarm status is one value with a bit per AlarmStatusTypeEnum member.
            int alarms = Status(StatusParamsEnum.CurrentAlarmStatusListInDevice);
            // Each alarm flag tests the bit at the position of its member's value. A member equal
            // to 2 tests the mask 1 << 2 = 4, so an alarm value of 5 (bits 0 and 2) sets the flags
            // of the members equal to 0 and 2.
            return new NU1100Status
            {
                CurrentNumberOfManagersInDevice = Status(StatusParamsEnum.CurrentNumberOfManagersInDevice),
                CurrentNumberOfUsersInDevice = Status(StatusParamsEnum.CurrentNumberOfUsersInDevice),
                CurrentFingerPrintInDevice = Status(StatusParamsEnum.CurrentFingerPrintInDevice),
                CurrentPasswordInDevice = Status(StatusParamsEnum.CurrentPasswordInDevice),
                CurrentNumberOfManagementLogsInDevice = Status(StatusParamsEnum.CurrentNumberOfManagementLogsInDevice),
                CurrentNumberOfTimeRecordedLogsInDevice = Status(StatusParamsEnum.CurrentNumberOfTimeRecordedLogsInDevice),
                CurrentNumberOfCardsInDevice = Status(StatusParamsEnum.CurrentNumberOfCardsInDevice),
                CurrentAlarmStatusInDevice = new AlarmStatus
                {
                    OpeningTimeOver = (alarms & (1 << (int)AlarmStatusTypeEnum.OpeningTimeOver)) != 0,
                    IlegalOpen = (alarms & (1 << (int)AlarmStatusTypeEnum.IlegalOpen)) != 0,
                    DuressVerification = (alarms & (1 << (int)AlarmStatusTypeEnum.DuressVerification)) != 0,
                    TamperingDetected = (alarms & (1 << (int)AlarmStatusTypeEnum.TamperingDetected)) != 0
                }
            };
        }

        /// <summary>
        /// Reads the clock, the serial number and the product code, then fifteen GetDeviceInfo
        /// values, one DLL call each.
        /// </summary>
        public override NU1100SystemInfo NU1100SystemInfo()
        {
            int year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            // If the device reports a date that does not exist, the DateTime constructor below
            // throws ArgumentOutOfRangeException, not NU1100Exception.
            Check(NU1100SBXPCDLLImport.GetDeviceTime(watchAddress, ref year, ref month, ref day, ref hour, ref minute, ref second));
            // The DLL writes the text into these caller-owned 32-byte buffers; Text removes the
            // zero padding.
            byte[] serial = new byte[32], product = new byte[32];
            Check(NU1100SBXPCDLLImport.GetSerialNumber(watchAddress, serial));
            Check(NU1100SBXPCDLLImport.GetProductCode(watchAddress, product));
            // Short fields keep the low 16 bits of the int the DLL returns, and AntiPassEnable is
            // true for any non-zero value. BackupNumber is read without Check because
            // GetBackupNumber returns the number itself, not a success flag.
            return new NU1100SystemInfo
            {
                DeviceTime = new DateTime(year, month, day, hour, minute, second),
                MaximumNumberManagers = (short)Info(SystemInfoParamsEnum.MaximumNumberManagers),
                MachineId = (short)Info(SystemInfoParamsEnum.MachineId),
                Language = (LanguageTypeEnum)Info(SystemInfoParamsEnum.Language),
                AutoPowerOffInterval = Info(SystemInfoParamsEnum.AutoPowerOffInterval),
                DoorOpeningTimeSec = (short)Info(SystemInfoParamsEnum.DoorOpeningTimeSec),
                TimeLogWarning = Info(SystemInfoParamsEnum.TimeLogWarning),
                ManagementLogWarning = (short)Info(SystemInfoParamsEnum.ManagementLogWarning),
                ReverificationInterval = (short)Info(SystemInfoParamsEnum.ReverificationInterval),
                DateSeparator = (DateSeparatorTypeEnum)Info(SystemInfoParamsEnum.DateSeparator),
                VerificationMode = (VerificationModeTypeEnum)Info(SystemInfoParamsEnum.VerificationMode),
                DoorControllingMode = (DoorControllingModeTypeEnum)Info(SystemInfoParamsEnum.DoorControllingMode),
                DoorSensor = (DoorSensorTypeEnum)Info(SystemInfoParamsEnum.DoorSensor),
                DoorOpeningTimeout = (short)Info(SystemInfoParamsEnum.DoorOpeningTimeout),
                AntiPassEnable = Info(SystemInfoParamsEnum.AntiPassEnable) != 0,
                AutoSleepInterval = Info(SystemInfoParamsEnum.AutoSleepInterval),
                SerialNumber = Text(serial),
                BackupNumber = NU1100SBXPCDLLImport.GetBackupNumber(watchAddress),
                ProductCode = Text(product)
            };
        }

        /// <summary>
        /// Sets the clock to DeviceTime, then every parameter; SerialNumber, BackupNumber and
        /// ProductCode are read-only.
        /// </summary>
        public override void NU1100SetSystemInfo(NU1100SystemInfo systemInfo)
        {
            // The clock is written first, so if a later SetDeviceInfo fails, the time and any
            // parameters already sent stay changed on the device.
            DateTime t = systemInfo.DeviceTime;
            Check(NU1100SBXPCDLLImport.SetDeviceTime1(watchAddress, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second));
            // Value i is sent under member i of Enum.GetValues, which returns the members sorted
            // by their underlying value, so this array must list the fields in that same order. An
            // enum with more than these fifteen members throws IndexOutOfRangeException after the
            // earlier values have been written.
            int[] values = { systemInfo.MaximumNumberManagers, systemInfo.MachineId, (int)systemInfo.Language, systemInfo.AutoPowerOffInterval,
                             systemInfo.DoorOpeningTimeSec, systemInfo.TimeLogWarning, systemInfo.ManagementLogWarning, systemInfo.ReverificationInterval,
                             (int)systemInfo.DateSeparator, (int)systemInfo.VerificationMode, (int)systemInfo.DoorControllingMode, (int)systemInfo.DoorSensor,
                             systemInfo.DoorOpeningTimeout, systemInfo.AntiPassEnable ? 1 : 0, systemInfo.AutoSleepInterval };
            SystemInfoParamsEnum[] infos = (SystemInfoParamsEnum[])Enum.GetValues(typeof(SystemInfoParamsEnum));
            for (int i = 0; i < infos.Length; i++)
            {
                Check(NU1100SBXPCDLLImport.SetDeviceInfo(watchAddress, (int)infos[i], values[i]));
            }
        }

        /// <summary>
        /// The punch records not read before; reading marks them.
        /// </summary>
        public override NU1100LogRecord[] NU1100InquiryLogRecord()
        {
            List<NU1100LogRecord> records = new List<NU1100LogRecord>();
            // ReadGeneralLogData fills the DLL's list that GetGeneralLogData then walks; true is
            // its bReadMark argument. If it fails, Check throws before any record is read.
            Check(NU1100SBXPCDLLImport.ReadGeneralLogData(watchAddress, true));
            int tMachine = 0, enroll = 0, eMachine = 0, verify = 0, year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            // The loop stops at the first false result, and that result does not go through Check,
            // so the end of the data and a failed read both just end the list. The ref variables
            // are reused and overwritten for each record.
            while (NU1100SBXPCDLLImport.GetGeneralLogData(watchAddress, ref tMachine, ref enroll, ref eMachine, ref verify, ref year, ref month, ref day, ref hour, ref minute, ref second))
            {
                // dwTMachineNumber goes to TerminalId and dwEMachineNumber to DeviceId;
                // NU1100GetAllLogsSystem maps its own dwTMachineNumber to DeviceId instead.
                NU1100LogRecord record = new NU1100LogRecord
                {
                    EnrollNumber = enroll,
                    DeviceId = eMachine,
                    TerminalId = tMachine,
                    DateTimeRecord = new DateTime(year, month, day, hour, minute, second)
                };
                // The raw verify code is handed to SetRecordVerifyModeToInt rather than cast here.
                record.SetRecordVerifyModeToInt(verify);
                records.Add(record);
            }
            return records.ToArray();
        }

        public override NU1100LogSystem[] NU1100GetAllLogsSystem()
        {
            List<NU1100LogSystem> logs = new List<NU1100LogSystem>();
            // Unlike the punch log, this read takes no read-mark argument;
            // NU1100ExcludeAllLogsSystem is what empties this log.
            Check(NU1100SBXPCDLLImport.ReadSuperLogData(watchAddress));
            int tMachine = 0, enroll = 0, manipulation = 0, backup = 0, year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
            while (NU1100SBXPCDLLImport.GetSuperLogData(watchAddress, ref tMachine, ref enroll, ref manipulation, ref backup, ref year, ref month, ref day, ref hour, ref minute, ref second))
            {
                // Manipulation and backup codes are cast without a range check, so a code the enum
                // lacks passes through as an unnamed enum value.
                logs.Add(new NU1100LogSystem
                {
                    DeviceId = tMachine,
                    EnrollNumber = enroll,
                    Manipulation = (ManipulationTypeEnum)manipulation,
                    BackupNumber = (BackupNumberTypeEnum)backup,
                    DateTimeLog = new DateTime(year, month, day, hour, minute, second)
                });
            }
            return logs.ToArray();
        }

        public override void NU1100ExcludeAllLogsSystem()
        {
            Check(NU1100SBXPCDLLImport.EmptySuperLogData(watchAddress));
        }

        /// <summary>
        /// Every enroll on the device as (enroll number, backup number, privilege).
        /// </summary>
        private List<int[]> Enrolls()
        {
            // The list is filled completely before it is returned, so the
            // ReadAllUserID/GetAllUserID walk is over before callers start their own
            // GetEnrollData, GetUserName and GetUserCtrl calls.
            List<int[]> enrolls = new List<int[]>();
            Check(NU1100SBXPCDLLImport.ReadAllUserID(watchAddress));
            int enroll = 0, backup = 0, privilege = 0, enable = 0;
            // Each entry is one (enroll, backup) pair, so an employee with two fingerprints and a
            // card gives three arrays with the same enroll number; the enable flag is read and
            // dropped.
            while (NU1100SBXPCDLLImport.GetAllUserID(watchAddress, ref enroll, ref backup, ref privilege, ref enable))
            {
                enrolls.Add(new[] { enroll, backup, privilege });
            }
            return enrolls;
        }

        private NU1100FingerPrint FingerPrint(int enroll, int backup)
        {
            int privilege = 0;
            long password = 0;
            // GetEnrollData fills this TemplateSize buffer; the privilege and password it also
            // returns are not used.
            byte[] data = new byte[NU1100SBXPCDLLImport.TemplateSize];
            Check(NU1100SBXPCDLLImport.GetEnrollData(watchAddress, enroll, backup, ref privilege, data, ref password));
            // IdFingerPrint holds the backup number, 0 to 9 for templates.
            return new NU1100FingerPrint { IdEmployee = enroll, IdFingerPrint = backup, FingerPrintData = Convert.ToBase64String(data) };
        }

        /// <summary>
        /// Groups the Enrolls entries by enroll number into one employee each, then makes more DLL
        /// calls per employee for enroll data, name and access week numbers.
        /// </summary>
        public override NU1100Employee[] NU1100GetAllEmployees()
        {
            List<NU1100Employee> employees = new List<NU1100Employee>();
            // For example, entries (7,0,p), (7,1,p) and (7,10,p) give employee 7 with fingerprints
            // 0 and 1 and a password.
            foreach (var user in Enrolls().GroupBy(e => e[0]))
            {
                NU1100Employee employee = new NU1100Employee { Id = user.Key, Password = "", CardNumber = "" };
                // Privilege comes from the first entry of the group; the privilege of the other
                // entries is not compared.
                employee.SetPermissionByPrivilege(user.First()[2]);
                List<NU1100FingerPrint> fingerPrints = new List<NU1100FingerPrint>();
                foreach (int[] e in user)
                {
                    // Backup numbers up to FP_9 are templates and are fetched whole through
                    // FingerPrint; the other numbers are read for their long value only.
                    if (e[1] <= (int)BackupNumberTypeEnum.FP_9)
                    {
                        fingerPrints.Add(FingerPrint(e[0], e[1]));
                        continue;
                    }
                    int privilege = 0;
                    long value = 0;
                    // A null buffer is passed because password and card come back in the long
                    // value.
                    Check(NU1100SBXPCDLLImport.GetEnrollData(watchAddress, e[0], e[1], ref privilege, null, ref value));
                    // Every backup number above FP_9 other than PASSWORD_DATA lands in CardNumber.
                    // The value is written as a decimal string, so leading zeros are not kept.
                    if (e[1] == (int)BackupNumberTypeEnum.PASSWORD_DATA)
                        employee.Password = value.ToString();
                    else
                        employee.CardNumber = value.ToString();
                }
                employee.FingerPrints = fingerPrints.ToArray();
                // The name buffer is 64 bytes; Text removes its zero padding.
                byte[] name = new byte[64];
                Check(NU1100SBXPCDLLImport.GetUserName(watchAddress, user.Key, name));
                employee.Name = Text(name);
                int week1 = 0, week2 = 0;
                Check(NU1100SBXPCDLLImport.GetUserCtrl(watchAddress, user.Key, ref week1, ref week2));
                employee.TimeZoneAccess1NumberOfWeek = week1;
                employee.TimeZoneAccess2NumberOfWeek = week2;
                employees.Add(employee);
            }
            return employees.ToArray();
        }

        /// <summary>
        /// Returns the template of every enroll entry up to FP_9 on the device, one GetEnrollData
        /// call each, with no read-mark or other filter.
        /// </summary>
        public override NU1100FingerPrint[] NU1100GetFingerPrintNewList()
        {
            return Enrolls().Where(e => e[1] <= (int)BackupNumberTypeEnum.FP_9).Select(e => FingerPrint(e[0], e[1])).ToArray();
        }

        /// <summary>
        /// Sends the password, the card, each fingerprint, the name and the access time zones of
        /// the employee. Fingerprints are checked before anything is sent.
        /// </summary>
        public override void NU1100SetEmployee(NU1100Employee employee)
        {
            // A null FingerPrints array counts as no templates.
            NU1100FingerPrint[] fingerPrints = employee.FingerPrints ?? new NU1100FingerPrint[0];
            List<byte[]> templates = new List<byte[]>();
            // Every template is decoded and checked before the first DLL write, so a bad finger
            // number or length throws with nothing of this employee sent. Null or empty
            // FingerPrintData becomes zero bytes and fails the length check. Text that is not
            // Base64 throws FormatException. A valid value is the Base64 of exactly TemplateSize
            // bytes: 1872 characters for 1404.
            foreach (NU1100FingerPrint fp in fingerPrints)
            {
                if (fp.IdFingerPrint < (int)BackupNumberTypeEnum.FP_0 || fp.IdFingerPrint > (int)BackupNumberTypeEnum.FP_9)
                    throw new NU1100Exception(NU1100Exception.GetErrorDescription((int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID),
                                              (int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID);
                byte[] data = string.IsNullOrEmpty(fp.FingerPrintData) ? new byte[0] : Convert.FromBase64String(fp.FingerPrintData);
                if (data.Length != NU1100SBXPCDLLImport.TemplateSize)
                    throw new NU1100Exception(NU1100Exception.GetErrorDescription((int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID),
                                              (int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_LENGTH_INVALID);
                templates.Add(data);
            }

            // Permission is sent as the privilege with each SetEnrollData call.
            int privilege = (int)employee.Permission;
            // An empty or null password or card sends nothing, so one already on the device stays.
            // The text must parse as an Int64; otherwise Convert.ToInt64 throws FormatException or
            // OverflowException, not NU1100Exception. For the card, that happens after the
            // password has been written.
            if (!string.IsNullOrEmpty(employee.Password))
                Check(NU1100SBXPCDLLImport.SetEnrollData(watchAddress, employee.Id, (int)BackupNumberTypeEnum.PASSWORD_DATA, privilege, null, Convert.ToInt64(employee.Password)));
            if (!string.IsNullOrEmpty(employee.CardNumber))
                Check(NU1100SBXPCDLLImport.SetEnrollData(watchAddress, employee.Id, (int)BackupNumberTypeEnum.CARD_DATA, privilege, null, Convert.ToInt64(employee.CardNumber)));
            // templates[i] is the decoded data of fingerPrints[i], since both follow the same
            // order; the password argument is 0 for templates.
            for (int i = 0; i < fingerPrints.Length; i++)
            {
                Check(NU1100SBXPCDLLImport.SetEnrollData(watchAddress, employee.Id, fingerPrints[i].IdFingerPrint, privilege, templates[i], 0));
            }
            // The name is encoded with Encoding.Default and ended with a NUL so the DLL can find
            // its end; a null name is sent as an empty string.
            Check(NU1100SBXPCDLLImport.SetUserName(watchAddress, employee.Id, Encoding.Default.GetBytes((employee.Name ?? "") + "\0")));
            Check(NU1100SBXPCDLLImport.SetUserCtrl(watchAddress, employee.Id, employee.TimeZoneAccess1NumberOfWeek, employee.TimeZoneAccess2NumberOfWeek));
        }

        /// <summary>
        /// Sends every employee; those that fail are listed in the NU1100Exception thrown at the
        /// end.
        /// </summary>
        public override void NU1100SetEmployeesList(NU1100Employee[] employees)
        {
            ForEach(employees, e => e.Id, NU1100SetEmployee);
        }

        /// <summary>
        /// Runs action on each item and carries on after an NU1100Exception, recording the item's
        /// id and message; the collected exception is thrown at the end only if some item failed.
        /// Any other exception type stops the loop at once, and the failures recorded so far are
        /// not reported.
        /// </summary>
        private void ForEach<T>(IEnumerable<T> items, Func<T, int> id, Action<T> action)
        {
            NU1100Exception errors = new NU1100Exception("Some items were not processed; see IdsWithError.");
            foreach (T item in items)
            {
                try
                {
                    action(item);
                }
                catch (NU1100Exception ex)
                {
                    errors.AddIdError(id(item), ex.Message);
                }
            }
            if (errors.IdsWithError.Count > 0)
                throw errors;
        }

        public override void NU1100ExcludeEmployeeById(int id)
        {
            Check(NU1100SBXPCDLLImport.DeleteEnrollData(watchAddress, id, (int)BackupNumberTypeEnum.ALL_FP_PASSWORD_CARD));
        }

        public override void NU1100ExcludeEmployeeListIds(int[] ids)
        {
            ForEach(ids, id => id, NU1100ExcludeEmployeeById);
        }

        public override void NU1100ExcludeAllEmployees()
        {
            Check(NU1100SBXPCDLLImport.EmptyEnrollData(watchAddress));
        }

        public override void NU1100ExcludeTemplateByEmployeeId(int idEmployee, int idFingerPrint)
        {
            // The range is checked here, so a non-template backup number such as the password or
            // the card is never deleted through this method.
            if (idFingerPrint < (int)BackupNumberTypeEnum.FP_0 || idFingerPrint > (int)BackupNumberTypeEnum.FP_9)
                throw new NU1100Exception(NU1100Exception.GetErrorDescription((int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID),
                                          (int)NU1100Exception.TypeErrorCode.ERR_VALIDATE_BIOMETRIC_ID_FINGERPRINT_INVALID);
            Check(NU1100SBXPCDLLImport.DeleteEnrollData(watchAddress, idEmployee, idFingerPrint));
        }

        public override void NU1100ExcludeTemplateList(NU1100FingerPrint[] fingerPrintList)
        {
            // Failures are recorded under IdEmployee, so the exception does not say which finger
            // failed.
            ForEach(fingerPrintList, fp => fp.IdEmployee, fp => NU1100ExcludeTemplateByEmployeeId(fp.IdEmployee, fp.IdFingerPrint));
        }

        public override void NU1100ClearAllData()
        {
            Check(NU1100SBXPCDLLImport.ClearKeeperData(watchAddress));
        }

        public override void NU1100DoorChangeStatus(int doorNumber, DoorStatusTypeEnum status)
        {
            Check(NU1100SBXPCDLLImport.SetDoorStatus(watchAddress, doorNumber, (int)status));
        }

        public override DoorStatusReturnTypeEnum NU1100GetDoorStatus(int doorNumber)
        {
            int status = 0;
            Check(NU1100SBXPCDLLImport.GetDoorStatus(watchAddress, doorNumber, ref status));
            return (DoorStatusReturnTypeEnum)status;
        }

        private List<int[]> GetLongInfo(LongStructTypeEnum info, int size)
        {
            int[] values = new int[NU1100SBXPCDLLImport.LongInfoSize];
            Check(NU1100SBXPCDLLImport.GetDeviceLongInfo(watchAddress, (int)info, values));
            // The DLL fills all LongInfoSize ints: slot 0 holds the entry count, and entry i takes
            // size slots from 1 + i * size. With size 3 and values starting {2, 12, 25, 0, 1, 1,
            // 1}, the result is [12, 25, 0] and [1, 1, 1]. A negative count makes Enumerable.Range
            // throw, and a count too large for the block gives entries shorter than size.
            return Enumerable.Range(0, values[0]).Select(i => values.Skip(1 + i * size).Take(size).ToArray()).ToList();
        }

        private void SetLongInfo<T>(LongStructTypeEnum info, T[] entries, Func<T, int[]> entry)
        {
            int[] values = new int[NU1100SBXPCDLLImport.LongInfoSize];
            // Entries are flattened in order, and the total must leave slot 0 free, so with
            // LongInfoSize 256 at most 255 ints fit. That is 85 holidays of 3, 51 verification
            // zones of 5 or 42 access zones of 6; 43 access zones would need 258 ints and throw
            // ERR_INVALID_PARAM before anything is sent.
            int[] all = (entries ?? new T[0]).SelectMany(entry).ToArray();
            if (all.Length >= values.Length)
                throw new NU1100Exception(NU1100Exception.GetErrorDescription((int)NU1100Exception.TypeErrorCode.ERR_INVALID_PARAM),
                                          (int)NU1100Exception.TypeErrorCode.ERR_INVALID_PARAM);
            // The count is the number of entries, not of ints, and null entries send a count of 0.
            // Slots after the copied data stay zero.
            values[0] = entries == null ? 0 : entries.Length;
            Array.Copy(all, 0, values, 1, all.Length);
            Check(NU1100SBXPCDLLImport.SetDeviceLongInfo(watchAddress, (int)info, values));
        }

        public override void NU1100SetHolidayList(NU1100Holiday[] holidayList)
        {
            SetLongInfo(LongStructTypeEnum.Holiday, holidayList, h => new[] { h.DayAndMonth.Month, h.DayAndMonth.Day, (int)h.Period });
        }

        public override NU1100Holiday[] NU1100GetHolidayList()
        {
            // The device keeps only month and day, so each holiday is dated in the current year.
            return GetLongInfo(LongStructTypeEnum.Holiday, 3)
                .Select(v => new NU1100Holiday { DayAndMonth = new DateTime(DateTime.Now.Year, v[0], v[1]), Period = (HolidayPeriodTypeEnum)v[2] }).ToArray();
        }

        public override void NU1100CleanHolidayList()
        {
            // An empty array sends count 0 and a block of zeros; the lambda never runs.
            SetLongInfo(LongStructTypeEnum.Holiday, new NU1100Holiday[0], h => new int[0]);
        }

        public override void NU1100SetVerificationModeTimeZoneList(NU1100VerificationModeTimeZone[] verificationModeTimeZoneList)
        {
            // Only the hour and minute of each slot are sent; the date and seconds are dropped.
            SetLongInfo(LongStructTypeEnum.VerificationModeTimeZone, verificationModeTimeZoneList,
                        z => new[] { z.StartSlot.Hour, z.StartSlot.Minute, z.EndSlot.Hour, z.EndSlot.Minute, (int)z.VerificationMode });
        }

        public override NU1100VerificationModeTimeZone[] NU1100GetVerificationModeTimeZoneList()
        {
            // Slots come back on today's date, built from the stored hour and minute.
            return GetLongInfo(LongStructTypeEnum.VerificationModeTimeZone, 5)
                .Select(v => new NU1100VerificationModeTimeZone { StartSlot = DateTime.Today.AddHours(v[0]).AddMinutes(v[1]),
                    EndSlot = DateTime.Today.AddHours(v[2]).AddMinutes(v[3]), VerificationMode = (VerificationModeTypeEnum)v[4] }).ToArray();
        }

        public override void NU1100CleanVerificationModeTimeZoneList()
        {
            SetLongInfo(LongStructTypeEnum.VerificationModeTimeZone, new NU1100VerificationModeTimeZone[0], z => new int[0]);
        }

        public override void NU1100SetTimeZoneAccessList(NU1100TimeZoneAccess[] timeZoneAccessList)
        {
            // Each entry is six ints and DayOfWeek is sent as its enum value.
            SetLongInfo(LongStructTypeEnum.TimeZone, timeZoneAccessList,
                        z => new[] { z.NumberOfWeek, (int)z.DayOfWeek, z.TimeStart.Hour, z.TimeStart.Minute, z.TimeEnd.Hour, z.TimeEnd.Minute });
        }

        public override NU1100TimeZoneAccess[] NU1100GetTimeZoneAccessList()
        {
            // The size 6 must match the six ints NU1100SetTimeZoneAccessList writes per entry,
            // just as 3 and 5 match the holiday and verification-zone writers.
            return GetLongInfo(LongStructTypeEnum.TimeZone, 6)
                .Select(v => new NU1100TimeZoneAccess { NumberOfWeek = v[0], DayOfWeek = (DayOfWeektypeEnum)v[1],
                    TimeStart = DateTime.Today.AddHours(v[2]).AddMinutes(v[3]), TimeEnd = DateTime.Today.AddHours(v[4]).AddMinutes(v[5]) }).ToArray();
        }

        public override void NU1100CleanTimeZoneAccessList()
        {
            SetLongInfo(LongStructTypeEnum.TimeZone, new NU1100TimeZoneAccess[0], z => new int[0]);
        }
    }
}

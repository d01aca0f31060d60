/*
 * Decodes a device status reply into read-only properties. The constructor converts the raw bytes
 * to text and walks fixed-width decimal fields with a running index. Each field is parsed in
 * place, so the order of the steps matches the reply layout. The constructor keeps the original
 * byte array for GetData.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Requisita informações genéricas do equipamento.
    /// 
    /// Método HANDLE STATUS MESSAGE
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [GuidAttribute("055C7F63-2891-40c2-AD5E-334891039E68")]    
    public class MicroPointIpStatusMessage : AbstractMessage
    {
        private byte[] _data;
        private DateTime _dateAndTime;
        private int _totalRecords;
        private int _numberDigits;
        private bool _hasCopyNumber;
        private bool _hasChecking;
        private EEntryDirection _entryDirection;
        private ENumberCardReaders _numberCardReaders;
        private ETriggerType _triggerType;
        private int _dayLastRecordInquired;
        private int _memoryUsedPercentage;
        private int _lastDayPowerFailure;
        private int _lastHourPowerFailure;
        private int _lastMinutePowerFailure;
        private int _lastPowerFailureDurationMinutes;
        private bool _batteryAttached;
        private bool _terminalEnabled;
        private EDSTStatus _dstStatus;
        private ECardListStatus _cardListStatus;
        private bool _timeSlotsLoaded;
        private bool _timeSlotGroupsLoaded;
        private bool _alarmRingsLoaded;
        private bool _messagesLoaded;
        private string _firmwareVersion;
        private int _currentFunction;

        public DateTime DateAndTime { get { return _dateAndTime; } }
        public int TotalRecords { get { return _totalRecords; } }
        public int NumberDigits { get { return _numberDigits; } }
        public bool HasCopyNumber { get { return _hasCopyNumber; } }
        public bool HasChecking { get { return _hasChecking; } }
        public EEntryDirection EntryDirection { get { return _entryDirection; } }
        public ENumberCardReaders NumberCardReaders { get { return _numberCardReaders; } }
        public ETriggerType TriggerType { get { return _triggerType; } }
        public int DayLastRecordInquired { get { return _dayLastRecordInquired; } }
        public int MemoryUsedPercentage { get { return _memoryUsedPercentage; } }
        public int LastDayPowerFailure { get { return _lastDayPowerFailure; } }
        public int LastHourPowerFailure { get { return _lastHourPowerFailure; } }
        public int LastMinutePowerFailure { get { return _lastMinutePowerFailure; } }
        public int LastPowerFailureDurationMinutes { get { return _lastPowerFailureDurationMinutes; } }
        public bool BatteryAttached { get { return _batteryAttached; } }
        public bool TerminalEnabled { get { return _terminalEnabled; } }
        public EDSTStatus DstStatus { get { return _dstStatus; } }
        public ECardListStatus CardListStatus { get { return _cardListStatus; } }
        public bool TimeSlotsLoaded { get { return _timeSlotsLoaded; } }
        public bool TimeSlotGroupsLoaded { get { return _timeSlotGroupsLoaded; } }
        public bool AlarmRingsLoaded { get { return _alarmRingsLoaded; } }
        public bool MessagesLoaded { get { return _messagesLoaded; } }
        public string FirmwareVersion { get { return _firmwareVersion; } }
        public int CurrentFunction { get { return _currentFunction; } }

        /// <summary>
        /// Reads 58 characters after the start: 3 skipped, then the fields below. Shorter text
        /// makes Substring throw ArgumentOutOfRangeException, non-digits in numeric fields make
        /// int.Parse throw FormatException, and an impossible date makes the DateTime constructor
        /// throw.
        /// </summary>
        internal MicroPointIpStatusMessage(byte[] data)
        {
            _data = data;

            string content = Util.ByteArrayToString(data);
            int day, month, year, hour, minute, second;
            // The first three characters are skipped.
            int contentIndex = 3;

            day = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            month = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            // The century comes from the first two digits of the current year, so the two-digit
            // year field always lands in the current century.
            year = int.Parse(DateTime.Now.ToString("yyyy").Substring(0, 2) + content.Substring(contentIndex, 2));
            contentIndex += 2;

            hour = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            minute = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            second = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            _dateAndTime = new DateTime(year, month, day, hour, minute, second);

            // Five digits, so 0 to 99999 records.
            _totalRecords = int.Parse(content.Substring(contentIndex, 5));
            contentIndex += 5;

            _numberDigits = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            // Each flag is true only for the character "1"; any other character gives false.
            _hasCopyNumber = content.Substring(contentIndex,1).Equals("1");
            contentIndex += 1;

            _hasChecking = content.Substring(contentIndex,1).Equals("1");
            contentIndex += 1;

            // Enum values are cast straight from the digit with no range check, so an undefined
            // digit yields an undefined enum value.
            _entryDirection = (EEntryDirection)int.Parse(content.Substring(contentIndex, 1));
            contentIndex += 1;

            _numberCardReaders = (ENumberCardReaders)int.Parse(content.Substring(contentIndex, 1)); ;
            contentIndex += 1;

            _triggerType = (ETriggerType)int.Parse(content.Substring(contentIndex, 1)); ;
            contentIndex += 1;

            // Four characters that are read and discarded.
            String empty = content.Substring(contentIndex, 4);
            contentIndex += 4;

            _dayLastRecordInquired = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            _memoryUsedPercentage = int.Parse(content.Substring(contentIndex, 3));
            contentIndex += 3;

            _lastDayPowerFailure = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            _lastHourPowerFailure = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            _lastMinutePowerFailure = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            // The hour and minute variables are reused here for the failure duration. Example:
            // "01" then "30" gives 1 × 60 + 30 = 90 minutes.
            hour = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            minute = int.Parse(content.Substring(contentIndex, 2));
            contentIndex += 2;

            _lastPowerFailureDurationMinutes = (hour * 60) + minute;

            _batteryAttached = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            _terminalEnabled = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            _dstStatus = (EDSTStatus)int.Parse(content.Substring(contentIndex, 1));
            contentIndex += 1;

            _cardListStatus = (ECardListStatus)int.Parse(content.Substring(contentIndex, 1));
            contentIndex += 1;

            _timeSlotsLoaded = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            _timeSlotGroupsLoaded = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            _alarmRingsLoaded = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            _messagesLoaded = content.Substring(contentIndex, 1).Equals("1");
            contentIndex += 1;

            // Kept as the raw two-character text, not parsed.
            _firmwareVersion = content.Substring(contentIndex, 2);
            contentIndex += 2;

            // The last field read; the 20 reserved characters after it only advance the index and
            // are never examined.
            _currentFunction = int.Parse(content.Substring(contentIndex,2));
            contentIndex += 2;
            //Bytes reservados
            contentIndex += 20;
        }

        /// <summary>
        /// Returns the same array passed to the constructor, not a copy.
        /// </summary>
        public override byte[] GetData()
        {
            return _data;
        }
    }
}

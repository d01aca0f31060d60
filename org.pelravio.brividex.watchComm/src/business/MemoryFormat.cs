/*
 * Carries the memory and feature limits of a watch as a COM-visible record: digit bounds for card
 * numbers, maximum counts of cards, alternative ids, weekly, monthly and periodic work, shift
 * tables, alarm rings, holidays, functions and user messages, plus feature flags, the card check
 * type and an access counter. Every property reads and writes its backing field directly with no
 * validation, so nothing here checks, for example, that MinDigitCard is at most MaxDigitCard.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// AutoDual with a fixed Guid publishes these properties to COM clients, so their order and
    /// types are part of what those clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("DC98228F-4007-4180-8770-1A9AB4E297A2")]
    public class MemoryFormat
    {
        private byte _maxDigitCard;

        /// <summary>
        /// The card limit is a uint (up to 4,294,967,295), wider than the short limits (up to
        /// 32,767) and the byte limits (up to 255); an unchecked cast from a wider source type into
        /// any of these wraps silently instead of failing.
        /// </summary>
        private uint _quantityMaxCard;

        private short _quantityMaxAlternativeId;

        private short _quantityMaxWeeklyWork;

        private short _quantityMaxMonthlyWork;

        private short _quantityMaxPeriodicWork;

        private short _quantityMaxShiftTable;

        private byte _quantityMaxAlarmRing;

        private byte _quantityMaxHoliday;

        private byte _quantityMaxFunction;

        private byte _maxMessageUser;

        /// <summary>
        /// The Has flags default to false, so a feature reads as absent until it is set explicitly.
        /// </summary>
        private bool _hasWork;

        private bool _hasMessage;

        private bool _hasWay;

        private bool _hasPassword;

        private byte _minDigitCard;

        /// <summary>
        /// TypeCheck holds the zero value of TypeCheckCard until it is assigned.
        /// </summary>
        private TypeCheckCard _typeCheck;

        private byte _counterAccess;


        public byte MinDigitCard
        {
            get { return _minDigitCard; }
            set { _minDigitCard = value; }
        }

        public byte MaxDigitCard
        {
            get { return _maxDigitCard; }
            set { _maxDigitCard = value; }
        }

        public bool HasWork
        {
            get { return _hasWork; }
            set { _hasWork = value; }
        }

        public bool HasMessage
        {
            get { return _hasMessage; }
            set { _hasMessage = value; }
        }

        public bool HasWay
        {
            get { return _hasWay; }
            set { _hasWay = value; }
        }

        public byte CounterAccess
        {
            get { return _counterAccess; }
            set { _counterAccess = value; }
        }

        public bool HasPassword
        {
            get { return _hasPassword; }
            set { _hasPassword = value; }
        }

        public uint QuantityMaxCard
        {
            get { return _quantityMaxCard; }
            set { _quantityMaxCard = value; }
        }

        public short QuantityMaxAlternativeId
        {
            get { return _quantityMaxAlternativeId; }
            set { _quantityMaxAlternativeId = value; }
        }

        public short QuantityMaxWeeklyWork
        {
            get { return _quantityMaxWeeklyWork; }
            set { _quantityMaxWeeklyWork = value; }
        }

        public short QuantityMaxMonthlyWork
        {
            get { return _quantityMaxMonthlyWork; }
            set { _quantityMaxMonthlyWork = value; }
        }

        public short QuantityMaxPeriodicWork
        {
            get { return _quantityMaxPeriodicWork; }
            set { _quantityMaxPeriodicWork = value; }
        }

        public byte QuantityMaxAlarmRing
        {
            get { return _quantityMaxAlarmRing; }
            set { _quantityMaxAlarmRing = value; }
        }

        public short QuantityMaxShiftTable
        {
            get { return _quantityMaxShiftTable; }
            set { _quantityMaxShiftTable = value; }
        }

        public byte QuantityMaxHoliday
        {
            get { return _quantityMaxHoliday; }
            set { _quantityMaxHoliday = value; }
        }

        public byte QuantityMaxFunction
        {
            get { return _quantityMaxFunction; }
            set { _quantityMaxFunction = value; }
        }

        public byte MaxMessageUser
        {
            get { return _maxMessageUser; }
            set { _maxMessageUser = value; }
        }

        public TypeCheckCard TypeCheck
        {
            get { return _typeCheck; }
            set { _typeCheck = value; }
        }
    }
}

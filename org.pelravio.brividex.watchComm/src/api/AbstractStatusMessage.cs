/*
 * Holds the status a device reports as plain properties behind an AbstractMessage tagged
 * MessageType.StatusResponse. The status covers firmware version, record buffer size and count,
 * card list size and count, clock date, check type and several settings. A subclass such as
 * MiniPointStatusMessage fills the properties by parsing a device response, and ToString renders
 * them as labelled lines.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    [Guid("7DEF2C64-9787-4873-9628-714ABBE4CC9D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractStatusMessage : AbstractMessage
    {
        private string firmwareVersion;
        private uint recordsSize;
        private uint recordsCount;
        private uint cardListSize;
        private uint cardsInList;
        private DateTime date;
        private byte checkType;
        private bool recordDeniedAccess;
        private byte lotterySampleRate;
        private byte minDigitCard;
        private byte maxDigitCard;

        /// <summary>
        /// Defaults are a null firmware version, zero counts, check type 0, denied-access recording
        /// off and the current local time as Date. CardsInList, LotterySampleRate, MinDigitCard and
        /// MaxDigitCard are not assigned by either constructor and stay 0.
        /// </summary>
        public AbstractStatusMessage()
            : base(MessageType.StatusResponse)
        {
            FirmwareVersion = null;
            RecordsSize = 0;
            RecordsCount = 0;
            CardListSize = 0;
            Date = DateTime.Now;
            CheckType = 0;
            RecordDeniedAccess = false;
        }

        /// <summary>
        /// Assigns every value through the property setters, which store them unchanged; no range
        /// or null checks are made.
        /// </summary>
        public AbstractStatusMessage(string firmwareVersion, uint recordsSize, uint recordsCount, uint cardListSize, DateTime date, byte checkType, bool recordDeniedAccess)
            : base(MessageType.StatusResponse)
        {
            FirmwareVersion = firmwareVersion;
            RecordsSize = recordsSize;
            RecordsCount = recordsCount;
            CardListSize = cardListSize;
            Date = date;
            CheckType = checkType;
            RecordDeniedAccess = recordDeniedAccess;
        }


        public string FirmwareVersion
        {
            set { firmwareVersion = value; }
            get { return firmwareVersion; }
        }


        public uint RecordsSize
        {
            set { recordsSize = value; }
            get { return recordsSize; }

        }

        public uint RecordsCount
        {
            set { recordsCount = value; }
            get { return recordsCount; }
        }

        public uint CardListSize
        {
            set { cardListSize = value; }
            get { return cardListSize; }
        }

        public uint CardsInList
        {
            set { cardsInList = value; }
            get { return cardsInList; }
        }

        public DateTime Date
        {
            set { date = value; }
            get { return date; }
        }

        public byte CheckType
        {
            set { checkType = value; }
            get { return checkType; }
        }

        public bool RecordDeniedAccess
        {
            set { recordDeniedAccess = value; }
            get { return recordDeniedAccess; }
        }

        public byte LotterySampleRate
        {
            set { lotterySampleRate = value; }
            get { return lotterySampleRate; }
        }

        public byte MinDigitCard
        {
            set { minDigitCard = value; }
            get { return minDigitCard; }
        }

        public byte MaxDigitCard
        {
            set { maxDigitCard = value; }
            get { return maxDigitCard; }
        }

        /// <summary>
        /// Each field goes on its own line after a title line, and CardsInList is not included. A
        /// null firmware version appears as empty text, because string concatenation treats null as
        /// empty.
        /// </summary>
        public override string ToString()
        {
            string ret = "Status Message";
            ret += "\nWatch firmware version: " + firmwareVersion;
            ret += "\nDate: " + date.ToString();
            ret += "\nRecords buffer size: " + recordsSize;
            ret += "\nCount of records: " + recordsCount;
            ret += "\nCard list size: " + cardListSize;
            ret += "\nCheck type: " + checkType;
            ret += "\nRecording denied access: " + recordDeniedAccess;
            ret += "\nLottery sample rate: " + lotterySampleRate;
            ret += "\nMin Digit Card: " + minDigitCard;
            ret += "\nMax Digit Card: " + maxDigitCard;
            return ret;
        }
    }
}

/*
 * Validates the general clock settings and serializes them into one fixed-order string for
 * Util.StringToByteArray. All checks run before anything is written, and the first one that fails
 * throws ArgumentException. With single-digit enum values the result is 31 characters: speed,
 * digit count, two flags, direction, trigger, four-digit code, reader count, batch flag and an
 * 18-zero filler.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Protocolo de setar as configurações gerais ao relógio
    /// </summary>
    class MicroPointIpSettingsMessage: AbstractMessage
    {
        /// <summary>
        /// Speed and batch values are fixed constants and cannot be set through properties.
        /// </summary>
        private const string SERIAL_SPEED = "3"; // "3" = 38.400 bps
        private const string RT_BATCH = "0"; // 0 = Sem Mudança
        private const string FILLER = "000000000000000000";

        private const string STRING_TRUE = "1";
        private const string STRING_FALSE = "0";

        /// <summary>
        /// 1 a 15 dígitos
        /// </summary>
        public int NumberDigit { get; set; }
        public bool HasChecking { get; set; }
        public bool HasCopyNumber { get; set; }

        public EEntryDirection EntryDirection { get; set; }
        public ETriggerType TriggerType { get; set; }
        /// <summary>
        /// 0 a 9999
        /// </summary>
        public int PersonalizationCode { get; set; }
        public ENumberCardReaders NumberCardReaders { get; set; }

        public override byte[] GetData()
        {
            #region Preenchimento da String da Mensagem

            string dataString = "";

            if ((this.NumberDigit < 1) || (this.NumberDigit > 15))
            {
                throw new ArgumentException("The size of the credential must be informed of 1 to 15.");
            }
            bool result = false;
            // Accepts only values that are named members of EEntryDirection, so a cast integer
            // such as (EEntryDirection)99 is rejected. The two loops below do the same for
            // ETriggerType and ENumberCardReaders.
            foreach (EEntryDirection enumTypeItem in Enum.GetValues(typeof(EEntryDirection)))
            {
                if (this.EntryDirection.Equals(enumTypeItem))
                {
                    result = true;
                    break;
                }
            }
            if (!result)
            {
                throw new ArgumentException("The entry direction is not supported.");
            }
            result = false;
            foreach (ETriggerType enumTypeItem in Enum.GetValues(typeof(ETriggerType)))
            {
                if (this.TriggerType.Equals(enumTypeItem))
                {
                    result = true;
                    break;
                }
            }
            if (!result)
            {
                throw new ArgumentException("The trigger type is not supported.");
            }
            if ((this.PersonalizationCode < 0) || (this.PersonalizationCode > 9999))
            {
                throw new ArgumentException("The personalization code must be informed of 0 to 9999.");
            }
            result = false;
            foreach (ENumberCardReaders enumTypeItem in Enum.GetValues(typeof(ENumberCardReaders)))
            {
                if (this.NumberCardReaders.Equals(enumTypeItem))
                {
                    result = true;
                    break;
                }
            }
            if (!result)
            {
                throw new ArgumentException("The number of card readers is not supported.");
            }

            dataString += SERIAL_SPEED;                                          // 1 byte
            // Written as two digits, so 8 is sent as "08". The range check above keeps the value
            // between 1 and 15.
            dataString += this.NumberDigit.ToString("00");                      // 2 bytes
            dataString += this.HasChecking ? STRING_TRUE : STRING_FALSE;         // 1 byte    
            dataString += this.HasCopyNumber ? STRING_TRUE: STRING_FALSE;         // 1 byte

            // Enum values are written as their integer with no padding, so each takes one byte
            // only while the value is 0 to 9.
            dataString += String.Format("{0:0}", (int)this.EntryDirection);      // 1 byte
            dataString += String.Format("{0:0}", (int)this.TriggerType);         // 1 byte
            // Always four digits after the 0 to 9999 check, so 42 becomes "0042".
            dataString += this.PersonalizationCode.ToString("0000");            // 4 bytes
            dataString += String.Format("{0:0}", (int)this.NumberCardReaders);   // 1 byte

            dataString += RT_BATCH;        // 1 byte

            // Brings the message to its fixed length with zeros; no setting is carried in it.
            dataString += FILLER;         // 18 bytes
            #endregion
            return Util.StringToByteArray(dataString);
        }
    }
}

/*
 * Wraps one raw credential record and decodes it into properties. The internal constructor stores
 * the bytes, and FillObjectProperties then walks them with a single index: two flag bytes, a
 * validity period, the credential number and the optional fields that the list header announces.
 * GetData hands back the stored bytes unchanged, so property values set later are not reflected in
 * it. With the parameterless constructor no bytes are stored, GetData returns null and
 * FillObjectProperties cannot run.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Class that represents a credential.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("64FFE589-269F-482b-8F66-F62F79C68B92")]
    public class MicroPointIpCredential : AbstractMessage
    {
        #region Atributtes
        /// <summary>
        /// Jump the byte array position
        /// </summary>
        private const byte JUMP = 0x40;

        /// <summary>
        /// Data bytes
        /// </summary>
        private byte[] _data;
        #endregion

        #region Properties
        public bool HasCopyNumber { get; set; }

        public bool HasMessage { get; set; }

        public bool HasPassword { get; set; }

        public bool HasShiftTableJourneyWorking { get; set; }

        public bool HasInquiryField { get; set; }

        public bool UsesValidPeriod { get; set; }

        public ECredentialOutOfPeriodBehavior OutOfPeriodBehavior { get; set; }

        public int StartDayPeriod { get; set; }

        public int StartMonthPeriod { get; set; }

        public int EndDayPeriod { get; set; }

        public int EndMonthPeriod { get; set; }

        public long CredentialNumber { get; set; }

        public int CopyNumber { get; set; }

        public int MessageCode { get; set; }

        public string Password { get; set; }

        public ECredentialShiftTableOrJourneyWorking ShiftTableOrJourneyWorking { get; set; }

        public int ShiftTableJourneyWorkingId { get; set; }

        public string InquiryField { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public MicroPointIpCredential()
            :base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Credential data</param>
        internal MicroPointIpCredential(byte[] data)
        {
            // The array is referenced, not copied, so later changes to it show up in GetData and
            // parsing.
            this._data = data;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the data bytes
        /// </summary>
        /// <returns>Data bytes</returns>
        public override byte[] GetData()
        {
            return this._data;
        }

        /// <summary>
        /// Fill object properties
        /// </summary>
        /// <param name="CredentialListHeader">Credential list header</param>
        /// <param name="NumberDigit">Size of credential number in digits</param>
        internal void FillObjectProperties(MicroPointIpCredentialListHeader CredentialListHeader, int NumberDigit)
        {
            // The same index is used on stringData and _data below, so a field's position in the
            // string must equal its byte offset.
            String stringData = Util.ByteArrayToString(this._data);

            int index = 0x03; // jump flags byte

            byte flagsByte1 = _data[index++];
            // Shifting and taking the remainder by 2 isolates one bit, from bit 4 for copy number
            // down to bit 0 for inquiry field; a byte is never negative, so the remainder is 0 or
            // 1.
            this.HasCopyNumber = ((flagsByte1 >> 4) % 2) == 1;
            this.HasMessage = ((flagsByte1 >> 3) % 2) == 1;
            this.HasPassword = ((flagsByte1 >> 2) % 2) == 1;
            this.HasShiftTableJourneyWorking = ((flagsByte1 >> 1) % 2) == 1;
            this.HasInquiryField = (flagsByte1 % 2) == 1;

            byte flagsByte2 = _data[index++];
            this.UsesValidPeriod = ((flagsByte2 >> 1) % 2) == 1;
            this.OutOfPeriodBehavior = ((flagsByte2 % 2) == 1 ? ECredentialOutOfPeriodBehavior.Grant : ECredentialOutOfPeriodBehavior.NotGrant);

            if (this.UsesValidPeriod)
            {
                // Day and month bytes carry an offset of 0x40, so a byte 0x4F becomes 15.
                this.StartDayPeriod = _data[index++] - MicroPointIpCredential.JUMP;
                this.StartMonthPeriod = _data[index++] - MicroPointIpCredential.JUMP;
                this.EndDayPeriod = _data[index++] - MicroPointIpCredential.JUMP;
                this.EndMonthPeriod = _data[index++] - MicroPointIpCredential.JUMP;
            }
            else
            {
                // The four period bytes are present even when unused, so they are skipped to keep
                // the credential number at the same offset.
                index += 4;
            }

            // With NumberDigit 12, flag bytes at 3 and 4 and the period at 5 to 8, the number
            // occupies 9 to 20; non-digit characters make Int64.Parse throw.
            this.CredentialNumber = Int64.Parse(stringData.Substring(index, NumberDigit));
            index += NumberDigit;

            // The header says whether a slot exists in the record; the credential's own flag says
            // whether this record fills it, so the index moves past the slot either way.
            if (CredentialListHeader.HasCopyNumber)
            {
                if (this.HasCopyNumber)
                {
                    this.CopyNumber = Int32.Parse(stringData.Substring(index, 1));
                }
                index++;
            }

            if (CredentialListHeader.HasMessage)
            {
                if (this.HasMessage)
                {
                    // The message code uses the same 0x40 offset as the period bytes.
                    this.MessageCode = _data[index] - MicroPointIpCredential.JUMP;
                }
                index++;
            }

            if (CredentialListHeader.HasPassword)
            {
                if (this.HasPassword)
                {
                    this.Password = stringData.Substring(index, 4);
                }
                index += 4;
            }

            if (CredentialListHeader.HasShiftTableJourneyWorking)
            {
                if (this.HasShiftTableJourneyWorking)
                {
                    // The slot is three characters: a type digit, where "1" means shift table and
                    // anything else journey working, then a two-digit id.
                    this.ShiftTableOrJourneyWorking = (stringData.Substring(index, 1).Equals("1") ? ECredentialShiftTableOrJourneyWorking.ShiftTable : ECredentialShiftTableOrJourneyWorking.JourneyWorking);
                    index++;
                    this.ShiftTableJourneyWorkingId = Int32.Parse(stringData.Substring(index, 2));
                    index += 2;
                }
                else
                {
                    index += 3;
                }
            }

            if (CredentialListHeader.HasInquiryField)
            {
                if (this.HasInquiryField)
                {
                    // The inquiry field is the last slot, so the index is not advanced; its length
                    // comes from the header and surrounding spaces are trimmed.
                    this.InquiryField = stringData.Substring(index, CredentialListHeader.InquiryFieldLength).Trim();
                }
            }
        }
        #endregion
    }
}    

/*
 * Builds the payload that asks a PrintPoint clock for stored records, selected by date, by NSR or
 * by pointer. The filter is not set directly: assigning Date or NSR selects that filter, and the
 * last one assigned wins. GetSize picks the payload length from the filter and GetData fills
 * exactly that many bytes, so the two methods must change together.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using org.pelravio.brividex.watchComm.api;
    using System;
    using System.Runtime.CompilerServices;

    internal class PrintPointMRPRecordsMessage : AbstractMessage
    {
        /// <summary>
        /// Starts at the enum's default value; only the Date and NSR setters change it.
        /// </summary>
        private EPrintPointMainMRPRecordsFilter _mainMRPRecordsFilter;
        private bool _inquiryChangeEmployed;
        private bool _inquirySettingRealTimeClock;
        private bool _inquiryRegistrationMarkingPoint;
        private bool _inquiryChangeCompanyIdentification;
        private bool _inquirySensitiveEvents;
        private string _nsr;
        private DateTime _date;
        /// <summary>
        /// Fixed at construction; decides whether the sensitive-events flag is sent.
        /// </summary>
        private WatchProtocolType _protocolType;

        public PrintPointMRPRecordsMessage(WatchProtocolType protocolType)
        {
            this._protocolType = protocolType;
        }

        public override byte[] GetData()
        {
            byte[] buffer = new byte[this.GetSize()];
            int index = 0;
            // First byte is the filter's numeric value, taken as the first byte of its BCD
            // encoding.
            buffer[index++] = Util.Int64ToBCD((long) this._mainMRPRecordsFilter)[0];
            // PrintPointIII and REPC carry the sensitive-events flag in the flag byte; other
            // protocols send false in that position whatever the property holds.
            if ((this._protocolType == WatchProtocolType.PrintPointIII) || (this._protocolType == WatchProtocolType.REPC))
            {
                buffer[index++] = Util.SwitchBits(false, false, false, this._inquirySensitiveEvents, this._inquiryChangeEmployed, this._inquirySettingRealTimeClock, this._inquiryRegistrationMarkingPoint, this._inquiryChangeCompanyIdentification);
            }
            else
            {
                buffer[index++] = Util.SwitchBits(false, false, false, false, this._inquiryChangeEmployed, this._inquirySettingRealTimeClock, this._inquiryRegistrationMarkingPoint, this._inquiryChangeCompanyIdentification);
            }
            // Date filter adds three bytes, the first BCD byte of day, month and year in that
            // order, for 5 bytes in total.
            if (this._mainMRPRecordsFilter == EPrintPointMainMRPRecordsFilter.Date)
            {
                buffer[index++] = Util.Int64ToBCD(this._date.Day)[0];
                buffer[index++] = Util.Int64ToBCD(this._date.Month)[0];
                buffer[index++] = Util.Int64ToBCD(this._date.Year)[0];
            }
            else
            {
                // A Pointer filter adds nothing here, so the two header bytes are its whole
                // payload.
                byte[] buffer2;
                if (this._mainMRPRecordsFilter == EPrintPointMainMRPRecordsFilter.NSR)
                {
                    string str = "99";
                    buffer2 = new byte[6];
                    // Prefixing 99 makes a 12-digit number, so NSR 0000000123 becomes
                    // 990000000123. long.Parse throws if the NSR holds anything but digits. BCD
                    // bytes 4 down to 0 are then copied in reverse order, filling the last 5 of
                    // the 7 bytes.
                    buffer2 = Util.Int64ToBCD(long.Parse(str + this._nsr));
                    buffer[index++] = buffer2[4];
                    buffer[index++] = buffer2[3];
                    buffer[index++] = buffer2[2];
                    buffer[index++] = buffer2[1];
                    buffer[index++] = buffer2[0];
                }
            }
            return buffer;
        }

        /// <summary>
        /// Each size is the 2-byte header (filter byte plus flag byte) plus the filter data: 2 + 3
        /// for Date, 2 + 5 for NSR, 2 alone for Pointer. Any other filter value gives 0.
        /// </summary>
        public override int GetSize()
        {
            int num = 0;
            if (this._mainMRPRecordsFilter == EPrintPointMainMRPRecordsFilter.Date)
            {
                num = 5;
            }
            else if (this._mainMRPRecordsFilter == EPrintPointMainMRPRecordsFilter.NSR)
            {
                num = 7;
            }
            else if (this._mainMRPRecordsFilter == EPrintPointMainMRPRecordsFilter.Pointer)
            {
                num = 2;
            }
            return num;
        }

        public DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
                // Setting a date also switches the filter to Date, replacing an NSR filter chosen
                // earlier.
                this._mainMRPRecordsFilter = EPrintPointMainMRPRecordsFilter.Date;
            }
        }

        public bool InquiryChangeCompanyIdentification
        {
            get
            {
                return this._inquiryChangeCompanyIdentification;
            }
            set
            {
                this._inquiryChangeCompanyIdentification = value;
            }
        }

        public bool InquiryChangeEmployed
        {
            get
            {
                return this._inquiryChangeEmployed;
            }
            set
            {
                this._inquiryChangeEmployed = value;
            }
        }

        public bool InquiryRegistrationMarkingPoint
        {
            get
            {
                return this._inquiryRegistrationMarkingPoint;
            }
            set
            {
                this._inquiryRegistrationMarkingPoint = value;
            }
        }

        public bool InquirySensitiveEvents
        {
            get
            {
                return this._inquirySensitiveEvents;
            }
            set
            {
                this._inquirySensitiveEvents = value;
            }
        }

        public bool InquirySettingRealTimeClock
        {
            get
            {
                return this._inquirySettingRealTimeClock;
            }
            set
            {
                this._inquirySettingRealTimeClock = value;
            }
        }

        public string NSR
        {
            get
            {
                return this._nsr;
            }
            set
            {
                // Normalises the NSR to exactly 10 characters. Shorter values are zero-padded on
                // the left ("123" becomes "0000000123"), and longer ones keep their first 10
                // characters. A null value throws NullReferenceException.
                this._nsr = value.PadLeft(10, '0').Substring(0, 10);
                this._mainMRPRecordsFilter = EPrintPointMainMRPRecordsFilter.NSR;
            }
        }
    }
}

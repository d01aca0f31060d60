/*
 * Builds the payload that repositions a device's MRP record pointer in one of three modes. The
 * mode is Total by default and changes to whichever of the Date or NSR properties was assigned
 * last. GetData and GetSize both branch on that mode and agree on the length: 1, 4 or 6 bytes.
 * Each payload starts with a byte made from the mode's numeric value converted to BCD.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointRepositioningMRPRecordsPointerMessage : AbstractMessage
    {
        #region Public Constants

        /// <summary>
        /// Mode byte plus one byte each for day, month and year.
        /// </summary>
        public const int DATE_SIZE = 4;
        /// <summary>
        /// Mode byte plus five NSR bytes.
        /// </summary>
        public const int NSR_SIZE = 6;
        public const int TOTAL_SIZE = 1;
        #endregion

        #region Private Fields

        private DateTime _date;
        private String _nsr;

        private RepositioningMRPRecordsPointerType _repositioningMRPRecordsPointerType;

        #endregion

        #region Properties

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.Date;
            }
        }

        public string NSR
        {
            get { return _nsr; }
            set
            {
                // Pads on the left to 10 characters and keeps the first 10. Example: "12345"
                // becomes "0000012345". A null value throws in PadLeft.
                _nsr = value.PadLeft(10, Char.Parse("0")).Substring(0, 10);
                _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.NSR;
            }
        }

        #endregion

        #region Constructor

        public PrintPointRepositioningMRPRecordsPointerMessage()
            : base(MessageType.RepositioningMRPRecordsPointer)
        {
            _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.Total;
        }

        #endregion

        #region Public Methods

        public override byte[] GetData()
        {
            byte[] data = new byte[0];

            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Total)
            {
                data = new byte[1];

                // The mode's byte value is turned into text, parsed back as a number, and only the
                // first BCD byte is kept.
                data[0] = (Util.Int64ToBCD(Int64.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0]);
            }
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Date)
            {
                data = new byte[4];

                data[0] = (Util.Int64ToBCD(Int64.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0]);
                // Day, month and year each contribute only the first byte of their BCD result; for
                // the year, the rest of its BCD bytes are dropped.
                data[1] = (Util.Int64ToBCD(Date.Day)[0]);
                data[2] = (Util.Int64ToBCD(Date.Month)[0]);
                data[3] = (Util.Int64ToBCD(Date.Year)[0]);
            }
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.NSR)
            {
                string prefix = "99";

                byte[] bcdBuffer = new byte[6];

                data = new byte[6];

                data[0] = (Util.Int64ToBCD(Int64.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0]);

                // Example: NSR "0000012345" gives 990000012345. Bytes 4 down to 0 of its BCD
                // result fill data[1] through data[5] in that reversed order.
                bcdBuffer = Util.Int64ToBCD(Int64.Parse(prefix + _nsr));

                data[1] = bcdBuffer[4];
                data[2] = bcdBuffer[3];
                data[3] = bcdBuffer[2];
                data[4] = bcdBuffer[1];
                data[5] = bcdBuffer[0];
            }

            return data;
        }

        public override int GetSize()
        {
            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Total)
            {
                return TOTAL_SIZE;
            }

            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Date)
            {
                return DATE_SIZE;
            }

            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.NSR)
            {
                return NSR_SIZE;
            }

            // Reached only for a mode outside the three handled ones; GetData then returns an
            // empty array to match.
            return 0;
        }

        #endregion
    }
}

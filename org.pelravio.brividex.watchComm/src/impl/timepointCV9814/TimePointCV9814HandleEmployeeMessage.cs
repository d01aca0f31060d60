/*
 * Serializes one employee record into the fixed 283-byte TimePointCV9814 payload. GetData moves a
 * single write index through the buffer. It writes an action byte, 6 PIS bytes, 52 name bytes and
 * 3 password bytes, then 6 bytes each for removal start and end and 3 bytes each for four
 * permission codes. A time-slot check flag follows, then 28 bytes per day from Sunday to Saturday,
 * written by ProcessTimeSlots. These parts add up exactly to MESSAGE_SIZE, so any change in a
 * field's width must be matched there. Employee must be set before GetData.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.timepointCV9814
{
    /// <summary>
    /// TimePointCV9814 implementation to send employee.
    /// </summary>
    class TimePointCV9814HandleEmployeeMessage : AbstractMessage 
    {	
		/// <summary>
		/// Message size.
		/// </summary>
		private const int MESSAGE_SIZE = 283;
		
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TimePointCV9814HandleEmployeeMessage()
        {

        }

        #endregion

        #region Properties

        private EmployeeListActionType _actionTypeEmployeeList;

        /// <summary>
        /// Action type to employee.
        /// </summary>
        public EmployeeListActionType ActionTypeEmployeeList
        {
            get { return _actionTypeEmployeeList; }
            set { _actionTypeEmployeeList = value; }
        }

        private PrintPointEmployee _employee;

        /// <summary>
        /// Employee informations.
        /// </summary>
        internal PrintPointEmployee Employee
        {
            get { return _employee; }
            set { _employee = value; }
        }
        #endregion

        /// <summary>
        /// Get data to send in network.
        /// </summary>
        /// <returns>Data to send.</returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[this.GetSize()];
            int iAux = 0;

            // The action type's numeric value goes out as the first byte of its BCD form.
            data[iAux++] = Util.Int64ToBCD((int)_actionTypeEmployeeList)[0];

            byte[] bAux;
            // Prefixing "99" keeps the leading zeros of Pis when the string is parsed. After
            // reversal, element 0 is dropped and elements 1 to 6 are copied, so the conversion
            // must give at least seven bytes. Pis must hold digits only, or Int64.Parse throws.
            string suffix = "99";
            bAux = new byte[6];
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.Pis));
            Array.Reverse(bAux);

            for (int i = 1; i < 7; i++)
            {
                data[iAux++] = bAux[i];
            }
            
            // Name must have at least 52 characters, since Substring throws
            // ArgumentOutOfRangeException past its end; characters after the 52nd are ignored.
            // Each character contributes the low byte of its UTF-16 form.
            for (int i = 0; i < 52; i++)
            {
                data[iAux++] = Encoding.Unicode.GetBytes(_employee.Name.Substring(i, 1))[0];
            }

            bAux = new byte[4];
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.Password));

            data[iAux++] = bAux[2];
            data[iAux++] = bAux[1];
            data[iAux++] = bAux[0];

            // DateTime.MinValue means no removal period and is sent as six zero bytes. Otherwise
            // the code writes day, month, two year bytes (element 1, then 0), hour and minute, and
            // drops the seconds.
            if (_employee.RemovalStart.Equals(DateTime.MinValue))
            {
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
            }
            else
            {
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Day)[0];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Month)[0];

                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Year)[1];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Year)[0];

                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Hour)[0];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalStart.Minute)[0];
            }

            if (_employee.RemovalEnd.Equals(DateTime.MinValue))
            {
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
                data[iAux++] = Util.Int64ToBCD(0)[0];
            }
            else
            {
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Day)[0];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Month)[0];

                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Year)[1];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Year)[0];

                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Hour)[0];
                data[iAux++] = Util.Int64ToBCD(_employee.RemovalEnd.Minute)[0];
            }

            

            bAux = new byte[4];
            // Each permission code is prefixed with "99" like the password and sent as elements 2,
            // 1 and 0 of its conversion.
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.WeekPermissionCode));
            data[iAux++] = bAux[2];
            data[iAux++] = bAux[1];
            data[iAux++] = bAux[0];           

            bAux = new byte[4];
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.SaturdayPermissionCode));
            data[iAux++] = bAux[2];
            data[iAux++] = bAux[1];
            data[iAux++] = bAux[0];

            bAux = new byte[4];
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.SundayPermissionCode));
            data[iAux++] = bAux[2];
            data[iAux++] = bAux[1];
            data[iAux++] = bAux[0];

            bAux = new byte[4];
            bAux = Util.Int64ToBCD(Int64.Parse(suffix + _employee.HolidayPermissionCode));
            data[iAux++] = bAux[2];
            data[iAux++] = bAux[1];
            data[iAux++] = bAux[0];

            data[iAux++] = Util.Int64ToBCD(_employee.VerifyTimeSlots ? 1 : 0)[0];
            
            // Days are written in this fixed Sunday-to-Saturday order, 28 bytes each, filling
            // bytes 87 to 282.
            this.ProcessTimeSlots(_employee.SundayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.MondayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.TuesdayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.WednesdayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.ThursdayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.FridayTimeSlots, ref data, ref iAux);
            this.ProcessTimeSlots(_employee.SaturdayTimeSlots, ref data, ref iAux);

            return data;
        }

        /// <summary>
        /// Writes each slot as four bytes (start hour, start minute, end hour, end minute), e.g.
        /// 08:00–12:30 as BCD of 8, 0, 12 and 30. It then pads with zero slots up to seven. Seven
        /// is the limit: with more, no padding is written, later days shift, and the writes run
        /// past the 283-byte array with IndexOutOfRangeException. A null array throws
        /// NullReferenceException.
        /// </summary>
        private void ProcessTimeSlots(TimeSlot[] timeSlots, ref byte[] ret, ref int iAux)
        {
            foreach (TimeSlot t in timeSlots)
            {
                ret[iAux++] = Util.Int64ToBCD(t.InitialTime.Hour)[0];
                ret[iAux++] = Util.Int64ToBCD(t.InitialTime.Minute)[0];
                ret[iAux++] = Util.Int64ToBCD(t.FinalTime.Hour)[0];
                ret[iAux++] = Util.Int64ToBCD(t.FinalTime.Minute)[0];
            }

            for (int i = 7 - timeSlots.Length ; i > 0; i--)
            {
                ret[iAux++] = Util.Int64ToBCD(0)[0];
                ret[iAux++] = Util.Int64ToBCD(0)[0];
                ret[iAux++] = Util.Int64ToBCD(0)[0];
                ret[iAux++] = Util.Int64ToBCD(0)[0];
            }
        }

		/// <summary>
		/// Get message data size.
		/// </summary>
		/// <returns>Message data size.</returns>
        public override int GetSize()
        {
			return MESSAGE_SIZE;
        }
    }
}

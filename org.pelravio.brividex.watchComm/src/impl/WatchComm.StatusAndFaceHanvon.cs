/*
 * Exposes WatchComm operations for device status, device configuration and face-Hanvon records,
 * plus local queuing of TimePoint CV9814 employees. Every public method except
 * AddTimePointCV9814Employee follows the same steps: check that protocol and its Comm channel
 * exist, apply generalTimeout to the channel, then forward to the matching protocol method and
 * return its result unchanged. The methods from InquiryCardFormat through GetFaceStatus, and the
 * date, DST and reader methods at the end, also open a connection first when connectionType is
 * DisconnectedMode and close it in a finally block. The face-Hanvon and device-setting methods
 * between them skip that open/close pair. AddTimePointCV9814Employee sends nothing to the device:
 * it validates its input and appends to printPointCardQueue, using ExistingEmployee to reject a
 * repeated PIS.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;
using org.pelravio.brividex.watchComm.impl.faceHanvon;
using org.pelravio.brividex.watchComm.impl.ZD2911;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl.face;

namespace org.pelravio.brividex.watchComm.impl
{
    public partial class WatchComm : IWatchComm
    {
        /// <summary>
        /// Builds a PrintPointEmployee from the arguments and adds it to printPointCardQueue
        /// without contacting the device. It throws ArgumentException when the protocol is not
        /// TimePointCV9814, when any day's slot array has more than 7 elements, or when the PIS is
        /// already queued. Day arrays of 7 or fewer elements are stored as given, and the caller's
        /// array reference is kept rather than copied into a new one.
        /// </summary>
        public void AddTimePointCV9814Employee(string pis, string name, string password, DateTime removalStart,
            DateTime removalEnd, short weekPermissionCode, short saturdayPermissionCode,
            short sundayPermissionCode, short holidayPermissionCode, bool verifyTimeSlots,
            TimeSlot[] sundayTimeSlots, TimeSlot[] mondayTimeSlots, TimeSlot[] tuesdayTimeSlots,
            TimeSlot[] wednesdayTimeSlots, TimeSlot[] thursdayTimeSlots, TimeSlot[] fridayTimeSlots,
            TimeSlot[] saturdayTimeSlots)
        {
            // The protocol type is checked before any argument, so a call against another clock
            // type fails even when the time slots are valid.
            if (protocol.Type != WatchProtocolType.TimePointCV9814)
            {
                string msg = "This function is supported only by TimePoint CV9814 clock.";
                throw new ArgumentException(msg);
            }
            // Each of the seven day arrays follows the same rule: null becomes a fresh 7-element
            // array, and more than 7 elements throws. For example, a 3-element mondayTimeSlots is
            // accepted unchanged, while an 8-element one throws.
            if (sundayTimeSlots == null)
            {
                sundayTimeSlots = new TimeSlot[7];
            }
            else if (sundayTimeSlots.Length > 7)
            {
                string msg = "The sundayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday.
            if (mondayTimeSlots == null)
            {
                mondayTimeSlots = new TimeSlot[7];
            }
            else if (mondayTimeSlots.Length > 7)
            {
                string msg = "The mondayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday.
            if (tuesdayTimeSlots == null)
            {
                tuesdayTimeSlots = new TimeSlot[7];
            }
            else if (tuesdayTimeSlots.Length > 7)
            {
                string msg = "The tuesdayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday.
            if (wednesdayTimeSlots == null)
            {
                wednesdayTimeSlots = new TimeSlot[7];
            }
            else if (wednesdayTimeSlots.Length > 7)
            {
                string msg = "The wednesdayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday.
            if (thursdayTimeSlots == null)
            {
                thursdayTimeSlots = new TimeSlot[7];
            }
            else if (thursdayTimeSlots.Length > 7)
            {
                string msg = "The thursdayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday.
            if (fridayTimeSlots == null)
            {
                fridayTimeSlots = new TimeSlot[7];
            }
            else if (fridayTimeSlots.Length > 7)
            {
                string msg = "The fridayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // Same null-or-over-7 rule as for Sunday. After this block none of the seven arrays is
            // null.
            if (saturdayTimeSlots == null)
            {
                saturdayTimeSlots = new TimeSlot[7];
            }
            else if (saturdayTimeSlots.Length > 7)
            {
                string msg = "The saturdayTimeSlots argument supports only 7 elements.";
                throw new ArgumentException(msg);
            }

            // The employee object is filled completely before the duplicate check, so a duplicate
            // PIS throws only after all fields have been assigned.
            PrintPointEmployee e = new PrintPointEmployee();
            e.Pis = pis;
            e.Name = name;
            e.Password = password;
            e.RemovalStart = removalStart;
            e.RemovalEnd = removalEnd;
            // The four short permission codes are stored as decimal strings, for example 12
            // becomes "12" and -1 becomes "-1".
            e.WeekPermissionCode = weekPermissionCode.ToString();
            e.SaturdayPermissionCode = saturdayPermissionCode.ToString();
            e.SundayPermissionCode = sundayPermissionCode.ToString();
            e.HolidayPermissionCode = holidayPermissionCode.ToString();
            e.SundayTimeSlots = sundayTimeSlots;
            e.MondayTimeSlots = mondayTimeSlots;
            e.TuesdayTimeSlots = tuesdayTimeSlots;
            e.WednesdayTimeSlots = wednesdayTimeSlots;
            e.ThursdayTimeSlots = thursdayTimeSlots;
            e.FridayTimeSlots = fridayTimeSlots;
            e.SaturdayTimeSlots = saturdayTimeSlots;
            e.VerifyTimeSlots = verifyTimeSlots;
            
            // The queue is created on first use. This must come before ExistingEmployee, which
            // enumerates printPointCardQueue without its own null check.
            if (printPointCardQueue == null)
            {
                printPointCardQueue = new Queue<PrintPointEmployee>();
            }
            // Duplicates are found by numeric PIS value, so "00123" and "123" count as the same
            // employee. A PIS that long.Parse cannot read throws here, before anything is queued.
            if (ExistingEmployee(pis))
            {
                string msg = "This employee has been included in the list.";
                throw new ArgumentException(msg);
            }
            // Only the local queue changes. Nothing is written to the clock by this method.
            printPointCardQueue.Enqueue(e);
        }
        
        /// <summary>
        /// Rewrites the FingerPrint of each Sagem-sensor message in place and leaves messages from
        /// other sensors untouched. The byte form holds two parts, each led by a length byte, and
        /// the rewrite puts one zero byte in front of each part.
        /// </summary>
        private void HandlesSagemFingerprint(PrintPointFingerPrintMessage[] fingerprints)
        {
            foreach (PrintPointFingerPrintMessage message in fingerprints)
            {
                if (message.FingerPrintSensor == EfingerPrintSensor.Sagem)
                {
                    // bytes is the byte form of the fingerprint, and newBytes has two extra bytes,
                    // one for each inserted zero.
                    byte[] bytes = Util.DataToBCD(message.FingerPrint);
                    byte[] newBytes = new byte[bytes.Length + 2];

                    // bytes[0] is the length of part one not counting itself. Part one and its
                    // length byte go to index 1, so newBytes[0] stays zero. Example: bytes =
                    // [2,a,b,3,c,d,e] copies [2,a,b] into newBytes[1..3].
                    int partOneSizeFooter = bytes[0];
                    Array.Copy(bytes, 0, newBytes, 1, partOneSizeFooter + 1);

                    // Part two's length byte sits right after part one, at index partOneSizeFooter
                    // + 1. Continuing the example, bytes[3] = 3, and [3,c,d,e] lands at
                    // newBytes[5..8], which leaves newBytes[4] zero. The result is
                    // [0,2,a,b,0,3,c,d,e].
                    int partTwoSizeFooter = bytes[partOneSizeFooter + 1];
                    Array.Copy(bytes, partOneSizeFooter + 1, newBytes, partOneSizeFooter + 3, partTwoSizeFooter + 1);
                    bytes = newBytes;
                    // The widened bytes are turned back into the message's data form and assigned
                    // to the same message object.
                    message.FingerPrint = Util.BCDToData(bytes);
                }
            }
        }
        
        /// <summary>
        /// Reports whether printPointCardQueue already holds an employee with the same numeric PIS.
        /// The queue must be non-null when this is called.
        /// </summary>
        private bool ExistingEmployee(String pis)
        {
            foreach (PrintPointEmployee item in printPointCardQueue)
            {
                // Both sides go through long.Parse, so leading zeros do not matter. A stored or
                // incoming PIS that is not numeric makes the lookup throw rather than return
                // false.
                if (long.Parse(item.Pis) == long.Parse(pis))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether repCCardQueue already holds an employee with the same numeric CPF. It
        /// uses the same long.Parse comparison as the PIS lookup, and repCCardQueue must be
        /// non-null before the call.
        /// </summary>
        private bool ExistingRepCEmployee(string cpf)
        {
            foreach (REPCEmployee item in repCCardQueue)
            {
                if (long.Parse(item.Cpf) == long.Parse(cpf))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up an employee by numeric ID in the queue that matches the current protocol.
        /// </summary>
        private bool ExistingEmployee(Int64 id)
        {
            // The Face protocol uses faceCardQueue. Every other protocol type falls through to
            // printPointLiCardQueue, so the result depends on protocol.Type at the moment of the
            // call.
            if (this.protocol.Type == WatchProtocolType.Face)
            {
                foreach (FaceEmployee item in faceCardQueue)
                {
                    if (item.EmployeeID == id)
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (PrintPointLiEmployee item in printPointLiCardQueue)
                {
                    if (item.EmployeeID == id)
                    {
                        return true;
                    }
                }   
            }
            
            return false;
        }

        /// <summary>
        /// Asks the device for its card format and returns the CardFormat string from the response.
        /// </summary>
        public string InquiryCardFormat()
        {
            // protocol must be set and its Comm channel open before any request. This method and
            // the three after it report a missing one with InvalidCastException, while GetStatus
            // onward use InvalidOperationException.
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("PRotocol or comunication interface is null.");
            }
            String cardFormat = null;
            try
            {
                // In disconnected mode the connection exists only for the length of this call: it
                // is opened here and closed in the finally block below.
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                // generalTimeout is applied to the channel before the request, so each call uses
                // the current value of the field.
                this.protocol.Comm.SetTimeOut (this.generalTimeout);
                // cardFormat stays null if the request throws. In that case the exception
                // propagates after the finally block runs, and nothing is returned.
                GenericCardFormatMessage responseData = this.protocol.InquiryCardFormat();
                cardFormat = responseData.CardFormat;
            }
            finally
            {
                // The close runs even when the open or the request throws, so disconnected mode
                // does not leave a connection open after a failure.
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }

            return cardFormat;
        }

        /// <summary>
        /// Returns the memory format object that protocol.GetMemoryFormat produces, wrapped in the
        /// disconnected-mode open/close pair.
        /// </summary>
        public AbstractMemoryFormat GetMemoryFormat()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("Protocol or comunication interface is null.");
            }
            AbstractMemoryFormat queueSettings = null;
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                queueSettings = this.protocol.GetMemoryFormat();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }

            return queueSettings;
        }

        /// <summary>
        /// Forwards the collect-buffer restore to the protocol inside the same open/timeout/close
        /// sequence. No value comes back.
        /// </summary>
        public void RestoreCollectBufferPoint()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.RestoreCollectBufferPoint();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Forwards GetOldStatus to the protocol and returns nothing. Any result is kept by the
        /// protocol object, not by this method.
        /// </summary>
        public void GetOldStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.GetOldStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Starts a backup collect through the protocol with no start date, using the
        /// disconnected-mode open/close pair.
        /// </summary>
        public void StartBackupCollect()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.StartBackupCollect();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }
		
		/// <summary>
		/// This method starts the backup collect in the specific date.
		/// </summary>
		/// <param name="startDate">Start date.</param>
		public void StartBackupCollect(DateTime startDate)
		{
			// Same guard and connection handling as the parameterless overload; only the date is
			// passed on to the protocol.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidCastException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.StartBackupCollect(startDate);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}

        /// <summary>
        /// Returns the protocol's generic status message. From this method onward a missing
        /// protocol or channel throws InvalidOperationException.
        /// </summary>
        public AbstractStatusMessage GetStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            AbstractStatusMessage status = null;
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                status = this.protocol.GetStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
            return status;
        }

        /// <summary>
        /// Returns the MAC response straight from inside the try block.
        /// </summary>
        public GetMACResponse GetMAC()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // The finally block still runs after this return expression is evaluated, so in
                // disconnected mode the connection is closed before the caller receives the
                // response.
                return this.protocol.GetMAC();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Returns the immediate status response, or the exception from the protocol after the
        /// connection has been closed.
        /// </summary>
        public ImmediateStatusResponse GetImmediateStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            ImmediateStatusResponse statusResponse = null;
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                statusResponse = this.protocol.GetImmediateStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
            return statusResponse;
        }

        /// <summary>
        /// Fetches the PrintPoint status message. It returns from inside try in the same way as
        /// GetMAC.
        /// </summary>
        public PrintPointStatusMessage GetPrintPointStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                return this.protocol.GetPrintPointStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Fetches the PrintPoint Li status, opening and closing the connection around the request
        /// in disconnected mode.
        /// </summary>
        public PrintPointLiStatus GetPrintPointLiStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                return this.protocol.GetPrintPointLiStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Fetches the BioLite status through the same guard, timeout and open/close sequence.
        /// </summary>
        public BioLiteStatus GetBioLiteStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                return this.protocol.GetBioLiteStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Fetches the Zd2911 status through the same guard, timeout and open/close sequence.
        /// </summary>
        public Zd2911Status Zd2911GetStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                return this.protocol.Zd2911GetStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Fetches the face device status. It is the last status getter that opens and closes the
        /// disconnected-mode connection.
        /// </summary>
        public FaceStatus GetFaceStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                return this.protocol.GetFaceStatus();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
        }

        /// <summary>
        /// Fetches the face-Hanvon status.
        /// </summary>
        public FaceHanvonStatus GetFaceHanvonStatus()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            // From here through InitDevice there is no disconnected-mode open/close. The request
            // runs on the connection as it stands, so in disconnected mode the caller has to
            // manage the connection.
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.GetFaceHanvonStatus();
        }

        /// <summary>
        /// Sends the network settings to the device. All four strings go to the protocol unchanged,
        /// with no checks in this method.
        /// </summary>
        public void SetNetInfo(String ipAddress, String mask, String gateway, String key)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetNetInfo(ipAddress, mask, gateway, key);
        }

        /// <summary>
        /// Sends the relay time in seconds to the device. The value is passed on without a range
        /// check.
        /// </summary>
        public void SetRelayTime(Int16 seconds)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetRelayTime(seconds);
        }

        /// <summary>
        /// Sends the power-on and power-off schedule. The two flags and two times are forwarded as
        /// given.
        /// </summary>
        public void SetOnOffSchedule(Boolean turnOnEnabled, Boolean turnOffEnabled, DateTime turnOnTime, DateTime turnOffTime)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetOnOffSchedule(turnOnEnabled, turnOffEnabled, turnOnTime, turnOffTime);
        }

        /// <summary>
        /// Sends the attendance interval in minutes without a range check.
        /// </summary>
        public void SetAttendanceInterval(Int16 minutes)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetAttendanceInterval(minutes);
        }

        /// <summary>
        /// Sends the volume level without a range check.
        /// </summary>
        public void SetVolume(Int16 volume)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetVolume(volume);
        }

        /// <summary>
        /// Forwards the enable flag, delay and period for this alarm unchanged.
        /// </summary>
        public void SetMagneAlarm(Boolean dsaEnable, Int16 dsaDelay, Int16 dsaPeriod)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetMagneAlarm(dsaEnable, dsaDelay, dsaPeriod);
        }

        /// <summary>
        /// Forwards the enable flag, count and period for this alarm unchanged.
        /// </summary>
        public void SetFRAlarm(Boolean fraEnabled, Int16 fraTimes, Int16 fraPeriod)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetFRAlarm(fraEnabled, fraTimes, fraPeriod);
        }

        /// <summary>
        /// Turns the removal alarm on or off through the protocol.
        /// </summary>
        public void SetRemoveAlarm(Boolean enableAlarm)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetRemoveAlarm(enableAlarm);
        }

        /// <summary>
        /// Writes the MAC address and serial number to the device. It is one of the two methods
        /// here that need the private-functions access key.
        /// </summary>
        public void SetMAC_SN(String macAddress, String serialNumber)
        {
            // The access key is checked before the protocol guard, so a wrong key is reported even
            // when no connection exists.
            if (this.privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetMAC_SN(macAddress, serialNumber);
        }

        /// <summary>
        /// Sends the door-open command with no arguments and no disconnected-mode handling.
        /// </summary>
        public void OpenDoor()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.OpenDoor();
        }

        /// <summary>
        /// Forwards all fourteen Wiegand output settings in the same order they are received. Any
        /// checking of the values is left to the protocol.
        /// </summary>
        public void SetWiegandOut(Int16 areaBit, Int32 areaValue, Int16 cardBit,
            FaceHanvonWiegandContentType contentType, Int16 evenEnd, Int16 evenStart, Int16 interval,
            Int16 oddEnd, Int16 oddStart, Int16 oemBit, Int32 oemValue,
            FaceHanvonWiegandPatternType patternType, Int16 pulseWidth, Int16 siteCode)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetWiegandOut(areaBit, areaValue, cardBit, contentType, evenEnd, evenStart, interval,
                oddEnd, oddStart, oemBit, oemValue, patternType, pulseWidth, siteCode);
        }

        /// <summary>
        /// Sends the bell array to the device unchanged, including a null or empty array.
        /// </summary>
        public void SetBell(FaceHanvonBell[] bells)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetBell(bells);
        }

        /// <summary>
        /// Returns the face-Hanvon log records between the two date-times. The meaning of the range
        /// bounds is left to the protocol.
        /// </summary>
        public FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords(DateTime startDateTime, DateTime endDateTime)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.InquiryFaceHanvonLogRecords(startDateTime, endDateTime);
        }

        /// <summary>
        /// Returns the face-Hanvon log records with no date range given.
        /// </summary>
        public FaceHanvonLogRecord[] InquiryFaceHanvonLogRecords()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.InquiryFaceHanvonLogRecords();
        }

        /// <summary>
        /// Deletes the face-Hanvon log records on the device.
        /// </summary>
        public void DeleteFaceHanvonLogRecords()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.DeleteFaceHanvonLogRecords();
        }

        /// <summary>
        /// Sends the master list to the device unchanged.
        /// </summary>
        public void SetFaceHanvonMaster(FaceHanvonMaster[] masterList)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetFaceHanvonMaster(masterList);
        }

        /// <summary>
        /// Returns the master with the given ID. What comes back when none exists depends on the
        /// protocol.
        /// </summary>
        public FaceHanvonMaster GetFaceHanvonMaster(Int32 id)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.GetFaceHanvonMaster(id);
        }

        /// <summary>
        /// Returns all masters stored on the device.
        /// </summary>
        public FaceHanvonMaster[] GetAllFaceHanvonMaster()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.GetAllFaceHanvonMaster();
        }

        /// <summary>
        /// Deletes the master with the given ID.
        /// </summary>
        public void DeleteFaceHanvonMaster(Int32 id)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.DeleteFaceHanvonMaster(id);
        }

        /// <summary>
        /// Deletes every master on the device.
        /// </summary>
        public void DeleteAllFaceHanvonMaster()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.DeleteAllFaceHanvonMaster();
        }

        /// <summary>
        /// Sends the employee list to the device unchanged.
        /// </summary>
        public void SetFaceHanvonEmployee(FaceHanvonEmployee[] employeeList)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.SetFaceHanvonEmployee(employeeList);
        }

        /// <summary>
        /// Returns the face-Hanvon employee with the given ID.
        /// </summary>
        public FaceHanvonEmployee GetFaceHanvonEmployee(Int32 id)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.GetFaceHanvonEmployee(id);
        }

        /// <summary>
        /// Returns all face-Hanvon employees stored on the device.
        /// </summary>
        public FaceHanvonEmployee[] GetAllFaceHanvonEmployee()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            return this.protocol.GetAllFaceHanvonEmployee();
        }

        /// <summary>
        /// Deletes the face-Hanvon employee with the given ID.
        /// </summary>
        public void DeleteFaceHanvonEmployee(Int32 id)
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.DeleteFaceHanvonEmployee(id);
        }

        /// <summary>
        /// Deletes every face-Hanvon employee on the device.
        /// </summary>
        public void DeleteAllFaceHanvonEmployees()
        {
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.DeleteAllFaceHanvonEmployees();
        }

        /// <summary>
        /// Runs the protocol's device initialization. Like SetMAC_SN, it first needs
        /// privateFunctionsAccessKey to equal PRIVATE_FUNCTIONS_ACCESS_KEY.
        /// </summary>
        public void InitDevice()
        {
            // The key comparison is ordinal string inequality, so any difference in case or
            // spacing is rejected.
            if (this.privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
            {
                throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");
            }
            if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            this.protocol.Comm.SetTimeOut(this.generalTimeout);
            this.protocol.InitDevice();
        }

		/// <summary>
		/// Sets the date time and the daylight saving time in the device.
		/// </summary>
		/// <param name="date">Date.</param>
		/// <param name="dstBegin">Dst begin.</param>
		/// <param name="dstEnd">Dst end.</param>
		public void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
		{
			// The disconnected-mode open/close pair returns from here on, through
			// ProgramBiometricReaderUse.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // The nullable values go to the protocol as given. How a null date or DST bound is
                // handled is decided there.
                this.protocol.SetDateTimeAndDST(date, dstBegin, dstEnd);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
		
		/// <summary>
		/// Sets the date time and the daylight saving time in the device.
		/// </summary>
		/// <param name="date">Date.</param>
		/// <param name="dstBegin">Dst begin.</param>
		/// <param name="dstEnd">Dst end.</param>
		public void SetDateTimeAndDST(DateTime date, DateTime dstBegin, DateTime dstEnd)
		{
			// Accepts plain DateTime values and sends them to the same protocol call as the
			// nullable overload.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                // Each value is wrapped as a non-null DateTime?, so this overload always sends all
                // three values.
                this.protocol.SetDateTimeAndDST(new DateTime?(date), new DateTime?(dstBegin), new DateTime?(dstEnd));
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
		
		/// <summary>
		/// Sets the daylight saving time in the device.
		/// </summary>
		/// <param name="dstBegin">Dst begin.</param>
		/// <param name="dstEnd">Dst end.</param>
		public void SetDST(DateTime dstBegin, DateTime dstEnd)
		{
			// Sends only the DST bounds to the device, inside the open/timeout/close sequence.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.SetDST(dstBegin, dstEnd);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
		
		/// <summary>
		/// Removes the daylight saving time in the device.
		/// </summary>
		public void RemoveDST()
		{
			// Removes the DST setting on the device through the protocol.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.RemoveDST();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
		
		/// <summary>
		/// Sets one to many in the device.
		/// </summary>
		public void Set1ToN()
		{
			// Sends the one-to-many command, with no arguments, inside the open/timeout/close
			// sequence.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.Set1ToN();
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
		
		/// <summary>
		/// This function sets the reader number.
		/// </summary>
		/// <param name="reader1">If set to <c>true</c> biometric reader1.</param>
		/// <param name="reader2">If set to <c>true</c> biometric reader2.</param>
		public void ProgramBiometricReaderUse(Boolean reader1, Boolean reader2)
		{
			// Forwards the two reader flags unchanged and closes the disconnected-mode connection
			// in finally.
			if (this.protocol == null || this.protocol.Comm == null)
            {
                throw new InvalidOperationException("Protocol or comunication interface is null.");
            }
            try
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    OpenConnectionDisconnectedMode();
                }
                this.protocol.Comm.SetTimeOut(this.generalTimeout);
                this.protocol.ProgramBiometricReaderUse(reader1, reader2);
            }
            finally
            {
                if (this.connectionType == WatchConnectionType.DisconnectedMode)
                {
                    CloseConnectionDisconnectedMode();
                }
            }
		}
    }
}

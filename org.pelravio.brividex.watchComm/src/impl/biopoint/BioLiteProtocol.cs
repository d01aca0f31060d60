/*
 * Implements the BioLite watch protocol on top of ConcreteProtocol, bound in the constructor to
 * one comm object and one watch address. Many operations throw NotSupportedException or
 * NotImplementedException. Others only validate their arguments and return without building a
 * request. GetCurrentPunch, RemoveCurrentPunch and RemoveItemCardList send their exchange through
 * SendReceiveData and check the reply. VerifyError turns an error code into an exception, and
 * several methods call it at the end.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.biolite;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    using System;
    using System.Collections;

    /// <summary>
    /// Implements the concrete protocol for integration with biolite
    /// </summary>
    internal class BioLiteProtocol : ConcreteProtocol
    {
        #region Declarations

        #region ERROR

        /// <summary>
        /// VerifyError reports this code as a DeviceConnectionException rather than as a generic
        /// exception.
        /// </summary>
        private const Int16 CONNECTION_ERROR = -2;

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="address"></param>
        public BioLiteProtocol(IComm comm, int address)
        {
            this.Comm = comm;
            // Turns on the Zkemkeeper flag of the supplied comm object before any exchange is made
            // through it.
            this.Comm.Zkemkeeper = true;
            this.watchAddress = address;
            // type is what RemoveItemCardList passes, through this.Type, to
            // ConcreteFactory.CreatePacket.
            type = WatchProtocolType.BioLite;
        }

        /// <summary>
        /// Get the status of the selected watch
        /// </summary> 
        public override BioLiteStatus GetBioLiteStatus()
        {
            // The status is returned with its default values, because statusResult is set to true
            // just below and the throw is not reached.
            BioLiteStatus BioLiteStatus = new BioLiteStatus();

            bool statusResult = true;

            if (!statusResult)
            {
                throw new Exception("An unexpected error occurred.");
            }

            return BioLiteStatus;
        }

        /// <summary>
        /// Set the date and hour 
        /// </summary>
        /// <param name="date">Date to set</param>
        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            // Only date is required; dstBegin and dstEnd may be null. A null date throws
            // ArgumentNullException with no parameter name.
            if (!date.HasValue)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Enables or disables the log of denied access.
        /// </summary>
        public override void EnableLogDeniedAccess(Boolean enable)
        {
            throw new System.NotImplementedException("MessageType not supported."); 
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rate"></param>
        /// <param name="inout"></param>
        public override void ProgramLotterySampleRate(byte rate, byte inout)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override System.Collections.ArrayList CollectAll()
        {
            // Returns a new empty list rather than null, so callers can iterate the result
            // directly.
            return new ArrayList();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override AbstractMessage GetCurrentPunch()
        {
            // Either a Punch or an Empty reply is accepted, so the returned Data may be an Empty
            // message rather than a punch.
            ArrayList types = new ArrayList(2);
            types.Add(MessageType.Punch);
            types.Add(MessageType.Empty);
            // No request packet is passed. The third argument, false here and true in
            // RemoveCurrentPunch, is the only difference between the two methods.
            var response = SendReceiveData(null, types, false);
            return response.Data;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override AbstractMessage RemoveCurrentPunch()
        {
            ArrayList types = new ArrayList(2);
            types.Add(MessageType.Punch);
            types.Add(MessageType.Empty);
            // Same exchange as GetCurrentPunch, with the flag set to true.
            var response = SendReceiveData(null, types, true);
            return response.Data;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="time"></param>
        public override void ProgramTriggerType(byte type, UInt32 time)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Both ConfigureCard overloads reject the call outright, so no card format can be set
        /// through this protocol.
        /// </summary>
        public override void ConfigureCard(UInt32 idLength, Boolean hasChecking)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }
        
        public override void ConfigureCard(UInt32 idLenghtMinimum, UInt32 idLenghtMaximum, Boolean hasChecking, Boolean way)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="active"></param>
        /// <param name="controlled"></param>
        public override void Activation(bool active, bool controlled)
        {
           // With resultA fixed at false, every call reaches the throw below; active and
           // controlled are not read.
           bool resultA = false;
            if (!resultA)
            {
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description) 
        { 
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        public override void ConfigureMessage(TypeMessageConfigurantion TypeMessageSystem, byte MessageCode, string Description, TypeActionFunction typeFunction) 
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }
        
        /// <summary>
        /// Accepts any option and returns without action, so the caller gets no error.
        /// </summary>
        public override void ClearProgramming(TypeClearProgramming ClearProgramming) 
        {
        }

        public override void setHoliday(byte day, byte month)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Adds a fingerprint from a direct card
        /// </summary>
        public override void includeFingerPrintBioLite(Card myCard, Template template)
        {
            

        }

        /// <summary>
        /// Exclude direct card fingerprint.
        /// </summary>
        public override void excludeFingerPrintBioLite(String cardCode, Template template)
        {
            // Only the empty string is rejected; a null cardCode passes this check, and template
            // is not checked.
            if (cardCode == "")
            {
                throw new System.ArgumentNullException("Code not has value.");
            }
            
        }

        /// <summary>
        /// Exclude a Card from the card list.
        /// </summary>
        /// <param name="myCard">Card to be eliminated</param>
        public override void eraseCardList(Card myCard)
        {
            // myCard must not be null, since Code is read from it directly; a null Code passes and
            // only "" throws.
            if (myCard.Code == "")
            {
                throw new System.ArgumentNullException("Code not has value.");
            }
            
        }

        /// <summary>
        /// Apaga as marcações de ponto do relogio
        /// </summary>
        public override void eraseMarkingPoints()
        {
            // Runs only the error check. The code it checks is fixed at 0, so this returns without
            // throwing.
            this.VerifyError();
        }

        /// <summary>
        /// Set the card in the card list.  
        /// </summary>
        /// <param name="myCard">Card to be set us card list</param>
        public override void setCardList(Card myCard)
        {
            // Same rule as eraseCardList: an empty Code throws, and a null myCard throws
            // NullReferenceException.
            if (myCard.Code == "")
            {
                throw new System.ArgumentNullException("Code not has value.");
            }
            
        }

        /// <summary>
        /// Due to watch documentation, Empty message has no implementation.
        /// </summary>
        public override void sendEmptyMessage()
        {
            throw new NotImplementedException("MessageType not supported.");
        }


        public override void RemoveItemCardList(long Code)
        {
            ArrayList types = new ArrayList(2);
            types.Add(MessageType.OK);
            types.Add(MessageType.Invalid);
            // The factory builds a RemoveItemCardList packet for this protocol type and watch
            // address. Its Data is cast to GenericRemoveItemCardList, so any other message type
            // there throws InvalidCastException.
            var packet = ConcreteFactory.GetInstance().CreatePacket(this.Type , MessageType.RemoveItemCardList, this.watchAddress); 
            ((GenericRemoveItemCardList)packet.Data).Code = Code;
            // OK and Invalid are both accepted replies, but only OK counts as success; an Invalid
            // reply becomes the InvalidOperationException below.
            var response = SendReceiveData(packet, types, false);
            if (response.Function != MessageType.OK)
            {
                throw new System.InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }

        public override void UpdateShiftTable(ShiftTableCollection shiftTableCollection)
        {
            throw new NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="idAlarm"></param>
        /// <param name="weekDay"></param>
        public override void EraseBioLiteWeeklyAlarm(int idAlarm, AlarmHour.EWeekDay weekDay)
        {
            // Valid ids are 1 to 12 inclusive: 0 or 13 throw, while 12 passes and VerifyError then
            // runs.
            if (idAlarm < 1 || idAlarm > 12)
            {
                throw new System.Exception("Each day of week must have 1 to 12 alarms");
            }
            VerifyError();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="listAlarms"></param>
        /// <param name="weekDay"></param>
        public override void SetBioLiteWeeklyAlarm(AlarmHour[] listAlarms, AlarmHour.EWeekDay weekDay)
        {
            // The array must hold 1 to 12 alarms; a null array throws NullReferenceException at
            // Length, and weekDay is not checked.
            if (listAlarms.Length < 1 || listAlarms.Length > 12)
            {
                throw new System.Exception("Each day of week must have 1 to 12 alarms");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="idAlarm"></param>
        public override void EraseBioLiteDailyAlarm(int idAlarm)
        {
            // Daily alarm ids run 1 to 50 inclusive, a separate range from the weekly ids of 1 to
            // 12.
            if (idAlarm < 1 || idAlarm > 50)
            {
                throw new System.Exception("IdAlarm must be between 1 and 50");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="idAlarm"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        public override void SetBioLiteDailyAlarm(int idAlarm, int hour, int minute)
        {
            // The checks run in the order id, hour, minute, so only the first bad value is
            // reported; for (0, 25, 70) the id message is thrown. Valid input returns with no
            // further action.
            if (idAlarm < 1 || idAlarm > 50)
            {
                throw new System.Exception("IdAlarm must be between 1 and 50");
            }

            if (hour < 0 || hour > 23)
            {
                throw new System.Exception("Hour must be between 0 and 23");
            }

            if (minute < 0 || minute > 59)
            {
                throw new System.Exception("Minute must be between 0 and 59");
            }
        }

        /// <summary>
        /// Set the alarm ring   
        /// </summary>
        /// <param name="AlarmRing">Object AlarmRing to set</param>
        public override void AlarmRing(AlarmRingsCollection AlarmRing)
        {
        }

        public override void setMemoryFormat(MemoryFormat MemoryFormat)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="AlternativeCode"></param>
        /// <param name="Code"></param>
        public override void setAlternativeCode(int AlternativeCode, long Code)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="AlternativeCode"></param>
        public override void removeAlternativeCode(int AlternativeCode)
        {
            throw new NotImplementedException("MessageType not supported.");
        }

        /// <summary>
        /// Set the journey working.
        /// </summary>
        /// <param name="journeyWorking">Value</param>
        public override void setJourneyWorking(JourneyWorking journeyWorking)
        {
            throw new System.NotSupportedException("This protocol type does not support this function.");
        }

        /// <summary>
        /// Clear data
        /// </summary>
        public override void ClearData()
        {
            // VerifyError runs before result is tested, so any error it raised would surface ahead
            // of the "Not clear record data." exception.
            bool result = false;
            this.VerifyError();
            if (!result)
            {
                throw new System.Exception("Not clear record data.");
            }
        }

        /// <summary>
        /// Get Collections of the file can be used on the watch.
        /// </summary>
        /// <returns>CardCollection</returns>
        public override CardCollection getCard()
        {
            // A new empty collection on each call, never null.
            return new CardCollection();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Verify if any command execution getting a error;
        /// </summary>
        private void VerifyError()
        {
            // The code is fixed at 0, so the switch takes the success branch and returns. 0 and 1
            // both count as success, CONNECTION_ERROR (-2) becomes DeviceConnectionException, and
            // any other value becomes a generic Exception.
            Int32 nError = 0;
            switch (nError)
            {
                case CONNECTION_ERROR:
                    throw new DeviceConnectionException("Connection Error.");

                case 1:
                case 0:
                    break;

                default:
                    throw new Exception("An unexpected error occurred.");
            }
        }
        #endregion
    }
}

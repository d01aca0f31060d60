/*
 * Encodes one weekday's alarm list as a string of decimal digits handed to Util.StringToByteArray.
 * It writes one digit for the weekday, then, for each alarm, two hour digits, two minute digits
 * and two duration digits. For example, a weekday value of 2 with one alarm "07:30" lasting 5
 * gives "2073005". Any bad alarm stops the whole message with ArgumentException.
 */
using System;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Alarm rings implementation for MicroPointIP.
    /// </summary>
	internal class MicroPointIpAlarmRingsMessage : GenericStartBackupCollectMessage
	{
        /// <summary>
		/// Gets or sets the associated week day.
		/// </summary>
		public EWeekDay WeekDay { get; set; }
        
        /// <summary>
        /// Gets or sets the AlarmRings field.
        /// </summary>
        public MicroPointIpAlarmRings[] AlarmRings { get; set; }
        
        /// <summary>
        /// Get message data.
        /// </summary>
        public override byte[] GetData()
        {
            String strAux = string.Empty;
            
            strAux += ((int)WeekDay).ToString("0");

            foreach (MicroPointIpAlarmRings alrItem in AlarmRings)
            {
                int hours, minutes, duration;
                
                try
                {
                    // TimeAlarm must read "HH:MM". A missing colon (IndexOutOfRangeException) or a
                    // non-numeric part (FormatException) becomes ArgumentException, as do hours
                    // outside 0–23 and minutes outside 0–59.
                    hours = int.Parse(alrItem.TimeAlarm.Split(':')[0]);
                    minutes = int.Parse(alrItem.TimeAlarm.Split(':')[1]);
                    
                    if (hours < 0 || hours > 23 || minutes < 0 || minutes > 59)
                    {
                        throw new ArgumentException();
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    throw new ArgumentException();
                }
                catch (FormatException)
                {
                    throw new ArgumentException();
                }
                catch (Exception e)
                {
                    throw e;
                }
                
                strAux += hours.ToString("00");
                strAux += minutes.ToString("00");
                
                duration = alrItem.Duration;
                
                // Duration must lie in 0–61 so it fits the two digits written below.
                if (duration < 0 || duration > 61)
                {
                    throw new ArgumentException();
                }
                
                strAux += duration.ToString("00");
            }
            
            return Util.StringToByteArray(strAux);
        }
	}
}

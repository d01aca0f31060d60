/*
 * Serializes holiday dates into a fixed 396-byte payload of 99 four-byte slots. Each slot holds
 * the day, the month and the year's two BCD bytes from Util.Int64ToBCD, and unused slots are
 * filled from the BCD encoding of zero.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.timepointCV9814
{
	/*
    Envia uma lista com os feriados.
    
    Pode-se enviar até 99 feriados ao mesmo tempo (no mesmo pacote).
    */
    
	class TimePointCV9814HolidaysListMessage : AbstractMessage
	{
		private const int MESSAGE_SIZE = 4 * 99;

		private DateTime [] _holidays;
        public DateTime [] Holidays
        {
            get { return _holidays; }
            set { _holidays = value; }
        }

		public override byte[] GetData() {
			byte[] Data = new byte[this.GetSize()];
			int i = 0;
			foreach(DateTime holiday in _holidays){
				Data[i++] = Util.Int64ToBCD(holiday.Day)[0];
				Data[i++] = Util.Int64ToBCD(holiday.Month)[0];
				// The year takes two bytes: index 1 of its BCD encoding first, then index 0.
				Data[i++] = Util.Int64ToBCD(holiday.Year)[1];
				Data[i++] = Util.Int64ToBCD(holiday.Year)[0];
			}
			// With 3 holidays, bytes 0 to 11 are filled above and this loop writes the other 96
			// slots. With more than 99, the writes above run past index 395 and throw
			// IndexOutOfRangeException; a null list throws in the foreach.
			for(int c = 99 - _holidays.Length, j = 0; j < c; j++){
				Data[i++] = Util.Int64ToBCD(0L)[0];
				Data[i++] = Util.Int64ToBCD(0L)[0];
				Data[i++] = Util.Int64ToBCD(0L)[0];
				Data[i++] = Util.Int64ToBCD(0L)[0];
			}
			return Data;
		}

		public override int GetSize()
		{
			return MESSAGE_SIZE;
		}
	}
}

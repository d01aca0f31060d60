/*
 * Holiday message with a two-byte payload, day and then month, each taken as the first byte that
 * Util.Int64ToBCD returns for that value; GetSize reports the same fixed length.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    class GenericHoliday : AbstractMessage
    {
        public byte Day { get; set; }
        public byte Month { get; set; }

        int GENERIC_HOLIDAY_SIZE = 2;

        public GenericHoliday(byte day, byte month) : base(MessageType.Holiday) 
        {
            this.Day = day;
            this.Month = month;
        }

        public GenericHoliday() : base(MessageType.Holiday)
        {

        }

        public override string ToString()
        {
            String retorno = "Holiday";
            retorno += "\nId Lenght Maximum the Card: " + Day.ToString();
            retorno += "\nMonth: " + Month.ToString();
            return retorno;
        }

        /// <summary>
        /// Only the first returned byte of each conversion is kept, so the array is always exactly
        /// two bytes whatever Day and Month hold.
        /// </summary>
        public override byte[] GetData()
        {
            byte[] ID_HOLIDAY = new byte[GENERIC_HOLIDAY_SIZE];
            ID_HOLIDAY[0] = Util.Int64ToBCD(Day)[0];
            ID_HOLIDAY[1] = Util.Int64ToBCD(Month)[0];
            return ID_HOLIDAY;
        }

        public override int GetSize()
        {
            return GENERIC_HOLIDAY_SIZE;
        }
    }
}

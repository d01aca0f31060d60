using System;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    /// <summary>
    /// Informações do Datalight de FaceHanvon
    /// </summary>
    internal class FaceDayLight
    {
        /// <summary>
        /// atributo que armazena o dia do Datalight par FaceHanvon
        /// </summary>
        private uint _day;
        /// <summary>
        /// atributo que armazena o mes do Datalight par FaceHanvon
        /// </summary>
        private uint _month;
        /// <summary>
        /// atributo que armazena a hora do Datalight par FaceHanvon
        /// </summary>
        private uint _hour;

       // dia do Datalight de FaceHanvon
        public uint Day
        {
            // Zero passes this check, so an unset or zero day is accepted; only values above 31
            // are rejected, whatever the month.
            get { return _day; }
            set 
            {
                if (value > 31)
                {
                    throw new ArgumentException("Invalid Day.");
                }
                _day = value; 
            }
        }
        public uint Month
        {
            get { return _month; }
            set
            {
                // Zero is accepted here too; only values above 12 throw.
                if (value > 12)
                {
                    throw new ArgumentException("Invalid Month.");
                }
                _month = value;
            }
        }
        public uint Hour
        {
            get { return _hour; }
            set
            {
                // Range 0 to 23; 24 is rejected, so midnight must be given as 0.
                if (value > 23)
                {
                    throw new ArgumentException("Invalid Hour.");
                }
                _hour = value;
            }
        }
        /// <summary>
        /// Construtor que popula as informações do DataLight de FAceHanvon na classe
        /// </summary>
        /// <param name="month">Mes formato inteiro</param>
        /// <param name="day">Dia formato inteiro</param>
        /// <param name="hour">Hora formato inteiro</param>
        public FaceDayLight(uint month, uint day, uint hour)
        { 
            // Fields are assigned in the order month, day, hour. If a later one fails, the earlier
            // ones are already set on this instance before the exception leaves the constructor.
            try {
                Month = month;
                Day = day;
                Hour = hour;
            }catch(Exception ex)
            { 
                    // The rethrown exception keeps the original message but is a plain Exception,
                    // so callers cannot catch ArgumentException here.
                    throw new Exception(ex.Message, ex.InnerException);
            }

        }
        /// <summary>
        /// Construtor vazio utilizado para criar os objetos.
        /// </summary>
        public FaceDayLight(){}
        
        /// <summary>
        /// Retorna o DataLight no formato, MM-DD HH
        /// </summary>
        public string getDayLight()
        {
            // No zero padding is applied. For example, month 3, day 5 and hour 7 give "3-5 7", not
            // "03-05 07".
            return String.Format(
                "{0}-{1} {2}",
                Month,
                Day,
                Hour
                );
        }

        /// <summary>
        /// Seta o DataLight mediate o fromato MM-DD HH
        /// </summary>
        public void setDayLight(string value)
        {
            try
            {
                // The dash separates month from day and the space separates day from hour. For
                // example, "03-15 02" splits into "03", "15" and "02".
                char[] delimiterChars = { '-', ' ' };
                String[] subStrings = value.Split(delimiterChars);
                // Convert.ToUInt16 throws on non-numeric text and on values above 65535. Fewer
                // than three parts throws IndexOutOfRangeException. A null value throws before the
                // split.
                Month = Convert.ToUInt16(subStrings[0]);
                Day = Convert.ToUInt16(subStrings[1]);
                Hour = Convert.ToUInt16(subStrings[2]);
            }catch(Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    }
}

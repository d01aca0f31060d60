/*
 * COM-visible employee record for PrintPoint devices whose string setters force every value to a
 * fixed width: numeric fields are left-padded with zeros, the name is right-padded with spaces,
 * and all of them are then cut to length, so a getter returns fixed-width text once its setter has
 * run. It also holds the cost center, credentials, fingerprints, removal window, per-day time-slot
 * arrays and flags for checking time slots and biometrics. CompareTo orders employees by the
 * numeric value of Pis, ascending or descending according to the internal _crescentOrder flag.
 */
using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("B58BFC15-715C-43f2-9549-9E6F80A6B019")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointEmployee : IComparable 
    {
        #region atributos privados

        /// <summary>
        /// Defaults are a single "0", not the 12-character width the setters produce, yet an
        /// untouched record still parses as zero in CompareTo.
        /// </summary>
        private string _pis = "0";
        private string _cpf = "0";

        // Permissões de jornadas
        private string _weekPermissionCode = "000000";
        private string _saturdayPermissionCode = "000000";
        private string _sundayPermissionCode = "000000";
        private string _holidayPermissionCode = "000000";

        // Permissões de horário
        private TimeSlot[] _sundayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _mondayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _tuesdayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _wednesdayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _thursdayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _fridayTimeSlots = new TimeSlot[0];
        private TimeSlot[] _saturdayTimeSlots = new TimeSlot[0];

        protected string _name = null;
        protected string _password = null;
        private int _costCenter = 0;
        /// <summary>
        /// Sort direction for CompareTo: true gives ascending Pis order and false gives descending.
        /// It is internal, so only code in this assembly sets it.
        /// </summary>
        internal bool _crescentOrder;
        /// <summary>
        /// Credentials and fingerprints default to null, unlike the time-slot arrays, so readers
        /// must check them before iterating.
        /// </summary>
        private PrintPointCredential[] _credentials = null;
        private PrintPointFingerPrintMessage[] _fingerprints = null;
        private DateTime	_removalStart;
        private DateTime	_removalEnd;

        private bool _verifyTimeSlots = false;

        private bool _verifyBiometric = false;

        #endregion

        #region atributos públicos

        public string Pis
        {
            get { return _pis; }
            // Null becomes empty, which is then zero-padded to 12 characters and truncated:
            // "12345" gives "000000012345", and a 13-character input keeps only its first 12
            // characters.
            set { _pis = (value == null ? "" : value).PadLeft(12, char.Parse("0")).Substring(0, 12); }
        }

        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = (value == null ? "" : value).PadLeft(12, char.Parse("0")).Substring(0, 12); }
        }

        public virtual string Name
        {
            get { return _name; }
            // Right-padded with spaces to exactly 52 characters and cut to 52 if longer; null
            // stores 52 spaces.
            set { _name = (value == null ? "" : value).PadRight(52, char.Parse(" ")).Substring(0, 52); }
        }

        public virtual string Password
        {
            get { return _password; }
            // Left-padded with zeros to 6 characters and truncated, so "42" becomes "000042".
            set { _password = (value == null ? "" : value).PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public int CostCenter
        {
            get { return _costCenter; }
            set { _costCenter = value; }
        }

        public PrintPointCredential[] Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        public PrintPointFingerPrintMessage[] Fingerprints
        {
            get { return _fingerprints; }
            set { _fingerprints = value; }
        }

        public DateTime RemovalStart
        {
            get { return _removalStart; }
            set { _removalStart = value; }
        }

        public DateTime RemovalEnd
        {
            get { return _removalEnd; }
            set { _removalEnd = value; }
        }

        #region Permissão de jornadas

        public string WeekPermissionCode
        {
            get { return _weekPermissionCode; }
            // Same 6-character zero-padding rule as Password; null yields "000000".
            set { _weekPermissionCode = (value == null ? "" : value).PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public string SaturdayPermissionCode
        {
            get { return _saturdayPermissionCode; }
            set { _saturdayPermissionCode = (value == null ? "" : value).PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public string SundayPermissionCode
        {
            get { return _sundayPermissionCode; }
            set { _sundayPermissionCode = (value == null ? "" : value).PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public string HolidayPermissionCode
        {
            get { return _holidayPermissionCode; }
            set { _holidayPermissionCode = (value == null ? "" : value).PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public TimeSlot[] SundayTimeSlots
        {
            get { return _sundayTimeSlots; }
            set { _sundayTimeSlots = value; }
        }

        public TimeSlot[] MondayTimeSlots
        {
            get { return _mondayTimeSlots; }
            set { _mondayTimeSlots = value; }
        }

        public TimeSlot[] TuesdayTimeSlots
        {
            get { return _tuesdayTimeSlots; }
            set { _tuesdayTimeSlots = value; }
        }

        public TimeSlot[] WednesdayTimeSlots
        {
            get { return _wednesdayTimeSlots; }
            set { _wednesdayTimeSlots = value; }
        }

        public TimeSlot[] ThursdayTimeSlots
        {
            get { return _thursdayTimeSlots; }
            set { _thursdayTimeSlots = value; }
        }

        public TimeSlot[] FridayTimeSlots
        {
            get { return _fridayTimeSlots; }
            set { _fridayTimeSlots = value; }
        }

        public TimeSlot[] SaturdayTimeSlots
        {
            get { return _saturdayTimeSlots; }
            set { _saturdayTimeSlots = value; }
        }

        public bool VerifyTimeSlots
        {
            get { return _verifyTimeSlots; }
            set { _verifyTimeSlots = value; }
        }
        #endregion

        public bool VerifyBiometric
        {
            get { return _verifyBiometric; }
            set { _verifyBiometric = value; }
        }
        #endregion

       /// <summary>
       /// Compares the Pis values as 64-bit numbers, and this instance's _crescentOrder sets the
       /// direction: Pis 5 against Pis 9 gives -1 when ascending and 1 when descending.
       /// </summary>
       public int CompareTo(object obj)
       {
           // A non-employee argument throws InvalidCastException here, outside the try. A null
           // argument casts fine, then fails on .Pis inside the try, and the catch turns that into
           // 0.
           PrintPointEmployee objectToCompare = (PrintPointEmployee)obj;
           try
           {
               if (Int64.Parse(Pis) < Int64.Parse(objectToCompare.Pis))
                   return (_crescentOrder ? -1 : 1);
               else if (Int64.Parse(Pis) > Int64.Parse(objectToCompare.Pis))
                   return (_crescentOrder ? 1 : -1);
               else
                   return 0;
           }
           catch
           {
               // Any parse failure, such as a non-numeric Pis, makes the two employees compare as
               // equal instead of throwing.
               return 0;
           }
       }
    }
}

/*
 * Collects time-zone slots for one TimezoneId in a dictionary keyed "type:number". The SetTime
 * overload taking times packs them into one integer, and the overload taking an integer unpacks it
 * and calls the first, so every stored item carries both forms.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("4B386443-145D-4EDF-A8CD-196F0F79B120")]
    public class InBioTimeZone {
        System.Collections.Generic.Dictionary<string, InBioTimeZoneItem> Itens = new Dictionary<string, InBioTimeZoneItem>();
        public Int32 TimezoneId { get; set; }

        /// <summary>
        /// Writes each time as decimal HHMM in four hex digits, with begin in the upper half: 08:30
        /// and 17:45 give 830 = 0x033E and 1745 = 0x06D1, so the result is 0x033E06D1.
        /// </summary>
        private int ConvertTimeSoanToTZInterval(TimeSpan begin, TimeSpan end) {
            int hBegin = begin.Hours * 100 + begin.Minutes;
            int hEnd = end.Hours * 100 + end.Minutes;
            string hBeginEnd = hBegin.ToString("X4") + hEnd.ToString("X4");
            return Convert.ToInt32(hBeginEnd, 16);
        }

        public void SetTime(TZTypeEnum type, TZNumberTypeEnum tzNumber, TimeSpan begin, TimeSpan end) {
            string k = String.Format("{0}:{1}", type.ToString(), tzNumber.ToString());
            // Dictionary.Add throws ArgumentException if the same type and number pair is set a
            // second time.
            Itens.Add(k, new InBioTimeZoneItem { Type = type, Number = tzNumber, Begin = begin, End = end, Interval = ConvertTimeSoanToTZInterval(begin, end) });
        }

        public void SetTime(TZTypeEnum type, TZNumberTypeEnum tzNumber, int interval) {
            // Reverses the packing: 0x033E06D1 splits into 0x033E and 0x06D1, which read as 0830
            // and 1745 and give 08:30 to 17:45.
            string hBeginEnd = interval.ToString("X8");
            string hBegin = Convert.ToInt32(hBeginEnd.Substring(0, 4), 16).ToString("d4");
            string hEnd = Convert.ToInt32(hBeginEnd.Substring(4, 4), 16).ToString("d4");

            TimeSpan begin = new TimeSpan(Int32.Parse(hBegin.Substring(0, 2)), Int32.Parse(hBegin.Substring(2, 2)), 0);
            TimeSpan end = new TimeSpan(Int32.Parse(hEnd.Substring(0, 2)), Int32.Parse(hEnd.Substring(2, 2)), 0);
            SetTime(type, tzNumber, begin, end);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made by the caller alter this
        /// object's slots.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, InBioTimeZoneItem> GetTimeZones() {
            return Itens;
        }




    }
}

/*
 * Holds one bell alarm entry: an on/off flag, an hour and minute, and one of five tones. It is
 * exposed to COM as a dual class interface with plain read/write properties.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("2446B2EB-AF87-4932-8515-B3EA9C5A29EF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BellF300AC
    {
        /// <summary>
        /// A new entry starts switched off, at 00:00, with Tone1; hour and minute are stored as
        /// given, with no range check here.
        /// </summary>
        public BellF300AC()
        {
            enabled = false;
            hour = 0;
            minute = 0;
            tone = BellF300AC.TypeTone.Tone1;
        }

        public Boolean enabled
        {
            get;
            set;
        }

        public Int32 hour
        {
            get;
            set;
        }

        public Int32 minute
        {
            get;
            set;
        }

        public TypeTone tone
        {
            get;
            set;
        }

        /// <summary>
        /// Tone values run from 0 for Tone1 to 4 for Tone5.
        /// </summary>
        public enum TypeTone
        {
            Tone1 = 0,
            Tone2 = 1,
            Tone3 = 2,
            Tone4 = 3,
            Tone5 = 4,
        }
    }
}

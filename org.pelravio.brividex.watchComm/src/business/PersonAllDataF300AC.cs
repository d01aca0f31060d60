/*
 * Groups one person's stored data: a number and name as strings, a validity start and end,
 * template and card objects, and an access password, all as COM-visible auto-properties.
 */
using Util = org.pelravio.brividex.watchComm.impl.Util;
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("315DFADF-56C8-4bb2-AA8C-3A7B6504F81C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PersonAllDataF300AC
    {
        /// <summary>
        /// Nothing is set here: strings and the template and card references start null, both dates
        /// start at DateTime.MinValue, and nothing checks that ValidFrom precedes ValidUntil.
        /// </summary>
        public PersonAllDataF300AC() { }

        public String PersonNumber
        {
            get;
            set;
        }

        public String PersonName
        {
            get;
            set;
        }

        public DateTime ValidFrom
        {
            get;
            set;
        }

        public DateTime ValidUntil
        {
            get;
            set;
        }

        public TemplateF300AC TemplateData
        {
            get;
            set;
        }

        public CardF300AC CardData
        {
            get;
            set;
        }

        public String PasswordAccess
        {
            get;
            set;
        }
    }
}

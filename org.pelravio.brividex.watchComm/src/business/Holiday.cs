/*
 * Holds a holiday as a day and a month, each a plain byte with no range check, and exposes it to
 * COM through an auto-dual class interface with a fixed GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("9064A618-FC6D-4d50-8C10-AC131CF2B320")]
    public class Holiday
    {
        private byte    _Day;
        private byte    _Month;

        public byte Day
        {
            get
            {
                return _Day;
            }
            set
            {
                _Day = value;
            }
        }

        public byte Month
        {
            get
            {
                return _Month;
            }
            set
            {
                _Month = value;
            }
        }

    }
}

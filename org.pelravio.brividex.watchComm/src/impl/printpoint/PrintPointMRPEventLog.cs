/*
 * Receive-only message that wraps the raw bytes of a PrintPoint MRP event log reply. The internal
 * constructor stores the array and Return exposes it through a getter with no setter. GetData
 * throws NotSupportedException, so this message cannot be turned back into bytes.
 */
using System;
using System.Runtime.InteropServices;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [Guid("D0608FD7-01F5-4C94-9797-3F93ADC0F002")]
    [ClassInterface(ClassInterfaceType.AutoDual)]    
    public class PrintPointMRPEventLog : AbstractMessage
    {
        private byte[] _return;
        public byte[] Return
        {
            get { return _return; }
        }

        internal PrintPointMRPEventLog(byte[] data)
        {
            _return = data;
        }

        public override string ToString()
        {
            string str = "Print Point MRP Event Log";
            str += "\nReturn: " + _return.ToString();
            return str;
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

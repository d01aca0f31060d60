/*
 * Builds a one-byte request holding the first byte of Util.Int64ToBCD for the integer value of
 * ClientConnectionType. GetData rebuilds _data on each call, so the message always reflects the
 * current property. GetSize runs that same rebuild and therefore always returns 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [Guid("A992BFDF-1FB1-4C1B-94A7-B16EC830A3A1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointInquiryNewClientConnectionConfigurationMessage : AbstractMessage
    {
        private List<byte> _data;

        private EClientConnectionType _clientConnectionType;       
        public EClientConnectionType ClientConnectionType
        {
            get { return _clientConnectionType; }
            set { _clientConnectionType = value; }
        }

        public override int GetSize()
        {
            // _data is only filled by GetData, so the size is taken from a fresh GetData call.
            return GetData().Length;
        }

        public override byte[] GetData()
        {
            _data = new List<byte>();
            _data.Add(Util.Int64ToBCD((int)_clientConnectionType)[0]);

            return _data.ToArray();
        }

    }
}

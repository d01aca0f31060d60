/*
 * Parses a six-byte MAC address from a device reply into readable text, which MACAddress and
 * ToString expose. The object is only built from received bytes, so GetData and GetSize throw
 * NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("4AA24F2A-7C09-4412-8794-EF901A0B3EA6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetMACResponse : AbstractMessage
    {

        private string _macAddress;
        public string MACAddress
        {
            get { return _macAddress; }
        }

        internal GetMACResponse(byte[] data)
        {
            int indexData = 0;
            // Each byte becomes two uppercase hex digits, and PadLeft puts back the leading zero
            // that the "X" format drops (0x0A gives "A", then "0A"). The first five are each
            // followed by a space, so bytes 00 1A 2B 3C 4D 5E give "00 1A 2B 3C 4D 5E". Only
            // data[0] to data[5] are read, and an array shorter than six throws
            // IndexOutOfRangeException.
            this._macAddress = data[indexData++].ToString("X").PadLeft(2, char.Parse("0")) + " "; 
            this._macAddress += data[indexData++].ToString("X").PadLeft(2, char.Parse("0")) + " ";           
            this._macAddress += data[indexData++].ToString("X").PadLeft(2, char.Parse("0")) + " ";          
            this._macAddress += data[indexData++].ToString("X").PadLeft(2, char.Parse("0")) + " ";     
            this._macAddress += data[indexData++].ToString("X").PadLeft(2, char.Parse("0")) + " ";     
            this._macAddress += data[indexData++].ToString("X").PadLeft(2, char.Parse("0"));     
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }

        public override int GetSize()
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            string toString = "Get MAC Response";
            toString += "\nMAC Address: " + this._macAddress;

            return toString;
        }
    }
}

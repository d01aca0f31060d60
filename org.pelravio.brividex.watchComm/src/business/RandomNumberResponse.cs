/*
 * Decodes a device reply into a random number, plate serial number, MRP serial and seal numbers,
 * and a MAC address. The constructor does all the decoding at once, and the read-only properties
 * only expose the results.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("4AA24F2A-7C09-4412-8794-EE901C0B3EA6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RandomNumberResponse : AbstractMessage
    {
        private Int64 _randomNumber;
        private Int64 _plateSerialNumber;
        private Int64 _mrpSerialNumber;
        private Int64 _mrpSealNumber;
        private String _macAddress;

        public Int64 RandomNumber
        {
            get { return _randomNumber; }
        }
      
        public Int64 PlateSerialNumber
        {
            get { return _plateSerialNumber; }
        }

        public Int64 MRPSerialNumber
        {
            get { return _mrpSerialNumber; }
        }

        public Int64 MRPSealNumber
        {
            get { return _mrpSealNumber; }
        }

        public string MACAddress
        {
            get { return _macAddress; }
        }

        /// <summary>
        /// Expects at least 22 bytes. Bytes 0-2 hold the random number, 3-8 the plate serial, 9-11
        /// the MRP serial and 12-15 the seal, each in BCD; bytes 16-21 hold the MAC. Shorter input
        /// throws from Array.Copy or from indexing.
        /// </summary>
        internal RandomNumberResponse(byte[] data)
        {
            byte[] b = new byte[3];

            System.Array.Copy(data, 0, b, 0, 3);
            // Each BCD field is reversed before conversion, so the received bytes 0x56 0x34 0x12
            // reach BCDtoInt64 as 0x12 0x34 0x56.
            System.Array.Reverse(b);
            _randomNumber = (Int64)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt64(b);

            b = new byte[6];
            System.Array.Copy(data, 3, b, 0, 6);
            System.Array.Reverse(b);
            _plateSerialNumber = (Int64)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt64(b);

            b = new byte[3];
            System.Array.Copy(data, 9, b, 0, 3);
            System.Array.Reverse(b);
            _mrpSerialNumber = (Int64)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt64(b);

            b = new byte[4];
            System.Array.Copy(data, 12, b, 0, 4);
            System.Array.Reverse(b);
            _mrpSealNumber = (Int64)org.pelravio.brividex.watchComm.impl.Util.BCDtoInt64(b);

            // MAC bytes become two-digit uppercase hex separated by single spaces, for example
            // 0x0A then 0x1B gives "0A 1B"; no space follows the sixth byte.
            _macAddress = data[16].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[17].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[18].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[19].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[20].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[21].ToString("X").PadLeft(2, char.Parse("0"));
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public override int GetSize()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists every decoded field on its own line, with the MAC in its spaced hex form.
        /// </summary>
        public override string ToString()
        {
            String re = "Random Number Response";
            re = re + "\nRandom Number: " + _randomNumber.ToString();
            re = re + "\nPlate Serial Number: " + _plateSerialNumber.ToString();
            re = re + "\nMRP Serial Number: " + _mrpSerialNumber.ToString();
            re = re + "\nMRP Seal Number: " + _mrpSealNumber.ToString();
            re = re + "\nMAC Address: " + _macAddress;
            return re;
        }
    }
}

/*
 * Builds the fixed 12-byte message that announces a firmware transfer. Firmware version and file
 * size take four BCD bytes each, and block count and block size take two each. Every field is
 * written with its bytes in reverse index order.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointFirmwareTransmissionStartMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 12;

        private Int64 _firmwareVersion;
        private Int64 _fileSize;
        private int _blocksQuantity;
        private Int16 _blockSize;

        public Int64 FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        public Int64 FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        public int BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { _blocksQuantity = value; }
        }

        public Int16 BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        internal PrintPointFirmwareTransmissionStartMessage()
        {
        }

        public override byte[] GetData()
        {
            int index = 0;
            byte[] messageData = new byte[GetSize()];

            byte[] arrayByte;
            // Each field is zero-padded, prefixed with "99" and parsed, so its leading zeros stay
            // as digits; only the lower-indexed bytes of the BCD result are copied.
            String aux = "99";
         
            #region Firmware Version
            // The new array is replaced at once by Int64ToBCD's result, so its declared size does
            // not limit the encoding.
            arrayByte = new byte[5];
            // Eight digits fill four bytes: version 123 becomes "9900000123" before encoding. A
            // value longer than eight digits lengthens the string, but still only four bytes are
            // sent.
            arrayByte = Util.Int64ToBCD(long.Parse(aux + _firmwareVersion.ToString().PadLeft(8, char.Parse("0"))));
            messageData[index++] = arrayByte[3];
            messageData[index++] = arrayByte[2];
            messageData[index++] = arrayByte[1];
            messageData[index++] = arrayByte[0];
            #endregion

            #region File Size
            arrayByte = new byte[5];
            arrayByte = Util.Int64ToBCD(long.Parse(aux + _fileSize.ToString().PadLeft(8, char.Parse("0"))));
            messageData[index++] = arrayByte[3];
            messageData[index++] = arrayByte[2];
            messageData[index++] = arrayByte[1];
            messageData[index++] = arrayByte[0];
            #endregion

            #region Blocks Quantity
            arrayByte = new byte[3];
            // Block count and block size are padded to six digits, but only two bytes of each are
            // sent.
            arrayByte = Util.Int64ToBCD(long.Parse(aux + _blocksQuantity.ToString().PadLeft(6, char.Parse("0"))));
            messageData[index++] = arrayByte[1];
            messageData[index++] = arrayByte[0];
            #endregion

            #region Block Size
            arrayByte = new byte[3];
            arrayByte = Util.Int64ToBCD(long.Parse(aux + _blockSize.ToString().PadLeft(6, char.Parse("0"))));
            messageData[index++] = arrayByte[1];
            messageData[index++] = arrayByte[0];
            #endregion

            return messageData;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

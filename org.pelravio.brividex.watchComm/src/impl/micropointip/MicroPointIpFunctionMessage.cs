/*
 * Encodes an array of Function settings as three flag bytes plus a label for each function. Each
 * flag byte starts at 64 and adds one power of two for each flag that is on. Every byte is
 * rendered with Util.ByteArrayToString and appended, together with the label, to a running string,
 * and the finished string is converted once by Util.StringToByteArray. Functions must be set
 * before GetData runs; an empty array converts an empty string.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    internal class MicroPointIpFunctionMessage : AbstractMessage
    {
        #region PotÊncias de dois
        /// <summary>
        /// Each flag adds a different power of two, so the sums equal a bitwise OR and never carry
        /// into another bit.
        /// </summary>
        private const Byte POW_2_0                                     = 1;
        private const Byte POW_2_1                                     = 2;
        private const Byte POW_2_2                                     = 4;
        private const Byte POW_2_3                                     = 8;
        private const Byte POW_2_4                                     = 16;
        private const Byte POW_2_5                                     = 32;
        private const Byte POW_2_6                                     = 64;
        #endregion

        public Function[] Functions { get; set; }

        public override byte[] GetData()
        {
            String hexValue = "";
            foreach (Function func in Functions) 
            {
                Byte dataByte1, dataByte2, dataByte3;
                // Bit 6 is set in all three bytes, so with every flag on the bytes reach 127, 95
                // and 71. For example, Enabled and Protected alone make the first byte
                // 64+32+8=104.
                const int fixedBit = POW_2_6;

                dataByte1 = fixedBit;
                dataByte2 = fixedBit;
                dataByte3 = fixedBit;

                //Primeiro Byte da FunÁ„o
                if (func.Enabled)
                    dataByte1 += POW_2_5;
                if (func.RequesTypingKeyboard)
                    dataByte1 += POW_2_4;
                if (func.Protected)
                    dataByte1 += POW_2_3;
                if (func.CheckCredentialList)
                    dataByte1 += POW_2_2;
                if (func.TriggerOut)
                    dataByte1 += POW_2_1;
                if (func.StoresRecordBlocked)
                    dataByte1 += POW_2_0;
                hexValue += Util.ByteArrayToString(new Byte[] { dataByte1 });

                //Segundo Byte da FunÁ„o
                if (func.CheckCardCopyNumber)
                    dataByte2 += POW_2_4;
                if (func.CheckMessage)
                    dataByte2 += POW_2_3;
                if (func.CheckPassword)
                    dataByte2 += POW_2_2;
                if (func.CheckJourney)
                    dataByte2 += POW_2_1;
                if (func.CheckInquiry)
                    dataByte2 += POW_2_0;
                hexValue += Util.ByteArrayToString(new Byte[] { dataByte2 });

                //Terceiro byte da FunÁ„o
                if (func.StoresRecordInvalid)
                    dataByte3 += POW_2_2;
                if (func.ReturnFunction)
                    dataByte3 += POW_2_1;
                if (func.Permanent)
                    dataByte3 += POW_2_0;
                hexValue += Util.ByteArrayToString(new Byte[] { dataByte3 });

                //Adicionando Label para FunÁ„o
                hexValue += func.Label.PadLeft(20);
            } 
            // Each label was left-padded with spaces to 20 characters. A longer label is not cut,
            // so that function's entry grows by the extra characters.
            return Util.StringToByteArray(hexValue);           
        }
    }
}

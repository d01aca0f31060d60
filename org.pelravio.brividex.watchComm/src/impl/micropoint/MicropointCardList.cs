/*
 * Builds the 21-byte card record for the Micropoint clock from the Card held by AbstractCardList.
 * It packs most fields as BCD in most-significant-first order at fixed offsets.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    [Guid("57FCBA2E-E11F-4479-B203-AE1A7339912A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MicropointCardList: AbstractCardList
    {
        public const int MICROPOINT_CARD_LIST_SIZE = 21;
        public override int GetSize()
        {
            return MICROPOINT_CARD_LIST_SIZE;
        }
        public override byte[] GetData()
        {
            byte[]  ret = new byte[MICROPOINT_CARD_LIST_SIZE],
                    holder;
            int i;

            // Int64ToBCD puts the lowest digits first, so the bytes are reversed and written
            // right-aligned to end at byte 9, leaving leading bytes zero; code 123456 puts 0x12
            // 0x34 0x56 in bytes 7-9.
            holder = Util.Int64ToBCD(Convert.ToInt64(this.Card.Code));
            Array.Reverse(holder);
            Byte __pos = 0;
            for (i = (10 - holder.Length); i < 10; i++)
            {
                if (holder.Length > __pos)
                {
                    ret[i] = holder[__pos];
                }
                else
                {
                    ret[i] = 32;
                }
                __pos++;
            }

            ret[10] = Convert.ToByte("0");

            // Message and Way are joined as decimal digits, parsed as a number and then
            // BCD-packed, so Message 1 and Way 2 give 12 and then 0x12. Bytes 14-16 pack the
            // counter pairs the same way.
            ret[11] = System.Convert.ToByte(this.Card.Message.ToString() + this.Card.Way.ToString());
            ret[11] = Util.Int64ToBCD(ret[11])[0];
            holder = new byte[2];
            holder = Util.Int64ToBCD(this.Card.Jornada);
            ret[12] = 0;
            ret[13] = 0;
            // Jornada goes into bytes 12-13 with the high byte first, so 345 gives {0x45, 0x03}
            // and writes 0x03, 0x45. A value of five or more digits matches no case and leaves
            // both bytes zero.
            switch (holder.Length)
            {
                case 1:
                    ret[13] = holder[0];
                    break;
                case 2:
                    ret[12] = holder[1];
                    ret[13] = holder[0];
                    break;
            }
            ret[14] = Convert.ToByte(this.Card.CounterAccess.Counter_Access1.ToString() + 
                                     this.Card.CounterAccess.Counter_Access2.ToString());
            ret[14] = Util.Int64ToBCD(Convert.ToInt64(ret[14]))[0];

            ret[15] = Convert.ToByte(this.Card.CounterAccess.Counter_Access3.ToString() +
                                     this.Card.CounterAccess.Counter_Access4.ToString());
            ret[15] = Util.Int64ToBCD(Convert.ToInt64(ret[15]))[0];

            ret[16] = Convert.ToByte(this.Card.CounterAccess.Counter_Access5.ToString() + 
                                     this.Card.CounterAccess.Counter_Access6.ToString());
            ret[16] = Util.Int64ToBCD(Convert.ToInt64(ret[16]))[0];

            holder = new byte[3];
            holder = Util.Int64ToBCD(this.Card.PassWord);
            Array.Reverse(holder);
            __pos = 0;
            // The password fills bytes 17-19 right-aligned in the same way, and a zero password
            // writes zeros.
            for (i = (3 - holder.Length); i < 3; i++)
            {
                if (holder.Length > __pos && this.Card.PassWord != 0)
                {
                    ret[i + 17] = holder[__pos];
                }
                else
                {
                    ret[i + 17] = 0;
                }
                __pos++;
            }
            
            ret[20] = this.Card.RetainInSafe ? (byte)1 : (byte)0;
            return ret;
        }
    }
}

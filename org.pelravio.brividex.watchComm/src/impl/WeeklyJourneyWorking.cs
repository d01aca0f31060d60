/*
 * Packs a weekly working schedule into a fixed 19-byte message: the schedule id, a type byte, then
 * one value for each day from Sunday to Saturday and one for holidays. Every read in GetData casts
 * the stored schedule to business.WeeklyJourneyWorking, so any other kind throws. GetSize returns
 * the same fixed length.
 */
using org.pelravio.brividex.watchComm.api;
using System;

namespace org.pelravio.brividex.watchComm.impl
{
    class WeeklyJourneyWorking : AbstractJourneyWorking
    {
        public WeeklyJourneyWorking(business.JourneyWorking Work)
        {
            working = Work;
            // 19 = 2 id bytes + 1 type byte + 8 two-byte values for the seven days and holidays.
            LenghtMessage = 19;
        }

        public override byte[] GetData()
        {
            byte[] Message = new byte[LenghtMessage];
            byte[] byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Id);
            Array.Reverse(byteschar);
            // Each number is converted with Int64ToBCD, reversed, and copied so that it ends just
            // before its slot's end offset. The id ends at 2, so a one-byte result lands in byte 1
            // and byte 0 stays zero. A result longer than two bytes starts before its slot, which
            // for the id is a negative index and throws.
            Array.Copy(byteschar, 0, Message, 2 - byteschar.Length, byteschar.Length);
            // Byte 2 is written after the id copy, which only touches bytes 0 and 1.
            Message[2] = Convert.ToByte(this.Working.TypeWorking);

            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Sunday);
            Array.Reverse(byteschar);
            // Day slots end at 5, 7, 9 and so on up to 17, so Sunday fills bytes 3 and 4 and each
            // later day the next pair.
            Array.Copy(byteschar, 0, Message, 5 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Monday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 7 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Tuesday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 9 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Wednesday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 11 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Thursday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 13 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Friday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 15 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Saturday);
            Array.Reverse(byteschar);
            Array.Copy(byteschar, 0, Message, 17 - byteschar.Length, byteschar.Length);
            byteschar = Util.Int64ToBCD(((business.WeeklyJourneyWorking)this.working).Holiday);
            Array.Reverse(byteschar);
            // Holiday fills the last pair, bytes 17 and 18.
            Array.Copy(byteschar, 0, Message, 19 - byteschar.Length, byteschar.Length);

            return Message;
        }
        public override int GetSize()
        {
            return LenghtMessage;
        }
        
      
       
    }
}

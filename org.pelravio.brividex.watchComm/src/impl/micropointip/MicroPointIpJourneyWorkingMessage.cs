/*
 * Turns a weekly schedule into a digit string and converts it with Util.StringToByteArray. The
 * string holds the id and the Sunday-to-Saturday values, each formatted with at least two digits;
 * no holiday value is sent. The property must be set before GetData is called.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpJourneyWorkingMessage : AbstractMessage
    {
        public business.WeeklyJourneyWorking WeeklyJourneyWorking { get; set; }

        public override byte[] GetData()
        {
            string data = "";
            // The 00 format pads but never cuts, so a value of 123 adds three digits and shifts
            // every later field.
            data += WeeklyJourneyWorking.Id.ToString("00");
            data += WeeklyJourneyWorking.Sunday.ToString("00");
            data += WeeklyJourneyWorking.Monday.ToString("00");
            data += WeeklyJourneyWorking.Tuesday.ToString("00");
            data += WeeklyJourneyWorking.Wednesday.ToString("00");
            data += WeeklyJourneyWorking.Thursday.ToString("00");
            data += WeeklyJourneyWorking.Friday.ToString("00");
            data += WeeklyJourneyWorking.Saturday.ToString("00");
            return Util.StringToByteArray(data);
        }
    }
}

/*
 * Serializes a monthly journey working into a fixed 67-byte frame: an id in bytes 0–1, the working
 * type in byte 2, then 32 shift values in two-byte slots from byte 3 to byte 66. Each number goes
 * through Util.Int64ToBCD, and its bytes are reversed. The result is then right-aligned by copying
 * it so that it ends at the last byte of its slot. The constructor stores the journey and the
 * frame length that GetSize and GetData both read.
 */
using org.pelravio.brividex.watchComm.api;
using System;

namespace org.pelravio.brividex.watchComm.impl {
    internal class MonthlyJourneyWorking : AbstractJourneyWorking {
        /// <summary>
        /// Work must actually be a business.MonthlyJourneyWorking, because GetData casts the stored
        /// working to that type; a wrong type fails with an invalid cast there, not here.
        /// </summary>
        public MonthlyJourneyWorking(business.JourneyWorking Work) {
            working = Work;
            // 67 = 2 id bytes + 1 type byte + 32 shifts × 2 bytes.
            LenghtMessage = 67;

        }
        public override int GetSize() {
            return LenghtMessage;
        }
        /// <summary>
        /// Bytes not written by a copy stay zero, so a short BCD value leaves zero padding at the
        /// start of its slot.
        /// </summary>
        public override byte[] GetData() {
            byte[] data = new byte[LenghtMessage];
            byte[] tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Id);
            
            Array.Reverse(tmp); //little-endian   
            // The destination 2 - tmp.Length makes the copy end at index 1. A one-byte result
            // lands in data[1] with data[0] left zero, while a result longer than two bytes gives
            // a negative start and Array.Copy throws.
            Array.Copy(tmp, 0, data, 2 - tmp.Length, tmp.Length);

            // Convert.ToByte throws OverflowException if the type value does not fit in a byte.
            data[2] = System.Convert.ToByte(Working.TypeWorking);

            // Shift k is written to bytes 3+2k and 4+2k because its destination ends at 5+2k. So
            // Turno[0] ends at byte 4 and Turno[31] at byte 66, and Turno needs at least 32
            // entries.
            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[0]);
            Array.Reverse(tmp);
            // A shift whose BCD took three bytes would start one byte early and overwrite the end
            // of the previous field, which for this first slot is the type byte.
            Array.Copy(tmp, 0, data, 5 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[1]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 7 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[2]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 9 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[3]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 11 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[4]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 13 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[5]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 15 - tmp.Length, tmp.Length);

            // Turno[6] fills bytes 15–16, the slot that ends before index 17.
            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[6]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 17 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[7]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 19 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[8]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 21 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[9]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 23 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[10]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 25 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[11]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 27 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[12]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 29 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[13]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 31 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[14]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 33 - tmp.Length, tmp.Length);

            // Turno[15] fills bytes 33–34.
            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[15]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 35 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[16]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 37 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[17]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 39 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[18]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 41 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[19]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 43 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[20]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 45 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[21]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 47 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[22]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 49 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[23]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 51 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[24]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 53 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[25]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 55 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[26]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 57 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[27]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 59 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[28]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 61 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[29]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 63 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[30]);
            Array.Reverse(tmp);
            Array.Copy(tmp, 0, data, 65 - tmp.Length, tmp.Length);

            tmp = Util.Int64ToBCD(((business.MonthlyJourneyWorking)working).Turno[31]);
            Array.Reverse(tmp);
            // The last slot, Turno[31], ends exactly at index 66, the final byte of the 67-byte
            // frame.
            Array.Copy(tmp, 0, data, 67 - tmp.Length, tmp.Length);


            // Each call builds a new array, so a caller may change the result without affecting
            // later calls.
            return data;

        }
    }
}

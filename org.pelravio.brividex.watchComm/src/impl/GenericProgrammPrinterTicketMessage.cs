/*
 * Packs one card number, a name and an id into a fixed 50-byte payload for the
 * ProgrammPrinterTicket message. The three write-only setters bring their input to fixed widths,
 * and GetData lays the fields out in order: 5 BCD bytes, 5 more BCD bytes, 30 name bytes and 10 id
 * bytes. All three setters must run before GetData, since an unset field is null there.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;


namespace org.pelravio.brividex.watchComm.impl
{
    class GenericProgrammPrinterTicketMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 50;

        public GenericProgrammPrinterTicketMessage()
            : base(MessageType.ProgrammPrinterTicket)
        {
        }

        private string _card;
        public string Card
        {
            // Pads on the left with '0' and keeps the first 20 characters; a null value throws
            // here.
            set { _card = value.PadLeft(20, char.Parse("0")).Substring(0, 20); }
        }

        private string _name;
        public string Name
        {
            set { _name = value.PadRight(30, char.Parse(" ")).Substring(0, 30); }
        }

        private string _id;
        public string Id
        {
            set { _id = value.PadRight(10, char.Parse(" ")).Substring(0, 10); }
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];

            int position = 0;

            byte[] bytes = new byte[0];

            string pre = "99";

            // Preparando o PIS
            string pis = "";
            string pis1 = "";
            string pis2 = "";
            // pis is 22 characters, the "99" prefix plus 20 card characters, and must hold only
            // digits or Int64.Parse throws.
            pis = pre + _card.PadLeft(20, char.Parse("0")).Substring(0, 20); // Concatenando cod. pais e pis
            pis1 = pis.Substring(0, 12); // primeira parte do pis
            // pis2 is "99" plus the last 10 characters, so both halves are 12 digits long.
            pis2 = pre + pis.Substring(12); // segunda parte do pis

            bytes = new byte[5];
            // Copies BCD bytes 4 down to 0, reversing their order into the buffer.
            bytes[0] = Util.Int64ToBCD(Int64.Parse(pis1))[4];
            bytes[1] = Util.Int64ToBCD(Int64.Parse(pis1))[3];
            bytes[2] = Util.Int64ToBCD(Int64.Parse(pis1))[2];
            bytes[3] = Util.Int64ToBCD(Int64.Parse(pis1))[1];
            bytes[4] = Util.Int64ToBCD(Int64.Parse(pis1))[0];

            //CARD
            for (int i = 0; i < bytes.Length; i++)
            {
                data[position++] = bytes[i];
            }

            bytes = new byte[5];
            bytes[0] = Util.Int64ToBCD(Int64.Parse(pis2))[4];
            bytes[1] = Util.Int64ToBCD(Int64.Parse(pis2))[3];
            bytes[2] = Util.Int64ToBCD(Int64.Parse(pis2))[2];
            bytes[3] = Util.Int64ToBCD(Int64.Parse(pis2))[1];
            bytes[4] = Util.Int64ToBCD(Int64.Parse(pis2))[0];
            // pis
            for (int i = 0; i < bytes.Length; i++)
            {
                data[position++] = bytes[i];
            }

            for (int i = 0; i < _name.Length; i++)
            {
                // Writes only the low byte of each character's UTF-16 code, one byte per
                // character, so 30 name bytes plus 10 id bytes fill the buffer to 50.
                data[position++] = System.Text.Encoding.Unicode.GetBytes(_name.Substring(i, 1))[0];
            }

            for (int i = 0; i < _id.Length; i++)
            {
                data[position++] = System.Text.Encoding.Unicode.GetBytes(_id.Substring(i, 1))[0];
            }

            return data;


        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

/*
 * Builds the byte payload of a message that sends up to four employee records, each with a cost
 * center. GetData writes a five-byte header (block number, record count, action code and two flag
 * bytes), then one 64-byte record per employee. GetSize computes the same length from
 * GetCardNumberInThisMessage. CardVector must be set before either method is called, since both
 * read its length.
 */
using System;
using System.Linq;
using System.Text;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointHandleEmployeeWithCostCenterMessage : org.pelravio.brividex.watchComm.api.AbstractMessage
    {
        /**************************************SEND COMMAND PPROTOCOL CONST *********************************/
        private const int MESSAGE_SIZE_OF_FIXED_AREA = 5;
        /// <summary>
        /// Each record is 6 PIS bytes, 52 name bytes, 3 password bytes and 3 cost center bytes,
        /// which adds up to 64.
        /// </summary>
        private const int DATA_AREA_FIXED_SIZE = 64;

        /**************************************SEND COMMAND VARIAVEIS LOCAIS *********************************/
        private org.pelravio.brividex.watchComm.business.EmployeeListActionType _actionTypeEmployeeList;
        private org.pelravio.brividex.watchComm.business.PrintPointEmployee[] _cardVector; //employee data

        private byte _blockNumber;

        public org.pelravio.brividex.watchComm.business.EmployeeListActionType ActionTypeEmployeeList
        {
            get { return _actionTypeEmployeeList; }
            set { _actionTypeEmployeeList = value; }
        }

        internal org.pelravio.brividex.watchComm.business.PrintPointEmployee[] CardVector
        {
            get { return _cardVector; }
            set { _cardVector = value; }
        }

        public byte BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public PrintPointHandleEmployeeWithCostCenterMessage()
        {
        }

        public override byte[] GetData()
        {
            // The buffer size and the loop both use GetCardNumberInThisMessage, so the buffer is
            // filled exactly; for example, 3 employees give 5 + 3*64 = 197 bytes.
            byte[] data = new byte[GetSize()];
            int offset = 0;

            //beginning bytes
            data[offset++] = _blockNumber; //block number
            data[offset++] = Util.Int64ToBCD(Int64.Parse(GetCardNumberInThisMessage().ToString()))[0]; //total of cards in this message
            data[offset++] = Util.Int64ToBCD((long)_actionTypeEmployeeList)[0]; //action code 
            data[offset++] = Util.SwitchBits(false, false, false, false, false, false, false, false);
            data[offset++] = Util.SwitchBits(false, false, false, false, false, false, false, true); //record mode, with cost center

            byte[] newCardBuffer;
            String strDefaultTrack1 = "99";
            org.pelravio.brividex.watchComm.business.PrintPointEmployee currentEmployee;

            for (int card = 0; card < GetCardNumberInThisMessage(); card++)
            {
                currentEmployee = _cardVector[card];

                //pis
                newCardBuffer = new byte[6];
                // "99" is parsed together with the digits, so Pis must be all digits or
                // Int64.Parse throws FormatException. After the reverse, elements 1 to 6 are
                // copied, so the BCD array needs at least seven bytes.
                newCardBuffer = Util.Int64ToBCD(Int64.Parse(strDefaultTrack1 + currentEmployee.Pis));
                Array.Reverse(newCardBuffer);
                for (int byteOfCard = 1; byteOfCard < 7; byteOfCard++)
                {
                    data[offset++] = newCardBuffer[byteOfCard];
                }

                //name
                for (int byteOfCard = 0; byteOfCard < 52; byteOfCard++)
                {
                    // Name needs at least 52 characters, or Substring throws. Only the low byte of
                    // each UTF-16 little-endian character is kept.
                    data[offset++] = System.Text.Encoding.Unicode.GetBytes(currentEmployee.Name.Substring(byteOfCard, 1))[0];
                }

                //password
                newCardBuffer = new byte[4];
                newCardBuffer = Util.Int64ToBCD(Int64.Parse(strDefaultTrack1 + currentEmployee.Password));

                // The first three BCD bytes are written in reverse order: 2, 1, 0.
                data[offset++] = newCardBuffer[2];
                data[offset++] = newCardBuffer[1];
                data[offset++] = newCardBuffer[0];

                //centro de custo
                newCardBuffer = new byte[4];
                // The cost center is left-padded to six digits, so 42 becomes "000042", and
                // "99000042" is then converted.
                newCardBuffer = Util.Int64ToBCD(Int64.Parse(strDefaultTrack1 + currentEmployee.CostCenter.ToString().PadLeft(6,char.Parse("0"))));

                data[offset++] = newCardBuffer[2];
                data[offset++] = newCardBuffer[1];
                data[offset++] = newCardBuffer[0];
             
            }

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE_OF_FIXED_AREA + ((GetCardNumberInThisMessage()) * DATA_AREA_FIXED_SIZE);
        }

        public int GetCardNumberInThisMessage()
        {
            // Caps the count at four records (256 data bytes). For example, 3 employees give 192 ≤
            // 256 and return 3, while 10 give 640 > 256 and return 4, so entries past the fourth
            // are not sent.
            if (_cardVector.Length * DATA_AREA_FIXED_SIZE <= 256)
                return _cardVector.Length;
            else if (4 > _cardVector.Length)
                return _cardVector.Length;
            else
                return 4;
        }
    }
}

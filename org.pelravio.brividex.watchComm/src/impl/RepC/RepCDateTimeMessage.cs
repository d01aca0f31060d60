/*
 * Builds the fixed 19-byte payload that sets a device's clock. It holds seven BCD date and time
 * bytes, one GMT offset byte, then the responsible CPF as 11 single-byte characters. Callers set
 * Date, Gmt and ResponsibleCPF before calling GetData, which reads all three.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    class RepCDateTimeMessage : AbstractMessage
    {
        /// <summary>
        /// 19 = 7 date and time bytes + 1 GMT byte + 11 CPF characters.
        /// </summary>
        private const int DATE_TIME_MESSAGE_SIZE = 19;

        private DateTime _date;
        private String _responsibleCPF;
        private WatchProtocolType _protocolType;
        private int _gmt;

        public RepCDateTimeMessage(WatchProtocolType protocolType)
            : base(MessageType.SetDateTime)
        {
            _protocolType = protocolType;
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public String ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        public int Gmt
        {
            get { return _gmt; }
            set { _gmt = value; }
        }

        public override String ToString()
        {
            String re = "Date Time Message";
            re = re + "\nDate and Time: " + _date.ToString();
            return re;
        }

        public override byte[] GetData()
        {
            // The buffer size comes from GetSize, and index walks it in write order.
            byte[] messageData = new byte[GetSize()];
            int index = 0;

            // Every field is BCD. The year is split into its high and low bytes, for example 2008
            // becomes 0x20 0x08.
            messageData[index++] = Util.Int64ToBCD(Date.Day)[0];
            messageData[index++] = Util.Int64ToBCD(Date.Month)[0];
            messageData[index++] = Util.Int64ToBCD(Date.Year)[1];
            messageData[index++] = Util.Int64ToBCD(Date.Year)[0];
            messageData[index++] = Util.Int64ToBCD(Date.Hour)[0];
            messageData[index++] = Util.Int64ToBCD(Date.Minute)[0];
            messageData[index++] = Util.Int64ToBCD(Date.Second)[0];
            // The GMT byte follows the seconds at offset 7, and the CPF starts at offset 8.
            messageData[index++] = GetByteByGmt();

            // Zero-padding makes "123" become "00000000123", and the padded value is written back
            // to the field. A null CPF throws here.
            _responsibleCPF = _responsibleCPF.PadLeft(11, '0');
            for (int i = 0; i < _responsibleCPF.Length; i++)
            {
                // Only the first UTF-16 byte of each character is kept. For ASCII digits this is
                // the character code, for example '5' gives 0x35.
                messageData[index++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
            }

            return messageData;
        }

        /// <summary>
        /// The GMT byte holds the magnitude in its low bits, with bit 7 set for negative offsets,
        /// for example -3 gives 0x83. If the text does not fit in a byte, TryParse leaves the value
        /// at 0.
        /// </summary>
        private Byte GetByteByGmt()
        {
            Byte _out = 0;

            if (_gmt < 0)
            {
                // Remove(0, 1) drops the minus sign, so -3 parses as 3 before bit 7 is set.
                Byte.TryParse(_gmt.ToString().Remove(0, 1), out _out);
                _out = Util.SetBit(_out, 7);
            }
            else
            {
                Byte.TryParse(_gmt.ToString(), out _out);
                _out = Util.UnsetBit(_out, 7);
            }

            return _out;
        }

        public override int GetSize()
        {
            return DATE_TIME_MESSAGE_SIZE;
        }
    }
}

/*
 * Builds one block of a PrintPoint employee list: a five-byte header, one record per employee and,
 * for PrintPointIII, the responsible person's CPF as 11 more bytes. GetSize and GetData both use
 * GetCardNumberInThisMessage and GetDataAreaSize, so the allocated buffer matches the bytes
 * written. CardVector, ActionTypeEmployeeList and, for PrintPointIII, ResponsibleCPF must be set
 * before GetData; cards beyond the per-block limit are left out.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;


namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointHandleEmployeeMessage : AbstractMessage
    {
        #region Constructors
        public PrintPointHandleEmployeeMessage(WatchProtocolType protocolType)
        {
            this._protocolType = protocolType;
        }
        #endregion

        #region Attributes
        private const int MESSAGE_SIZE_OF_FIXED_AREA = 5;
        /// <summary>
        /// The extra 11 bytes hold the CPF that GetData appends only for PrintPointIII.
        /// </summary>
        private const int MESSAGE_SIZE_OF_FIXED_AREA_PRINTPOINTIII = 5 + 11;

        /// <summary>
        /// Tamanho da área de dados da mensagem.
        /// </summary>
        private const int DATA_AREA_FIXED_SIZE = 6 + 52;

        EmployeeListActionType _actionTypeEmployeeList;
        bool _usesPassword;
        PrintPointEmployee[] _cardVector;
        string _responsibleCPF;

        byte _blockNumber;

        WatchProtocolType _protocolType;
        #endregion

        #region Properties
        public EmployeeListActionType ActionTypeEmployeeList
        {
            get
            {
                return _actionTypeEmployeeList;
            }
            set
            {
                _actionTypeEmployeeList = value;
            }
        }

        public bool UsesPassword
        {
            get
            {
                return _usesPassword;
            }
            set
            {
                _usesPassword = value;
            }
        }

        internal PrintPointEmployee[] CardVector
        {
            get
            {
                return _cardVector;
            }
            set
            {
                _cardVector = value;
            }
        }

        public byte BlockNumber
        {
            get
            {
                return _blockNumber;
            }
            set
            {
                _blockNumber = value;
            }
        }
        public string ResponsibleCPF
        {
            get
            {
                return _responsibleCPF;
            }
            set
            {
                _responsibleCPF = value;
            }
        }
        #endregion

        /// <summary>
        /// Converte o pacote em um array de bytes.
        /// </summary>
        public override byte[] GetData()
        {
            int positionData = 0;
            byte[] data = new byte[GetSize()];

            data[positionData++] = _blockNumber;

            // Writes byte 0 of the BCD form of the number of cards actually in this block, not of
            // CardVector's length.
            data[positionData++] = Util.Int64ToBCD(Int64.Parse(GetCardNumberInThisMessage().ToString()))[0];

            data[positionData++] = Util.Int64ToBCD((int)_actionTypeEmployeeList)[0];

            data[positionData++] = Util.SwitchBits(false, false, false, false, false, false, false, false);

            // Only the last argument varies, flagging whether each record carries the three
            // password bytes.
            data[positionData++] = Util.SwitchBits(false, false, false, false, false, false, false, _usesPassword);

            for (int i = 0; i < this.GetCardNumberInThisMessage(); i++)
            {
                string pre = "99";

                PrintPointEmployee actualCard = _cardVector[i];

                byte[] bytes = new byte[6];

                // The Pis digits are prefixed with "99"; after reversing, the bytes at indices 1
                // to 6 form the record's first 6 bytes.
                bytes = Util.Int64ToBCD(Int64.Parse(pre + actualCard.Pis));

                Array.Reverse(bytes);

                for (int j = 1; j < 7; j++)
                {
                    data[positionData++] = bytes[j];
                }

                for (int j = 0; j < 52; j++)
                {
                    // Name must have at least 52 characters or Substring throws; only the low byte
                    // of each UTF-16 character is written.
                    data[positionData++] = System.Text.Encoding.Unicode.GetBytes(actualCard.Name.Substring(j, 1))[0];
                }

                if (_usesPassword)
                {
                    bytes = new byte[4];

                    bytes = Util.Int64ToBCD(Int64.Parse(pre + actualCard.Password));

                    // Three BCD bytes, taken from index 2 down to 0, matching the 3 bytes
                    // GetDataAreaSize adds when passwords are used.
                    data[positionData++] = bytes[2];
                    data[positionData++] = bytes[1];
                    data[positionData++] = bytes[0];
                }
            }

            if (this._protocolType == WatchProtocolType.PrintPointIII)
            {
                // Left-padding with zeros changes the stored field itself; the 11 bytes reserved
                // in GetSize hold the CPF only when it has at most 11 characters.
                this._responsibleCPF = this._responsibleCPF.PadLeft(11, '0');

                for (int i = 0; i < _responsibleCPF.Length; i++)
                {
                    data[positionData++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
                }
            }

            return data;
        }

        public override int GetSize()
        {
            if (this._protocolType == WatchProtocolType.PrintPointIII)
            {
                // Example: 4 cards without passwords on PrintPointIII give 16 + 4 * 58 = 248
                // bytes.
                return MESSAGE_SIZE_OF_FIXED_AREA_PRINTPOINTIII + this.GetCardNumberInThisMessage() * GetDataAreaSize();
            }
            else
            {
                return MESSAGE_SIZE_OF_FIXED_AREA + this.GetCardNumberInThisMessage() * GetDataAreaSize();
            }
        }

        private int GetDataAreaSize()
        {
            // Each record is 6 BCD bytes and 52 name bytes, plus 3 password bytes when
            // UsesPassword is set, giving 58 or 61.
            return DATA_AREA_FIXED_SIZE + (this.UsesPassword ? 3 : 0);
        }

        public int GetCardNumberInThisMessage()
        {
            // Caps the records so their total stays within 256 bytes; with 10 cards and no
            // password, 580 exceeds 256 and 256 / 58 gives 4 cards.
            if (this._cardVector.Length * this.GetDataAreaSize() <= 256)
            {
                return this._cardVector.Length;
            }
            else
            {
                if (256 / this.GetDataAreaSize()
                    > _cardVector.Length)
                {
                    return _cardVector.Length;
                }
                else
                {
                    return 256 / this.GetDataAreaSize();
                }
            }
        }

    }
}

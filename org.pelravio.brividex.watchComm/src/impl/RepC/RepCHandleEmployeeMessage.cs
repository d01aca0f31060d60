/*
 * Builds the RepC employee-list message. It starts with a header (block number, card count, action
 * type, a zero flag byte and a password flag), then one fixed-size record per employee, then the
 * responsible person's CPF as 11 characters. GetSize and GetData both depend on
 * GetCardNumberInThisMessage, so CardVector must be set before either is called.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    class RepCHandleEmployeeMessage : AbstractMessage
    {
        // Aumentado o tamanho da área fixa e da área de dados 
        // para suportar a inclusão de CPF do Responsável.
        private const int MESSAGE_SIZE_OF_FIXED_AREA = 16;
        /// <summary>
        /// The 16 fixed bytes are the 5 header bytes plus the 11 CPF characters written at the end.
        /// Each 58-byte record is 6 CPF bytes plus 52 name bytes, with 3 more when a password is
        /// used.
        /// </summary>
        private const int DATA_AREA_FIXED_SIZE = 58;
        
        
        private EmployeeListActionType _actionTypeEmployeeList;
        private bool _usesPassword;
        private REPCEmployee[] _cardVector;
        private String _responsibleCPF;
        private byte _blockNumber;

        private WatchProtocolType _protocolType;

        public RepCHandleEmployeeMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }

        public EmployeeListActionType ActionTypeEmployeeList
        {
            get { return _actionTypeEmployeeList; }
            set { _actionTypeEmployeeList = value; }
        }

        public bool UsesPassword
        {
            get { return _usesPassword; }
            set { _usesPassword = value; }
        }

        internal REPCEmployee[] CardVector
        {
            get { return _cardVector; }
            set { _cardVector = value; }
        }

        public byte BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public String ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        public override byte[] GetData()
        {
            byte[] messageData = new byte[GetSize()];
            int index = 0;

            messageData[index++] = _blockNumber;
            // The card count and the action type are each sent as the first byte of their
            // Int64ToBCD encoding.
            messageData[index++] = Util.Int64ToBCD(Int64.Parse(GetCardNumberInThisMessage().ToString()))[0];
            messageData[index++] = Util.Int64ToBCD((Int32)_actionTypeEmployeeList)[0];

            messageData[index++] = Util.SwitchBits(false, false, false, false, false, false, false, false);

            messageData[index++] = Util.SwitchBits(false, false, false, false, false, false, false, _usesPassword);

            for (int i = 0; i < GetCardNumberInThisMessage(); i++)
            {
                String aux = "99";
                REPCEmployee Employee = _cardVector[i];
                byte[] arrayByte = new byte[6];

                // Prefixing "99" keeps the CPF's leading zeros as digits of the parsed number.
                // After the reversal only bytes 1 to 6 are copied, so the encoding must yield at
                // least seven bytes.
                arrayByte = Util.Int64ToBCD(Int64.Parse(aux + Employee.Cpf));
                System.Array.Reverse(arrayByte);

                for (int j = 1; j < 7; j++)
                {
                    messageData[index++] = arrayByte[j];
                }

                for (int i2 = 0; i2 < 52; i2++)
                {
                    // Each name character contributes the first byte of its UTF-16 little-endian
                    // encoding, which is its low byte. Name must be at least 52 characters long or
                    // Substring throws.
                    messageData[index++] = System.Text.Encoding.Unicode.GetBytes(Employee.Name.Substring(i2, 1))[0];
                }

                if (_usesPassword)
                {
                    arrayByte = new byte[4];
                    arrayByte = Util.Int64ToBCD(Int64.Parse(aux + Employee.Password));
                    messageData[index++] = arrayByte[2];
                    messageData[index++] = arrayByte[1];
                    messageData[index++] = arrayByte[0];
                }
            }

            // Pads the responsible CPF to 11 characters in place, so GetData also changes the
            // ResponsibleCPF property.
            _responsibleCPF = _responsibleCPF.PadLeft(11, '0');            
            for (int i = 0; i < _responsibleCPF.Length; i++)
            {
                messageData[index++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
            }
            return messageData;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE_OF_FIXED_AREA + GetCardNumberInThisMessage() * GetDataAreaSize();
        }

        private int GetDataAreaSize()
        {
            return DATA_AREA_FIXED_SIZE + (this._usesPassword ? 3 : 0);
        }

        /// <summary>
        /// Caps the employee count at what fits in 256 bytes of records. With a password each
        /// record is 61 bytes, so for 10 employees (610 bytes) the result is 256 / 61 = 4.
        /// </summary>
        public int GetCardNumberInThisMessage()
        {
            if ((_cardVector.Length * GetDataAreaSize()) <= 256)
            {
                return (_cardVector.Length);
            }

            if ((256 / GetDataAreaSize()) > _cardVector.Length)
            {
                return (_cardVector.Length);
            }

            return (256 / GetDataAreaSize());
        }
    }
}

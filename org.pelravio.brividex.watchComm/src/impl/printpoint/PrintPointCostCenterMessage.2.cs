/*
 * Builds the 34-byte PrintPoint message that handles one cost center. Byte 0 holds the action
 * type, and bytes 1 to 3 hold the cost-center id with a "99" prefix as BCD. Bytes 4 to 33 hold the
 * 30-character description, one byte per character. The description setter forces that length to
 * exactly 30, so GetData needs the setter to have run before it is called.
 */
using System.Text;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointCostCenterMessage : AbstractMessage
    {
        private const short MESSAGE_SIZE = 34;

        private CredentialListActionType _actionTypeList;
        private int _costCenterID;
        private string _costCenterDescription;

        public CredentialListActionType ActionTypeList
        {
            get
            {
                return _actionTypeList;
            }

            set
            {
                _actionTypeList = value;
            }                
        }

        public int CostCenterID
        {
            get
            {
                return _costCenterID;
            }

            set
            {
                _costCenterID = value;
            }
        }

        public string CostCenterDescription
        {
            get
            {
                return _costCenterDescription;
            }

            set
            {
                // Null becomes empty text, which is then padded with spaces and cut to 30; for
                // example, "Sales" is stored as "Sales" followed by 25 spaces.
                _costCenterDescription = (value == null ? "" : value).PadRight(30, ' ').Substring(0, 30);
            }
        }

        public PrintPointCostCenterMessage()
            : base(MessageType.HandlesCostCenter)
        {
        }

        public override byte[] GetData()
        {
            byte[] retArray = new byte[GetSize()];

            int iIndex = 0;
            // Stores only the first BCD byte of the action type's enum value.
            retArray[iIndex++] = Util.Int64ToBCD((int)_actionTypeList)[0];

            byte[] convertedArray;
            
            string prefix = "99";

            convertedArray = new byte[4];
            // The id is left-padded to six digits behind "99"; for example, id 42 gives 99000042.
            // The BCD bytes 2, 1 and 0 are then written in that order.
            convertedArray = Util.Int64ToBCD(long.Parse(prefix + _costCenterID.ToString().PadLeft(6, '0')));

            retArray[iIndex++] = convertedArray[2];
            retArray[iIndex++] = convertedArray[1];
            retArray[iIndex++] = convertedArray[0];

            // Encoding.Unicode returns little-endian UTF-16, so element [0] is the low byte; for
            // ASCII text that equals the ASCII code. The 30 characters fill indexes 4 to 33.
            for (int i = 0; i < _costCenterDescription.Length; ++i)
            {
                retArray[iIndex++] = System.Text.Encoding.Unicode.GetBytes(_costCenterDescription.Substring(i, 1))[0];
            }

            return retArray;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

/*
 * Builds the fixed 23-byte payload of a configure message. Byte 0 holds the message kind, byte 1
 * the BCD message code, and bytes 2 to 22 the description as ASCII padded with spaces. For
 * Function messages, byte 22 is then overwritten with a bitmask built from ActionFunction. The
 * Description setter centers and truncates text to 20 characters, but the three-argument
 * constructor stores the text unchanged.
 */
using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;
using System.Text;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
    internal class GenericConfigureMessage : AbstractMessage
    {
        /// <summary>
        /// Payload length of 23 bytes, used by both GetData and GetSize.
        /// </summary>
        private int GENERIC_SET_CONFIGURE_MESSAGE = 0x17;

        private byte _MessageCode;
        private String _Description;
        private TypeActionFunction _actionFunction;

        public TypeMessageConfigurantion _Type;

        public TypeActionFunction ActionFunction       
        {
	        get { return _actionFunction;}
	        set { _actionFunction = value;}
        }

        public byte MessageCode
        {
            get { return _MessageCode; }
            set { _MessageCode = value; }
        }
        
        public String Description
        {
            get { return _Description; }
            set
            {
                // The integer division happens before the conversion, so the rounding has no
                // effect: "ABC" gives (20 - 3) / 2 = 8, and PadLeft(11) adds 8 leading spaces. A
                // null value throws here on Length.
                double CALCULATE_OF_DESCRIPTION = Math.Round(Convert.ToDouble((20 - value.Length) / 2));
                _Description = value;
                if (_Description.Length < 20)
                {
                    _Description = _Description.PadLeft((Int32)CALCULATE_OF_DESCRIPTION + _Description.Length);
                }
                // A value over 20 characters keeps only its first 20; the pad count is negative
                // then but is not used.
                if (_Description.Length > 20)
                {   
                    _Description = _Description.Substring(0, 20);
                }
            }
        }

        public TypeMessageConfigurantion Type
        {
            get { return _Type; }
            set { _Type = value; }
        }        

        public GenericConfigureMessage()
            : base(MessageType.ConfigureMessage)
        {

        }
		public GenericConfigureMessage(TypeMessageConfigurantion _Type, Byte Code, String Description)
            : base(MessageType.ConfigureMessage)
        {
            // This bypasses the Description setter, so the text is neither centered nor cut to 20
            // characters.
            this._Description = Description;
            this._Type = _Type;
            this._MessageCode = Code;
            
        }
        public override String ToString()
        {
            String _Message = "Configurantion Message";
            _Message += "\nMessage Type: " + _Type;
            _Message += "\nMessage Code: " + _MessageCode;
            _Message += "\nMessage Description: " + _Description;            
            return _Message;
        }

        private  const int COD_USER_MESSAGE                     = 0x00;
        private  const int COD_SYSTEM_MESSAGE                   = 0x01;
        private  const int COD_FUNCTION_MESSAGE                 = 0x02;

        private const int COD_ACTIVE_FUNCTION                   = 0x01;
        private const int COD_OPEN_CHECKLIST                    = 0x02;
        private const int COD_ACTIVATE_TRIGGER_OUT              = 0x04;
        private const int COD_DISABLE_WORKING_OUT               = 0x08;
        private const int COD_REQUEST_PRESENCE_OF_MANAGER       = 0x10;
        private const int COD_REQUEST_DIGIT_IMPLOYEE_CODE       = 0x20;
        private const int COD_BLOCK_STORAGE_OF_VERIFY_OUT_RECORD= 0x40;
        private const int COD_RELEASE_MEMORY_RECORDS            = 0x80;

        private const int POSITION_MESSAGE_CODE                 = 0x01;
        private const int POSITION_CONFIG_CODE                  = 0x00;
        private const int POSITION_ACTIVE_FUNCTIONS             = 0x16;

        public override byte[] GetData()
        {
            Byte[] Data = new byte[GENERIC_SET_CONFIGURE_MESSAGE];

            // A Type outside these three cases leaves byte 0 at zero, the same as User.
            switch (_Type)
            {
                case TypeMessageConfigurantion.User:
                    Data[POSITION_CONFIG_CODE] = COD_USER_MESSAGE;
                    break;
                case TypeMessageConfigurantion.System:
                    Data[POSITION_CONFIG_CODE] = COD_SYSTEM_MESSAGE;
                    break;
                case TypeMessageConfigurantion.Function:
                    Data[POSITION_CONFIG_CODE] = COD_FUNCTION_MESSAGE;
                    break;
            }
            // Only the first byte returned by Util.Int64ToBCD is kept.
            Data[POSITION_MESSAGE_CODE] = Util.Int64ToBCD(_MessageCode)[0];

            // Runs 21 times, with i from 0 to 20, filling indices 2 to 22; positions past the
            // description's end become spaces, and Encoding.ASCII turns non-ASCII characters into
            // '?'.
            for (int i = 0x00; i <= 20; i++)
            {
                if (_Description.Length > i)
                {
                    Data[i + 0x02] = Encoding.ASCII.GetBytes(_Description.Substring(i, 0x01))[0];
                }
                else
                {
                    Data[i + 0x02] = 0x20;
                }
            }

            //Configurando funções
            if (this._Type == TypeMessageConfigurantion.Function)
            {
                // Each flag is a distinct bit, so adding equals OR: with ActiveFunction,
                // CheckList, CheckJourney and StoresRecordFreed true and the rest false, the byte
                // is 0x01 + 0x02 = 0x03.
                Byte bytFunction = (byte)0x00;
                if (this._actionFunction.ActiveFunction)
                    bytFunction = (byte)COD_ACTIVE_FUNCTION;
                if (this._actionFunction.CheckList)
                    bytFunction = (byte)(bytFunction + COD_OPEN_CHECKLIST);
                if (this._actionFunction.TriggerOut)
                    bytFunction = (byte)(bytFunction + COD_ACTIVATE_TRIGGER_OUT);
                // CheckJourney and StoresRecordFreed are inverted: their bits are set when the
                // property is false.
                if (!this._actionFunction.CheckJourney)
                    bytFunction = (byte)(bytFunction + COD_DISABLE_WORKING_OUT);
                if (this._actionFunction.RequestsMaster)
                    bytFunction = (byte)(bytFunction + COD_REQUEST_PRESENCE_OF_MANAGER);
                if (this._actionFunction.RequesTypingKeyboard)
                    bytFunction = (byte)(bytFunction + COD_REQUEST_DIGIT_IMPLOYEE_CODE);
                if (this._actionFunction.StoresRecordBlocked)
                    bytFunction = (byte)(bytFunction + COD_BLOCK_STORAGE_OF_VERIFY_OUT_RECORD);
                if (!this._actionFunction.StoresRecordFreed)
                    bytFunction = (byte)(bytFunction + COD_RELEASE_MEMORY_RECORDS);
                 
                // Index 0x16 is 22, the last description byte written above, so Function messages
                // lose that character or padding space.
                Data[POSITION_ACTIVE_FUNCTIONS] = bytFunction;
            }               
            return Data;
        }

        public override int GetSize()
        {
            return (GENERIC_SET_CONFIGURE_MESSAGE);
        }
    }
}

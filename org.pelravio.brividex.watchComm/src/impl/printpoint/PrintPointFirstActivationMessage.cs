/*
 * Builds the PrintPoint first-activation message. It has a 12-byte fixed area: the serial number
 * in 5 + 4 bytes and the password in 3 bytes. When RepModel is not empty, a length byte and one
 * byte per RepModel character follow. GetData sizes its buffer through GetSize, so both read
 * RepModel at the same moment and agree on its length. SerialNumber, Password and RepModel must
 * all be non-null.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointFirstActivationMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE_OF_FIXED_AREA = 12;

        private String _serialNumber;
        public String SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
            }
        }

        private String _password;
        public String Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        private String _repModel;
        public String RepModel
        {
            get
            {
                return _repModel;
            }
            set
            {
                _repModel = value;
            }
        }

        public PrintPointFirstActivationMessage()
            : base(MessageType.FirstActivation)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] temp;
            int i = 0;

            String fixHeader = "99";
            String ConvertNumeroSerie = "";
            String ConvertSenha = "";
            String valueStringSerialNumber = _serialNumber.PadLeft(17, Char.Parse("0"));
            String valor = "";

            // The 17-digit serial is split into its first 9 digits and its last 8, and each part
            // is prefixed so that leading zeros survive Int64.Parse. Serial 12345 pads to
            // 00000000000012345, which gives 990000000000 for the first part and 99000012345 for
            // the second.
            ConvertNumeroSerie = fixHeader + 0 + valueStringSerialNumber.Substring(0, 9).PadLeft(9, Char.Parse("0"));
            temp = Util.Int64ToBCD(Int64.Parse(ConvertNumeroSerie));
            data[i++] = temp[4];
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];
            valor = fixHeader + valueStringSerialNumber.Substring(9, 8).PadLeft(9, Char.Parse("0"));
            temp = Util.Int64ToBCD(Int64.Parse(valor));
            data[i++] = temp[3];
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            // A longer password keeps only its first 6 characters, and a shorter one is
            // zero-padded, so 42 becomes 99000042 before encoding.
            ConvertSenha = fixHeader + _password.PadLeft(6, Char.Parse("0")).Substring(0, 6);
            temp = Util.Int64ToBCD(Int64.Parse(ConvertSenha));
            data[i++] = temp[2];
            data[i++] = temp[1];
            data[i++] = temp[0];

            if (!_repModel.Equals(""))
            {
                data[i++] = Util.Int64ToBCD(GetREPModelSize())[0];
                for (int j = 0; j < _repModel.Length; j++)
                {
                    // The first UTF-16 little-endian byte is the character's low byte, so each
                    // RepModel character takes exactly one byte.
                    data[i++] = Encoding.Unicode.GetBytes(_repModel.Substring(j, 1))[0];
                }
            }

            return data;
        }

        public override int GetSize()
        {
            if (_repModel.Equals(""))
            {
                return MESSAGE_SIZE_OF_FIXED_AREA;
            }
            else
            {
                return MESSAGE_SIZE_OF_FIXED_AREA + GetREPModelSize() + 1;
            }           
        }

        public int GetREPModelSize()
        {
            return _repModel.Length;
        }
    }

}

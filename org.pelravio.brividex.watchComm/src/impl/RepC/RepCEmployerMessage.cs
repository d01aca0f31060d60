/*
 * Builds and parses the employer record of a ChangeEmployer message, and can also write that
 * record to a Base64 text file. An outgoing message holds a type digit, then CPF/CNPJ (14), CEI
 * (14), name (150), address (100) and responsible CPF (11), for 290 bytes with one byte per
 * character. The byte-array constructor fills the fields from a received buffer and marks the
 * object as received, after which GetData refuses to build a message.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using System.Windows.Forms;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.IO;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    [System.Runtime.InteropServices.Guid("D527235F-61EB-444F-B294-9A27203595CE"),
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class RepCEmployerMessage : AbstractMessage
    {
        #region Clients of Messages

        /// <summary>
        /// Tamanho da mensagem.
        /// </summary>
        public const int MESSAGE_SIZE = 290;

        #endregion

        #region Attributes

        /// <summary>
        /// Set to SendMessage by the public constructors and to ReceiveMessage by the byte-array
        /// constructor; GetData checks it.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;
        private EmployeerType _employerType;
        private String _cpf_cnpj;
        private String _cei;
        private String _name;
        private String _address;
        string _responsibleCPF;
        private WatchProtocolType _protocolType;
        #endregion

        #region Constructors

        public RepCEmployerMessage(WatchProtocolType protocolType):base(MessageType.ChangeEmployer)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;

            _protocolType = protocolType;
        }


        public RepCEmployerMessage():base(MessageType.ChangeEmployer)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;

            _protocolType = WatchProtocolType.PrintPoint;
        }

        #endregion

        #region RepC Getters e Setters

        public EmployeerType EmployerType
        {
            get { return _employerType; }
            set { this._employerType = value; }
        }

        public String CPF_CNPJ
        {
            get { return _cpf_cnpj; }
            set { this._cpf_cnpj = value; }
        }

        public String CEI
        {
            get { return _cei; }
            set { this._cei = value; }
        }

        public String Name
        {
            get { return _name; }
            set { this._name = value; }
        }

        public String Address
        {
            get { return _address; }
            set { this._address = value; }
        }

        public String ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { this._responsibleCPF = value; }
        }

        #endregion

        #region Internal

        internal RepCEmployerMessage(byte[] data)
            : base(MessageType.ChangeEmployer)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

            // A first character of "1" gives type value 1; any other character gives 2.
            _employerType = (EmployeerType)(String.Format((System.Text.Encoding.Default.GetChars(data)[0]).ToString()) == "1" ? 1 : 2);

            // The fields are fixed slices of the decoded text: chars 1-14 are CPF/CNPJ, 15-28 CEI,
            // 29-178 name and 179-278 address, so the buffer needs at least 279 chars. Each field
            // starts null and grows by concatenation, so it ends up holding exactly its slice,
            // padding included.
            for (int i = 1; i <= 14; i++)
            {
                _cpf_cnpj += System.Text.Encoding.Default.GetChars(data)[i];
            }

            for (int i = 15; i <= 28; i++)
            {
                _cei += System.Text.Encoding.Default.GetChars(data)[i];
            }

            for (int i = 29; i <= 178; i++)
            {
                _name += System.Text.Encoding.Default.GetChars(data)[i];
            }

            for (int i = 179; i <= 278; i++)
            {
                _address += System.Text.Encoding.Default.GetChars(data)[i];
            }
        }

        public override byte[] GetData()
        {

            // An instance parsed from received bytes cannot be re-encoded and throws
            // NotImplementedException.
            if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new NotImplementedException();
            }

            byte[] data = new byte[GetSize()];

            int count = 0;

            // The type is written as the character of its number, so value 1 becomes the byte for
            // '1'.
            data[count++] = System.Text.Encoding.Default.GetBytes(((int)_employerType) + "")[0];   //Tipo de Empresa
            // The padded values are stored back into the fields, so the properties return the
            // fixed-width values after GetData. Values that are too long keep only their first
            // characters, and every string must be non-null.
            _cpf_cnpj = _cpf_cnpj.PadLeft(14, char.Parse("0")).Substring(0, 14);                   //cpf ou cnpj
            _cei = _cei.PadLeft(14, char.Parse(" ")).Substring(0, 14);                             //cei
            _name = _name.PadRight(150, char.Parse(" ")).Substring(0, 150);                        //nome
            _address = _address.PadRight(100, char.Parse(" ")).Substring(0, 100);                  //endereço

            // Each character is encoded on its own and only its first byte is kept, so every
            // character fills one byte and count stays on the fixed layout.
            for (int i = 0; i < _cpf_cnpj.Length; i++)
            {
                data[count++] = System.Text.Encoding.Default.GetBytes(_cpf_cnpj.Substring(i, 1))[0];
            }

            for (int i = 0; i < _cei.Length; i++)
            {
                data[count++] = System.Text.Encoding.Default.GetBytes(_cei.Substring(i, 1))[0];
            }

            for (int i = 0; i < _name.Length; i++)
            {
                data[count++] = System.Text.Encoding.Default.GetBytes(_name.Substring(i, 1))[0];
            }

            for (int i = 0; i < _address.Length; i++)
            {
                data[count++] = System.Text.Encoding.Default.GetBytes(_address.Substring(i, 1))[0];
            }
            // The responsible CPF is zero-padded to 11 but not cut, so more than 11 characters
            // would run past the 290-byte buffer. It is encoded as UTF-16, whose first byte for a
            // digit such as '5' is the same 0x35 the other fields produce.
            _responsibleCPF = _responsibleCPF.PadLeft(11, '0');
            for (int i = 0; i < _responsibleCPF.Length; i++)
            {
                data[count++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
            }

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        public bool MakeEmployeerFile(String repSerialNumber, String windowTitle, String path)
        {
            String fileText;
            String folderPath;
            FolderBrowserDialog saveFile = new FolderBrowserDialog();

            // An empty path opens a folder picker titled windowTitle; otherwise path is used as
            // the folder.
            if (path.Equals(""))
            {
                saveFile.Description = windowTitle;
                saveFile.ShowDialog();
                folderPath = saveFile.SelectedPath;
            }
            else
            {
                folderPath = path;
            }

            // If no folder results, nothing is written and the method returns false.
            if (folderPath.Equals(""))
            {
                return false;
            }

            // The file name is the serial zero-padded to 17 characters, so "12345" gives
            // 00000000000012345.txt; any existing file with that name is deleted first.
            folderPath = folderPath + "\\" + repSerialNumber.PadLeft(17, char.Parse("0")) + ".txt";
            try
            {
                if (File.Exists(folderPath))
                {
                    File.Delete(folderPath);
                }
            }
            catch (Exception ex) 
            {
                throw ex;
            }

            // The record is the 17-character serial, the type number, CPF/CNPJ padded to 14, CEI
            // zero-padded to 12, and name and address padded to 150 and 100. Unlike GetData,
            // nothing is truncated here, so long values make the record longer.
            fileText = repSerialNumber.PadLeft(17, char.Parse("0"));
            fileText += ((short)_employerType).ToString();
            fileText += CPF_CNPJ.PadLeft(14, char.Parse("0"));
            fileText += CEI.PadLeft(12, char.Parse("0"));
            fileText += _name.PadRight(150, char.Parse(" ")); ;
            fileText += _address.PadRight(100, char.Parse(" ")); ;
            StreamWriter outputFile;

            try
            {
                // The whole record is encoded with Encoding.Default and written as a single Base64
                // string.
                fileText = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(fileText));

                outputFile = new StreamWriter(folderPath);
                outputFile.Write(fileText);
                outputFile.Close();
                outputFile.Dispose();
                outputFile = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public override string ToString()
        {
            string aux = "Employer Message";
            // Any type other than CNPJ is shown as CPF.
            aux += "\nEmployer Type: " + (_employerType == EmployeerType.CNPJ ? "CNPJ" : "CPF");
            aux += "\nCPF / CNPJ: " + _cpf_cnpj;
            aux += "\nCEI / CNO / CAEPF: " + _cei;
            aux += "\nName: " + _name;
            aux += "\nAddress: " + _address;
            return aux;
        }

        #endregion
    }
}

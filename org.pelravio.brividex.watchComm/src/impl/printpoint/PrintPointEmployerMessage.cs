/*
 * Carries employer data as a COM-visible message in one of two modes. In send mode, the public
 * constructors set the target protocol, the properties are filled in, and GetData writes
 * fixed-width single-byte fields: type 1, CPF/CNPJ 14, CEI 12, name 150 and address 100, which
 * makes 277 bytes. PrintPointIII appends an 11-digit responsible CPF, giving 288. In receive mode,
 * the internal constructor parses the same 277-byte layout, and GetData then throws.
 * MakeEmployeerFile writes a similar record as a Base64 text file named after the device serial.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

using org.pelravio.brividex.watchComm.api;


namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("5437F9D0-F0D9-4b4b-BCC6-229396BAC2D1")]
    public class PrintPointEmployerMessage : AbstractMessage
    {
        public const int MESSAGE_SIZE = 277;
        private const int PRINTPOINTIII_MESSAGE_SIZE = 288;

        /// <summary>
        /// Receive mode is set only by the byte[] constructor; GetData checks it and refuses to
        /// serialize parsed messages.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;

        private EmployeerType _employerType;
        private string _cpf_cnpj;
        private string _cei;
        private string _name;
        private string _address;
        private string _responsibleCPF;
        private WatchProtocolType _protocolType;
	    
        public PrintPointEmployerMessage(WatchProtocolType protocolType)
            : base(MessageType.ChangeEmployer)
        {
		    _protocolType = protocolType;
	    }

        public PrintPointEmployerMessage()
            : base(MessageType.ChangeEmployer)
        {
            _protocolType = WatchProtocolType.PrintPoint;
        }

        public EmployeerType EmployerType
        {
            set
            {
                _employerType = value;
            }

            get
            {
                return _employerType;
            }
        }

        public string CPF_CNPJ
        {
            set
            {
                _cpf_cnpj = value;
            }

            get
            {
                return _cpf_cnpj;
            }
        }

        public string CEI
        {
            set
            {
                _cei = value;
            }

            get
            {
                return _cei;
            }
        }

        public string Name
        {
            set
            {
                _name = value;
            }

            get
            {
                return _name;
            }
        }

        public string Address
        {
            set
            {
                _address = value;
            }

            get
            {
                return _address;
            }
        }

        public string ResponsibleCPF
        {
            set
            {
                _responsibleCPF = value;
            }

            get
            {
                return _responsibleCPF;
            }
        }

        /// <summary>
        /// Assumes Encoding.Default yields one char per byte and at least 277 chars; shorter input
        /// throws IndexOutOfRangeException. Each field starts null and is built by concatenating
        /// one char at a time. The whole buffer is decoded again on every iteration.
        /// </summary>
        internal PrintPointEmployerMessage(byte[] data)
            : base(MessageType.ChangeEmployer)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

            // Only the character '1' maps to CNPJ; any other first byte is read as CPF.
            _employerType = System.Text.Encoding.Default.GetChars(data)[0].ToString() == "1" ? EmployeerType.CNPJ : EmployeerType.CPF;
            
            for (int i = 1; i <= 14; i++)
            {
                _cpf_cnpj += System.Text.Encoding.Default.GetChars(data)[i].ToString();
            }
            
            for (int i = 15; i <= 26; i++)
            {
                _cei += System.Text.Encoding.Default.GetChars(data)[i].ToString();
            }

            for (int i = 27; i <= 176; i++)
            {
                _name += System.Text.Encoding.Default.GetChars(data)[i].ToString();
            }

            for (int i = 177; i <= 276; i++)
            {
                _address += System.Text.Encoding.Default.GetChars(data)[i].ToString();
            }
        }

        public override byte[] GetData()
        {
            if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new NotImplementedException();
            }

            byte[] data = new byte[GetSize()];
            int offset = 0;

            // Writes the enum's numeric value as ASCII text and keeps only its first byte, so a
            // value of 1 becomes the character '1'.
            data[offset++] = System.Text.Encoding.Default.GetBytes(((byte)_employerType).ToString())[0];
            // Padding then truncation forces exact widths, e.g. CPF "12345678901" becomes
            // "00012345678901". The padded values are stored back into the fields, so later reads
            // and ToString show them. A null field throws NullReferenceException here.
            _cpf_cnpj = _cpf_cnpj.PadLeft(14, char.Parse("0")).Substring(0, 14);
            _cei = _cei.PadLeft(12, char.Parse(" ")).Substring(0, 12);
            _name = _name.PadRight(150, char.Parse(" ")).Substring(0, 150);
            _address = _address.PadRight(100, char.Parse(" ")).Substring(0, 100);

            // Each character is encoded on its own and only its first byte is kept, so offset
            // reaches 277 after the address loop.
            for (int i = 0; i < _cpf_cnpj.Length; i++)
            {
				data[offset++] = System.Text.Encoding.Default.GetBytes(_cpf_cnpj.Substring(i, 1))[0];
            }

            for (int i = 0; i < _cei.Length; i++)
            {
				data[offset++] = System.Text.Encoding.Default.GetBytes(_cei.Substring(i, 1))[0];
            }

            for (int i = 0; i < _name.Length; i++)
            {
				data[offset++] = System.Text.Encoding.Default.GetBytes(_name.Substring(i, 1))[0];
            }

            for (int i = 0; i < _address.Length; i++)
            {
				data[offset++] = System.Text.Encoding.Default.GetBytes(_address.Substring(i, 1))[0];
            }


            // The CPF is only left-padded, not truncated: 11 digits fill bytes 277 to 287 exactly.
            // The first UTF-16LE byte of an ASCII digit is its ASCII code.
            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                _responsibleCPF = _responsibleCPF.PadLeft(11, '0');
                for (int i = 0; i < _responsibleCPF.Length; i++)
                {
                    data[offset++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
                }

            }

            return data;
        }

        public override int GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII)
            {
                return PRINTPOINTIII_MESSAGE_SIZE;
            }

            return MESSAGE_SIZE;
        }

        public bool MakeEmployeerFile(string repSerialNumber, string windowTitle, string path)
        {
            
            string data;
            string selectedPath;
            FolderBrowserDialog dialog = new FolderBrowserDialog();


            // An empty path opens a folder dialog. Cancelling leaves SelectedPath empty, so the
            // method returns false without writing anything.
            if (path.Equals(""))
            {
                dialog.Description = windowTitle;
                dialog.ShowDialog();
                selectedPath = dialog.SelectedPath;
            }
            else
            {
                selectedPath = path;
            }

            if (selectedPath.Equals(""))
            {
                return false;
            }

            // The serial is zero-padded to 17 characters, so "123" gives 00000000000000123.txt.
            // Any existing file with that name is deleted first.
            selectedPath = selectedPath + "\\" + repSerialNumber.PadLeft(17, char.Parse("0")) + ".txt";

            try
            {
                if (File.Exists(selectedPath))
                {
                    File.Delete(selectedPath);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }

            // This record differs from GetData: it starts with the serial, zero-pads CEI instead
            // of space-padding it, and pads without truncating, so longer inputs make longer
            // records.
            data = repSerialNumber.PadLeft(17, char.Parse("0"));
            data = data + ((short) _employerType).ToString();
            data = data + CPF_CNPJ.PadLeft(14, char.Parse("0"));
            data = data + CEI.PadLeft(12, char.Parse("0"));
            data = data + _name.PadRight(150, char.Parse(" "));
            data = data + _address.PadRight(100, char.Parse(" "));

            StreamWriter output;
            try
            {
                // The record is encoded with Encoding.Default and stored only as Base64 text.
                data = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(data));
                output = new StreamWriter(selectedPath);
                output.Write(data);
                output.Close();
                output.Dispose();
                output = null;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return true;
        }

        public override string ToString()
        {
            string sRetorno = "Employer Message";
            sRetorno = sRetorno + "\nEmployer Type: " + (_employerType == EmployeerType.CNPJ ? "CNPJ" : "CPF");
            sRetorno = sRetorno + "\nCPF / CNPJ: " + _cpf_cnpj;
            sRetorno = sRetorno + "\nCEI: " + _cei;
            sRetorno = sRetorno + "\nName: " + _name;
            sRetorno = sRetorno + "\nAddress: " + _address;
            return sRetorno;
        }
    }
}

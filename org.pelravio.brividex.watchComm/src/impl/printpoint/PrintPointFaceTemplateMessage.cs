/*
 * Carries one block of a face template, either built by the caller for sending or parsed from a
 * received block. The public constructor marks the instance for sending. GetData then serializes
 * an action byte, an optional PIS, the format and block header plus one slice of the template for
 * inclusions, and finally the responsible CPF. GetSize must agree with that layout byte for byte,
 * because GetData fills a buffer of that size. The internal constructor decodes the header and the
 * template data and reports any decoding failure through IsValid instead of throwing.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("28AA05D8-C485-4C3F-9CC0-1732A792476B")]
    public class PrintPointFaceTemplateMessage : AbstractMessage
    {

        public const int PARTIAL_MESSAGE_SIZE = 0x01;
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;
        private string _faceDataTemplate;
        private short _blocksQuantity;
        private short _blockNumber;
        private short _blockSize;
        private string _pis;
        /// <summary>
        /// Only consulted by GetSize: HandlesFaceTemplate selects block-sliced sizing, and any
        /// other value sizes the whole template.
        /// </summary>
        private MessageType _messageTypeToSend;
        private string _responsibleCPF;
        private WatchProtocolType _protocolType;
        private bool _isValid;
        private byte[] _dataArea;
        private EFaceTemplateFormat _faceTemplateFormat;
        /// <summary>
        /// This action byte is sent first; only Include adds the format, the block fields and the
        /// template data.
        /// </summary>
        private CredentialListActionType _handlesType;

        internal short BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { _blocksQuantity = value; }
        }

        internal short BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public short BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        public string PIS
        {
            get { return _pis; }
            set { _pis = value; }
        }


        public EFaceTemplateFormat FaceTemplateFormat
        {
            get { return _faceTemplateFormat; }
            set { _faceTemplateFormat = value; }
        }

        public byte[] DataArea
        {
            get { return _dataArea; }
            set { _dataArea = value; }
        }

        internal CredentialListActionType HandlesType
        {
            get { return _handlesType; }
            set { _handlesType = value; }
        }

        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public string FaceDataTemplate
        {
            get { return _faceDataTemplate; }
            set { _faceDataTemplate = value; }
        }

        /// <summary>
        /// Contrutor para o envio da facetemplate
        /// </summary>
        public PrintPointFaceTemplateMessage(MessageType messageTypeToSend, WatchProtocolType protocolType)
            : base(MessageType.HandlesFaceTemplate)
        {
            // Marking the instance for sending is what lets GetData serialize. BlockSize,
            // BlockNumber, the template, PIS and ResponsibleCPF must be set before GetData or
            // GetSize is called.
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
            _messageTypeToSend = messageTypeToSend;
            _protocolType = protocolType;
        }


        /// <summary>
        /// Contrutor para recepção da facetemplate
        /// </summary>
        internal PrintPointFaceTemplateMessage(byte[] data, MessageType responseMessageType, WatchProtocolType protocolType)
            : base(MessageType.HandlesFaceTemplate)
        {
            // The received layout is: bytes 0–5 PIS, 6 template format, 7 block number, 8 block
            // count, then a two-byte length on block 1, then the template data.
            short atPosition = 6;
            _isValid = true;
            _dataArea = data;
            _protocolType = protocolType;
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;
            byte[] pisArray;
            pisArray = new byte[6];
            // The six PIS bytes are reversed before BCD decoding. A decoding failure clears
            // IsValid, but parsing continues.
            Array.Copy(data, pisArray, 6);
            Array.Reverse(pisArray);

            try
            {
                _pis = Util.BCDtoInt64(pisArray).ToString();
            }
            catch
            {
                _isValid = false;
            }

            byte[] formatFace;
            formatFace = new byte[1];
            formatFace[0] = data[atPosition++];
            Util.BCDToData(formatFace);
            try
            {
                _faceTemplateFormat = EFaceTemplateFormat.Visica;
            }
            catch
            {
                _isValid = false;
            }
            try
            {
                byte[] blockNumberArray;
                blockNumberArray = new byte[1];
                blockNumberArray[0] = data[atPosition++];
                // Block number and count are each one BCD byte, converted through their digit
                // text.
                string blockNumber = Util.BCDToData(blockNumberArray);

                byte[] blocksQuantityArray;
                blocksQuantityArray = new byte[1];
                blocksQuantityArray[0] = data[atPosition++];
                string blocksQuantity = Util.BCDToData(blocksQuantityArray);

                _blockNumber = Convert.ToInt16(blockNumber);
                _blocksQuantity = Convert.ToInt16(blocksQuantity);
            }
            catch
            {
                _isValid = false;
            }

            try
            {
                if (_blockNumber == 1)
                {
                    // On the first block, the two length bytes written by the sender are stepped
                    // over and their value is not kept.
                    byte piece1 = data[atPosition++];
                    byte piece2 = data[atPosition++];
                }

                // Everything after the header is template data; for example, a 20-byte first block
                // leaves 20 − 11 = 9 bytes to convert.
                int length = data.Length - atPosition;
                byte[] faceDataTemplateArray = new byte[length];

                Array.Copy(data, atPosition, faceDataTemplateArray, 0, (data.LongLength - atPosition));
                _faceDataTemplate = Util.BCDToData(faceDataTemplateArray);
            }
            catch
            {
                _isValid = false;
            }
        }

        public override byte[] GetData()
        {
            // Received instances cannot be serialized again.
            if (this._printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new NotSupportedException();
            }
            else
            {
                int posicao = 0;
                byte[] bufferDataStampBioData = (this._faceDataTemplate == null) ? new byte[0] : Encoding.ASCII.GetBytes(this._faceDataTemplate.ToCharArray());

                #region PIS
                byte[] pisArray = new byte[0];
                string pis1 = "99";
                string pis2 = "";
                // An empty PIS sends no PIS bytes; a null one throws here and in GetSize.
                if (this._pis.Length > 0)
                {
                    pisArray = new Byte[7];
                    // The PIS is padded or cut to twelve digits and prefixed with "99", giving a
                    // fourteen-digit number whose BCD bytes 5 down to 0 are stored in that order.
                    pis2 = pis1 + this._pis.PadLeft(12, char.Parse("0")).Substring(0, 12);
                    pisArray[0] = Util.Int64ToBCD(Int64.Parse(pis2))[5];
                    pisArray[1] = Util.Int64ToBCD(Int64.Parse(pis2))[4];
                    pisArray[2] = Util.Int64ToBCD(Int64.Parse(pis2))[3];
                    pisArray[3] = Util.Int64ToBCD(Int64.Parse(pis2))[2];
                    pisArray[4] = Util.Int64ToBCD(Int64.Parse(pis2))[1];
                    pisArray[5] = Util.Int64ToBCD(Int64.Parse(pis2))[0];
                }
                #endregion

                byte[] buffer = new byte[this.GetSize()];

                // The action type's numeric value is written as a single BCD byte.
                buffer[posicao++] = Util.Int64ToBCD(Int64.Parse(((byte)this._handlesType).ToString()))[0];

                // Copies six bytes, matching the six counted for the PIS in GetSize.
                for (int index = 0; index < pisArray.Length - 1; index++)
                {
                    buffer[posicao++] = pisArray[index];
                }

                if (this._handlesType == CredentialListActionType.Include)
                {
                    buffer[posicao++] = Util.Int64ToBCD(Int64.Parse(((byte)this._faceTemplateFormat).ToString()))[0];
                    buffer[posicao++] = Util.Int64ToBCD(Int64.Parse(this._blockNumber.ToString()))[0];
                    buffer[posicao++] = Util.Int64ToBCD(Int64.Parse(this._blocksQuantity.ToString()))[0];

                    // Only the first block carries the total template size in bytes, at two hex
                    // characters per byte, high byte first. For example, 3000 characters give 1500
                    // = 0x05DC, sent as 0x05 then 0xDC.
                    if (this._blockNumber == 1)
                    {
                        int length = this._faceDataTemplate.Length / 2;
                        byte piece1 = (byte)((length) & 0xFF);
                        byte piece2 = (byte)((length >> 8) & 0xFF);

                        buffer[posicao++] = piece2;
                        buffer[posicao++] = piece1;
                    }

                    // Block numbers start at 1, and block n begins at character (n − 1) ×
                    // BlockSize × 2; block 0 makes Substring throw. The last block takes whatever
                    // remains, and others take exactly BlockSize × 2 characters. For example,
                    // BlockSize 500 and block 2 take characters 1000–1999 as 500 bytes.
                    if ((this._faceDataTemplate.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length) < (this._blockSize * 2))
                    {
                        bufferDataStampBioData = Util.DataToBCD(this._faceDataTemplate.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)));
                    }
                    else
                    {
                        bufferDataStampBioData = Util.DataToBCD(this._faceDataTemplate.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2), this._blockSize * 2));
                    }

                    foreach (byte nextByte in bufferDataStampBioData)
                    {
                        buffer[posicao++] = nextByte;
                    }
                }

                // The CPF is left-padded to eleven characters, and the padded value is stored back
                // into the field. Each character's low UTF-16 byte is written, which for digits is
                // its ASCII code. It must not exceed eleven characters, or the writes run past the
                // buffer and throw.
                this._responsibleCPF = this._responsibleCPF.PadLeft(11, '0');
                for (int index = 0; index < this._responsibleCPF.Length; index++)
                {
                    buffer[posicao++] = Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(index, 1))[0];
                }

                return buffer;
            }
        }

        public override int GetSize()
        {
            // The base size is the action byte, six PIS bytes when a PIS is set, one format byte
            // on inclusions and eleven CPF bytes.
            int size = 1
                + (this._pis.Length > 0 ? 6 : 0)
                + ((this._handlesType == CredentialListActionType.Include) ? 1 : 0)
                + 11;

            if (this._handlesType == CredentialListActionType.Include)
            {
                if (this._messageTypeToSend == MessageType.HandlesFaceTemplate)
                {
                    // With the format byte counted above, the first block adds number, count and
                    // two length bytes, while later blocks add only number and count.
                    if (this._blockNumber == 1)
                    {
                        size += 4;
                    }
                    else
                    {
                        size += 2;
                    }
                    int length = this._faceDataTemplate.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length;
                    if (length < (this._blockSize * 2))
                    {

                        // A shorter final slice is rounded up to whole bytes; for example, 7
                        // remaining characters count as 4 bytes.
                        length += (length % 2 > 0) ? 1 : 0;
                        size += length / 2;

                    }
                    else
                    {
                        size += this._blockSize;
                    }
                }
                else
                {

                    // Other message types size the whole template at two characters per byte,
                    // rounded up.
                    size += (this._faceDataTemplate.Length / 2) + ((this._faceDataTemplate.Length % 2) > 0 ? 1 : 0);
                }
            }

            return size;
        }

        public override string ToString()
        {
            String retorno = "Handles FaceTemplate Message";
            retorno += "\nPIS: " + this._pis;
            retorno += "\nFaceDataTemplate: " + this._faceDataTemplate;
            retorno += "\nIs Valid: " + this._isValid;
            retorno += "\nData Area: " + Util.ConvertMonitoringMessage(this._dataArea);
            return retorno;
        }
    }
}

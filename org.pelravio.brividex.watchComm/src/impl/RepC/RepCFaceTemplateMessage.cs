/*
 * Carries one block of a face template for a RepC device, either built up through properties for
 * sending or decoded from a received buffer. The public constructor marks the instance as
 * outgoing. The internal byte constructor marks it as incoming, reads the CPF, block number, block
 * count and template text, and clears IsValid when a step throws, without stopping the parse.
 * GetData serializes only outgoing instances into a buffer sized by GetSize, so both methods must
 * count the same fields. In order these are an operation byte, six CPF bytes when a CPF is set,
 * and for Include the format, block number, block count, a two-byte total size on block 1 and the
 * block's template bytes; the 11-character responsible CPF comes last.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("B848C22C-CA16-411C-B4E1-08FF53BF502E")]
    public class RepCFaceTemplateMessage : AbstractMessage
    {
        /// <summary>
        /// Counted in GetSize for the template format byte, which GetData writes only for Include.
        /// </summary>
        public const int PARTIAL_MESSAGE_SIZE = 1;
  

        /// <summary>
        /// Direction flag: SendMessage from the public constructor, ReceiveMessage from the parsing
        /// constructor. GetData refuses ReceiveMessage instances.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;
        private string _faceDataTemplate;
        private Int16 _blocksQuantity;
        private Int16 _blockNumber;
        private Int16 _blockSize;
        private string _cpf;
        private EFaceTemplateFormat _faceTemplateFormat;
        /// <summary>
        /// Read only by GetSize. HandlesFaceTemplate makes it count a single block of the template;
        /// any other value counts the whole template.
        /// </summary>
        private MessageType _messageTypeToSend;
        private string _responsibleCPF;
        private CredentialListActionType _handlesType;
        private WatchProtocolType _protocolType;
        private Boolean _isValid;
        private byte[] _dataArea; 


        internal Int16 BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { _blocksQuantity = value; }
        }

        internal Int16 BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public Int16 BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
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

        public String ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        public Boolean IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public String FaceDataTemplate
        {
            get { return _faceDataTemplate; }
            set { _faceDataTemplate = value; }
        }

        public RepCFaceTemplateMessage(MessageType messageTypeToSend, WatchProtocolType protocolType)
            : base(MessageType.HandlesFaceTemplate)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
            _messageTypeToSend = messageTypeToSend;
            _protocolType = protocolType; 
        }

        internal RepCFaceTemplateMessage(byte[] data, MessageType responseMessageType, WatchProtocolType protocolType) : base(MessageType.HandlesFaceTemplate)
        {            
            // Cursor over the received buffer. Byte 6 is the template format, 7 the block number
            // and 8 the block count; on block 1 two size bytes follow before the template. The CPF
            // copy and the format read sit outside any try, so a null buffer or one shorter than
            // seven bytes throws out of the constructor.
            Int16 i = 6; //Os 6 primeiros bytes são referentes ao CPF
            _isValid = true;
            _dataArea = data;
            _protocolType = protocolType;
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

            byte[] cpfByte = new Byte[6];
            Array.Copy(data,cpfByte, 6);
            // The six CPF bytes are reversed before BCD decoding. A decoding failure only clears
            // IsValid, and parsing goes on.
            Array.Reverse(cpfByte);
            try
            {
                _cpf = Util.BCDtoInt64(cpfByte).ToString();
            }
            catch
            {
                _isValid = false;
            }

            byte[] faceTemplateFormatByte = new Byte[] { data[i++] };
            Util.BCDToData(faceTemplateFormatByte);

            try
            {
                // The format is set to Visica whatever the byte just read holds.
                _faceTemplateFormat = EFaceTemplateFormat.Visica;
            }
            catch
            {
                _isValid = false;
            }
            
            try
            {
                string vBlockNumber = Util.BCDToData(new Byte[] { data[i++] });
                string vBlocksQuantity = Util.BCDToData(new Byte[] { data[i++] });
 
                _blockNumber = Convert.ToInt16(vBlockNumber);
                _blocksQuantity = Convert.ToInt16(vBlocksQuantity);
            }
            catch {
                _isValid = false;
            }
            
            try
            {
                // On the first block, two total-size bytes precede the template and are stepped
                // over, so the template starts at index 11 instead of 9.
                if (_blockNumber == 1)
                {
                    byte[] _byBlockSize = new Byte[] { data[i++] };
                    byte[] _byBlockSize_1 = new Byte[] { data[i++] };
                }

                // Everything after the header is taken as this block's template and turned into
                // text with BCDToData.
                int sizeFaceDataTemplate = data.Length - i;
                byte[] faceDataTemplateByte = new Byte[sizeFaceDataTemplate];

                //Copia da area de dados todo o template facial
                Array.Copy(data, i, faceDataTemplateByte, 0, data.LongLength - i);

                _faceDataTemplate = Util.BCDToData(faceDataTemplateByte);                                
            }
            catch {
                _isValid = false;
            }
        }


        public override byte[] GetData()
        {
            // Received instances cannot be serialized back; only instances from the public
            // constructor get past this check.
            if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new System.NotImplementedException();
            }
            
            int j = 0;

            byte[] faceDataTemplateTextBytes = _faceDataTemplate != null ? System.Text.Encoding.ASCII.GetBytes(_faceDataTemplate.ToCharArray()) : new byte[0];
            
            byte[] cpfBytes = new byte[0];
            string tipoCredencial = "99";
            string strCPF = "";
            
            // _cpf must be non-null here. An empty CPF skips the CPF bytes, which matches the zero
            // CPF size GetSize uses.
            if (_cpf.Length > 0)
            {
                // The CPF is left-padded or cut to 12 digits and prefixed with the credential type
                // 99, giving 14 digits. For example, 12345678901 becomes 99012345678901.
                cpfBytes = new byte[7];
                
                //Concatena o tipo de credencial ao CPF, por questões de padronização
                strCPF = tipoCredencial + _cpf.PadLeft(12, Char.Parse("0")).Substring(0, 12);
                
                // Resgata primeiro tipo de credencial
                cpfBytes[0] = Util.Int64ToBCD(Int64.Parse(strCPF))[5];
                
                // Resgata os 6 ultimos bytes
                cpfBytes[1] = Util.Int64ToBCD(Int64.Parse(strCPF))[4];
                cpfBytes[2] = Util.Int64ToBCD(Int64.Parse(strCPF))[3];
                cpfBytes[3] = Util.Int64ToBCD(Int64.Parse(strCPF))[2];
                cpfBytes[4] = Util.Int64ToBCD(Int64.Parse(strCPF))[1];
                cpfBytes[5] = Util.Int64ToBCD(Int64.Parse(strCPF))[0];
            }

            
            // The buffer length comes from GetSize, so the writes below must match its count
            // exactly. Extra writes throw IndexOutOfRangeException, and too few leave trailing
            // zero bytes.
            byte[] returnMessage = new byte[GetSize()];

            //Adiciona o Tipo de Operação RepC (Envio/Remoção)
            returnMessage[j++] = Util.Int64ToBCD(Int64.Parse(((byte)_handlesType).ToString()))[0];
           
            //Adiciona de (3 até 8)
            for (int i = 0; i < cpfBytes.Length - 1; i++)
            {
                // The loop stops at Length - 1, so six of the seven CPF bytes are written; the
                // seventh, never assigned, is left out.
                returnMessage[j++] = cpfBytes[i];
            }

                        
            #region Insere FaceTemplate na Mensagem RepOO
            if (_handlesType == CredentialListActionType.Include)
            {
                // Insere TipoTemplateMatricial na Mensagem
                returnMessage[j++] = Util.Int64ToBCD(Int64.Parse(((byte)this._faceTemplateFormat).ToString()))[0];         

                //Insere Bloco do Template na Mensagem
                returnMessage[j++] = Util.Int64ToBCD(Int64.Parse(_blockNumber.ToString()))[0];
                
                //Insere Quantidade de Blocos na Mensagem
                returnMessage[j++] = Util.Int64ToBCD(Int64.Parse(_blocksQuantity.ToString()))[0];

                //Se for o primeiro bloco de dados, insere o tamanho total do template
                if (_blockNumber == 1)
                {
                    // The total size is half the template string length, written high byte first.
                    // A 700-character template gives 350 = 0x015E, sent as 0x01 then 0x5E. Sizes
                    // above 65535 lose their upper bits.
                    int sizeFacePrint = this._faceDataTemplate.Length / 2;
                    Byte byteValue = (Byte)(sizeFacePrint & 0xff);
                    Byte byteValue2 = (Byte)((sizeFacePrint >> 8) & 0xff);
                    returnMessage[j++] = byteValue2;
                    returnMessage[j++] = byteValue;
                }

                // Insere o Template na Mensagem
                if (_faceDataTemplate.Substring(_blockSize * 2 * _blockNumber - _blockSize * 2).Length < _blockSize * 2)
                {
                    // The block starts at character _blockSize * 2 * (_blockNumber - 1). With a
                    // block size of 100, block 3 starts at character 400 and takes 200 characters,
                    // or the rest of the string when fewer remain. A block number of 0, or a start
                    // past the end, makes Substring throw.
                    faceDataTemplateTextBytes = Util.DataToBCD(_faceDataTemplate.Substring(_blockSize * 2 * _blockNumber - _blockSize * 2));
                }
                else
                {
                    faceDataTemplateTextBytes = Util.DataToBCD(_faceDataTemplate.Substring(_blockSize * 2 * _blockNumber - _blockSize * 2, _blockSize * 2));
                }
                
                foreach (Byte faceDataTemplateTextByte in faceDataTemplateTextBytes)
                {
                    returnMessage[j++] = faceDataTemplateTextByte;
                }
            }
            #endregion

            #region Insere CPF do Responsável na Mensagem
            // Padding is written back to the field, so later reads of ResponsibleCPF see the
            // 11-character form. A null value throws here.
            _responsibleCPF = _responsibleCPF.PadLeft(11, '0');

            for (int i = 0; i < _responsibleCPF.Length; i++)
            {
                // Encoding.Unicode is UTF-16 little-endian, so the first byte of each character is
                // its low byte. For the digits 0 to 9 that is the ASCII code 0x30 to 0x39.
                returnMessage[j++] = (System.Text.Encoding.Unicode).GetBytes(_responsibleCPF.Substring(i, 1))[0];
            }
            #endregion

            return returnMessage;
        }

        public override int GetSize()
        {
            int vCPFSize = 0;
            int vCPFAndHandleType = 1;
            int vChunkNumberAndTotalChunks = 0;
            int vTamanhoTotalTemplate = 0;
            int vTamanhoTemplate = 0;

            // Six CPF bytes when a CPF is set, matching the six that GetData copies.
            vCPFSize = (this._cpf.Length > 0 ? 6 : 0);
            // One byte for the operation type plus, for Include, one for the template format.
            vCPFAndHandleType = vCPFAndHandleType + (this._handlesType == CredentialListActionType.Include ? PARTIAL_MESSAGE_SIZE : 0); //p cpf e handlers R/W
            
            if (this._handlesType == CredentialListActionType.Include)
            {
                if (_messageTypeToSend == MessageType.HandlesFaceTemplate)
                {                    
                    // Block number and block count take two bytes, and block 1 adds the two-byte
                    // total size.
                    if (_blockNumber == 1)
                    {
                        vChunkNumberAndTotalChunks = vChunkNumberAndTotalChunks + 2 + 2;
                    }
                    else
                    {
                        vChunkNumberAndTotalChunks = vChunkNumberAndTotalChunks + 2;
                    }

                    // Characters left from this block's start. A final short block is rounded up
                    // to an even count and halved, so 150 characters left with a block size of 100
                    // gives 75 bytes. A full block counts _blockSize bytes.
                    int vFacePrintLength = this._faceDataTemplate.Substring(_blockSize * 2 * _blockNumber - _blockSize * 2).Length;


                    if (vFacePrintLength < this._blockSize * 2)
                    {
                        vFacePrintLength = vFacePrintLength + (vFacePrintLength % 2 > 0 ? 1 : 0);
                        vChunkNumberAndTotalChunks = vChunkNumberAndTotalChunks + vFacePrintLength / 2;
                    }
                    else
                    {
                        vChunkNumberAndTotalChunks = vChunkNumberAndTotalChunks + this._blockSize;
                    }
                }
                else
                {
                    // For any other message type the whole template is counted, rounded up to
                    // whole bytes, instead of one block.
                    vChunkNumberAndTotalChunks = vChunkNumberAndTotalChunks + (_blockNumber == 1 ? 2 + 2 : 2) + (this._faceDataTemplate.Length / 2 + (this._faceDataTemplate.Length % 2 > 0 ? 1 : 0));                    
                }        
            }            
            
            // The 11 is the responsible CPF. Example: a CPF set, Include, block 1 of a
            // 350-character template with block size 100 gives 6 + (4 + 100) + 2 + 11 = 123. That
            // matches GetData's writes if DataToBCD turns 200 characters into 100 bytes.
            return vCPFSize + vChunkNumberAndTotalChunks + vCPFAndHandleType + 11;
        }

        public override string ToString()
        {
            string str = "Handles FaceTemplate Message";
            str = (str + ("\nCPF: " + this._cpf));
            str = (str + ("\nFaceDataTemplate: " + this._faceDataTemplate));
            str = (str + ("\nIs Valid: " + this._isValid));
            str = (str + ("\nData Area: " + Util.ConvertMonitoringMessage(this._dataArea)));
            return str;
        }
    }
}

/*
 * Builds and parses the PrintPoint fingerprint message of type HandlesFingerPrint. The parsing
 * constructor walks a received byte array with a running index. It fills the CPF, type, hand, eye,
 * sensor and block fields, and clears IsValid when a field fails to decode or a length check
 * fails. For sending, GetData writes into an array sized by GetSize, so both methods must agree
 * byte for byte on the layout: action byte, optional six CPF bytes, the digit and sensor/block
 * bytes, one fingerprint block, then eleven responsible-CPF bytes. For sensor 0 a block holds two
 * length-prefixed segments, sent with a zero byte before each and parsed by skipping those bytes.
 */
using System;
using System.Linq;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    /// <summary>
    /// Messagem que envia para o PrintPoint ou recebe do PrintPoint o pedido ou a leitura 
    /// de um FingerPrint que está guardado no banco de dados PrintPoint
    /// 
    /// Para informações adicionais
    /// Ver DRIGenericProtocol.pdf
    /// Page 16
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.Guid("07BAF931-72CE-4DF1-8908-85209BBD37D4")]
    public class RepCFingerPrintMessage : AbstractMessage
    {
        public const int PARTIAL_MESSAGE_SIZE = 1;

        /// <summary>
        /// Direction of the message: only the parsing constructor sets ReceiveMessage, and GetData
        /// throws for that case; the other two constructors set SendMessage.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;

        /// <summary>
        /// Text form of the fingerprint as produced by Util.BCDToData and read by Util.DataToBCD;
        /// GetSize and GetData slice it by character, counting two characters per block byte.
        /// </summary>
        private String _fingerPrint;
        private EFingerPrintType _fingerprintTypeOne;
        private EFingerPrintType _fingerprintTypeTwo;
        private EFingerPrintHand _fingerPrintHandOne;
        private EFingerPrintHand _fingerPrintHandTwo;
        private EFingerPrintEye _fingerPrintEyeOne;
        private EFingerPrintEye _fingerPrintEyeTwo;
        private EfingerPrintSensor _fingerPrintSensor;
        private short _blocksQuantity;
        /// <summary>
        /// BlockNumber is 1-based: the block sent starts at character (BlockNumber - 1) * BlockSize
        /// * 2, so BlockNumber 0 gives a negative start and Substring throws.
        /// </summary>
        private short _blockNumber;
        private short _blockSize;

        /// <summary>
        /// Must not be null when sending, since GetSize and GetData read its Length; a non-empty
        /// value adds six BCD bytes to the message.
        /// </summary>
        private string _cpf;
        /// <summary>
        /// Action value 0 is the only case that carries fingerprint data; GetSize and GetData both
        /// compare it with 0.
        /// </summary>
        private CredentialListActionType _fingerPrintHandlesType;

        /// <summary>
        /// Only HandlesFingerPrintGeneric changes the layout, adding the sensor and block bytes;
        /// only the internal two-argument constructor sets it.
        /// </summary>
        private MessageType _messageTypeToSend;

        /// <summary>
        /// Sent as the last eleven bytes; it must be set before GetData runs.
        /// </summary>
        private string _responsibleCPF;

        private WatchProtocolType _protocolType;

        /// <summary>
        /// Cleared by the parsing constructor on a decode or length failure; the sending
        /// constructors leave it false.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Raw bytes handed to the parsing constructor, shown by ToString.
        /// </summary>
        private byte[] _dataArea;

        internal RepCFingerPrintMessage(MessageType messageTypeToSend, WatchProtocolType protocolType)
            : base(MessageType.HandlesFingerPrint)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
            _messageTypeToSend = messageTypeToSend;
            _protocolType = protocolType;
        }

        /// <summary>
        /// Leaves the message type to send and the protocol at their enum defaults.
        /// </summary>
        public RepCFingerPrintMessage()
            : base(MessageType.HandlesFingerPrint)
        {
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
        }

        /// <summary>
        /// Guarda o valor do FingerPrint
        /// </summary>
        public string FingerPrint
        {
            get { return _fingerPrint; }
            set { this._fingerPrint = value; }
        }

        public EFingerPrintType FingerprintTypeOne
        {
            get
            {
                return _fingerprintTypeOne;
            }
            set
            {
                _fingerprintTypeOne = value;
            }
        }

        public EFingerPrintType FingerprintTypeTwo
        {
            get
            {
                return _fingerprintTypeTwo;
            }
            set
            {
                _fingerprintTypeTwo = value;
            }
        }

        public EFingerPrintHand FingerPrintHandOne
        {
            get { return _fingerPrintHandOne; }
            set { this._fingerPrintHandOne = value; }
        }

        public EFingerPrintHand FingerPrintHandTwo
        {
            get
            {
                return _fingerPrintHandTwo;
            }
            set
            {
                _fingerPrintHandTwo = value;
            }
        }

        public EFingerPrintEye FingerPrintEyeOne
        {
            get
            {
                return _fingerPrintEyeOne;
            }
            set
            {
                _fingerPrintEyeOne = value;
            }
        }

        public EFingerPrintEye FingerPrintEyeTwo
        {
            get
            {
                return _fingerPrintEyeTwo;
            }
            set
            {
                _fingerPrintEyeTwo = value;
            }
        }

        /// <summary>
        /// Informação sobre o Sensor.
        /// </summary>
        public EfingerPrintSensor FingerPrintSensor
        {
            get { return _fingerPrintSensor; }
            set { this._fingerPrintSensor = value; }
        }

        /// <summary>
        /// Quantidade de Blocos que o PrintPoint deseja
        /// </summary>
        internal short BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { this._blocksQuantity = value; }
        }

        /// <summary>
        /// Bloco que o PrintPoint deseja
        /// </summary>
        internal short BlockNumber
        {
            get { return _blockNumber; }
            set { this._blockNumber = value; }
        }

        /// <summary>
        /// Tamanho do bloco que o PrintPoint deseja
        /// </summary>
        public short BlockSize
        {
            get { return _blockSize; }
            set { this._blockSize = value; }
        }

        /// <summary>
        /// CPF da credencial que se deseja salvar ou ler
        /// </summary>
        public string CPF
        {
            get { return _cpf; }
            set { this._cpf = value; }
        }

        /// <summary>
        /// Tipo de operação que o PrintPoint tem que fazer com este FingerPrint. No caso Read, Write, e Delete
        /// </summary>
        internal CredentialListActionType FingerPrintHandlesType
        {
            get { return _fingerPrintHandlesType; }
            set { this._fingerPrintHandlesType = value; }
        }

        /// <summary>
        /// CPF do Responsável pelo click de envio do Comando
        /// </summary>
        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { this._responsibleCPF = value; }
        }

        /// <summary>
        /// Flag de indicação de que os dados que foi montado está Válido
        /// Utilizado na montagem da messagem
        /// </summary>
        public Boolean IsValid
        {
            get { return _isValid; }
            set { this._isValid = value; }
        }

        /// <summary>
        /// Contém a informação de todos os dados que foram pegos da Rede
        /// Utilizado na montagem da messagem
        /// </summary>
        public byte[] DataArea
        {
            get { return _dataArea; }
            set { this._dataArea = value; }
        }

        /// <summary>
        /// Constro a messagem para ser enviada pelo PrintPoint
        /// </summary>
        /// <param name="data"></param>
        internal RepCFingerPrintMessage(byte[] data, MessageType responseMessageType, WatchProtocolType protocolType)
            : base(MessageType.HandlesFingerPrint)
        {
            // Bytes 0 to 5 hold the CPF, so reading starts at the type byte, index 6.
            short i = 6;
            _isValid = true;
            _dataArea = data;
            _protocolType = protocolType;
            _printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;
            // Bytes left for the fingerprint after six CPF bytes and the type byte: 20 bytes leave
            // 13, or 10 for the generic response, whose sensor, block number and block count take
            // three more.
            short fingerPrintSize = (short)(data.Length - new byte[6].Length - 1);

            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                fingerPrintSize -= 3;
            }

            // A negative size means the array is shorter than the fixed header; returning here
            // also keeps the later fixed-index reads inside the array.
            if (fingerPrintSize < 0)
            {
                this._isValid = false;
                return;
            }

            byte[] buffer = new byte[fingerPrintSize];
            byte[] bufferCpf = new byte[6];
            String buffertStr;

            Array.Copy(data, bufferCpf, 6);

            // The CPF arrives in reverse byte order, mirroring GetData, which writes Int64ToBCD
            // bytes 5 down to 0.
            Array.Reverse(bufferCpf);

            try
            {
                // A failed decode leaves _cpf null and marks the message invalid, but parsing goes
                // on.
                _cpf = Util.BCDtoInt64(bufferCpf).ToString();
            }
            catch
            {
                this._isValid = false;
            }

            byte[] buff = new byte[1];
            buff[0] = data[i++];
            // Both digits of byte 6 are read from this string: the first character feeds each
            // 'One' field and the second each 'Two' field.
            buffertStr = Util.BCDToData(buff);

            try
            {
                _fingerprintTypeOne = (EFingerPrintType)short.Parse(buffertStr.Substring(0, 1));
                _fingerprintTypeTwo = (EFingerPrintType)short.Parse(buffertStr.Substring(1, 1));
            }
            catch
            {
                this._isValid = false;
            }

            // In the generic response the same byte is also read as hands and eyes, then bytes 7,
            // 8 and 9 give sensor, block number and block count, leaving i at 10.
            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                try
                {
                    _fingerPrintHandOne = (EFingerPrintHand)short.Parse(buffertStr.Substring(0, 1));
                    _fingerPrintHandTwo = (EFingerPrintHand)short.Parse(buffertStr.Substring(1, 1));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    _fingerPrintEyeOne = (EFingerPrintEye)short.Parse(buffertStr.Substring(0, 1));
                    _fingerPrintEyeTwo = (EFingerPrintEye)short.Parse(buffertStr.Substring(1, 1));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    byte[] buf = new byte[1];
                    buf[0] = data[i++];
                    this._fingerPrintSensor = (EfingerPrintSensor)short.Parse(Util.BCDToData(buf));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    byte[] buf = new byte[1];
                    buf[0] = data[i++];
                    this._blockNumber = short.Parse(Util.BCDToData(buf));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    byte[] buf = new byte[1];
                    buf[0] = data[i++];
                    this._blocksQuantity = short.Parse(Util.BCDToData(buf));
                }
                catch
                {
                    this._isValid = false;
                }

            }

            // For sensor 0 the data holds two segments, each a length byte followed by that many
            // bytes. Byte 10 and the byte after the first segment are skipped, matching the zero
            // bytes GetData inserts.
            if (responseMessageType == MessageType.GenericFingerPrintResponse && this._fingerPrintSensor == 0)
            {
                i++;

                // Checks both the length byte and the segment it announces: with data[11] = 3 the
                // segment is bytes 11 to 14, so the array needs at least 15 bytes.
                if (i >= data.Length || i + data[i] + 1 > data.Length)
                {
                    this._isValid = false;
                    return;
                }

                // The copy includes the length byte, so the decoded text starts with it, the same
                // form GetData splits again when sending.
                buffer = new byte[data[i] + 1];
                Array.Copy(data, i, buffer, 0, buffer.Length);
                _fingerPrint = Util.BCDToData(buffer);
                // Moves past the length byte and its data, then one more to skip the separator:
                // from 11 with length 3, i ends at 16.
                i += data[i];
                i++;
                i++;

                if (i >= data.Length || i + data[i] + 1 > data.Length)
                {
                    this._isValid = false;
                    return;
                }

                buffer = new byte[data[i] + 1];
                Array.Copy(data, i, buffer, 0, buffer.Length);
                _fingerPrint += Util.BCDToData(buffer);

            }
            else
            {

                // The rest of the array from i is the fingerprint: from index 7, or from 10 for a
                // generic response with a non-zero sensor, both equal to fingerPrintSize bytes.
                Array.Copy(data, i, buffer, 0, buffer.Length);
                _fingerPrint = Util.BCDToData(buffer);
            }
        }

        public override byte[] GetData()
        {

            if (_printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new NotImplementedException();
            }
            int i = 0;
            // Default block for the non-generic layout: the whole fingerprint.
            byte[] fingerprintBlock = Util.DataToBCD(_fingerPrint);
            byte[] bufferCpf = new byte[0];
            string dig = "99";
            string tmpCpf = "";
            // An empty CPF sends no CPF bytes, and GetSize counts six only when the CPF is
            // non-empty.
            if (_cpf.Length > 0)
            {
                bufferCpf = new byte[7];

                // Pads to 12 digits, keeps the first 12, then prefixes "99": "12345678901" becomes
                // "99012345678901".
                tmpCpf = dig + this._cpf.PadLeft(12, char.Parse("0")).Substring(0,12);
                // Bytes 5 down to 0 of the BCD form go in that order; the copy loop below stops at
                // Length - 1, so only bufferCpf[0] to [5] are sent.
                bufferCpf[0] = Util.Int64ToBCD(long.Parse(tmpCpf))[5];
                bufferCpf[1] = Util.Int64ToBCD(long.Parse(tmpCpf))[4];
                bufferCpf[2] = Util.Int64ToBCD(long.Parse(tmpCpf))[3];
                bufferCpf[3] = Util.Int64ToBCD(long.Parse(tmpCpf))[2];
                bufferCpf[4] = Util.Int64ToBCD(long.Parse(tmpCpf))[1];
                bufferCpf[5] = Util.Int64ToBCD(long.Parse(tmpCpf))[0];
            }

            // Sized by GetSize, which must count exactly the bytes written below, or the writes
            // overrun the array or leave trailing zeros.
            byte[] buffer = new byte[GetSize()];

            buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerPrintHandlesType).ToString()))[0];
            for (int ix = 0; ix < bufferCpf.Length - 1; ix++)
            {
                buffer[i++] = bufferCpf[ix];
            }

            // Fingerprint data follows only for action value 0; otherwise the responsible CPF
            // comes straight after the CPF.
            if (_fingerPrintHandlesType == 0)
            {
                if (this._messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                {
                    // The paired-digit byte depends on the sensor: hands for Fugitsu, eyes for
                    // Ilock, fingerprint types otherwise; hands 1 and 2 give "12".
                    if (this._fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                    {
                        buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerPrintHandOne).ToString() + ((byte)_fingerPrintHandTwo).ToString()))[0];
                    }
                    else if (this._fingerPrintSensor == EfingerPrintSensor.Ilock)
                    {
                        buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerPrintEyeOne).ToString() + ((byte)_fingerPrintEyeTwo).ToString()))[0];
                    }
                    else
                    {
                        buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerprintTypeOne).ToString() + ((byte)_fingerprintTypeTwo).ToString()))[0];
                    }
                    buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerPrintSensor).ToString()))[0];
                    buffer[i++] = Util.Int64ToBCD(long.Parse(_blockNumber.ToString()))[0];
                    buffer[i++] = Util.Int64ToBCD(long.Parse(_blocksQuantity.ToString()))[0];

                    // Takes block BlockNumber of BlockSize * 2 characters, or whatever is left if
                    // that is shorter: BlockSize 100 and BlockNumber 2 take characters 200 to 399.
                    if (this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length < (this._blockSize * 2))
                    {
                        fingerprintBlock = Util.DataToBCD(this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)));
                    }
                    else
                    {
                        fingerprintBlock = Util.DataToBCD(this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2), this._blockSize * 2));
                    }

                    // For sensor 0 a zero byte is inserted before each segment: [2,a,b,1,c]
                    // becomes [0,2,a,b,0,1,c], which the parsing constructor skips.
                    if (this._fingerPrintSensor == 0)
                    {
                        
                        byte[] bufferTmpBrimeno;

                        // quantRight is the first segment's length byte; quantLeft is the length
                        // byte just after that segment.
                        int quantRight = fingerprintBlock[0];
                        int quantLeft = fingerprintBlock[quantRight + 1];

                        // These two extra bytes are the ones GetSize adds for sensor 0.
                        bufferTmpBrimeno = new byte[fingerprintBlock.Length + 2];
                        Array.Copy(fingerprintBlock, 0, bufferTmpBrimeno, 1, quantRight + 1);
                        Array.Copy(fingerprintBlock, quantRight + 1, bufferTmpBrimeno, quantRight + 3, quantLeft + 1);
                        fingerprintBlock = bufferTmpBrimeno;
                    }
                }
                else
                {
                    // The non-generic layout carries only the fingerprint type digits before the
                    // whole fingerprint.
                    buffer[i++] = Util.Int64ToBCD(long.Parse(((byte)_fingerprintTypeOne).ToString() + ((byte)_fingerprintTypeTwo).ToString()))[0];
                }

                foreach (byte itemDig in fingerprintBlock)
                {
                    buffer[i++] = itemDig;
                }

            }

            // The padding is stored back into the field, so later calls see the 11-character
            // value.
            this._responsibleCPF = this._responsibleCPF.PadLeft(11, ('0'));
            for (int ix = 0; ix < this._responsibleCPF.Length; ix++)
            {
                // Writes the first byte of each character's UTF-16 little-endian encoding, which
                // for a digit is its ASCII code, giving one byte per character.
                buffer[i++] = Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(ix, 1))[0];
            }

            return buffer;
        }

        /// <summary>
        /// GetData calls this to size its array. The total is the action byte, CPF bytes and the
        /// paired-digit byte, then the fingerprint part and eleven bytes for the responsible CPF.
        /// </summary>
        public override int GetSize()
        {
            short total = (short)(((_cpf.Length > 0) ? 6 : 0) + 1 + ((_fingerPrintHandlesType == 0) ? 1 : 0));

            if (_fingerPrintHandlesType == 0)
            {
                if (this._messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                {
                    // Sensor, block number and block count bytes.
                    total += 3;
                    // For sensor 0, four placeholder characters stand for the two zero bytes
                    // GetData inserts. They are counted in the remaining length, then removed, so
                    // the fingerprint ends unchanged.
                    if (this._fingerPrintSensor == 0)
                    {
                        this._fingerPrint += "xxxx";
                    }

                    int size = this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length;

                    if (this._fingerPrintSensor == 0)
                    {
                        this._fingerPrint = this._fingerPrint.Substring(0, this._fingerPrint.Length - 4);
                    }

                    // A remainder shorter than a full block counts as half its length, rounded up.
                    // BlockSize 100, BlockNumber 2 and a 350-character fingerprint leave 150
                    // characters and 75 bytes, or 154 and 77 for sensor 0.
                    if (size < this._blockSize * 2 + ((this._fingerPrintSensor == 0) ? 4 : 0))
                    {
                        size = (size % 2 > 0) ? ((size) + 1) : size;
                        total += (short)(size / 2);
                    }
                    else
                    {
                        total += (short)(this._blockSize + ((this._fingerPrintSensor == 0) ? 2 : 0));
                    }
                }
                else
                {
                    // Non-generic layout: the whole fingerprint at half its length, rounded up, so
                    // 7 characters give 4 bytes.
                    total += (short)(this._fingerPrint.Length / 2 + ((this._fingerPrint.Length % 2 > 0) ? 1 : 0));
                }
            }

            // Eleven bytes for the padded responsible CPF.
            total += 11;

            return total;
        }

        /// <summary>
        /// Multi-line text summary of CPF, fingerprint, validity and the raw received bytes.
        /// </summary>
        public override string ToString()
        {
            string dadosMessagem = "Handles FingerPrint Message";

            dadosMessagem += "\nCPF: " + this._cpf;
            dadosMessagem += "\nFingerPrint: " + this._fingerPrint;
            dadosMessagem += "\nIs Valid: " + this._isValid;
            dadosMessagem += "\nData Area: " + Util.ConvertMonitoringMessage(this._dataArea);

            return dadosMessagem;
        }

    }
}

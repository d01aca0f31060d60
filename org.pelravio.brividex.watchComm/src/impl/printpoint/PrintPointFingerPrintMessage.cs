namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using System;
    using System.Linq;
    using System.Text;
    using org.pelravio.brividex.watchComm.api;
    using System.Runtime.InteropServices;
    using org.pelravio.brividex.watchComm.business;
    

    /// <summary>
    /// Esta classe implementa a mensagem de envio de impressão digital para impressora.
    /// This class implements the fingerpoint sending message to the printer.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A1C2D02C-C9AB-4c16-9F3C-2BC30862C8F7")]
    public class PrintPointFingerPrintMessage : AbstractMessage
    {

        /// <summary>
        /// PARTIAL_MESSAGE_SIZE.
        /// </summary>
        public const int PARTIAL_MESSAGE_SIZE = 1;

        /// <summary>
        /// PrintPoint Access Type ( Receive/Send) of the message.
        /// </summary>
        private EPrintPointAccessTypeClass _printPointAccessTypeClass;

        /// <summary>
        /// Fingerprint.
        /// </summary>
        private string _fingerPrint;

        /// <summary>
        /// First Fingerprint type.
        /// </summary>
        private EFingerPrintType _fingerprintTypeOne;

        /// <summary>
        /// Second Fingerprint type.
        /// </summary>
        private EFingerPrintType _fingerprintTypeTwo;

        /// <summary>
        /// First fingerprint hand.
        /// </summary>
        private EFingerPrintHand _fingerPrintHandOne;

        /// <summary>
        /// Second fingerprint hand.
        /// </summary>
        private EFingerPrintHand _fingerPrintHandTwo;

        /// <summary>
        /// First fingerprint eye.
        /// </summary>
        private EFingerPrintEye _fingerPrintEyeOne;
        
        /// <summary>
        /// Second fingerprint eye.
        /// </summary>
        private EFingerPrintEye _fingerPrintEyeTwo;

        /// <summary>
        /// Fingerprint sensor.
        /// </summary>
        private EfingerPrintSensor _fingerPrintSensor;

        /// <summary>
        /// Blocks quantity.
        /// </summary>
        private short _blocksQuantity;
        
        /// <summary>
        /// Block number.
        /// </summary>
        private short _blockNumber;
        
        /// <summary>
        /// Block size.
        /// </summary>
        private short _blockSize;
        
        /// <summary>
        /// PIS.
        /// </summary>
        private string _pis;
        
        /// <summary>
        /// CPF.
        /// </summary>
        private string _cpf;

        /// <summary>
        /// Fingerprint handles type.
        /// </summary>
        private CredentialListActionType _fingerPrintHandlesType;
        
        /// <summary>
        /// Message type to Send.
        /// </summary>
        private MessageType _messageTypeToSend;

        /// <summary>
        /// CPF Responsible.
        /// </summary>
        private string _responsibleCPF;

        /// <summary>
        /// Comm. Protocol type.
        /// </summary>
        private WatchProtocolType _protocolType;
        
        /// <summary>
        /// Validation of the message.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Additional Information.
        /// </summary>
        private byte[] _dataArea;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:org.pelravio.brividex.watchComm.impl.printpoint.PrintPointFingerPrintMessage"/> class.
        /// </summary>
        /// <param name="messageTypeToSend">Message Type.</param>
        /// <param name="protocolType">Protocol Type.</param>
        internal PrintPointFingerPrintMessage(MessageType messageTypeToSend, WatchProtocolType protocolType) : base(MessageType.HandlesFingerPrint)
        {
            this._printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
            this._messageTypeToSend = messageTypeToSend;
            this._protocolType = protocolType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:org.pelravio.brividex.watchComm.impl.printpoint.PrintPointFingerPrintMessage"/> class.
        /// </summary>
        public PrintPointFingerPrintMessage() : base(MessageType.HandlesFingerPrint)
        {
            this._printPointAccessTypeClass = EPrintPointAccessTypeClass.SendMessage;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Gets or sets the fingerprint.
        /// </summary>
        /// <value>The fingerprint.</value>
        public string FingerPrint
        {
            get { return this._fingerPrint; }
            set { this._fingerPrint = value; }
        }

        /// <summary>
        /// Gets or sets the first fingerprint type.
        /// </summary>
        /// <value>First fingerprint type.</value>
        public EFingerPrintType FingerprintTypeOne
        {
            get { return this._fingerprintTypeOne; }
            set { this._fingerprintTypeOne = value; }
        }

        /// <summary>
        /// Gets or sets the second fingerprint type.
        /// </summary>
        /// <value>Second fingerprint type.</value>
        public EFingerPrintType FingerprintTypeTwo
        {
            get { return this._fingerprintTypeTwo; }
            set { this._fingerprintTypeTwo = value; }
        }

        /// <summary>
        /// Gets or sets the first fingerprint hand.
        /// </summary>
        /// <value>First fingerprint hand.</value>
        public EFingerPrintHand FingerPrintHandOne
        {
            get { return this._fingerPrintHandOne; }
            set { this._fingerPrintHandOne = value; }
        }

        /// <summary>
        /// Gets or sets the second fingerprint hand.
        /// </summary>
        /// <value>Second fingerprint hand.</value>
        public EFingerPrintHand FingerPrintHandTwo
        {
            get { return this._fingerPrintHandTwo; }
            set { this._fingerPrintHandTwo = value; }
        }

        /// <summary>
        /// Gets or sets the first fingerprint eye.
        /// </summary>
        /// <value>First fingerprint eye.</value>
        public EFingerPrintEye FingerPrintEyeOne
        {
            get { return this._fingerPrintEyeOne; }
            set { this._fingerPrintEyeOne = value; }
        }

        /// <summary>
        /// Gets or sets the second fingerprint eye.
        /// </summary>
        /// <value>Second fingerprint eye.</value>
        public EFingerPrintEye FingerPrintEyeTwo
        {
            get { return this._fingerPrintEyeTwo; }
            set { this._fingerPrintEyeTwo = value; }
        }

        /// <summary>
        /// Gets or sets the fingerprint sensor.
        /// </summary>
        /// <value>The fingerprint sensor.</value>
        public EfingerPrintSensor FingerPrintSensor
        {
            get { return this._fingerPrintSensor; }
            set { this._fingerPrintSensor = value; }
        }

        /// <summary>
        /// Gets or sets the blocks quantity.
        /// </summary>
        /// <value>The blocks quantity.</value>
        internal short BlocksQuantity
        {
            get { return this._blocksQuantity; }
            set { this._blocksQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the block number.
        /// </summary>
        /// <value>The block number.</value>
        internal short BlockNumber
        {
            get { return this._blockNumber; }
            set { this._blockNumber = value; }
        }

        /// <summary>
        /// Gets or sets the block size.
        /// </summary>
        /// <value>The block size.</value>
        public short BlockSize
        {
            get { return this._blockSize; }
            set { this._blockSize = value; }
        }

        /// <summary>
        /// Gets or sets the PIS.
        /// </summary>
        /// <value>The PIS.</value>
        public string PIS
        {
            get { return this._pis; }
            set { this._pis = value; }
        }

        /// <summary>
        /// Gets or sets the CPF.
        /// </summary>
        /// <value>The CPF.</value>
        public string Cpf
        {
            get { return this._cpf; }
            set { this._cpf = value; }
        }

        /// <summary>
        /// Gets or sets the type of the fingerprint handles.
        /// </summary>
        /// <value>The type of the fingerprint handles.</value>
        internal CredentialListActionType FingerPrintHandlesType
        {
            get { return this._fingerPrintHandlesType; }
            set { this._fingerPrintHandlesType = value; }
        }

        /// <summary>
        /// Gets or sets the responsible CPF.
        /// </summary>
        /// <value>The responsible CPF.</value>
        public string ResponsibleCPF
        {
            get { return this._responsibleCPF; }
            set { this._responsibleCPF = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:org.pelravio.brividex.watchComm.impl.printpoint.PrintPointFingerPrintMessage"/> is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get { return this._isValid; }
            set { this._isValid = value; }
        }

        /// <summary>
        /// Gets or sets the data area.
        /// </summary>
        /// <value>The data area.</value>
        public byte[] DataArea
        {
            get { return this._dataArea; }
            set { this._dataArea = value; }
        }
        
        #endregion

        #region Metodos
                
        /// <summary>
        /// Initializes a new instance of the <see cref="T:org.pelravio.brividex.watchComm.impl.printpoint.PrintPointFingerPrintMessage"/> class.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="responseMessageType">Message Type.</param>
        /// <param name="protocolType">Protocol Type.</param>
        internal PrintPointFingerPrintMessage(byte[] data, MessageType responseMessageType, WatchProtocolType protocolType) : base(MessageType.HandlesFingerPrint)
        {
            short pos = 6;
            this._isValid = true;
            this._dataArea = data;
            this._protocolType = protocolType;
            this._printPointAccessTypeClass = EPrintPointAccessTypeClass.ReceiveMessage;

            short localNumBytes;
            byte[] localPit = new byte[6];
            localNumBytes = (short) (data.Length - localPit.Length - 1);

            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                localNumBytes -= 3;
            }

            if (localNumBytes < 0)
            {
                this._isValid = false;
                return;
            }

            byte[] localData = new byte[localNumBytes];

            Array.Copy(data, localPit, 6);
            Array.Reverse(localPit);

            string localAux;
            try
            {
                if (this._protocolType == WatchProtocolType.REPC)
                {
                    this._cpf = Util.BCDtoInt64(localPit).ToString();
                }
                else
                {
                    this._pis = Util.BCDtoInt64(localPit).ToString();
                }
            }
            catch
            {
                this._isValid = false;
            }

            byte[] fingeprintType = new byte[1];
            fingeprintType[0] = data[pos++];
            localAux = Util.BCDToData(fingeprintType);

            try
            {
                this._fingerprintTypeOne = (EFingerPrintType)short.Parse(localAux.Substring(0, 1));
                this._fingerprintTypeTwo = (EFingerPrintType)short.Parse(localAux.Substring(1, 1));
            }
            catch
            {
                this._isValid = false;
            }

            if (responseMessageType == MessageType.GenericFingerPrintResponse)
            {
                try
                {
                    this._fingerPrintHandOne = (EFingerPrintHand)short.Parse(localAux.Substring(0, 1));
                    this._fingerPrintHandTwo = (EFingerPrintHand)short.Parse(localAux.Substring(1, 1));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    this._fingerPrintEyeOne = (EFingerPrintEye)short.Parse(localAux.Substring(0, 1));
                    this._fingerPrintEyeTwo = (EFingerPrintEye)short.Parse(localAux.Substring(1, 1));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    byte[] sensor = new byte[1];
                    sensor[0] = data[pos++];
                    this._fingerPrintSensor = (EfingerPrintSensor)short.Parse(Util.BCDToData(sensor));
                }
                catch
                {
                    this._isValid = false;
                }

                try
                {
                    byte[] numFpPacoteTotal = new byte[1];
                    numFpPacoteTotal[0] = data[pos++];
                    this._blockNumber = short.Parse(Util.BCDToData(numFpPacoteTotal));
                }
                catch
                {
                    this._isValid = false;
                }
                try
                {
                    byte[] numFpPacote = new byte[1];
                    numFpPacote[0] = data[pos++];
                    this._blocksQuantity = short.Parse(Util.BCDToData(numFpPacote));
                }
                catch
                {
                    this._isValid = false;
                }
            }

            if (responseMessageType == MessageType.GenericFingerPrintResponse && this._fingerPrintSensor == 0)
            {
                if (_protocolType == WatchProtocolType.MiniPrint || _protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                {
                    pos = (short)(pos + 1);

                    if (pos < data.Length && pos + data[pos] + 1 <= data.Length)
                    {
                        localData = new byte[data[pos] + 1];
                        Array.Copy(data, pos, localData, 0, localData.Length);
                        this._fingerPrint = Util.BCDToData(localData);

                        pos = (short)(pos + data[pos]);
                        pos = (short)(pos + 1);

                        pos = (short)(pos + 1);

                        if (pos < data.Length && pos + data[pos] + 1 <= data.Length)
                        {
                            localData = new byte[data[pos] + 1];
                            Array.Copy(data, pos, localData, 0, localData.Length);
                            this._fingerPrint += Util.BCDToData(localData);
                        }
                        else
                        {
                            this._isValid = false;
                        }
                    }
                    else
                    {
                        this._isValid = false;
                    }
                }
                else
                {
                    Array.Copy(data, pos, localData, 0, localData.Length);
                    this._fingerPrint = Util.BCDToData(localData);
                }
            }
            else
            {
                Array.Copy(data, pos, localData, 0, localData.Length);
                this._fingerPrint = Util.BCDToData(localData);
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>The data.</returns>
        public override byte[] GetData()
        {
            if (this._printPointAccessTypeClass == EPrintPointAccessTypeClass.ReceiveMessage)
            {
                throw new NotSupportedException();
            }

            // atributo em codigo bcd
            int posData = 0;
            byte[] fingerPrintDataArea = Util.DataToBCD(this._fingerPrint);
            byte[] autIDData = new byte[0];
            string aux_d = "99";
            string tituloEleitor = string.Empty;

            if ((this._protocolType == WatchProtocolType.REPC ? this._cpf : this._pis).Length > 0)
            {
                autIDData = new byte[7];

                if (this._protocolType == WatchProtocolType.REPC)
                {
                    tituloEleitor = aux_d + this._cpf.PadLeft(12, char.Parse("0")).Substring(0, 12);
                }
                else
                {
                    tituloEleitor = aux_d + this._pis.PadLeft(12, char.Parse("0")).Substring(0, 12);
                }

                autIDData[0] = Util.Int64ToBCD(long.Parse(tituloEleitor))[5];
                autIDData[1] = Util.Int64ToBCD(long.Parse(tituloEleitor))[4];
                autIDData[2] = Util.Int64ToBCD(long.Parse(tituloEleitor))[3];
                autIDData[3] = Util.Int64ToBCD(long.Parse(tituloEleitor))[2];
                autIDData[4] = Util.Int64ToBCD(long.Parse(tituloEleitor))[1];
                autIDData[5] = Util.Int64ToBCD(long.Parse(tituloEleitor))[0];
            }

            // inicializa o campo de resposta
            byte[] dataArea = new byte[this.GetSize()];

            // pega o padrao do pacote a ser enviado
            dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerPrintHandlesType).ToString()))[0];

            for (int i = 0; i < autIDData.Length - 1; i++)
            {
                dataArea[posData++] = autIDData[i];
            }

            if (this._fingerPrintHandlesType == CredentialListActionType.Include)
            {
                if (this._messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                {
                    // insere o tipo de biometria e dedo(s) sendo um para o Molink ou mais de um para o Bio Stik
                    if (this._fingerPrintSensor == EfingerPrintSensor.Fugitsu)
                    {
                        dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerPrintHandOne).ToString() + ((byte)this._fingerPrintHandTwo).ToString()))[0];
                    }
                    else if (this._fingerPrintSensor == EfingerPrintSensor.Ilock)
                    {
                        dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerPrintEyeOne).ToString() + ((byte)this._fingerPrintEyeTwo).ToString()))[0];
                    }
                    else
                    {
                        dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerprintTypeOne).ToString() + ((byte)this._fingerprintTypeTwo).ToString()))[0];
                    }

                    // insere o sensor
                    dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerPrintSensor).ToString()))[0];

                    // insere numero do total de pacotes da biometria
                    dataArea[posData++] = Util.Int64ToBCD(long.Parse(this._blockNumber.ToString()))[0];

                    // insere numero do pacote
                    dataArea[posData++] = Util.Int64ToBCD(long.Parse(this._blocksQuantity.ToString()))[0];

                    // Apenas pergunta se esta iniciando na posicao ou passou da posicao 0 do arquivo de biometria
                    if (this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length < (this._blockSize * 2))
                    {
                        fingerPrintDataArea = Util.DataToBCD(this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)));
                    }
                    else
                    {
                        fingerPrintDataArea = Util.DataToBCD(this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2), (this._blockSize * 2)));
                    }

                    if (this._fingerPrintSensor == 0 && (this._protocolType == WatchProtocolType.MiniPrint || this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC))
                    {
                        byte[] ultimate2 = new byte[fingerPrintDataArea.Length + 2];

                        int b0 = fingerPrintDataArea[0];
                              
                        System.Array.Copy(fingerPrintDataArea, 0, ultimate2, 1, b0 + 1);
                        int b1 = fingerPrintDataArea[b0 + 1];
                        System.Array.Copy(fingerPrintDataArea, b0 + 1, ultimate2, b0 + 3, b1 + 1);
                        fingerPrintDataArea = ultimate2;
                    }
                }
                else
                {
                    // insere o tipo de biometria
                    dataArea[posData++] = Util.Int64ToBCD(long.Parse(((byte)this._fingerprintTypeOne).ToString() + ((byte)this._fingerprintTypeTwo).ToString()))[0];
                }

                foreach (byte t in fingerPrintDataArea)
                {
                    dataArea[posData++] = t;
                }
            }

            if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
            {
                this._responsibleCPF = this._responsibleCPF.PadLeft(11, '0');

                for (int i = 0; i < this._responsibleCPF.Length; i++)
                {
                    dataArea[posData] = System.Text.Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(i, 1))[0];
                    posData++;
                }
            }

            return dataArea;
        }
        
        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <returns>The size.</returns>
        public override int GetSize()
        {
            int result = 1 + (((this._protocolType == WatchProtocolType.REPC ? this._cpf : this._pis).Length > 0) ? 6 : 0) + (((short)this._fingerPrintHandlesType == 0) ? 1 : 0);

            if (this._fingerPrintHandlesType == CredentialListActionType.Include)
            {
                if (this._messageTypeToSend == MessageType.HandlesFingerPrintGeneric)
                {
                    result = result + 3;

                    if (this._fingerPrintSensor == 0)
                    {
                        this._fingerPrint = this._fingerPrint + "xxxx";
                    }

                    int teste = this._fingerPrint.Substring((this._blockSize * 2 * this._blockNumber) - (this._blockSize * 2)).Length;

                    if (this._fingerPrintSensor == 0)
                    {
                        this._fingerPrint = this._fingerPrint.Substring(0, this._fingerPrint.Length - 4);
                    }

                    // Se o length for menor que o block size quer dizer que esta na ultima mensagem.
                    if (teste < (this._blockSize * 2) + ((this._fingerPrintSensor == 0) ? 4 : 0))
                    {
                        teste = teste + (teste % 2 > 0 ? 1 : 0);

                        result = result + (teste / 2);
                    }
                    else
                    {
                        result = result + this._blockSize + ((this._fingerPrintSensor == 0) ? 2 : 0);
                    }
                }
                else
                {
                    result = result + (this._fingerPrint.Length / 2) + ((this._fingerPrint.Length % 2) > 0 ? 1 : 0);
                }
            }

            if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
            {
                result = result + 11;
            }

            return result;
        }

        /// <summary>
        /// Returns a System.String that represents the current System.Object.
        /// </summary>
        /// <returns>A System.String that represents the current System.Object.</returns>
        public override string ToString()
        {
            string result = "Handles FingerPrint Message";

            result = result + "\nPIS: " + this._pis;
            result = result + "\nCPF: " + this._cpf;
            result = result + "\nFingerPrint: " + this._fingerPrint;
            result = result + "\nIs Valid: " + this._isValid;
            result = result + "\nData Area: " + Util.ConvertMonitoringMessage(this._dataArea);

            return result;
        }

        #endregion
    }
}

using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    /// <summary>
    /// The fixed Guid and the AutoDual class interface give this class its identity for COM
    /// clients. Renaming, reordering or removing public members changes the dual interface those
    /// clients bind to.
    /// </summary>
    [Guid("D23B91B5-1781-4B40-A1D4-4524D5ED06C9")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceHanvonStatus
    {
        /// <summary>
        /// atributo que armazena o número máximo de registros da FaceHanvon 
        /// </summary>
        private int _recordsCapacity;
        /// <summary>
        /// atributo que armazena o número de registros ocupados do FaceHanvon   
        /// </summary>
        private int _recordsOccupation;
        /// <summary>
        /// atributo que armazena a capacidade de fotos do FaceHanvon  
        /// </summary>
        private int _faceCapacity;
        /// <summary>
        /// atributo que armazena ao número de fotos ja registradas no FaceHanvon   
        /// </summary>
        private int _faceOccupation;
        /// <summary>
        /// atributo que armazena a capacidade de usuários que pode se registrar na FaceHanvon  
        /// </summary>
        private int _usersCapacity;
        /// <summary>
        /// atributo que armazena o numero de usuários registardos nda FaceHanvon   
        /// </summary>
        private int _usersOccupation;
        /// <summary>
        /// atributo que armazena a capacidade de registros de administradores da FaceHanvon  
        /// </summary>
        private int _masterCapacity;
        /// <summary>
        /// atributo que armazena o número administradores já registrados do FaceHanvon   
        /// </summary>
        private int _masterOccupation;
        /// <summary>
        /// atributo que armazena a versão de firmware do FaceHanvon   
        /// </summary>
        private string _firmwareVersion;
        /// <summary>
        /// atributo que armazena a data e hora do FaceHanvon   
        /// </summary>
        private DateTime _deviceDateTime;
        /// <summary>
        /// atributo que armazena boolean que indica se o horário de verão está ativado (true) ou nao ((falso)   
        /// </summary>
        private bool _dstEnabled;
        /// <summary>
        /// atributo que armazena o horário de inicio do horário de verão  
        /// </summary>
        private DateTime _dstStart;
        /// <summary>
        /// atributo que armazena o horário de finalização do horário de verão  
        /// </summary>
        private DateTime _dstEnd;
        /// <summary>
        /// atributo que armazena o número serial do FaceHanvon 
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// atributo que armazena a data atual do FaceHanvon 
        /// </summary>
        private DateTime _date;

        /// <summary>
        /// atributo que armazena o ip de rede do FaceHanvon  
        /// </summary>
        private string _ipAddress;
        /// <summary>
        /// atributo que armazena a máscara de rede do FaceHanvon  
        /// </summary>
        private string _mask;
        /// <summary>
        /// atributo que armazena o gateway de rede do FaceHanvon  
        /// </summary>
        private string _gateway;
        /// <summary>
        /// atributo que armazena o MAC address do FaceHanvon   
        /// </summary>
        private string _macAddress;

        /// <summary>
        /// atributo que armazena a saída de sinal do FaceHanvon 
        /// </summary>
        private int _volume;
        /// <summary>
        /// atributo que armazena o intervalo de tempo do FaceHanvon, em segundos, até poder registrar outro acesso de uma mesma pessoa 
        /// </summary>
        private int _attendanceInterval;

        /// <summary>
        /// atributo que armazena o retorno se o FaceHanvon está habilitado ou  não a rementor o  alarme quando há alarmes 
        /// </summary>
        private bool _removeAlarmEnabled;
        /// <summary>
        /// atributo que armazena se o FaceHanvon está habilitado ou  não a desligar-se automaticamente  
        /// </summary>
        private bool _scheduleTurnOffEnabled;
        /// <summary>
        /// atributo que armazena se o FaceHanvon está habilitado ou  não a ligar-se automaticamente 
        /// </summary>
        private bool _scheduleTurnOnEnabled;

        /// <summary>
        /// atributo que armazena o horário de ligamento do FaceHanvon    
        /// </summary>
        private DateTime _scheduleTurnOnTime;
        /// <summary>
        ///atributo que armazena o horário de desligamento do FaceHanvon   
        /// </summary>
        private DateTime _scheduleTurnOffTime;

        /// <summary>
        /// atributo que armazena o array de informações sobre os bells do FaceHanvon   
        /// </summary>
        private FaceHanvonBell[] _bells;

        /// <summary>
        /// atributo que armazena se o FaceHanvon irá repetir o acesso em caso de FRA 
        /// </summary>
        private bool _fraEnabled;
        /// <summary>
        /// atributo que armazena quantas vezes o FaceHanvon irá repetir o acesso em caso de FRA 
        /// </summary>
        private short _fraTimes;
        /// <summary>
        /// atributo que armazena o intervalo do FaceHanvon, em segundos, até o acesso ser reiniciado em caso de FRA    
        /// </summary>
        private short fraPeriod;
        /// <summary>
        /// atributo que armazena o se o FaceHanvon está habilitado a desbloquear automaticamente após acesso de pesssoa
        /// </summary>
        private bool dsaEnabled;
        /// <summary>
        /// atributo que armazena quantosegundos o FaceHanvon irá aguardar antes de desbloquear automaticamente após acesso de pesssoa    
        /// </summary>
        private short dsaDelay;
        /// <summary>
        /// Atributo que armazena por quantosegundos a FaceHanvon irá permanecer desbloqueada, após acesso de pesssoa autorizada   
        /// </summary>
        private short dsaPeriod;

        /// <summary>
        /// atributo que armazena o tamanho do campo de centro em bits da FaceHanvon 
        /// </summary>
        private short wiegandOutAreaBit;
        /// <summary>
        /// atributo que armazena o valor do campo do centro da FaceHanvon 
        /// </summary>
        private int wiegandOutAreaValue;
        /// <summary>
        /// atributo que armazena o tamanho do campo do cartão em bits da FaceHanvon 
        /// </summary>
        private short wiegandOutCardBit;
        /// <summary>
        /// atributo que armazena o tipo de administrador em caso de wiegand reverso.  
        /// </summary>
        private FaceHanvonWiegandContentType wiegandOutContentType;
        /// <summary>
        /// atributo que armazena fim do campo de verificação de paridade par da FaceHanvon 
        /// </summary>
        private short wiegandOutEvenEnd;
        /// <summary>
        /// atributo que armazena o início do campo de verificação de paridade par da FaceHanvon 
        /// </summary>
        private short wiegandOutEvenStart;
        /// <summary>
        /// atributo que armazena o tempo em milissegundos entre a reset do Wiegand e inicio da leitura do Wiegand.  
        /// </summary>
        private short wiegandOutInterval;
        /// <summary>
        /// atributo que armazena fim do campo de verificação de paridade ímpar da FaceHanvon 
        /// </summary>
        private short wiegandOutOddEnd;
        /// <summary>
        /// atributo que armazena o início do campo de verificação de paridade ímpar da FaceHanvon 
        /// </summary>
        private short wiegandOutOddStart;
        /// <summary>
        /// atributo que armazena o tamanho do campo Oem em bits da FaceHanvon 
        /// </summary>
        private short wiegandOutOemBit;
        /// <summary>
        /// atributo que armazena o valor do campo do Oem da FaceHanvon 
        /// </summary>
        private int wiegandOutOemValue;
        /// <summary>
        /// atributo que armazena o tipo de algoritmo de paridade utilizado em caso de wiegand reverso.  
        /// </summary>
        private FaceHanvonWiegandPatternType wiegandOutPatternType;
        /// <summary>
        /// atributo que armazena tempo em milissegundos que o Wiegand fica em nível baixo.  
        /// </summary>
        private short wiegandOutPulseWidth;
        /// <summary>
        /// atributo que armazena o tamanho do campo do site da FaceHanvon 
        /// </summary>
        private short wiegandOutSiteCode;




        /// <summary>
        /// Número atual de registros de acesso em FaceHanvon
        /// </summary>
        public int RecordsOccupation
        {
            // Properties with internal setters are read-only outside this assembly, so only the
            // library fills them from the device.
            get { return _recordsOccupation; }

            // This is the current count of records; it pairs with RecordsCapacity further down as
            // the limit.
            internal set { _recordsOccupation = value; }
        }

        /// <summary>
        /// Capacidade de fotos do  FaceHanvon
        /// </summary>
        public int FaceCapacity
        {
            get { return _faceCapacity; }

            internal set { _faceCapacity = value; }
        }
        /// <summary>
        /// Número de fotos de FaceHanvon
        /// </summary>
        public int FaceOccupation
        {
            get { return _faceOccupation; }

            internal set { _faceOccupation = value; }
        }

        /// <summary>
        /// Capacidade de usuários que podem ser Registrados em FaceHanvon
        /// </summary>
        public int UsersCapacity
        {
            get { return _usersCapacity; }

            internal set { _usersCapacity = value; }
        }
        /// <summary>
        /// Número de Usuários do  FaceHanvon
        /// </summary>
        public int UsersOccupation
        {
            get { return _usersOccupation; }

            internal set { _usersOccupation = value; }
        }
        /// <summary>
        /// Capacidade de Administradores que podem ser Registrados em FaceHanvon
        /// </summary>
        public int MasterCapacity
        {
            get { return _masterCapacity; }

            // Unlike the other occupation and capacity values, this setter is public.
            set { _masterCapacity = value; }
        }
        /// <summary>
        /// Número de Administradores do  FaceHanvon
        /// </summary>
        public int MasterOccupation
        {
            get { return _masterOccupation; }

            internal set { _masterOccupation = value; }
        }
        /// <summary>
        /// Versão de Firmware do FaceHanvon
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }

            internal set { _firmwareVersion = value; }
        }
        /// <summary>
        /// Data e Hora do FaceHanvon
        /// </summary>
        public DateTime DeviceDateTime
        {
            get { return _deviceDateTime; }

            // This holds the device clock as read, and is kept apart from Date below.
            internal set { _deviceDateTime = value; }
        }

        /// <summary>
        /// Habilitado ou não DST de FaceHanvon
        /// </summary>
        public bool DstEnabled
        {
            get { return _dstEnabled; }

            set { _dstEnabled = value; }
        }
        /// <summary>
        /// Início do DST de FaceHanvon
        /// </summary>
        public DateTime DstStart
        {
            get { return _dstStart; }

            // Only used together with DstEnabled; the value is ignored by nothing shown here, so
            // callers must keep start and end consistent themselves.
            set { _dstStart = value; }
        }
        /// <summary>
        /// Fim do DST de FaceHanvon
        /// </summary>
        public DateTime DstEnd
        {
            get { return _dstEnd; }

            set { _dstEnd = value; }
        }
        /// <summary>
        /// Número serial do  FaceHanvon
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }

            set { _serialNumber = value; }
        }
        /// <summary>
        /// Data atual do FaceHanvon
        /// </summary>
        public DateTime Date
        {
            get { return _date; }

            set { _date = value; }
        }
        /// <summary>
        /// IP da rede do FaceHanvon
        /// </summary>
        public string IpAddress
        {
            get { return _ipAddress; }

            set { _ipAddress = value; }
        }
        /// <summary>
        /// Máscara de rede do FaceHanvon
        /// </summary>
        public string Mask
        {
            get { return _mask; }

            set { _mask = value; }
        }
        /// <summary>
        /// Gateway de rede do FaceHanvon
        /// </summary>
        public string Gateway
        {
            get { return _gateway; }

            set { _gateway = value; }
        }
        /// <summary>
        /// MacAddress do FaceHanvon
        /// </summary>
        public string MacAddress
        {
            get { return _macAddress; }

            set { _macAddress = value; }
        }
        /// <summary>
        /// Nível de saída de sinal do FaceHanvon
        /// </summary>
        public int Volume
        {
            get { return _volume; }

            set { _volume = value; }
        }
        /// <summary>
        /// Período em segundos para evitar marcação duplicada do FaceHanvon
        /// </summary>
        public int AttendanceInterval
        {
            // Measured in seconds, per the field comment; a repeat punch by the same person inside
            // this window is not recorded.
            get { return _attendanceInterval; }
            set { _attendanceInterval = value; }
        }
        /// <summary>
        /// Habilitado ou não a remover Alarme de FacceHanvon
        /// </summary>
        public bool RemoveAlarmEnabled
        {
            get { return _removeAlarmEnabled; }
            set { _removeAlarmEnabled = value; }
        }
        /// <summary>
        /// Habilitado ou não o desligamento agendado de FacceHanvon
        /// </summary>
        public bool ScheduleTurnOffEnabled
        {
            get { return _scheduleTurnOffEnabled; }

            set { _scheduleTurnOffEnabled = value; }
        }
        /// <summary>
        /// Habilitado ou não o ligamento agendado de FacceHanvon
        /// </summary>
        public bool ScheduleTurnOnEnabled
        {
            get { return _scheduleTurnOnEnabled; }

            set { _scheduleTurnOnEnabled = value; }
        }
        /// <summary>
        /// Horário do acendimento Agendado de FaceHanvon
        /// </summary>
        public DateTime ScheduleTurnOnTime
        {
            get { return _scheduleTurnOnTime; }

            set { _scheduleTurnOnTime = value; }
        }
        /// <summary>
        /// Horário do desligamento Agendado de FaceHanvon
        /// </summary>
        public DateTime ScheduleTurnOffTime
        {
            get { return _scheduleTurnOffTime; }

            set { _scheduleTurnOffTime = value; }
        }

        /// <summary>
        /// Informações do Sino de FaceHanvon
        /// </summary>
        public FaceHanvonBell[] Bells
        {
            // The array is stored and returned by reference, so changes made to it after setting
            // are seen through this property.
            get { return _bells; }
            set { _bells = value; }
        }

        /// <summary>
        /// Repetir acesso em caso de FRA em FaceHanvon
        /// </summary>
        public bool FRAEnabled
        {
            get { return _fraEnabled; }

            set { _fraEnabled = value; }
        }
        /// <summary>
        /// Número de vezes o acesso será repetido em FaceHanvon
        /// </summary>
        public short FRATimes
        {
            get { return _fraTimes; }

            set { _fraTimes = value; }
        }
        /// <summary>
        /// Período em segundos o acesso será repetido em FaceHanvon
        /// </summary>
        public short FRAPeriod
        {
            // Measured in seconds, like the other FRA settings.
            get { return fraPeriod; }

            set { fraPeriod = value; }
        }
        /// <summary>
        /// Habilitado ou não ao Desblquio automático do FaceHanvon
        /// </summary>
        public bool DSAEnabled
        {
            get { return dsaEnabled; }

            set { dsaEnabled = value; }
        }
        /// <summary>
        /// Delay do FaceHanvon após o acesso válido em caso de Desbloqueio Automático
        /// </summary>
        public short DSADelay
        {
            // DSA delay and period are in seconds.
            get { return dsaDelay; }

            set { dsaDelay = value; }
        }

        /// <summary>
        /// Período de desbloqueio do FaceHanvon em caso de Desbloqueio Automático
        /// </summary>
        public short DSAPeriod
        {
            get { return dsaPeriod; }

            set { dsaPeriod = value; }
        }


        /// <summary>
        /// tamanho do campo de centro em bits da FaceHanvon 
        /// </summary>
        public short WiegandOutAreaBit
        {
            get { return wiegandOutAreaBit; }
            set { wiegandOutAreaBit = value; }
        }
        /// <summary>
        /// valor do campo do centro da FaceHanvon 
        /// </summary>
        public int WiegandOutAreaValue
        {
            get { return wiegandOutAreaValue; }
            set { wiegandOutAreaValue = value; }
        }
        /// <summary>
        ///  tamanho do campo do cartão em bits da FaceHanvon 
        /// </summary>
        public short WiegandOutCardBit
        {
            get { return wiegandOutCardBit; }
            set { wiegandOutCardBit = value; }
        }
        /// <summary>
        /// tipo de administrador em caso de wiegand reverso.  
        /// </summary>
        public FaceHanvonWiegandContentType WiegandOutContentType
        {
            get { return wiegandOutContentType; }
            set { wiegandOutContentType = value; }
        }
        /// <summary>
        /// fim do campo de verificação de paridade par da FaceHanvon 
        /// </summary>
        public short WiegandOutEvenEnd
        {
            // The parity ranges are bit positions within the Wiegand frame. The start and end
            // pairs for even and odd parity should lie inside the total bit length.
            get { return wiegandOutEvenEnd; }
            set { wiegandOutEvenEnd = value; }
        }
        /// <summary>
        /// início do campo de verificação de paridade par da FaceHanvon 
        /// </summary>
        public short WiegandOutEvenStart
        {
            get { return wiegandOutEvenStart; }
            set { wiegandOutEvenStart = value; }
        }
        /// <summary>
        /// tempo em milissegundos entre a reset do Wiegand e inicio da leitura do Wiegand. 
        /// </summary>
        public short WiegandOutInterval
        {
            // WiegandOutInterval and WiegandOutPulseWidth are in milliseconds.
            get { return wiegandOutInterval; }
            set { wiegandOutInterval = value; }
        }
        /// <summary>
        ///fim do campo de verificação de paridade ímpar da FaceHanvon 
        /// </summary>
        public short WiegandOutOddEnd
        {
            get { return wiegandOutOddEnd; }
            set { wiegandOutOddEnd = value; }
        }
        /// <summary>
        /// início do campo de verificação de paridade ímpar da FaceHanvon 
        /// </summary>
        public short WiegandOutOddStart
        {
            get { return wiegandOutOddStart; }
            set { wiegandOutOddStart = value; }
        }
        /// <summary>
        ///tamanho do campo Oem em bits da FaceHanvon 
        /// </summary>
        public short WiegandOutOemBit
        {
            get { return wiegandOutOemBit; }
            set { wiegandOutOemBit = value; }
        }
        /// <summary>
        /// valor do campo do Oem da FaceHanvon 
        /// </summary>
        public int WiegandOutOemValue
        {
            get { return wiegandOutOemValue; }
            set { wiegandOutOemValue = value; }
        }
        /// <summary>
        /// tipo de algoritmo de paridade utilizado em caso de wiegand reverso.  
        /// </summary>
        public FaceHanvonWiegandPatternType WiegandOutPatternType
        {
            get { return wiegandOutPatternType; }
            set { wiegandOutPatternType = value; }
        }
        /// <summary>
        /// tempo em milissegundos que o Wiegand fica em nível baixo.  
        /// </summary>
        public short WiegandOutPulseWidth
        {
            get { return wiegandOutPulseWidth; }
            set { wiegandOutPulseWidth = value; }
        }

        /// <summary>
        ///  tamanho do campo do site da FaceHanvon 
        /// </summary>
        public short WiegandOutSiteCode
        {
            get { return wiegandOutSiteCode; }
            set { wiegandOutSiteCode = value; }
        }
        /// <summary>
        /// Total de registros de acesso em FaceHanvon
        /// </summary>
        public int RecordsCapacity
        {
            // This is the capacity limit that RecordsOccupation counts against.
            get { return _recordsCapacity; }

            internal set { _recordsCapacity = value; }
        }
    }

}

using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    /// <summary>
    /// Informações sobre o sino de FaceHanvon
    /// </summary>
    [Guid("583ACDA8-C74D-4B96-B998-DA879C0E2C27")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceHanvonBell
    {
        /// <summary>
        /// Atributo que armazena o número do sino 
        /// </summary>
        private short _bellNumber;
        /// <summary>
        /// Atributo que armazena o número de som o sino 
        /// </summary>
        private short _bellSound;
        /// <summary>
        /// Atributo que armazena o horário do sino 
        /// </summary>
        private DateTime _alarmTime;
        /// <summary>
        /// Atributo que armazena o número de vezes que o sino deverá tocar. 
        /// </summary>
        private short _bellTimes;
        /// <summary>
        /// Indica se o sino está habilitado ou nao
        /// </summary>
        private bool _isEnable;

        /// <summary>
        /// Indica se o sino está habilitado ou nao
        /// </summary>
        public bool IsEnable { get { return _isEnable; } set { _isEnable = value; } }
        /// <summary>
        /// Número de vezes que o sino deverá tocar 
        /// </summary>
        public short BellTimes { get { return _bellTimes; } set { _bellTimes = value; } }
        /// <summary>
        /// Horário do Sino 
        /// </summary>
        public DateTime AlarmTime { get { return _alarmTime; } set { _alarmTime = value; } }
        /// <summary>
        /// Som do Sino 
        /// </summary>
        public short BellSound { get { return _bellSound; } set { _bellSound = value; } }
        /// <summary>
        /// Numero do sino 
        /// </summary>
        public short BellNumber { get { return _bellNumber; } set { _bellNumber = value; } }
        /// <summary>
        /// Construtor Vazio 
        /// </summary>
        public FaceHanvonBell() { }
    }
}

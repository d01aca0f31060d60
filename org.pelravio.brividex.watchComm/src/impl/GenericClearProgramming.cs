using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Generic Clear Programming 
    /// </summary>
    class GenericClearProgramming : AbstractMessage
    {
        private TypeClearProgramming _TypeClearProgramming;
        public TypeClearProgramming TypeClearProgramming
        {
            set { _TypeClearProgramming = value; }
            get { return _TypeClearProgramming; }
        }

        /// <summary>
        /// The payload is a single byte holding the clear type.
        /// </summary>
        private int GENERIC_CLEAR_PROGRAMMING_SIZE = 1;

        #region Constructors

        public GenericClearProgramming(TypeClearProgramming TypeClearProgramming)
            : base(MessageType.ClearProgramming)
        {
            _TypeClearProgramming = TypeClearProgramming;
        }
        /// <summary>
        /// Constructor using no parameters.
        /// </summary>
        public GenericClearProgramming()
            : base(MessageType.ClearProgramming)
        {


        }
        #endregion

        /// <summary>
        /// Gets the Message data filled with the clear programming type
        /// </summary> 
        /// <returns>Message data filled with the clear programming type</returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_CLEAR_PROGRAMMING_SIZE];

            // The enum value is sent as one byte, so values above 255 are truncated.
            data[0] = (byte)_TypeClearProgramming;
            
            return data;
        }


        /// <summary>
        /// Gets the size of the message packet
        /// </summary>
        /// <returns>message's packet size</returns>
        public override int GetSize()
        {
            return GENERIC_CLEAR_PROGRAMMING_SIZE;
        }

    }
}

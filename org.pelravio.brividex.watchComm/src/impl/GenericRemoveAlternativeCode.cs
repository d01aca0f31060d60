using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Generic Remove Alternative Code.
    /// </summary>
    class GenericRemoveAlternativeCode : AbstractMessage
    {
        private int alternativeCode;
        public int AlternativeCode
        {
            set { alternativeCode = value; }
            get { return alternativeCode; }
        }

        public override int GetSize()
        {
            return LenghtMessage;
        }

        /// <summary>
        /// Constructor using parameters.
        /// </summary>
        /// <param name="AlternativeCode">Alternative code to remove.</param>
        public GenericRemoveAlternativeCode(int AlternativeCode)
            : base(MessageType.RemoveAlternativeCode)
        {
            alternativeCode = AlternativeCode;
            // Fixed 3-byte payload holding the BCD code.
            LenghtMessage = 3;
        }

        #region Constructors

        /// <summary>
        /// Constructor using no parameters.
        /// </summary>
        public GenericRemoveAlternativeCode()
            : base(MessageType.RemoveAlternativeCode)
        {
            LenghtMessage = 3;
        }
        #endregion

        /// <summary>
        /// Gets the MEssage data filled with alternative code
        /// </summary> 
        /// <returns> MEssage data filled with alternative code</returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[LenghtMessage];
            // The code is BCD encoded, reversed, then right-aligned in the 3-byte buffer; leading
            // bytes stay zero. A code needing more than 3 BCD bytes (over six digits) makes the
            // start offset negative and Array.Copy throws.
            byte[] AlternativeCodeBCD = Util.Int64ToBCD(alternativeCode);
            Array.Reverse(AlternativeCodeBCD);
            Array.Copy(AlternativeCodeBCD, 0, data, 3 - AlternativeCodeBCD.Length, AlternativeCodeBCD.Length);
            return data;
        }
    }
}

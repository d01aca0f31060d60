using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    ///  Alternative Code message.
    /// </summary>
    class GenericAlternativeCode : AbstractMessage
    {
        private int alternativeCode;
        private Int64 code;

        public int
            AlternativeCode
        {
            get { return alternativeCode; }
            set { alternativeCode = value; }
        }

        public Int64 Code
        {
            get { return code; }

            set { code = value; }
        }

        /// <summary>
        /// Constructor using parameters.
        /// </summary>
        /// <param name="AlternativeCode">Alternative code.</param>
        /// <param name="Code">Code bound to the alternative code.</param>
        public GenericAlternativeCode(int AlternativeCode, long Code)
            : base(MessageType.AlternativeCode)
        {
            code = Code;
            alternativeCode = AlternativeCode;
            // Layout: bytes 0-2 hold the alternative code, bytes 3-12 hold the bound code, each
            // right-aligned BCD.
            LenghtMessage = 13;
        }

        #region Constructors

        /// <summary>
        /// Constructor using no parameters.
        /// </summary>
        public GenericAlternativeCode()
            : base(MessageType.AlternativeCode)
        {
            LenghtMessage = 13;
        }
        #endregion

        /// <summary>
        /// Gets the MEssage data filled with alternative code
        /// </summary> 
        /// <returns> MEssage data filled with alternative code</returns>
        public override byte[] GetData()
        {
            byte[] data = new byte[LenghtMessage];
            // Each value is reversed after BCD encoding and right-aligned in its field, ending at
            // byte 3 and byte 13 respectively. Unused leading bytes stay zero, and a value too
            // long for its field makes Array.Copy throw.
            byte[] AlternativeCodeBCD = Util.Int64ToBCD(alternativeCode);
            Array.Reverse(AlternativeCodeBCD);
            Array.Copy(AlternativeCodeBCD, 0, data, 3 - AlternativeCodeBCD.Length, AlternativeCodeBCD.Length);
            AlternativeCodeBCD = null;
            AlternativeCodeBCD = Util.Int64ToBCD(code);
            Array.Reverse(AlternativeCodeBCD);
            // The second value is right-aligned so its last byte lands at index 12.
            Array.Copy(AlternativeCodeBCD, 0, data, 13 - AlternativeCodeBCD.Length, AlternativeCodeBCD.Length);
            return data;
        }

        public override int GetSize()
        {
            return LenghtMessage;
        }
    }
}

/*
 * Builds the 3-byte Activation payload from a numeric password. The password is padded on the left
 * with zeros to 6 characters and cut to its first six. It is then prefixed with "99", parsed as a
 * number, converted to BCD, and the first three BCD bytes are written in reverse order.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
   internal class PrintPointActivationMessage : AbstractMessage
   {	    
        #region Private Fields

        private string _password;
        #endregion

        #region Properties

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        #endregion
        
        #region Public Constants
        
        public const int MESSAGE_SIZE = 3;
        #endregion
        
        #region Constructor

        public PrintPointActivationMessage()
            : base(MessageType.Activation)
	    {
	    }
        #endregion
        
        #region Public Methods

        public override byte[] GetData()
	    {
            byte[] result = new byte[GetSize()];
		    byte[] bcdBuffer;
			    
            string prefix = "99";

		    // Example: "1234" becomes "001234", then 99001234; "1234567" keeps only "123456". A
		    // null password fails in PadLeft, and non-digits fail in Int64.Parse.
		    bcdBuffer = Util.Int64ToBCD(Int64.Parse(prefix + _password.PadLeft(6, Char.Parse("0")).Substring(0, 6)));

            result[0] = bcdBuffer[2];
            result[1] = bcdBuffer[1];
            result[2] = bcdBuffer[0];
		    return result;
	    }

        public override int GetSize()
	    {
            return MESSAGE_SIZE;
	    }
        #endregion
    }
}

/*
 * Builds the request for the credentials list. The first byte is a search type passed through
 * Util.Int64ToBCD. When Pis is set, that byte is forced to PisIndicated and six BCD bytes of the
 * prefixed PIS follow, giving 7 bytes; otherwise the message is that single byte. GetSize and
 * GetData both branch on whether Pis is null, so the buffer size and the bytes written match.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointInquiryCredentialsListMessage : AbstractMessage
    {
        public const Int32 MESSAGE_SIZE_WITHOUT_PIS = 1;
        public const Int32 MESSAGE_SIZE_WITH_PIS = 7;

        private InquiryCredentialListSearchType? _credentialListSearchType;
        private string _pis;

        public InquiryCredentialListSearchType? CredentialListSearchType
        {
            get { return _credentialListSearchType; }
            set { _credentialListSearchType = value; }
        }

        public String Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }
        
        /// <summary>
        /// Retrieves the serialization representation of the message.
        /// </summary>
        /// <returns>The serialization representation of the message.</returns>
        public override byte[] GetData()
        {
            byte[] pis;
            byte[] data = new byte[GetSize()];

            const String EMPLOYEE_TYPE = "99";
            int index = 0;

            // Any non-null Pis, even an empty one, selects the PIS form and overrides
            // CredentialListSearchType.
            if (_pis != null)
            {
                data[index++] = Util.Int64ToBCD((Int64)InquiryCredentialListSearchType.PisIndicated)[0];
            }
            else
            {
                // With Pis null, CredentialListSearchType must have a value, or .Value throws
                // InvalidOperationException.
                data[index++] = Util.Int64ToBCD((Int64)_credentialListSearchType.Value)[0];
            }

            if (_pis != null)
            {
                // Same encoding as the clear-credentials message: the 12-digit PIS after the "99"
                // prefix, converted to BCD, reversed, then bytes 1 to 6 copied.
                _pis = _pis.PadLeft(12, '0').Substring(0, 12);
                pis = new byte[6];
                pis = Util.Int64ToBCD(Convert.ToInt64(EMPLOYEE_TYPE + _pis));
                Array.Reverse(pis);
                for (Int32 i = 1; i < 7; i++)
                {
                    data[index++] = pis[i];
                }
            }

            return data;
        }

        /// <summary>
        /// Gets the message size.
        /// </summary>
        /// <returns>The message size.</returns>
        public override Int32 GetSize()
        {
            if (_pis == null) 
            {
                return MESSAGE_SIZE_WITHOUT_PIS;
            }
            else 
            {
                return MESSAGE_SIZE_WITH_PIS;
            }
        }
    }
}

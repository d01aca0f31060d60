/*
 * Receive-only message that turns raw bytes into a card-format string; it cannot be serialized
 * back.
 */
using System;
using System.Text;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    public class GenericCardFormatMessage : AbstractMessage
    {
        private String _cardFormat;

        public GenericCardFormatMessage()
        {

        }

        public GenericCardFormatMessage(byte[] data) : base()
        {
            // Null input is rejected with NotSupportedException rather than ArgumentNullException.
            if (data == null)
                throw new NotSupportedException();

            var ascii = new System.Text.ASCIIEncoding();
            // ASCIIEncoding replaces any byte above 0x7F with a question mark, so the decoded text
            // has one character per input byte.
            this._cardFormat = ascii.GetString(data);
        }

        public String CardFormat
        {
            get
            {
                return _cardFormat;
            }
            set
            {
                this._cardFormat = value;
            }
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

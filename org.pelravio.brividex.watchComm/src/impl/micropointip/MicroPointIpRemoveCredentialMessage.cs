/*
 * Builds a credential-removal payload from the credential number as decimal text, left-padded with
 * zeros to NumberDigit characters, then turned into bytes.
 */
namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    using System;
    using org.pelravio.brividex.watchComm.api;

    internal class MicroPointIpRemoveCredentialMessage : AbstractMessage
    {
        public long CredentialNumber { get; set; }

        public int NumberDigit { get; set; }

        public override byte[] GetData()
        {
            String dataString = "";
            // For example, 42 with NumberDigit 5 gives "00042"; a longer number is kept whole, not
            // cut.
            dataString += this.CredentialNumber.ToString().PadLeft(this.NumberDigit, '0');

            return Util.StringToByteArray(dataString);
        }
    }
}

/*
 * Builds the change-inquiry payload: the credential number zero-padded to NumberDigit, then
 * Inquiry right-aligned with spaces to the header's InquiryFieldLength. The combined string is
 * passed to Util.StringToByteArray.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    class MicroPointIpChangeInquiryMessage : AbstractMessage
    {
        public MicroPointIpCredentialListHeader CredentialListHeader { get; set; }

        /// <summary>
        /// Número da credencial
        /// </summary>
        public long CredentialNumber { get; set; }

        /// <summary>
        /// 1 a 15 dígitos
        /// </summary>
        public int NumberDigit { get; set; }

        public string Inquiry { get; set; }        

        public override byte[] GetData()
        {
            #region Preenchimento da String da Mensagem

            string dataString = "";

            dataString += this.CredentialNumber.ToString().PadLeft(this.NumberDigit, '0');              // 1 a 15 bytes
            // PadLeft never truncates. With a length of 4, "AB" becomes "  AB", but a
            // six-character inquiry is sent whole.
            dataString += Inquiry.PadLeft(CredentialListHeader.InquiryFieldLength);                     // 1 a 20 bytes
            #endregion
            return Util.StringToByteArray(dataString);
        }
    }
}

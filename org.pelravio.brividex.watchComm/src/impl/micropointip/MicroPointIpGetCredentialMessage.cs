/*
 * Builds the credential lookup payload, which is only the credential number zero-padded to
 * NumberDigit: 42 with 6 digits gives "000042". A longer number is sent whole, because PadLeft
 * never truncates.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropointip
{
    /// <summary>
    /// Protocolo de pesquisar um cartão
    /// </summary>
    class MicroPointIpGetCredentialMessage: AbstractMessage
    {
        /// <summary>
        /// Número da credencial
        /// </summary>
        public long CredentialNumber { get; set; }

        public int NumberDigit { get; set; }

        public override byte[] GetData()
        {
            #region Preenchimento da String da Mensagem

            string dataString = "";

            dataString += this.CredentialNumber.ToString().PadLeft(this.NumberDigit, '0');              // 1 a 15 bytes

            #endregion
            return Util.StringToByteArray(dataString);
        }
    }
}

/*
 * Sends a responsible person's CPF as an 11-byte payload, one byte per character. Only the
 * PrintPointIII and REPC protocols are handled. For any other protocol type given to the
 * constructor, GetSize returns 0 and GetData returns null, so callers must expect null rather than
 * an empty array.
 */
using System.Text;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// PrintPoint implementation to handle employee.
    /// </summary>
    internal class PrintPointOnlyCPFDataMessage : AbstractMessage 
    {	
		/// <summary>
		/// Message size.
		/// </summary>
		private const int MESSAGE_SIZE = 11;
		
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PrintPointOnlyCPFDataMessage(WatchProtocolType protocolType)
        {
            this._protocolType = protocolType;
        }

        #endregion

        #region Properties

        private string _responsibleCPF;

        /// <summary>
        /// Responsible CPF.
        /// </summary>
        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Protocol type.
        /// </summary>
        private WatchProtocolType _protocolType;

        #endregion

        #region Public methods

        /// <summary>
        /// Get data to send in network.
        /// </summary>
        public override byte[] GetData()
        {
            if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
            {
                byte[] data = new byte[this.GetSize()];
                int iAux = 0;

                // Shorter values are left-padded with '0' to 11 characters, e.g. "1234" becomes
                // "00000001234". The padded value is written back to the field, so ResponsibleCPF
                // returns it afterwards. A value over 11 characters is not cut and overruns the
                // array with IndexOutOfRangeException.
                this._responsibleCPF = this._responsibleCPF.PadLeft(PrintPointOnlyCPFDataMessage.MESSAGE_SIZE, '0');
                for (int i = 0; i < this._responsibleCPF.Length; i++)
                {
                    // Encoding.Unicode is UTF-16 little-endian, so element 0 is the character's
                    // low byte. For a digit this is its ASCII code, e.g. '5' gives 0x35.
                    data[iAux++] = Encoding.Unicode.GetBytes(this._responsibleCPF.Substring(i, 1))[0];
                }
                return data;
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// Get message data size.
		/// </summary>
		/// <returns>Message data size.</returns>
        public override int GetSize()
        {
            if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
            {
                return MESSAGE_SIZE;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}

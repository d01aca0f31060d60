/*
 * Builds the payload of a message that clears the credentials of one employee, identified by PIS,
 * on behalf of a responsible CPF. Only the PrintPointIII and REPC protocol types produce data;
 * GetSize gives 17 bytes for them and 0 otherwise, and GetData returns null for the others. The 17
 * bytes are six BCD bytes holding a fixed "99" prefix plus the 12-digit PIS, followed by 11 bytes,
 * one per CPF character. PIS and ResponsibleCPF must be set before GetData.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Implements message for clear credentials list.
    /// </summary>
    internal class PrintPointClearCredentialsListOfSpecificEmployeeMessage : AbstractMessage
    {
        private const Int32 MESSAGE_SIZE = 17;

        private String _responsibleCPF;
        private String _pis;
        private WatchProtocolType _protocolType;

        public PrintPointClearCredentialsListOfSpecificEmployeeMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }

        /// <summary>
        /// Gets / Sets responsible CPF.
        /// </summary>
        public String ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        /// <summary>
        /// Gets / Sets employee´s PIS
        /// </summary>
        public String PIS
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
            
            #region Supported Protocol

            // The buffer is sized through GetSize before this check, so for other types it has
            // length 0 but null is what is returned.
            if (_protocolType != WatchProtocolType.PrintPointIII && _protocolType != WatchProtocolType.REPC)
            {
                return null;
            }

            #endregion

            #region PIS

            // The PIS is padded to 12 digits and cut to its first 12; "12345" becomes
            // "000000012345", so the number converted is 99000000012345.
            _pis = _pis.PadLeft(12, '0').Substring(0, 12);
            pis = new byte[6];
            pis = Util.Int64ToBCD(Convert.ToInt64(EMPLOYEE_TYPE + _pis));
            // The BCD result is reversed and bytes 1 through 6 are copied, so Util.Int64ToBCD must
            // return at least 7 bytes here.
            Array.Reverse(pis);
            for (Int32 i = 1; i < 7; i++)
            {
                data[index++] = pis[i];
            }

            #endregion

            #region ResponsibleCPF

            // The CPF is left-padded to 11 characters but not cut, so it must be at most 11 long
            // or the writes pass the end of the 17-byte buffer and throw IndexOutOfRangeException.
            _responsibleCPF = _responsibleCPF.PadLeft(11, '0');
            for (Int32 i = 0; i < _responsibleCPF.Length; i++)
            {
                // Stores the low UTF-16 byte of each character, so the digit '5' becomes 0x35.
                data[index++] = System.Text.Encoding.Unicode.GetBytes(_responsibleCPF.Substring(i, 1))[0];
            }

            #endregion

            return data;
        }

        /// <summary>
        /// Gets the message size.
        /// </summary>
        /// <returns>The message size.</returns>
        public override Int32 GetSize()
        {
            if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
            {
                return MESSAGE_SIZE;
            }

            return 0;
        }
    }
}

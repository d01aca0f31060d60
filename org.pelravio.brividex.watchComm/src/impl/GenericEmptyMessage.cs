using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Empty message sent with the Configure Card message type.
    /// </summary>
    class GenericEmptyMessage : AbstractMessage
    {
        /// <summary>
        /// Message size in bytes
        /// </summary>
        private int GENERIC_EMPTY_MESSAGE_SIZE;

        #region Constructors

        /// <summary>
        /// Constructor using no parameters.
        /// </summary>
        public GenericEmptyMessage()
            : base(MessageType.ConfigureCard)
        {
        }
        #endregion

        /// <summary>
        /// Gets the Message data; this message carries none
        /// </summary>
        /// <returns>Always null</returns>
        public override byte[] GetData()
        {
            // This message carries no payload, so callers must handle a null data array.
            return null;
        }

        /// <summary>
        /// Gets the size of the data message 
        /// </summary>
        /// <returns>data message's packet size</returns>
        public override int GetSize()
        {
            // This field is never assigned, so the size is always 0, matching the null data.
            return GENERIC_EMPTY_MESSAGE_SIZE;
        }
    }
}

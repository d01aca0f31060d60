/*
 * Abstract base for protocol messages exposed to COM: subclasses produce their payload bytes in
 * GetData, and callers read the byte count through GetSize.
 */
namespace org.pelravio.brividex.watchComm.api
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("A8ABD961-B138-405c-860A-61C336BEDA65"), ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractMessage
    {
        private int _lenghtMessage;

        public AbstractMessage()
        {
        }

        public AbstractMessage(MessageType type)
        {
        }

        /// <summary>
        /// Subclasses whose GetData sizes its buffer from GetSize must override this method, or
        /// each call would keep calling the other.
        /// </summary>
        public virtual int GetSize()
        {
            byte[] data = this.GetData();
            if (data != null)
            {
                return data.Length;
            }
            return 0;
        }

        public abstract byte[] GetData();

        public virtual int LenghtMessage
        {
            get
            {
                return this._lenghtMessage;
            }
            set
            {
                this._lenghtMessage = value;
            }
        }
    }
}

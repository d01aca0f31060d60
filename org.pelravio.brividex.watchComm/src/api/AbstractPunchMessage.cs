/*
 * Holds one clock punch: an id, a timestamp, an event number, a validity flag and the raw bytes it
 * was read from. The base constructor registers it as a Punch message. Each value sits behind a
 * plain read/write property with no checks, and ToString joins them into labelled lines for
 * display.
 */
using org.pelravio.brividex.watchComm.impl;
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    /// The fixed Guid and AutoDual class interface give COM clients a stable identity and a dual
    /// interface over the public members.
    /// </summary>
    [Guid("55D3F1F1-403F-48b2-9522-DB1B4983C3B8")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractPunchMessage : AbstractMessage
    {        
        private UInt64 id;
        private DateTime date;   
        private UInt32 watchEvent;
        private bool isValid;
        private byte[] dataArea;

        public AbstractPunchMessage(UInt64 id, DateTime date, UInt32 watchEvent)
            : base(MessageType.Punch)            
        {
            this.id = id;
            this.date = date;
            this.watchEvent = watchEvent;
        }

        /// <summary>
        /// Defaults for a punch that is filled in later through the setters: id and event are 0 and
        /// the date is the local time of construction. IsValid starts false and DataArea null until
        /// they are assigned.
        /// </summary>
        public AbstractPunchMessage()
            : base(MessageType.Punch)            
        {
            this.id = 0;
            this.date = DateTime.Now;
            this.watchEvent = 0;            
        }

        /// <summary>
        /// Gets the punch identification
        /// </summary>
        public UInt64 ID
        {
            get { return id; }
            set { id = value; }

        }

        /// <summary>
        /// Gets the punch date
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Represents the number of the clock event
        /// </summary>        
        public UInt32 WatchEvent
        {
            get { return watchEvent; }
            set { watchEvent = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        public byte[] DataArea
        {
            get { return dataArea; }
            set { dataArea = value; }
        }

        
        public override string ToString()
        {
            string str = "Punch Message";
            str = str + "\nPunch ID: " + id;
            str = str + "\nDate: " + date;
            str = str + "\nWatch Event: " + watchEvent;
            str = str + "\nIs Valid: " + isValid;
            str = str + "\nData Area: " + Util.ConvertMonitoringMessage(dataArea);
            return str;
        }
    }
}

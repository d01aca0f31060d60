/*
 * Decodes a seven-byte event record into a timestamp and an event type. Bytes 0 to 5 are day,
 * month, two-digit year, hour, minute and second, and byte 6 is the type, each read as one BCD
 * byte through Util.BCDtoInt32. The object is read-only and cannot be serialized back.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{    
	[Guid("945563DD-F996-4F96-9185-F95A8A60179A")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class PrintPointEvent : AbstractMessage
    {     
        public DateTime EventDateTime {
			get { return _eventDateTime; }
		}
        private DateTime _eventDateTime;


		public PrintPointEventType EventType {
			get { return _eventType; }
		}
        private PrintPointEventType _eventType;


        internal PrintPointEvent(byte[] data)
        {
            int day, month, year, hor, min, sec;
            int i = 0;
            day     = int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString());
            month   = int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString());

            string string2000 = "20";
            // The decoded year is formatted to two digits and prefixed with "20", so 5 becomes
            // "2005"; a decoded value above 99 yields a five-digit year that DateTime rejects.
            year = int.Parse(string2000 + int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString()).ToString("00"));
            hor     = int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString());
            min     = int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString());
            sec     = int.Parse(Util.BCDtoInt32(new byte[] { data[i++] }).ToString());
            // Out-of-range fields, such as a month of 13, throw ArgumentOutOfRangeException here.
            _eventDateTime = new DateTime(year, month, day, hor, min, sec);
			_eventType = (PrintPointEventType)Util.BCDtoInt32(new byte[] { data[i++] });
        }

        public override String ToString()
        {
          String _message = "Print Point Event";
          _message += "\nDate Time: " + _eventDateTime.ToLongDateString() + " - " + _eventDateTime.ToLongTimeString();
          _message += "\nEvent Type: " + _eventType;

          return _message;
        }

        public override byte[] GetData() {
            // This message is decode-only; any call to GetData throws.
            throw new NotSupportedException();
        }
    }
}

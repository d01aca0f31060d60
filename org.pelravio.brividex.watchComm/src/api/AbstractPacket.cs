/*
 * Frames device messages: a packet holds delimiters, a watch address, a message type, a timestamp,
 * an AbstractMessage payload and a checksum, and subclasses supply the byte layout through
 * GetPacket, GetPacketSize, GetFunction and UpdateCheckSum. GetPackets splits a received byte
 * buffer into delimited frames by calling ExtractFirstPacket repeatedly. ExtractFirstPacket uses
 * Find to locate the stop byte and shrinks the buffer the caller passed by reference. Bytes left
 * after the last complete frame stay in that buffer for the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace org.pelravio.brividex.watchComm.api
{
    [Guid("6E801DE6-465D-4a88-AA28-5B21A7AA45B1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractPacket
    {
        /// <summary>
        /// Default frame delimiters. ExtractFirstPacket searches for these values, so changing them
        /// through StartID or StopID changes how incoming buffers are split.
        /// </summary>
        protected byte startID = 0xfe;

        protected byte stopID = 0xf0;

        protected int watchAddress;

        protected MessageType type;

        protected byte timeStamp;

        protected AbstractMessage data;

        protected byte checkSum;
        
        protected AbstractPacket()
        {
        }

        public abstract byte GetFunction();

        public byte StartID
        {
            set
            {
                startID = value;
            }
            get
            {
                return startID;
            }
        }

        public byte StopID
        {
            set
            {
                stopID = value;
            }
            get
            {
                return stopID;
            }
        }

        public MessageType Function
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }
        public AbstractMessage Data
        {
            set
            {
                // A packet cannot be given a null payload, because the setter throws
                // InvalidOperationException instead. The field itself stays null until a payload
                // is first assigned.
                if (value != null)
                {
                    data = value;

                }
                else
                {
                    throw new InvalidOperationException("Invalid Data parameter.");
                }
            }
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Reading the checksum first calls UpdateCheckSum, so the value returned is whatever the
        /// subclass computes from the fields at the moment of the read.
        /// </summary>
        public byte CheckSum
        {
            get
            {
                UpdateCheckSum();
                return checkSum;
            }
        }

        public int WatchAddress
        {
            set
            {
                watchAddress = value;
            }
            get
            {
                return watchAddress;
            }
        }

        public byte TimeStamp
        {
            set
            {
                timeStamp = value;
            }
            get
            {
                return timeStamp;
            }
        }

        protected abstract void UpdateCheckSum();

        /// <summary>
        /// The base GetPacket throws, so ToString only works on subclasses that override GetPacket.
        /// </summary>
        public override string ToString()
        {
            return GetPacket().ToString();
        }

        public virtual byte[] GetPacket()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Reports false when no payload is set or when the payload's GetData returns null, as
        /// NoDataMessage's does.
        /// </summary>
        public virtual bool isPacketValid()
        {
            if (data == null || data.GetData() == null)
            {
                return false;
            }
            return true;
        }

        protected abstract int GetPacketSize();

        /// <summary>
        /// Payload size, or 0 when no payload is attached.
        /// </summary>
        protected int GetDataSize()
        {
            if (data != null)
                return data.GetSize();
            else
                return 0;
        }

        /// <summary>
        /// Collects each delimited frame as its own byte array. The loop ends when the buffer is
        /// empty or no stop byte remains, and in the second case the unconsumed bytes stay in data.
        /// A null or empty buffer throws ArgumentException.
        /// </summary>
        public ArrayList GetPackets(ref byte[] data)
        {
            if (data == null || data.Length == 0)
                throw new ArgumentException();

            ArrayList arr = new ArrayList();

            while (data.Length != 0)
            {
                byte[] auxData = ExtractFirstPacket(ref data);
                if (auxData == null)
                    break;
                arr.Add(auxData);
            }

            return arr;
        }

        /// <summary>
        /// Removes and returns the first frame. It finds the first stop byte, then scans backward
        /// all the way to index 0, so start ends at the earliest start byte before it. If there is
        /// none, everything up to and including the stop byte is dropped and the search repeats.
        /// Example: [0x01, 0xfe, 0x10, 0xf0, 0x22] yields [0xfe, 0x10, 0xf0] and leaves data as
        /// [0x22]; the leading 0x01 is discarded.
        /// </summary>
        private byte[] ExtractFirstPacket(ref byte[] data)
        {
            if (data == null)
                throw new ArgumentException();

            byte[] packet1 = null;

            int start = -1;
            int stop = -1;
            int i = -1;

            while (start == -1)
            {
                stop = Find(data, stopID);
                if (stop == -1)
                    return null;
                i = stop;
                while (i >= 0)
                {
                    if (data[i] == startID)
                        start = i;
                    i--;
                }
                if (start == -1)
                {
                    packet1 = new byte[data.Length - stop - 1];
                    int k = stop + 1;
                    int j = 0;
                    while (k < data.Length)
                    {
                        packet1[j] = data[k];
                        k++;
                        j++;
                    }
                    data = packet1;
                }
            }

            // Bytes from start to stop form the frame, bytes after stop become the new buffer, and
            // bytes before start are dropped.
            byte[] newPacket1 = new byte[stop - start + 1];
            byte[] packet2 = new byte[data.Length - stop - 1];

            int m = 0, n = 0, z = 0;
            while (m < data.Length)
            {
                if (m >= start && m <= stop)
                {
                    newPacket1[z++] = data[m];
                }
                else if (m > stop)
                {
                    packet2[n++] = data[m];
                }
                m++;
            }

            data = packet2;
            return newPacket1;

        }

        /// <summary>
        /// Index of the first byte equal to value, or -1 when the value is absent or the array is
        /// empty.
        /// </summary>
        public static int Find(byte[] data, byte value)
        {
            if (data == null)
                throw new ArgumentException();

            int count = 0;
            foreach (byte aux in data)
            {
                if (aux == value)
                {
                    break;
                }
                count = count + 1;
            }
            if (count == data.Length)
                count = -1;
            return count;
        }

        /// <summary>
        /// Subclasses must override this to use it, because the base throws NotSupportedException.
        /// </summary>
        public virtual byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
        {
            throw new NotSupportedException();
        }
    }
}

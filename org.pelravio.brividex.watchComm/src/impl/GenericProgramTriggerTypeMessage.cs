/*
 * Packs a program-trigger type and a trigger time into a fixed three-byte BCD payload, with
 * GetSize reporting that same length to the AbstractMessage base.
 */
using System;
using org.pelravio.brividex.watchComm.api;


namespace org.pelravio.brividex.watchComm.impl
{
    class GenericProgramTriggerTypeMessage : AbstractMessage
    {
        public const int GENERIC_PROGRAM_TRIGGER_TYPE_MESSAGE_SYZE = 3;
        private byte type;
        private uint time;

        public byte Type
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

        public uint TriggerTime
        {
            set
            {
                time = value;
            }
            get
            {
                return time;
            }
        }

        #region implementation implementando os metodos abstratos da superclasse
        public override byte[] GetData()
        {
            // Byte 0 is the first BCD byte of type. The time's first two BCD bytes are written in
            // swapped order: temp[1] goes to byte 1 and temp[0] to byte 2. A one-byte result gets
            // a leading zero, and any bytes past the second are dropped.
            byte[] data = new byte[3];
            data[0] = Util.Int64ToBCD(type)[0];
            byte[] temp = Util.Int64ToBCD(time);
            data[1] = temp.Length > 1 ? temp[1] : (byte)0;
            data[2] = temp[0];
            return data;
        }

        public override int GetSize()
        {
            return GenericProgramTriggerTypeMessage.GENERIC_PROGRAM_TRIGGER_TYPE_MESSAGE_SYZE;
        }
        #endregion
    }
}

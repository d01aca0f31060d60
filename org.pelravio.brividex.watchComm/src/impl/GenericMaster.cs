/*
 * Packs a master operator's numeric id, password and three permission flags into the fixed 14-byte
 * block that GetData returns, tagged with MessageType.Master through the base constructor. Bytes 0
 * to 9 carry the id, bytes 10 to 12 the password and byte 13 the permission bits; GetSize reports
 * the same 14.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// class Master que serve para defifir um operador master para o equipamento
    /// </summary>
    internal class GenericMaster : AbstractMessage
    {
        private long _Id = 0;
        private int _PassWord = 0;
        private int GENERIC_MASTER_SIZE = 14;
        public bool PenDriveProgramming { get; set; }
        public bool DateTimeUpdated { get; set; }
        public bool ProgrammingTechnical { get; set; }

        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public int PassWord
        {
            get { return _PassWord; }
            set { _PassWord = value; }
        }

        public GenericMaster(long Id, int PassWord)
            : base(MessageType.Master)
        {
            _Id = Id;
            _PassWord = PassWord;
        }
        /// <summary>
        /// Leaves the id and password at 0 and all flags false, so GetData writes zero password
        /// bytes and a zero permission byte.
        /// </summary>
        public GenericMaster()
            : base(MessageType.Master)
        {
            
        }

        public override string ToString()
        {
            string master = "Master ";
            master = master + "\nId Master: " + _Id.ToString();
            master = master + "\nId PassWord Master: " + _PassWord.ToString();
            master = master + "\nId PenDriveProgramming " + PenDriveProgramming.ToString();
            master = master + "\nDateTimeUpdated  " + DateTimeUpdated.ToString();
            master = master + "\nProgrammingTechnical " + ProgrammingTechnical.ToString();
            return master;
        }

        public override byte[] GetData()
        {

            byte[] masterBytes = new byte[GENERIC_MASTER_SIZE];

            #region MasterID

            // The reversed encoded id is written right-aligned, so its last byte lands at index 9,
            // and bytes to its left keep the zero the new array started with. An encoding longer
            // than 10 bytes would make the start index negative, and the write would throw
            // IndexOutOfRangeException.
            byte[] MasterSave = Util.Int64ToBCD(_Id);
            Array.Reverse(MasterSave);
            byte x = 0;
            for (int i = 10 - MasterSave.Length; i < 10; i++)
            {
                if (MasterSave.Length > x)
                {
                    masterBytes[i] = MasterSave[x];
                }
                else
                {
                    masterBytes[i] = 0x20;//espaço
                }
                x++;
            }
            #endregion

            #region MasterPassWord
            MasterSave = new byte[3];
            MasterSave = Util.Int64ToBCD(_PassWord);
            Array.Reverse(MasterSave);
            x = 0;
            // Uses the same right alignment for the password in bytes 10 to 12; a password of 0
            // writes zero in every slot the loop visits instead of its encoding.
            for (int i = 3 - MasterSave.Length; i < 3; i++)
            {
                if (MasterSave.Length > x && _PassWord != 0)
                {
                    masterBytes[i + 10] = MasterSave[x];
                }
                else
                {
                    masterBytes[i + 10] = 0x00;
                }
                x++;

            }
            #endregion

            #region MasterPermissions
            x = 0;
            // Each flag adds its own bit, so PenDriveProgramming with ProgrammingTechnical gives
            // 0x01 + 0x04 = 0x05, and all three flags give 0x07.
            byte OpPermission = 0x00;

            if (PenDriveProgramming) { OpPermission = (byte)(OpPermission + 0x01); }
            if (DateTimeUpdated) { OpPermission = (byte)(OpPermission + 0x02); }
            if (ProgrammingTechnical) { OpPermission = (byte)(OpPermission + 0x04); }

            masterBytes[13] = OpPermission;
            #endregion MasterPermissions

            return masterBytes;
        }

        public override int GetSize()
        {
            return GENERIC_MASTER_SIZE;
        }
    }
}

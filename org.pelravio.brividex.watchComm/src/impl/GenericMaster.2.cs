/*
 * Builds the 14-byte payload of a Master message. Bytes 0 to 9 hold the master Id as BCD, bytes 10
 * to 12 hold the password as BCD, and byte 13 packs three permission flags. The BCD bytes from
 * Util.Int64ToBCD are reversed and then written right-aligned, so zero bytes pad on the left. Both
 * constructors pass MessageType.Master to the base class, and GetSize reports the same 14 that
 * GetData allocates.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl

{
	internal class GenericMaster:AbstractMessage
	{
		private long            _Id;
		private int             _PassWord;

	    public bool PenDriveProgramming { get; set; }

	    public bool DateTimeUpdated { get; set; }

	    public bool ProgrammingTechnical { get; set; }

	    public long Id
		{
			set {_Id = value;}
			get { return _Id;}
		}

		public int PassWord
		{
			set { _PassWord = value;}
			get { return _PassWord;}
		}

		/// <summary>
		/// The payload length; GetData sizes its buffer with it and GetSize returns it.
		/// </summary>
		private int GENERIC_MASTER_SIZE = 14;

		public GenericMaster(long Id , int PassWord): base(MessageType.Master)
		{
			_Id = Id;

			_PassWord = PassWord;
		}
	
		public GenericMaster ():base(MessageType.Master)
		{
		}
        public override string ToString()
        {
            string ret = "Master " ;
            ret += "\nId Master: " + _Id.ToString() ;
            ret += "\nId PassWord Master: " + _PassWord.ToString();
            ret += "\nId PenDriveProgramming " + PenDriveProgramming.ToString();
            ret += "\nDateTimeUpdated  " + DateTimeUpdated.ToString();
            ret += "\nProgrammingTechnical " + ProgrammingTechnical.ToString();

            return ret; 
        }
		
		public override byte [] GetData()
		{
			// A new byte array starts as all zeros, so any byte a loop skips stays 0x00.
			byte[] retByte = new byte [GENERIC_MASTER_SIZE];

            byte[] convertedMaster = Util.Int64ToBCD(_Id);
            

            Array.Reverse(convertedMaster);

			byte j = 0x00; 

			// Writes the reversed Id bytes so that they end at index 9; for example, three BCD
			// bytes go to indexes 7, 8 and 9, and indexes 0 to 6 stay zero. More than ten bytes
			// would make the start index negative and throw.
			for (int i = 10 - convertedMaster.Length; i < 10; i++)
			{
				if (convertedMaster.Length > j)
				{
					retByte[i] = convertedMaster[j];
				}
				else
				{
					retByte[i] = 0x20;
				}

				j++;
			}

            convertedMaster = new byte[3];

            convertedMaster =  Util.Int64ToBCD(_PassWord);

            Array.Reverse(convertedMaster);

            j = 0x00;

			// Same right alignment inside indexes 10 to 12; a password of 0 writes all zeros there
			// whatever the conversion gave.
			for (int i = 3 - convertedMaster.Length; i < 3; i++)
			{
                if (convertedMaster.Length > j && _PassWord != 0 )
				{
                    retByte[i + 10] = convertedMaster[j];
				}
				else
				{
                    retByte[i + 10] = (byte)0x00;
				}

				j++;
			}
            
			j = 0;

		    // Bit 0 is pen-drive programming, bit 1 is date/time update and bit 2 is technical
		    // programming; for example, pen-drive and technical alone give 0x05.
		    byte propriedade = 0x00;

            if (PenDriveProgramming)
                propriedade += 0x01;

            if (DateTimeUpdated) 
                propriedade += 0x02;

            if (ProgrammingTechnical) 
                propriedade += 0x04;
            
            retByte[13] = propriedade;

			return retByte;
		}

        public override int GetSize()
        {
            return GENERIC_MASTER_SIZE; 
        }
    }

}

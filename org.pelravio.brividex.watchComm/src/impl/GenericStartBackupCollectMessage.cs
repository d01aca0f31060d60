/*
 * Builds the start-backup-collect request in one of two modes. The parameterless constructor
 * selects a full collect with an empty payload, and the date constructor selects a collect from
 * that date with a 3-byte payload. The setters can change the mode or date later. GetSize and
 * GetData both test the same mode field, so they stay in step.
 */
using System;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Start backup generic implementation.
    /// </summary>
    internal class GenericStartBackupCollectMessage : AbstractMessage
    {
		internal GenericStartBackupCollectType _genericStartBackupCollectType;
		
		public GenericStartBackupCollectType GenericStartBackupCollectType 
		{
			set { _genericStartBackupCollectType = value; }
		}

		internal DateTime _startDate;
		
		public DateTime StartDate 
		{
			set { _startDate = value; }
		}
		
        public GenericStartBackupCollectMessage() : base( MessageType.StartBackupCollect )
        {
			_genericStartBackupCollectType = GenericStartBackupCollectType.Total;
        }

        public GenericStartBackupCollectMessage( DateTime startDate ) : base( MessageType.StartBackupCollect )
        {
			_genericStartBackupCollectType = GenericStartBackupCollectType.ByDate;
			_startDate = startDate;
        }
        
        public override byte[] GetData()
        {
			byte[] data = new byte[ GetSize() ];
			if( _genericStartBackupCollectType == GenericStartBackupCollectType.ByDate )
			{
				data[ 0 ] = Util.Int64ToBCD( _startDate.Day )[ 0 ];
	            data[ 1 ] = Util.Int64ToBCD( _startDate.Month )[ 0 ];
	            // The year becomes its last two digits, e.g. 2024 gives "24" and so 24. A year
	            // below 1000 has too few digits, and Substring throws ArgumentOutOfRangeException.
	            data[ 2 ] = Util.Int64ToBCD( Int64.Parse( _startDate.Year.ToString().Substring(2,2) ) )[ 0 ];
			}
			
            return data;
        }

        public override int GetSize()
        {
			if ( _genericStartBackupCollectType != GenericStartBackupCollectType.ByDate ) return 0;
            return 3;
        }
    }
}

/*
 * Builds the request that announces the size of an update list, preceded by a password derived
 * from the serial number and a random-number reply. SerialNumber has to be set before
 * RandomNumber, because the RandomNumber setter computes and stores the password immediately from
 * the current serial. The list size takes three bytes for PrintPointIII and REPC and two bytes
 * otherwise, giving a total of 6 or 5 bytes.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	/// Print Point send update list capability implementation.
	/// </summary>
	internal class PrintPointSendUpdateListCapabilityMessage: AbstractMessage
	{		
		#region Constants
		
		/// <summary>
		/// Messages size.
		/// </summary>
		public const int MESSAGE_SIZE = 5;
		
		#endregion
		
		#region Private fields
		
		/// <summary>
		/// Size list.
		/// </summary>
		private int _sizeList;
		
		/// <summary>
		/// Password.
		/// </summary>
		private Int64 _password;
		
		/// <summary>
		/// Serial number.
		/// </summary>
		private Int64 _serialNumber;
		
		/// <summary>
		/// Protocol type.
		/// </summary>
		private WatchProtocolType _protocolType;              
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Constructor with protocol type.
		/// </summary>
		/// <param name="protocolType">PrintPoint protocol.</param>
		public PrintPointSendUpdateListCapabilityMessage(WatchProtocolType protocolType):base()
		{
			_protocolType = protocolType;
		}
		
		#endregion
		
		#region Properties
		
		public Int64 SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}
		
		public RandomNumberResponse RandomNumber
		{
			set { _password = ConvertRandomNumberToPassword( value ) ; }
		}
		
		public int SizeList
		{
			get 
			{ 
				return this._sizeList; 
			}
			
			set
			{
                // PrintPointIII and REPC allow six digits (0 to 999999), matching the three bytes
                // written for them. Other protocols allow four digits (0 to 9999), matching two
                // bytes.
                if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                {
                    if (value < 0 || value > 999999)
                    {
                        throw new ArgumentException("The size of the credential must be informed of 0 to 999999.");
                    }
                }
                else if (value < 0 || value > 9999)
                {
                    throw new ArgumentException("The size of the credential must be informed of 0 to 9999.");
                }
				this._sizeList = value;
			}
		}
		
		#endregion
		
		#region Constructors overrides
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PrintPointSendUpdateListCapabilityMessage() : base( MessageType.SendUpdateListCapability )
		{
			
		}
		
		#endregion
		
		#region Methods overrides
		
		/// <summary>
		/// Get message data.
		/// </summary>
		/// <returns>Data to send.</returns>
		public override byte[] GetData()
		{
			int iAux = 0;
			
			byte[] data = new byte[ this.GetSize() ] ;
			
			byte[] bAux ;
			// The "90" prefix keeps the zero-padded digits intact when the string is parsed into a
			// number; e.g. a password of 1234 becomes "9000000001234". Only elements 2, 1 and 0 of
			// each conversion are written, in that order.
			string suffix = "90";
			
			bAux = Util.Int64ToBCD( Int64.Parse( suffix + _password.ToString().PadLeft(11, Char.Parse("0")) ) ) ;
			data[iAux++] = bAux[2];
			data[iAux++] = bAux[1];
			data[iAux++] = bAux[0];
			
			bAux = new byte[ 3 ];
			bAux	=	Util.Int64ToBCD( Int64.Parse( suffix + _sizeList.ToString().PadLeft(6, Char.Parse("0")) ) );
            if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
            {
                data[iAux++] = bAux[2];
                data[iAux++] = bAux[1];
                data[iAux++] = bAux[0];
            }
            else
            {
                data[iAux++] = bAux[1];
                data[iAux++] = bAux[0];
            }			
			return data;
		}

        public override int GetSize()
        {
			return (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)?(MESSAGE_SIZE+1):(MESSAGE_SIZE);
        }      
		
		#region Private methods
		
		/// <summary>
		/// Sums three parts of the serial: everything above its low twelve digits, its middle six
		/// digits and its last six digits. It adds the plate serial's last six digits and the
		/// random number, multiplies by 4289, and keeps the last six digits. E.g. serial
		/// 1234567890123456 gives 1234, 567890 and 123456. With plate serial 7654321 (654321) and
		/// random number 100, the sum is 1347001, times 4289 is 5777287289, so the password is
		/// 287289.
		/// </summary>
		private Int64 ConvertRandomNumberToPassword( RandomNumberResponse rn )
		{
			Int64 secondSerial = (_serialNumber / 1000000000000);
			Int64 firstSerial = ( _serialNumber % 1000000000000);
			Int64 thirdSerial = (firstSerial / 1000000);
			Int64 fourthSerial = ( _serialNumber % 1000000); 
			
			Int64 plateSerial = (rn.PlateSerialNumber % 1000000);
			
			Int64 sum = ( secondSerial + thirdSerial + fourthSerial + plateSerial + rn.RandomNumber ) * 4289;
			Int64 password = sum % 1000000;
			
			return password;
		}

		#endregion
		#endregion
	}
}

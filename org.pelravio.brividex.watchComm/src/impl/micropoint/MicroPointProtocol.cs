using System.Collections;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
	///<summary>
	/// Subclasse concreta dos protocolos Micropoint e Micropoint com sensor de mão
	/// </summary>
	internal class MicroPointProtocol: ConcreteProtocol
	{
		/// <summary>
		/// Sets the timestamp window to 128..255 and marks the protocol type before the instance is
		/// used.
		/// </summary>
		public MicroPointProtocol( IComm comm, int address ): base()
		{			
			TimeStampStart = 128;
			TimeStampStop = 255;
			this.comm = comm;
			watchAddress  = address;
			this.type = WatchProtocolType.MicroPoint;
		}		

		internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
		{
			// Maps the generic type to the device code and looks for that byte at offset 2 of each
			// packet in the list.
			return Util.FindByteIntoList(list, (byte)MicroPointPacket.GenericToSpecificMessageType(type), 2);
		}
	}
}

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.biopoint;
using System.Net.Sockets;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// Summary description for SystemEventRecord.
	/// </summary>
	[Guid("E774B45D-5C46-4559-88C3-5C650A05AD9C")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SystemEventRecord
	{
		/// <summary>
		/// Number of the event
		/// </summary>
		public int SequencialNumber{ get; internal set; }
		
		/// <summary>
		/// The moment when the event ocurried
		/// </summary>
		public DateTime DateTime{ get; internal set; }

		/// <summary>
		/// Setters are internal, so COM clients only read values the library fills in; the
		/// parameterless constructor keeps the type creatable through interop.
		/// </summary>
		public SystemEventRecord()
		{
		}
	}
}

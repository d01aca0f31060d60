/*
 * Extends SystemEventRecord with a printer status type that any caller can read but only this
 * assembly can set.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
	[Guid("18184284-3B1A-496a-8781-4A4437D0C9D3")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SystemEventRecord_PrinterMiredStatus : SystemEventRecord {
		public EPrinterMiredStatusType PrinterMiredStatusType { get; internal set; }
	}
}

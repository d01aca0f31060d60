/*
 * Face-device status type that exposes the inherited AbstractCHstatus values to COM under its own
 * GUID.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.face
{
	[Guid("B5F1FC66-4BA9-4C58-9864-9AC0E1DF677A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class FaceStatus : org.pelravio.brividex.watchComm.api.AbstractCHstatus {}
}

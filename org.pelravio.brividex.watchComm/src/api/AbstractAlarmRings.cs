/*
 * Declares an empty abstract base type exposed to COM through an automatically generated dual
 * interface.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    [Guid("7BDB9026-8E4D-4faf-9BAB-F4289E497373")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class AbstractAlarmRings
    {
    }
}

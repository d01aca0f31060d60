/*
 * Exception for a failed device connection that only code in this assembly can construct.
 */
using System;

namespace org.pelravio.brividex.watchComm.api
{
    public class DeviceConnectionException : Exception
    {
        internal DeviceConnectionException(string message) : base(message)
        {
        }

    }
}

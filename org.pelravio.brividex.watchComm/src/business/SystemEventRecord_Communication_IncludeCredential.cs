/*
 * Event record that adds a connection type, a credential, PIS and CPF strings, and a validity flag
 * to the base system event. All setters are internal.
 */
using System;
using System.IO.Ports;
using Riss.Devices;
using org.pelravio.brividex.watchComm.api;
using Inttelix.Device.FaceAccess;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("967D5DBD-CD04-4c46-9005-5CA9A083D014")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_IncludeCredential : SystemEventRecord
    {

        public EConnectionType ConnectionType { get; internal set; }
        public string Credential { get; internal set; }
        public string Pis { get; internal set; }
        public string Cpf { get; internal set; }

        /// <summary>
        /// The flag is kept alongside the credential fields, so readers check it before using them.
        /// </summary>
        public bool IsValid { get; internal set; }

    }
}

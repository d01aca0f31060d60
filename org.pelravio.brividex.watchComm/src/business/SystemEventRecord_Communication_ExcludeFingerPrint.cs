/*
 * COM-visible event record that extends SystemEventRecord with a connection type, Pis, Cpf and
 * IsValid; only code inside this assembly can set these values.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{

    [Guid("FEEEEE9E-4F0B-4c33-AE99-AB36AC207E85")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_ExcludeFingerPrint : SystemEventRecord
    {

        public EConnectionType ConnectionType { get; internal set; }
        public string Pis { get; internal set; }
        public string Cpf { get; internal set; }
        public Boolean IsValid { get; internal set; }

    }
}

/*
 * Record of a communication-category system event that excludes an employee, carrying the
 * connection type, PIS, CPF and a validity flag, all settable only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7A585D2C-90A7-4158-9FA9-D4B30AFC128D")]
    public class SystemEventRecord_Communication_ExcludeEmployee : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }

        public String Pis { get; internal set; }

        public String Cpf { get; internal set; }

        public Boolean IsValid { get; internal set; }
    }
}

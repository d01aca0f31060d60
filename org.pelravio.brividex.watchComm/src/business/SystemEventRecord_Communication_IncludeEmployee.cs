/*
 * Record of a communication-category system event that includes an employee, carrying the
 * connection type, PIS, CPF and a validity flag, all settable only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business
{
    [Guid("CA91DDC8-EB58-4917-80AF-21E9406AEBEF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_IncludeEmployee : SystemEventRecord
    {
        public EConnectionType ConnectionType { get; internal set; }

        public String Pis { get; internal set; }

        public String Cpf { get; internal set; }

        public Boolean IsValid { get; internal set; }
    }
}

/*
 * Holds the fields of one communication marking-collection system event. The setters are internal,
 * so code in this assembly fills them and outside callers can only read them.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [GuidAttribute("33F5F9CD-7C1E-48a5-AF2A-DCFBFDC322AD")]
    public class SystemEventRecord_Communication_MarkingCollection : SystemEventRecord
    {
        #region public properties

        public EConnectionType ConnectionType { get; internal set; }

        public DateTime DateTimeMarkingPoint { get; internal set; }

        public string NSR { get; internal set; }

        public string Pis { get; internal set; }

        public string Cpf { get; internal set; }

        public bool IsValid { get; internal set; }

        #endregion
    }
}

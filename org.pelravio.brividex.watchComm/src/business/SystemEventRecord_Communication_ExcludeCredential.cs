using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Event record for a credential deleted over a communication link. Only this library can set
    /// the properties.
    /// </summary>
    [Guid("0D359067-652C-40d8-AD46-A3C4293DBD62")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_ExcludeCredential : SystemEventRecord
    {
        #region Properties
        /// <summary>
        /// Recupera ou atribui o Tipo da conexão
        /// </summary>
        public EConnectionType ConnectionType
        {
            internal set;
            get;
        }

        /// <summary>
        /// Recupera ou atribui a credencial
        /// </summary>
        public String Credential
        {
            internal set;
            get;
        }

        /// <summary>
        /// Recupera ou atribui a PIS
        /// </summary>
        public String Pis
        {
            internal set;
            get;
        }

        /// <summary>
        /// Recupera ou atribui a CPF
        /// </summary>
        public String Cpf
        {
            internal set;
            get;
        }

        /// <summary>
        /// Recupera o estado da exclusão
        /// </summary>
        public bool IsValid
        {
            // Holds the outcome of the deletion as read from the event.
            internal set;
            get;
        }
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Registro de Eventos Sistema - Comunicação - Inclusão de Digital
    /// </summary>
    [Guid("DBE1C8C7-ED80-4ddb-A3B6-9C284EDD07C3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_IncludeFingerPrint : SystemEventRecord
    {
        /// <summary>
        /// Tipo de Conexão
        /// </summary>
        public EConnectionType ConnectionType
        {
            get;
            internal set;
        }

        /// <summary>
        /// Disponível somente quando tipo de conexão for Administrador ou usuário, caso contratio null
        /// </summary>
        public String Pis
        {
            get;
            internal set;
        }

        /// <summary>
        /// Disponível somente quando tipo de conexão for Cartão, caso contrario null
        /// </summary>
        public String Cpf
        {
            get;
            internal set;
        }

        /// <summary>
        /// Disponível somente quando digitar Pis, Cpf, Pis, caso contrario null
        /// </summary>
        public bool IsValid
        {
            get;
            internal set;
        }


    }
}

/*
 * Event record that adds only the connection type to the members of SystemEventRecord; any caller
 * can read it, but only code in this assembly can assign it.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("03E63C27-09C1-42c8-A191-EB591F0915BE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SystemEventRecord_Communication_CleanCredentials : SystemEventRecord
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
        #endregion
    }
}

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.RepC;
using org.pelravio.brividex.watchComm.impl;
using org.pelravio.brividex.watchComm.impl.NU1100;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.api
{
    /// <summary>
    ///  Abstract class que trata as menssagens que vão contém o formato de memoria.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
     System.Runtime.InteropServices.Guid("28C0852C-1003-4cf6-8839-2B8D4CF76E70")]
    public abstract class AbstractMemoryFormat : AbstractMessage
    {
        /// <summary>
        /// Objeto com o formato de memoria.
        /// </summary>
        protected MemoryFormat _memoryFormat;

        /// <summary>
        /// O Construtor da clase.
        /// </summary>
        /// <param name="type"> tipo de mensagem que se trata </param>
        public AbstractMemoryFormat(MessageType type)
            : base()
        {
        }
        /// <summary>
        /// The constructor taking a MessageType ignores its argument, so both constructors behave
        /// the same here.
        /// </summary>
        public AbstractMemoryFormat()
            : base()
        {
        }

        /// <summary>
        /// Mantêm o formato de memoria(<see cref="MemoryFormat"/>).
        /// </summary>
        public MemoryFormat MemoryFormat
        {
            get { return _memoryFormat; }
            set { _memoryFormat = value; }
        }
    }
}

/*
 * Abstract message base that carries an export format string for concrete subclasses to serialize,
 * exposed to COM through an auto-dual class interface.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
    [Guid("A7388E19-6176-4A5C-B78C-2A0FCC0A6C0A")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public abstract class AbstractExportFormat : AbstractMessage
    {
        private string _exportFormat;

        public String ExportFormat
        {
            get { return _exportFormat; }
            set { _exportFormat = value; }
        }
    }
}

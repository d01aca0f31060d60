/*
 * Serializes the inherited export format string as a message: a leading byte of 1, then one byte
 * per character, so GetSize is the string length plus one. ExportFormat must be set before GetSize
 * or GetData are called.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    [Guid("AA5B58F6-0C67-40EB-B888-E2ED970E836D")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class GenericExportFormat : AbstractExportFormat
    {
        public GenericExportFormat(byte[] data)
        {
        }

        public GenericExportFormat()
        {
        }

        public override Int32 GetSize()
        {
            return ExportFormat.Length + 1;
        }

        public override byte[] GetData()
        {
            byte[] exportData = new byte[GetSize()];
            exportData[0] = 1;
            for (int x = 0; x < ExportFormat.Length; x++)
            {
                // Unicode is UTF-16 little-endian, so byte [0] is the low byte of the character;
                // for 'A' (U+0041) that is 0x41, and the high byte is not stored.
                exportData[x +1] = System.Text.Encoding.Unicode.GetBytes(ExportFormat.Substring(x, 1))[0];
            }

            return exportData;
        }
    }
}

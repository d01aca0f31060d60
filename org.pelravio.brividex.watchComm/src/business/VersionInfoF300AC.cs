/*
 * Plain COM-visible data holder for a model name and its version, given both as a number and as
 * text.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("42B6152C-4FE4-41ef-9938-1FEE5C00BE1A")]
    public class VersionInfoF300AC
    {
        public string model { get; set; }
        public uint version_number { get; set; }
        public string version_string { get; set; }
    }
}

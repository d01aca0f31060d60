/*
 * Plain COM-visible data holder that pairs a string with a TypeDedoDigital value; both properties
 * read and write their fields directly, with no checks.
 */
using System;

namespace org.pelravio.brividex.watchComm.business
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
     System.Runtime.InteropServices.Guid("A4C3BA08-D406-4af2-82B7-4334EC81EFC4")]
    public class Template
    {

        private string digital;
        private TypeDedoDigital dedoDigital;

        public string Digital
        {
            get { return digital; }
            set { digital = value; }
        }

        public TypeDedoDigital DedoDigital
        {
            get { return dedoDigital; }
            set { dedoDigital = value; }
        }
    }
}

/*
 * Carries a credential with its PIS, its CPF and a short version number as independent get/set
 * properties. Nothing is validated, and the string fields stay null until assigned.
 */
using System;

using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("461B1A48-D196-4312-BDE0-392CA7B4F8E7")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointCredential
    {
        private string _pis;
        private string _credential;
        private short _via_version;
        private string _cpf;


        public string Credential
        {
            get
            {
                return _credential;
            }
            set
            {
                _credential = value;
            }
        }


        /// <summary>
        /// A 16-bit value, so anything outside -32768 to 32767 must be narrowed before it is
        /// assigned.
        /// </summary>
        public short Via_version
        {
            get
            {
                return _via_version;
            }
            set
            {
                _via_version = value;
            }
        }


        public string Pis
        {
            get
            {
                return _pis;
            }
            set
            {
                _pis = value;
            }
        }

        public string Cpf
        {
            get
            {
                return _cpf;
            }
            set
            {
                _cpf = value;
            }
        }

    }
}

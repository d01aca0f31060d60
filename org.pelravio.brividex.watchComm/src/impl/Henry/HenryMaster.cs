/*
 * Data holder for a device master user: CPF, login, password and reference strings, plus six
 * independent permission flags. No setter validates or transforms its value. The COM attributes
 * expose the class to COM clients through a generated dual interface with a fixed identity.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    [Guid("9B3DD028-4095-479F-A723-1F2B61D798C4")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HenryMaster
    {
        /// <summary>
        /// CPF, login, password and reference all start as null until a caller assigns them.
        /// </summary>
        private String _cpf;
        public String CPF
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        private String _login;
        public String Login
        {
            get { return _login; }
            set { _login = value; }
        }

        private String _password;
        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private String _reference;
        public String Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        /// <summary>
        /// All six permission flags are plain bools that default to false, so a new instance grants
        /// nothing until each flag is set.
        /// </summary>
        private bool _permissionEmployee;
        public bool PermissionEmployee
        {
            get { return _permissionEmployee; }
            set { _permissionEmployee = value; }
        }

        private bool _permissionContributors;
        public bool PermissionContributors
        {
            get { return _permissionContributors; }
            set { _permissionContributors = value; }
        }

        private bool _permissionDateTime;
        public bool PermissionDateTime
        {
            get { return _permissionDateTime; }
            set { _permissionDateTime = value; }
        }

        private bool _permissionEvents;
        public bool PermissionEvents
        {
            get { return _permissionEvents; }
            set { _permissionEvents = value; }
        }

        private bool _permissionManageData;
        public bool PermissionManageData
        {
            get { return _permissionManageData; }
            set { _permissionManageData = value; }
        }

        private bool _permissionConfig;
        public bool PermissionConfig
        {
            get { return _permissionConfig; }
            set { _permissionConfig = value; }
        }
    }
}

/*
 * Holds one employee's data for face recognition: an ID, name, password, credential and master
 * flag. Name and Password turn a null assignment into an empty string, while Credential keeps null
 * as given.
 */
using System;
using System.Runtime.InteropServices;


namespace org.pelravio.brividex.watchComm.business {
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D9065E15-E643-4AAF-BECB-EA307B5EF536")]
    public class FaceEmployee {

        private long _employeeID;
        protected string _name;
        protected string _password;
        private string _credential;
        private bool _isMaster;

        public long EmployeeID {
            get { return _employeeID; }
            set { _employeeID = value; }
        }

        public string Name {
            get { return _name; }
            // After any assignment Name is never null, because null becomes "". Before the first
            // assignment the field still holds its default null.
            set { _name = (value == null ? "" : value); }
        }

        public string Password {
            get { return _password; }
            set { _password = (value == null ? "" : value); }
        }

        public string Credential {
            get { return _credential; }
            // Unlike Name and Password, a null credential is stored as null.
            set { _credential = value; }
        }

        public bool IsMaster {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

    }
}

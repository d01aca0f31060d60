/*
 * Extends PrintPointEmployee with an employee id, credential, CPF and master flag, and overrides
 * Name and Password so they are never stored as null.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    [Guid("B3EE107D-25E1-4C57-B2ED-A2F277C473B0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointLiEmployee : PrintPointEmployee {

        private long _employeeID;
        private string _credential;
        private string _cpf;
        private bool _isMaster;


        public long EmployeeID {
            get { return _employeeID; }
            set { _employeeID = value; }
        }

        /// <summary>
        /// A null name is stored as an empty string in the inherited field, so readers of Name get
        /// "" rather than null.
        /// </summary>
        public override string Name {
            get { return _name; }
            set { _name = (value == null) ? "" : value; }
        }

        /// <summary>
        /// Follows the same null-to-empty rule as Name.
        /// </summary>
        public override string Password {
            get { return _password; }
            set { _password = (value == null) ? "" : value; }
        }

        public string Credential {
            get { return _credential; }
            set { _credential = value; }
        }

        public string Cpf {
            get { return _cpf; }
            set { _cpf = value; }
        }

        public bool IsMaster {
            get { return _isMaster; }
            set { _isMaster = value; }
        }
    }
}

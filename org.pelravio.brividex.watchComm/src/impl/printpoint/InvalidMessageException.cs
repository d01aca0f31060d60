/*
 * Exception for a rejected message. It keeps the kind of rejection, whose name also becomes the
 * exception message, along with a parameter number and a field number. The kind is fixed at
 * construction, while the two numbers stay writable. The AutoDual interface and fixed Guid expose
 * it to COM clients.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D1F90E19-F057-4D13-BDA4-870F4F9E7162")]
    public class InvalidMessageException : Exception
    {
        private InvalidMessageType _invalidMessageType;
        private short _parameterNumber;
        private short _fieldNumber;

        public InvalidMessageException(InvalidMessageType invalidMessageType, short parameterNumber, short fieldNumber)
            : base(invalidMessageType.ToString())
        {
            this._invalidMessageType = invalidMessageType;
            this._parameterNumber = parameterNumber;
            this._fieldNumber = fieldNumber;
        }

        public InvalidMessageType InvalidMessageType
        {
            get { return _invalidMessageType; }
        }

        public short ParameterNumber
        {
            get { return _parameterNumber; }
            set { _parameterNumber = value; }
        }

        public short FieldNumber
        {
            get { return _fieldNumber; }
            set { _fieldNumber = value; }
        }   
    }
}

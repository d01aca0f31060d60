using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("267E07C1-F7DF-40D1-B140-0F40EAF7B6CB")]
    public class OperationLogRecord
    {
        /// <summary>
        /// Indica o Pis do Funcionário que efetuou a operação.
        /// </summary>
        private Int64 _employeeId;
        /// <summary>
        /// Although the field is named an ID, the comment above says it holds the PIS of the
        /// employee who carried out the operation.
        /// </summary>
        public Int64 EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        /// <summary>
        /// Indica o tipo da operação efetuada.
        /// </summary>
        private TypeOperation _typeOperation;
        public TypeOperation OperationLogRecordType
        {
            get { return _typeOperation; }
            set { _typeOperation = value; }
        }
        
        /// <summary>
        /// Indica a data na qual ocorreu a operação efetuada.
        /// </summary>
        private DateTime _dateTimeOperationOccurrence;
        public DateTime DateTimeOperationOccurrence
        {
            get { return _dateTimeOperationOccurrence; }
            set { _dateTimeOperationOccurrence = value; }
        }

        /// <summary>
        /// Indica se a operação efetuada não foi efetivada.
        /// No caso de ser este parâmetro verdadeiro, a operação não foi realizada, 
        /// mas tentada ao menos uma vez e o cartão de identificação não foi solicitado.
        /// </summary>
        private bool _isOperationFailure;
        public bool IsOperationFailure
        {
            get { return _isOperationFailure; }
            set { _isOperationFailure = value; }
        }


        private int _registeredFingerprintIndex;

        public int RegisteredFingerprintIndex
        {
            get { return _registeredFingerprintIndex; }
            set { _registeredFingerprintIndex = value; }
        }

        /// <summary>
        /// An int-to-enum cast never throws in C#, so this returns the cast value even when it
        /// matches no member. The fallback in the catch block is never reached.
        /// </summary>
        public TypeOperation ConvertIntToTypeOperation(int value)
        {
            try
            {
                return (TypeOperation) value;
            }
            catch
            {
                return TypeOperation.NotDocumentedByManufacturer;
            }
        }        
    }
}

/*
 * Carries one partial configuration change as a type selector plus three untyped slots whose
 * meaning depends on that type. A caller sets ConfigurationType and the fields, then calls
 * ValidateFieldParameters with the target protocol, which throws ArgumentException when a slot
 * does not hold what the selected type needs. DST needs two DateTime values and, for PrintPointIII
 * and REPC only, a string in Field3; the two printer types need a matching enum in Field1.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;
using Util = org.pelravio.brividex.watchComm.impl.Util;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("775A6F41-1E79-49D2-84DF-A7C4FA5304B9")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ParcialConfiguration
    {
        private ParcialConfigurationType _parcialConfigurationType;
        public ParcialConfigurationType ConfigurationType
        {
            get { return _parcialConfigurationType; }
            set { _parcialConfigurationType = value; }
        }

        /// <summary>
        /// The three slots are typed as Object so one class can carry values of different kinds for
        /// each configuration type.
        /// </summary>
        private Object _field1;
        public Object Field1
        {
            get { return _field1; }
            set { _field1 = value; }
        }
        private Object _field2;
        public Object Field2
        {
            get { return _field2; }
            set { _field2 = value; }
        }
        private Object _field3;
        public Object Field3
        {
            get { return _field3; }
            set { _field3 = value; }
        }

        /// <summary>
        /// Configuration types not matched by a case pass without any check, and only Field1 is
        /// examined for the printer cases.
        /// </summary>
        public void ValidateFieldParameters(WatchProtocolType protocolType)
        {
            switch (_parcialConfigurationType)
            {
                case ParcialConfigurationType.DST:
                    // The test compares exact runtime types, so a null Field1 or a boxed value of
                    // any other type, such as a string holding a date, is rejected.
                    if (_field1 == null || !typeof(DateTime).Equals(_field1.GetType()))
                    {
                        throw new ArgumentException("Field1 requires the DateTime Type.");
                    }
                    if (_field2 == null || !typeof(DateTime).Equals(_field2.GetType()))
                    {
                        throw new ArgumentException("Field2 requires the DateTime Type.");
                    }
                    // Example: with protocolType REPC and Field3 null this throws, while with a
                    // protocol other than PrintPointIII or REPC Field3 is not checked at all.
                    if ((protocolType == WatchProtocolType.PrintPointIII || protocolType == WatchProtocolType.REPC)
                        && !(_field3 != null && typeof(string).Equals(_field3.GetType())))
                    {
                        throw new ArgumentException("Field3 requires the CPF (in String format) of responsible for send this command.");
                    }
                    break;

                case ParcialConfigurationType.PrinterAdvanceSize:
                    try
                    {
                        // The unboxing cast acts as the type test: a null or incompatible Field1
                        // makes it throw, and the catch below turns that into an
                        // ArgumentException.
                        EPrintPointAdvanceSizeType advanceSize = (EPrintPointAdvanceSizeType)_field1;
                    }
                    catch
                    {
                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAdvanceSizeType Type.");
                    }
                    break;

                case ParcialConfigurationType.PrinterCutType:
                    try
                    {
                        EPrintPointCutType cutType = (EPrintPointCutType) _field1;
                    }
                    catch
                    {
                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointCutType Type.");
                    }
                    break;
            }
        }

        /// <summary>
        /// A new instance holds the default ConfigurationType and null in all three slots, so a DST
        /// validation fails until the slots are filled.
        /// </summary>
        public ParcialConfiguration() { }
    }
}

/*
 * JourneyWorking is a COM-visible holder that pairs a short Id with a TypeWorking kind.
 * PeriodicJourneyWorking adds a start date and a list of short values, and its constructor sets
 * the kind to TypeWorking.Periodic.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;


namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// AutoDual gives COM clients a class interface with both dispatch and vtable access, and the
    /// fixed Guid keeps the class id stable between builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("B7BA908B-1AE8-47a6-B490-1FFBF7B63073")]
    public class JourneyWorking
    {
        private short id;
        private TypeWorking typeWorking;


        public TypeWorking TypeWorking
        {
            set { typeWorking = value; }
            get { return typeWorking; }
        }

        public short Id
        {
            set { id = value; }
            get { return id; }
        }
    }
    public class PeriodicJourneyWorking : JourneyWorking
    {
        /// <summary>
        /// Until set, dataInicio reads DateTime.MinValue.
        /// </summary>
        DateTime dataInicio;
        List<Int16> turno;

        /// <summary>
        /// Starts with an empty list, so Turno is non-null unless a caller assigns null through the
        /// setter.
        /// </summary>
        public PeriodicJourneyWorking()
        {
            TypeWorking = TypeWorking.Periodic;
            turno = new List<Int16>();
        }

        public List<Int16> Turno
        {
            set { turno = value; }
            get { return turno; }
        }

        public DateTime DataInicio
        {
            set { dataInicio = value; }
            get { return dataInicio; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("B7BA908B-1AE8-47a6-B490-1FFBF7B63073")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class JourneyWorking
    {
        short id;
        TypeWorking typeWorking;

        /// <summary>
        /// Variável para informar se o identificador da jornada.
        /// </summary>
        public short Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Variável para informar o tipo da jornada.
        /// </summary>
        public TypeWorking TypeWorking
        {
            get
            {
                return typeWorking;
            }

            set
            {
                typeWorking = value;
            }
        }
    }

    /// <summary>
    /// Periodic schedule: shift ids in Turno, counted from the start date.
    /// </summary>
    public class PeriodicJourneyWorking : JourneyWorking
    {
        DateTime dataInicio;
        List<short> turno;
        /// <summary>
        /// Construtor da classe.
        /// Inicializa o TypeWorking então não precisa ter esta preocupação.
        /// </summary>
        public PeriodicJourneyWorking()
        {
            // The type is fixed here, so callers need not set it; the shift list starts empty
            // rather than null.
            this.TypeWorking = TypeWorking.Periodic;
            this.turno = new List<short>();
        }

        public List<short> Turno
        {
            get
            {
                return turno;
            }
            set
            {
                // The setter accepts null, which undoes the empty-list guarantee from the
                // constructor.
                turno = value;
            }
        }

        public DateTime DataInicio
        {
            get
            {
                return dataInicio;
            }
            set
            {
                dataInicio = value;
            }
        }
    }
}

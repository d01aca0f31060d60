/*
 * Holds one attendance time window for an F300AC device as an enabled flag, an attendance status,
 * and start and end times stored as separate hour and minute integers, exposed to COM through an
 * AutoDual class interface.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business {
    [Guid("7D489D8B-2875-49bb-B040-61F97CB83CAD")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AttendanceTimeF300AC {
        /// <summary>
        /// Members are numbered explicitly from 0 to 5, so changing a number changes the integer
        /// that each status stands for.
        /// </summary>
        public enum TypeAttendanceStatus {
            /// <summary>
            /// Entrada
            /// </summary>
            DutyOn = 0,
            /// <summary>
            /// Saida Intervalo
            /// </summary>
            DutyOff = 1,
            /// <summary>
            /// Volta Intervalo
            /// </summary>
            OvertimeOn = 2,
            /// <summary>
            /// Saida
            /// </summary>
            OvertimeOff = 3,
            /// <summary>
            /// Fora
            /// </summary>
            In = 4,
            /// <summary>
            /// Dentro
            /// </summary>
            Out = 5
        }
        public bool enabled { get; set; }
        public TypeAttendanceStatus status { get; set; }
        public int start_hour { get; set; }
        public int start_minute { get; set; }
        public int end_hour { get; set; }
        public int end_minute { get; set; }
    }
}

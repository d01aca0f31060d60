using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
     System.Runtime.InteropServices.Guid("71644D96-8FB3-4ef6-BD16-20F444C859EB")]
    public class NU1100LogSystem
    {
        /// <summary>
        /// Plain record of one log entry; no values are checked.
        /// </summary>
        public int DeviceId { get; set; }

        public int EnrollNumber { get; set; }

        public ManipulationTypeEnum Manipulation { get; set; }

        public BackupNumberTypeEnum BackupNumber { get; set; }

        /// <summary>
        /// Until assigned, this reads DateTime.MinValue.
        /// </summary>
        public DateTime DateTimeLog { get; set; }
    }
}

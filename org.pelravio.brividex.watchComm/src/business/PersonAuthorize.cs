/*
 * COM-visible data holder that pairs a person id with a time zone id and a door id, with no logic
 * or checks.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("C0EF1838-D70E-4248-AF27-EBA4F3D4EBB5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PersonAuthorize
    {
        public string PersonId { get; set; }
        public int TimeZoneId { get; set; }
        public Int16 DoorId { get; set; }
    }
}
